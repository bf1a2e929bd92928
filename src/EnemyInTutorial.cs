/*
 * Drives a scripted tutorial enemy. It walks forward until its ray finds the player, then stops
 * and passes the next prompt to TutorialControler. Once it dies, it asks the controller for the
 * next step or, for the last enemy, the finish panel. The hasStop and hasCallNextState flags make
 * each of those hand-offs happen once per enemy.
 */
using UnityEngine;

public class EnemyInTutorial : EnemyScript
{
    public bool hasStop;
    public bool isLastEnemy;
    private bool hasCallNextState;
    private void Update()
    {
        detector.DrawRay(rayOrigion.position, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);

        if (isRunning && !isDie)
        {
            transform.Translate(new Vector2(moveSpeed * Time.deltaTime, 0));
        }

        hits = detector.DetectedCollision(rayOrigion.position, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
        checkNearPlayer = false;
        // The player check runs only when the ray reports at least two hits. The break stops at
        // the first player hit, so the tutorial text advances once.
        if (hits.Length > 1)
        {
            foreach (RaycastHit2D hit in hits)
            {
                if (hit.collider.tag == "Player" && !hasStop)
                {
                    TutorialControler.instance.ChangeTutorialText();
                    hasStop = true;
                    isRunning = false;
                    if (!isLastEnemy)
                    {
                        TutorialControler.instance.canClick = true;
                        TutorialControler.instance.ShowHand();
                    }
                    else
                    {
                        TutorialControler.instance.EnableSKillBtn();
                    }
                    break;
                }
            }
        }
        if (isDie && !hasCallNextState)
        {
            if(!isLastEnemy)
            {
                TutorialControler.instance.NextStep();
            }
            else
            {
                TutorialControler.instance.ShowFinishPanel();
            }
            hasCallNextState = true;
        }
    }
}
