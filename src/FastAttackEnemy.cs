/*
 * Enemy that spots the player from a random distance, stops to prepare, then dashes and kills on
 * contact. Start sets a long detection ray. The first player hit in Update stops the enemy and
 * shortens the ray, FastAttack sends it running at fastAttackSpeed, and the next hit with the
 * short ray sends Die to the player once. Passing a box point resets that once-only flag.
 */
using UnityEngine;

public class FastAttackEnemy : EnemyScript {

    public bool hasStop;
    protected float distanceWhenStop;
    public float originalSpeed;
    public float fastAttackSpeed;
    public bool hasTouchPlayer;

    public float originalAttackLength = 0.4f;

    void Start()
    {
        
        // A random stop distance, for example 3.0, becomes the starting ray length so the player
        // is seen from far away.
        distanceWhenStop = UnityEngine.Random.Range(2.7f, 3.5f);
        attackLength = distanceWhenStop;
        originalSpeed = moveSpeed;
        
    }

    // Update is called once per frame
    void Update()
    {

        detector.DrawRay(rayOrigion.position, (currentDirection == "right") ? Vector2.right : Vector2.left, attackLength);

        if (isRunning && !isAttacking && !isDie)
        {
            transform.Translate(new Vector2(moveSpeed * Time.deltaTime, 0));
        }

        hits = detector.DetectedCollision(rayOrigion.position, (currentDirection == "right") ? Vector2.right : Vector2.left, attackLength);
        checkNearPlayer = false;
        if (hits.Length > 1 && !isDie)
        {
            foreach (RaycastHit2D hit in hits)
            {
                if (hit.collider.tag == "Player")
                {

                    if (!hasStop)
                    {
                        hasStop = true;
                        isRunning = false;
                        animator.Play("PrepareFastAttack");
                        // The ray shrinks to originalAttackLength, so the later kill happens only
                        // near contact.
                        attackLength = originalAttackLength;
                        moveSpeed = 0;
                        break;
                    }

                    // hasTouchPlayer limits the dash to one kill until the enemy wraps at a box
                    // point.
                    if (!hasTouchPlayer)
                    {
                        hasTouchPlayer = true;
                        hit.collider.gameObject.SendMessage("Die", currentSide);
                        break;
                    }
                }

                // Any hit that carries ClayRet, apart from a player the loop has already stopped
                // on, is exploded at once.
                if (hit.collider.gameObject.GetComponent<ClayRet>() != null)
                {
                    hit.collider.gameObject.GetComponent<ClayRet>().ExplosionImmediately();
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

    public void OnTriggerEnter2D(Collider2D other){

        if (isDie)
        {
            return;
        }

        if (other.tag == "BoxPointRight" && GetDirection() == "right")
        {
            gameObject.transform.position = BoxPointLeft.instance.gameObject.transform.position;
            // Clearing hasTouchPlayer lets the dash kill again after the wrap; hasStop stays set.
            hasTouchPlayer = false;
        }
        else if (other.tag == "BoxPointLeft" && GetDirection() == "left")
        {
            gameObject.transform.position = BoxPointRight.instance.gameObject.transform.position;
            hasTouchPlayer = false;
            
        }

    }

	public void FastAttack(){
        if (!isDie)
        {
            isRunning = true;
            animator.Play("FastAttack");
            moveSpeed = fastAttackSpeed;
        }
    }

    /// <summary>
    /// Keeps all speeds in step: moveSpeed 2, fastAttackSpeed 8 and ratio 1.5 give moveSpeed 3,
    /// originalSpeed 3 and fastAttackSpeed 12.
    /// </summary>
    public override void MulSpeed(float ratio)
    {
        moveSpeed *= ratio;
        originalSpeed = moveSpeed;
        fastAttackSpeed *= ratio;
    }

}
