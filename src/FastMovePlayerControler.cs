/*
 * Player controller variant with a fast-move state. Transform swaps in a larger speed, step
 * distance and attack reach, shows a counter and tints the sprite, and FinishTransform puts fixed
 * normal values back. MoveLeft and MoveRight lock out further input through isUsingSkill and start
 * the inherited Move coroutine toward a point one step away. DumbAutoReturnAfterSkillCenter
 * releases that lock.
 */
using UnityEngine;

public class FastMovePlayerControler : PlayerController
{
    public bool isInFastMoveState;
    public GameObject counter;
    public Color32 redColor;
    public Color32 yellowColor;
    public float expandDistanceMove = 3;
    public float expandAttackLength = 1.2f;
    public float FastMoveSpeed = 10;


    public void Transform()
    {
        isInFastMoveState = true;
        moveSpeed = FastMoveSpeed;
        distanceMove = expandDistanceMove;
        attackLength = expandAttackLength;
        counter.SetActive(true);
        GetComponent<SpriteRenderer>().color = redColor;
    }

    public void FinishTransform()
    {
        isInFastMoveState = false;
        // These fixed numbers, not the values held before Transform, become the stats again.
        moveSpeed = 5;
        distanceMove = 1;
        attackLength = 0.8f;
        GetComponent<SpriteRenderer>().color = yellowColor;
    }
    public override void MoveRight()
    {
        if (isUsingSkill) {
            return;
        }
        if (!isAttacking && !isDie)
        {
            isUsingSkill = true;
            // Cancels any coroutine running on this component before starting the new Move, so a
            // movement already in progress cannot run alongside the new one.
            StopAllCoroutines();
            if (!isInFastMoveState)
            {
                animator.Play("Move");
            }
            else
            {
                SoundManager.Instance.MakeTeleportSound();
                animator.Play("FastMove");
            }
            isAttacking = true;
            ChangeDirection("right");
            // With distanceMove 3 from Transform and x at 2, the target x is 5.
            Vector2 targetPoint = new Vector2(transform.position.x + distanceMove, transform.position.y);
            StartCoroutine("Move", targetPoint);
        }
    }

    public override void MoveLeft()
    {
        if (isUsingSkill) {
            return;
        }
        if (!isAttacking & !isDie)
        {
            isUsingSkill = true;
            StopAllCoroutines();
            if (!isInFastMoveState)
            {
                animator.Play("Move");
            }
            else
            {
                SoundManager.Instance.MakeTeleportSound();
                animator.Play("FastMove");
            }
            isAttacking = true;
            ChangeDirection("left");
            Vector2 targetPoint = new Vector2(transform.position.x - distanceMove, transform.position.y);
            StartCoroutine("Move", targetPoint);
        }
    }

    public void DumbAutoReturnAfterSkillCenter()
    {
        // Within this class this is the only place isUsingSkill is cleared, so both moves stay
        // blocked until it runs.
        isUsingSkill = false;
        this.StopAutoReturnThread();
        canGetHit = true;
        animator.Play("Idle");
    }

}
