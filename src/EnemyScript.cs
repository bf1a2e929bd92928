/*
 * Drives a melee enemy that walks, stops and attacks when a ray finds the player, takes hits with
 * a stun and pull-back, and dies with a knock-back. Each frame, Update casts the detector ray,
 * moves while running, starts Attack and counts down any stun. The attack coroutine later clears
 * isAttacking, and CastAttack repeats the ray at the moment of the strike. Die, Die(int) and
 * DieBySkill share the death path, while OnTriggerEnter2D wraps the enemy between the two box
 * points. Direction and side are strings compared with "right" and "left".
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : AbstractEnemyScript {

	public Transform rayOrigion;
	public bool isDie;
	public float moveSpeed;
	public bool isRunning;
	public bool isNearPlayer;
	public float attackLength;
	public float smallDelayAfterAttack;
	public bool isAttacking;
 
	/// <summary>
	/// Holds the running AutoReturnToIdle so that GetHit can stop and replace it.
	/// </summary>
	protected IEnumerator autoReturnIdle;
	/// <summary>
	/// Set in a frame only when the ray finds the player; otherwise Update resets isNearPlayer and
	/// resumes running.
	/// </summary>
	protected bool checkNearPlayer;
    
    // the enemy health
    public int health = 1;

    public string currentDirection = "right";
    public string currentSide = "right";

    private string origionalDirection;

	public float delayToReturnIdle = 0.3f;

    public bool isStun;
    public float stunCooldown;
    public float MAX_STUN_COOLDOWN;
    public static float DELAY_TO_RETURN_IDLE = 0.3f;

    public float deltaXPullback;

    public float speedPullBack;

    
   

    // Update is called once per frame
    void Update()
    {
        detector.DrawRay(rayOrigion.position, (currentDirection == "right") ? Vector2.right : Vector2.left, attackLength);
        if (isRunning && !isAttacking && !isDie && !isStun)
        {
            // Translate works in local space, so the transform's facing decides which way a
            // positive moveSpeed goes.
            Vector2 target = new Vector2(moveSpeed * Time.deltaTime, 0);
            transform.Translate(target);
            
            
        }

        hits = detector.DetectedCollision(rayOrigion.position, (currentDirection == "right") ? Vector2.right : Vector2.left, attackLength);
        checkNearPlayer = false;
        // A single hit is ignored; the player is looked for only when the ray returns two or more
        // hits.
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

        if (!checkNearPlayer)
        {
            isNearPlayer = false;
            isRunning = true;
        }

        if (isNearPlayer && !isAttacking && !isDie && !isStun)
        {
            Attack();
        }

        if (isStun)
        {

            stunCooldown -= Time.deltaTime;
            // Example: with MAX_STUN_COOLDOWN 1, the stun ends about one second after the hit.
            if (stunCooldown < 0)
            {
                EndStun();
            }
        }

    }

	protected void Attack(){
		// isAttacking is set before the coroutine starts, so the next Update does not begin a
		// second attack.
		isAttacking = true;
		animator.Play ("Attack");
		autoReturnIdle = AutoReturnToIdle ();
		StartCoroutine (autoReturnIdle);

	}

	/// <summary>
	/// Repeats the ray check at strike time, so a player who has left the range is not hit; only
	/// the first Player collider found is killed, with this enemy's side.
	/// </summary>
	public void CastAttack(){
		hits = detector.DetectedCollision (rayOrigion.position, (currentDirection == "right") ? Vector2.right : Vector2.left, attackLength);
		if (hits.Length > 1) {
			foreach (RaycastHit2D hit in hits) {
				if (hit.collider.tag == "Player") {
					SoundManager.Instance.MakeRandomHitSound ();
					hit.collider.gameObject.GetComponent<AbstractPlayerController> ().Die (currentSide);
					break;
				}
			}
		}
	}

    protected IEnumerator AutoReturnToIdle()
    {
        yield return new WaitForSeconds(smallDelayAfterAttack);
        animator.Play("Idle");
        // This wait is delayToReturnIdle minus DELAY_TO_RETURN_IDLE. With the default 0.3 there is
        // no extra delay.
        yield return new WaitForSeconds(delayToReturnIdle - DELAY_TO_RETURN_IDLE);
        // Clears the attack lock and plays Running only if the player has moved away; otherwise
        // the next Update starts another Attack.
        isAttacking = false;
        if (!isNearPlayer)
        {
            animator.Play("Running");
        }
    }

    public override void Die()
    {
        float speed_x = 220;
        float speed_y = 300;

        if (isDie)
        {
            return;
        }

        // Example: health 3 drops to 2, which gives a stun and pull-back; at health 1 the hit
        // reaches 0 and the enemy dies.
        health--;

        if (health > 0)
        {
            isStun = true;
            isRunning = false;
            // This also cancels AutoReturnToIdle, so an attacking enemy's isAttacking stays true
            // until EndStun clears it.
            StopAllCoroutines();
            animator.Play("GetHit");
            stunCooldown = MAX_STUN_COOLDOWN;
            StartCoroutine("PullBack");

        }
        else
        {
            StopAllCoroutines();
            isDie = true;
            // Because isDie is now true, every later Die, DieBySkill or trigger call on this enemy
            // returns at once.
            gameObject.tag = "Enemy_Die";
            GetComponent<ItemDrop>().DropItem();

            // The enemy is flung away from its side: side "right" pushes it toward +x with force
            // (220, 300), and side "left" pushes it toward -x.
            if (currentSide == "right")
            {
                ChangeDirection("left");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(speed_x, speed_y));
            }
            else
            {
                ChangeDirection("right");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(-speed_x, speed_y));
            }

            RealDie();
        }

    }

    /// <summary>
    /// Works like Die but subtracts damage; for example, health 2 with damage 3 leaves -1, which
    /// takes the death path.
    /// </summary>
    public override void Die(int damage){

        float speed_x = 220;
        float speed_y = 300;

        if (isDie)
        {
            return;
        }

        health -= damage;

        if (health > 0) {
            isStun = true;
            isRunning = false;
            StopAllCoroutines();
            animator.Play("GetHit");
            stunCooldown = MAX_STUN_COOLDOWN;
            StartCoroutine("PullBack");
        }
        else
        {
            StopAllCoroutines();
            isDie = true;
            gameObject.tag = "Enemy_Die";
            GetComponent<ItemDrop>().DropItem();

            if (currentSide == "right")
            {
                ChangeDirection("left");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(speed_x, speed_y));
            }
            else
            {
                ChangeDirection("right");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(-speed_x, speed_y));
            }

            RealDie();
        }

    }

    /// <summary>
    /// Kills outright whatever health remains, with no stun step.
    /// </summary>
    public override void DieBySkill()
    {
        float speed_x = 220;
        float speed_y = 300;

        if (isDie)
        {
            return;
        }

        health = 0;
        StopAllCoroutines();
        isDie = true;
        gameObject.tag = "Enemy_Die";
        GetComponent<ItemDrop>().DropItem();

        if (currentSide == "right")
        {
            ChangeDirection("left");
            animator.Play("Dying");
            rig2D.AddForce(new Vector2(speed_x, speed_y));
        }
        else
        {
            ChangeDirection("right");
            animator.Play("Dying");
            rig2D.AddForce(new Vector2(-speed_x, speed_y));
        }

        RealDie();
    }

    public void GetHit()
    {
        // The pending return-to-idle is replaced, so isAttacking is cleared on the new timer after
        // the hit animation.
        StopCoroutine(autoReturnIdle);
        animator.Play("GetHit");
        autoReturnIdle = AutoReturnToIdle();
        StartCoroutine(autoReturnIdle);
    }

    public IEnumerator PullBack()
    {
        // Example: side "right", x 5 and deltaXPullback 1 give a target x of 6, reached at
        // speedPullBack units per second.
        float curX = transform.position.x;
        float deltaX;

        if (currentSide == "left")
        {
            deltaX = -deltaXPullback;
        }
        else
        {
            deltaX = deltaXPullback;
        }

        Vector2 targetPoint = new Vector2(curX + deltaX, transform.position.y);
        // Operator precedence attaches !isDie only to the right-side comparison.
        while ((currentSide == "left") ? transform.position.x > targetPoint.x : transform.position.x < targetPoint.x && !isDie)
        {
            

            transform.position = Vector3.MoveTowards(transform.position, targetPoint, speedPullBack * Time.deltaTime);

            yield return null;
        }

        // After arriving, it waits 0.2 s and shows Idle if alive; the final 0.5 s wait has no step
        // after it.
        yield return new WaitForSeconds(0.2f);
        if (!isDie)
        {
            animator.Play("Idle");
        }
        yield return new WaitForSeconds(0.5f);

    }

    /// <summary>
    /// Only the direction string changes; the transform is not rotated here.
    /// </summary>
    protected void ChangeDirection(string direction)
    {
        if (currentDirection == direction)
        {
            return;
        }
        currentDirection = direction;        
    }

    public void SetSide(string side)
    {
        currentSide = side;

        // Direction is set opposite to side, so side "right" casts the ray to the left.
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
        moveSpeed *= ratio;

    }

    public void EndStun()
    {
        // Clearing isAttacking lets the next Update start a fresh attack if the player is still in
        // range.
        isStun = false;
        isAttacking = false;
        if (!isNearPlayer && !isDie)
        {
            animator.Play("Running");
        }
    }

    protected string GetDirection()
    {

        // Reads the raw quaternion y component: an unrotated transform gives 0 and "left", while a
        // 180 degree Y rotation (y = 1) gives "right".
        if (gameObject.transform.rotation.y == 0)
        {
            return "left";
        }
        else
        {
            return "right";
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {

        if (isDie)
        {
            return;
        }

        // Reaching the right box point while facing right moves the enemy to the left box point,
        // and the reverse holds for the left one, so it wraps around.
        if (other.tag == "BoxPointRight" && GetDirection() == "right")
        {
            gameObject.transform.position = BoxPointLeft.instance.gameObject.transform.position;
        }
        else if (other.tag == "BoxPointLeft" && GetDirection() == "left")
        {
            gameObject.transform.position = BoxPointRight.instance.gameObject.transform.position;
        }

    }
    
}
