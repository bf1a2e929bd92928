/*
 * Enemy that walks while its forward ray finds no player, attacks when it does, and takes hits
 * through several Die overloads. Update casts the ray each frame, sets isRunning and isNearPlayer,
 * and starts Attack when the robot is free; AutoReturnToIdle later clears isAttacking, so attacks
 * repeat while the player stays in range. A hit that leaves health above zero stuns it until
 * EndStun. The last hit tags it "Enemy_Die", drops items and plays the dying animation. Trigger
 * zones tagged BoxPointRight or BoxPointLeft move it to the opposite box point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RobotEnemy : AbstractEnemyScript
{
    public GameObject skillObject;
    public Transform spawmSkillPoint;
    public Transform rayOrigion;

    public bool isDie;
    public float moveSpeed;
    public bool isRunning;
    public bool isNearPlayer;
    public float attackLength;
    public int health = 1;
    public string currentDirection = "right";
    public string currentSide = "right";
    public float smallDelayAfterAttack;
    public float delayToReturnIdle = 0.3f;
    /// <summary>
    /// Subtracted from delayToReturnIdle, so with both at 0.3 the second wait in AutoReturnToIdle
    /// is zero.
    /// </summary>
    public static float DELAY_TO_RETURN_IDLE = 0.3f;
    public bool isAttacking;
    protected IEnumerator autoReturnIdle;
    protected bool checkNearPlayer;
    private string origionalDirection;
    public bool isStun;

    private void Update()
    {
        detector.DrawRay(rayOrigion.position, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
        if (isRunning && !isAttacking && !isDie && !isStun)
        {
            // Translate defaults to local space, so the walk direction follows the object's
            // rotation and the sign of moveSpeed.
            transform.Translate(new Vector2(moveSpeed * Time.deltaTime, 0));
        }
        hits = detector.DetectedCollision(rayOrigion.position, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
        checkNearPlayer = false;
        // At least two hits are required; a single hit is ignored even when it is the player.
        if (hits.Length > 1)
        {
            foreach (RaycastHit2D hit in hits)
            {
                if (hit.collider.tag == "Player")
                {
                    isRunning = false;
                    isNearPlayer = true;
                    checkNearPlayer = true;
                    break;
                }
            }
        }
        // checkNearPlayer is reset each frame, so once the player leaves the ray the robot walks
        // again.
        if (!checkNearPlayer)
        {
            isNearPlayer = false;
            isRunning = true;
        }
        if (isNearPlayer && !isAttacking && !isDie && !isStun)
        {
            Attack();
        }
    }

    protected void Attack()
    {
        isAttacking = true;
        animator.Play("SkillAttack");
        // Kept in a field so GetHit can stop this exact coroutine before starting a new one.
        autoReturnIdle = AutoReturnToIdle();
        StartCoroutine(autoReturnIdle);
    }

    public void Shoot()
    {
        GameObject projectile = Instantiate(skillObject, spawmSkillPoint.position, spawmSkillPoint.rotation);
        // SendMessage needs a SetSide receiver on the spawned object; the projectile takes the
        // robot's side.
        projectile.SendMessage("SetSide", currentSide);
        SoundManager.Instance.MakeThrowSound();
    }

    public void CastAttack()
    {
        // Re-casts the ray at the moment of the strike, so a player who left range in between is
        // not hit.
        hits = detector.DetectedCollision(rayOrigion.position, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
        if (hits.Length > 1)
        {
            foreach (RaycastHit2D hit in hits)
            {
                if (hit.collider.tag == "Player")
                {
                    SoundManager.Instance.MakeRandomHitSound();
                    hit.collider.GetComponent<AbstractPlayerController>().Die(currentSide);
                    break;
                }
            }
        }
    }

    protected IEnumerator AutoReturnToIdle()
    {
        yield return new WaitForSeconds(smallDelayAfterAttack);
        animator.Play("Idle");
        yield return new WaitForSeconds(delayToReturnIdle - DELAY_TO_RETURN_IDLE);
        // Clearing isAttacking lets Update call Attack again on the next frame the player is in
        // the ray.
        isAttacking = false;
        if (!isNearPlayer)
        {
            animator.Play("Running");
        }
    }

    public override void Die(float xForce, float yForce)
    {
        base.Die();
        if (isDie)
        {
            return;
        }
        // With the default health of 1, a single call kills it.
        health--;
        if (health > 0)
        {
            isStun = true;
            // Stops AutoReturnToIdle, so isAttacking keeps its value until EndStun clears it
            // together with isStun.
            StopAllCoroutines();
            animator.Play("GetHit");
        }
        else
        {
            SoundManager.Instance.MakeExplosionSound();
            StopAllCoroutines();
            isDie = true;
            gameObject.tag = "Enemy_Die";
            GetComponent<ItemDrop>().DropItem();
            animator.Play("Dying");
        }
    }

    public override void Die()
    {
        base.Die();
        if (isDie)
        {
            return;
        }
        health--;
        if (health > 0)
        {
            isStun = true;
            StopAllCoroutines();
            animator.Play("GetHit");
        }
        else
        {
            SoundManager.Instance.MakeExplosionSound();
            StopAllCoroutines();
            isDie = true;
            gameObject.tag = "Enemy_Die";
            GetComponent<ItemDrop>().DropItem();
            animator.Play("Dying");
            RealDie();
        }
    }

    public override void Die(int damage)
    {
        base.Die();
        if (isDie)
        {
            return;
        }
        // Health 3 with damage 5 drops to -2 and takes the death branch.
        health-=damage;
        if (health > 0)
        {
            isStun = true;
            StopAllCoroutines();
            animator.Play("GetHit");
        }
        else
        {
            SoundManager.Instance.MakeExplosionSound();
            StopAllCoroutines();
            isDie = true;
            gameObject.tag = "Enemy_Die";
            GetComponent<ItemDrop>().DropItem();
            animator.Play("Dying");
            RealDie();
        }
    }

    /// <summary>
    /// Kills outright whatever health remains and, unlike the other overloads, does not call
    /// base.Die.
    /// </summary>
    public override void DieBySkill()
    {
        if (isDie)
        {
            return;
        }
        health = 0;
        StopAllCoroutines();
        isDie = true;
        gameObject.tag = "Enemy_Die";
        GetComponent<ItemDrop>().DropItem();
        SoundManager.Instance.MakeExplosionSound();
        animator.Play("Dying");
        RealDie();
    }

    public void GetHit()
    {
        StopCoroutine(autoReturnIdle);
        animator.Play("GetHit");
        autoReturnIdle = AutoReturnToIdle();
        StartCoroutine(autoReturnIdle);
    }

    /// <summary>
    /// Slides one unit toward currentSide at 10 units per second. It then waits 0.2 seconds, plays
    /// Idle if still alive, and waits another 0.5 seconds before ending.
    /// </summary>
    public IEnumerator PullBack()
    {
        float curX = transform.position.x;
        float deltaX;
        if (currentSide == "left")
        {
            deltaX = -1;
        }
        else
        {
            deltaX = 1;
        }
        Vector2 targetPoint = new Vector2(curX + deltaX, transform.position.y);
        while (currentSide == "left" ? transform.position.x > targetPoint.x : transform.position.x < targetPoint.x && !isDie)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPoint, 10 * Time.deltaTime);
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        if (!isDie)
        {
            animator.Play("Idle");
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Only changes the string used for the ray direction; it does not rotate the object.
    /// </summary>
    protected void ChangeDirection(string direction)
    {
        if (currentDirection == direction)
        {
            return;
        }
        currentDirection = direction;
    }

    /// <summary>
    /// The robot faces away from its side: side "right" gives direction "left", and the reverse.
    /// </summary>
    public void SetSide(string side)
    {
        currentSide = side;
        if (side == "right")
        {
            currentDirection = "left";
        }
        else
        {
            currentDirection = "right";
        }
    }

    public virtual void MulSpeed(float ratio)
    {
        // A ratio of 0 stops walking and a negative ratio reverses it.
        moveSpeed *= ratio;
    }

    public void EndStun()
    {
        isStun = false;
        isAttacking = false;
    }

    protected string GetDirection()
    {
        // Reads the quaternion's y component, not an angle: it is 0 for no rotation and 1 for a
        // 180-degree turn about y, so an unturned robot reports "left".
        if (gameObject.transform.rotation.y == 0)
        {
            return "left";
        }
        return "right";
    }

    /// <summary>
    /// Moving to the opposite box point wraps the robot from one edge to the other; a dead robot is
    /// not moved.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (isDie)
        {
            return;
        }
        if (GetDirection() == "right")
        {
            if (other.tag == "BoxPointRight")
            {
                gameObject.transform.position = BoxPointLeft.instance.gameObject.transform.position;
            }
        }
        else
        {
            if (other.tag == "BoxPointLeft")
            {
                gameObject.transform.position = BoxPointRight.instance.gameObject.transform.position;
            }
        }

    }

    public void RemoveRobot()
    {
        Destroy(gameObject);
    }
}
