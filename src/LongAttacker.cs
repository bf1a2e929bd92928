/*
 * Enemy that halts briefly when it first sees the player from far away, then walks in and attacks
 * at close range like the base enemy. Start picks a long ray, the first player hit in Update
 * zeroes speed and shortens the ray, and StartMoveAgain restores the speed after timeStop.
 */
using UnityEngine;
using System.Collections;

public class LongAttacker : EnemyScript {

    public bool hasStop;
    protected float distanceWhenStop;
    public float originalSpeed;
    protected float timeStop = 0.3f;
    public bool hasTouchPlayer;

    public float originalAttackLength = 0.4f;

    void Start()
    {

        // For example, a roll of 3.0 means the first stop happens when the player is within 3.0
        // units of the ray origin.
        distanceWhenStop = UnityEngine.Random.Range(2.5f, 3.5f);
        attackLength = distanceWhenStop;
        originalSpeed = moveSpeed;

    }

    // Update is called once per frame
    void Update()
    {

        detector.DrawRay(rayOrigion.position, (currentDirection == "right") ? Vector2.right : Vector2.left, attackLength);

        if (isRunning && !isAttacking && !isDie && !isStun)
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
                        // checkNearPlayer stays false on this branch, so isRunning turns true
                        // again in the same frame; the pause comes only from moveSpeed being 0 for
                        // timeStop, 0.3 s.
                        isRunning = false;                        
                        attackLength = originalAttackLength;
                        moveSpeed = 0;
						StartCoroutine ("StartMoveAgain");
                        break;
                    }
                    else
                    {
                        // After the first stop, a hit with the short ray takes the normal
                        // near-player attack path.
                        isRunning = false;
                        isNearPlayer = true;
                        checkNearPlayer = true;
                        break;
                    }                    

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

	public IEnumerator StartMoveAgain(){
        yield return new WaitForSeconds(timeStop);
        moveSpeed = originalSpeed;
    }
   
}
