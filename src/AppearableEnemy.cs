/*
 * Extends the base enemy so that it neither walks nor reacts to the player until isAppear is set.
 * Appear either starts a skill attack, after which FinishSkillAttack sets isAppear, or sets
 * isAppear at once and starts running. Shoot spawns the skill object.
 */
using UnityEngine;

public class AppearableEnemy : EnemyScript {

    public GameObject skillObject;
    public Transform spawmSkillPoint;
    public bool isAppear;
    public float percent_skill_attack;

    protected void Awake()
    {
        base.Awake();
        // Random.value above 0.8 gives about a one-in-five chance of a 20% speed boost, for
        // example 2 becoming 2.4.
        if (Random.value > 0.8f)
        {
            moveSpeed *= 1.2f;
        }
    }

    // Update is called once per frame
    void Update () {

        detector.DrawRay (rayOrigion.position, (currentDirection == "right") ? Vector2.right : Vector2.left, attackLength);

		if (isRunning && !isAttacking && !isDie && isAppear) {
			transform.Translate (new Vector2 (moveSpeed * Time.deltaTime, 0));
		}

		hits = detector.DetectedCollision (rayOrigion.position, (currentDirection == "right") ? Vector2.right : Vector2.left, attackLength);

        checkNearPlayer = false;

        // Before the enemy appears, the player search is skipped, so isNearPlayer is reset and no
        // Attack starts.
        if (hits.Length > 1 && isAppear)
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

		if (isNearPlayer && !isAttacking && !isDie) {
			Attack ();
		}
	}

    public void Appear()
    {
        if (isDie)
        {
            return;
        }

        // The skill attack plays when the roll exceeds percent_skill_attack, so a value of 0.7
        // gives it a 30% chance.
        if (Random.value > percent_skill_attack)
        {
            animator.Play("SkillAttack");
        }
        else
        {
            isAppear = true;
            animator.Play("Running");
        }
    }

    public void FinishSkillAttack()
    {
        if (!isDie)
        {
            animator.Play("Running");
        }
        isAppear = true;
    }

    public void Shoot()
    {
        GameObject skill = Instantiate(skillObject, spawmSkillPoint.position, spawmSkillPoint.rotation);
        // The spawned object is told this enemy's side through SetSide.
        skill.SendMessage("SetSide", currentSide);
    }
}
