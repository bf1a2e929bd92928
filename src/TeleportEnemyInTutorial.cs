/*
 * A tutorial enemy that takes several hits. Each non-lethal hit plays a teleport animation and
 * retags the object, so checks for the Enemy tag skip it. Teleport then moves it to the opposite
 * side of the player and reopens tap input. The final hit runs the base death, drops an item and
 * knocks the body up and away.
 */
using UnityEngine;

public class TeleportEnemyInTutorial : EnemyInTutorial
{
    public float teleportDistance;
    public bool isTeleporting;

    public void Teleport()
    {
        TutorialControler.instance.ChangeSide();
        TutorialControler.instance.ShowHand();
        SoundManager.Instance.MakeTeleportSound();
        Vector3 leftVector;
        Vector3 rightVector;
        // When the player object is named SageNaruto, its parent's position supplies the x
        // coordinate; the enemy keeps its own height.
        if(PlayerController.Instance.gameObject.name == "SageNaruto")
        {
            leftVector = new Vector3(PlayerController.Instance.transform.parent.position.x - teleportDistance, gameObject.transform.position.y, 0f);
            rightVector = new Vector3(PlayerController.Instance.transform.parent.position.x + teleportDistance, gameObject.transform.position.y, 0f);
        }
        else
        {
            leftVector = new Vector3(PlayerController.Instance.transform.position.x - teleportDistance, gameObject.transform.position.y, 0f);
            rightVector = new Vector3(PlayerController.Instance.transform.position.x + teleportDistance, gameObject.transform.position.y, 0f);
        }
        // From the right, it lands teleportDistance to the left of the player, facing right
        // (rotated 180° about y). From the left, it lands the same distance to the right, facing
        // left.
        if (currentSide == "right")
        {
            transform.position = leftVector;
            ChangeDirection("right");
            transform.rotation = Quaternion.Euler(new Vector3(0f,180f,0f));
            animator.Play("Appear");
            currentSide = "left";
        }
        else
        {
            transform.position = rightVector;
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
        isAttacking = false;
    }

    public override void Die()
    {
        float xAdd = 220f;
        float yAdd = 300f;
        if (isDie)
        {
            return;
        }
        // Example: with health 3, the first hit leaves 2 and teleports, the second leaves 1 and
        // teleports, and the third reaches 0 and dies.
        health--;
        if (health > 0)
        {
            StopAllCoroutines();
            isTeleporting = true;
            animator.Play("Teleport");
            gameObject.tag = "Teleporting";
        }
        else
        {
            base.Die();
            StopAllCoroutines();
            isDie = true;
            gameObject.tag = "Enemy_Die";
            GetComponent<ItemDrop>().DropItem();
            // The knockback pushes away from the player: an enemy on the right gets +220 on x, one
            // on the left gets -220, and both get 300 upward.
            if (currentSide == "right")
            {
                ChangeDirection("left");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(xAdd, yAdd));
            }
            else
            {
                ChangeDirection("right");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(-xAdd, yAdd));
            }
        }
        
    }
}
