/*
 * Enemy that, when hit with health to spare, plays a teleport animation and reappears beside the
 * player on the opposite side; on its last hit it is knocked back while dying. Update mirrors the
 * walking and ray check of the base enemy but suspends walking and player detection while
 * isTeleporting. SetNonTeleporting and ChangeTagToAppear restore the normal state and tag.
 */
using UnityEngine;

public class TeleportableEnemy : EnemyScript
{
    public bool isTeleporting;
    public float teleportDistance;

    void Update()
    {
        detector.DrawRay(rayOrigion.position, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
        if (isRunning && !isAttacking && !isDie && !isTeleporting)
        {
            transform.Translate(new Vector2(moveSpeed * Time.deltaTime, 0));
        }
        hits = detector.DetectedCollision(rayOrigion.position, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
        checkNearPlayer = false;
        // Skipping detection while teleporting leaves isNearPlayer false, so the attack check
        // below cannot fire until teleporting ends.
        if (hits.Length > 1 && !isTeleporting)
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
        if (!checkNearPlayer)
        {
            isNearPlayer = false;
            isRunning = true;
        }
        
        if (isNearPlayer && !isAttacking && !isDie)
        {
            Attack();
        }
    }

    public void Teleport()
    {
        SoundManager.Instance.MakeTeleportSound();
        Vector3 targetPosRight;
        Vector3 targetPosLeft;

        // For a player object with this exact name, the parent's position is used instead of the
        // player's own.
        if (PlayerController.Instance.gameObject.name == "SageNaruto")
        {
            targetPosLeft = new Vector3(PlayerController.Instance.transform.parent.position.x - teleportDistance, gameObject.transform.position.y, 0);
            targetPosRight = new Vector3(PlayerController.Instance.transform.parent.position.x + teleportDistance, gameObject.transform.position.y, 0);
        }
        else
        {
            targetPosLeft = new Vector3(PlayerController.Instance.transform.position.x - teleportDistance, gameObject.transform.position.y, 0);
            targetPosRight = new Vector3(PlayerController.Instance.transform.position.x + teleportDistance, gameObject.transform.position.y, 0);
        }

        // With the player at x 0, teleportDistance 2 and currentSide "right", it lands at x -2,
        // faces right through a 180-degree turn, and its side becomes "left". It keeps its own y
        // and sets z to 0.
        if (currentSide == "right")
        {
            transform.position = targetPosLeft;

            ChangeDirection("right");
            transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            animator.Play("Appear");
            currentSide = "left";
        }
        else
        {
            transform.position = targetPosRight;
            animator.Play("Appear");
            ChangeDirection("left");
            transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            currentSide = "right";
        }
    }

    public void ChangeTagToAppear()
    {
        gameObject.tag = "Enemy";
    }

    public void SetNonTeleporting()
    {
        isTeleporting = false;
        // Clearing isAttacking as well lets Update start a new attack once the player is in the
        // ray.
        isAttacking = false;
    }

    public override void Die()
    {
        float power = 220;
        float jumpPower = 300;
        if (isDie)
        {
            return;
        }

        health--;
        if (health > 0)
        {
            StopAllCoroutines();
            // The "Teleporting" tag replaces "Enemy" until ChangeTagToAppear sets it back.
            isTeleporting = true;
            animator.Play("Teleport");
            gameObject.tag = "Teleporting";
        }
        else
        {
            StopAllCoroutines();
            isDie = true;
            gameObject.tag = "Enemy_Die";
            GetComponent<ItemDrop>().DropItem();
            // The force is +220 on x when dying on the right side and -220 on the left, with 300
            // upward in both cases.
            if (currentSide == "right")
            {
                ChangeDirection("left");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(power, jumpPower));
            }
            else
            {
                ChangeDirection("right");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(-power, jumpPower));
            }
            RealDie();
        }
    }

}
