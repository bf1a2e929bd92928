/*
 * While isAttacking is set, raycasts each frame from rayOrigion in the direction the parent faces
 * and kills every enemy the ray crosses, with a hit sound and effect. Its other methods toggle the
 * player's hit immunity and the attack window, shift the skill up by deltaYTeleport, and slow or
 * restore global time; SkillCenter's return step sets canGetHit back to true.
 */
using UnityEngine;

public class RaseganCenter : SkillCenter
{
    public float deltaYTeleport;
    public Transform rayOrigion;
    public float length;

    public bool isAttacking;
    private RaycastHit2D[] hits;

	void Update()
	{
	    if (isAttacking)
	    {
	        hits = Physics2D.RaycastAll(rayOrigion.position, GetRayDirection(), length);
            if (hits.Length > 0)
            {
                foreach (RaycastHit2D hit in hits)
                {
                    if (hit.collider.tag == "Enemy")
                    {
                        SoundManager.Instance.MakeRandomHitSound();
                        SpecialEffectsHelper.Instance.GenRandomEffect(hit.collider.gameObject);
                        hit.collider.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
                    }
                }
            }
	    }
	}

    public void SetInvisible()
    {
        PlayerController.Instance.canGetHit = false;
    }

    public void SetVisible()
    {
        PlayerController.Instance.canGetHit = true;
    }

    public void SetAttacking()
    {
        isAttacking = true;
    }

    public void SetNonAttack()
    {
        isAttacking = false;
    }
		
    public Vector2 GetRayDirection()
    {
        // A quaternion's y component is 0 with no yaw and 1 after a 180° turn about y, so a turned
        // parent aims the ray left.
        if (transform.parent.rotation.y == 0f)
        {
            return Vector2.right;
        }
        return -Vector2.right;
    }

    public void Teleport()
    {
        Vector2 currentPosition = transform.position;
        currentPosition.y += deltaYTeleport;
        transform.position = currentPosition;
    }

    public void PauseTimeWhenUseSkill()
    {
        // At 0.1, game time runs at a tenth of normal speed, slowing Time.deltaTime-based
        // movement, until ResumeTime sets it back to 1.
        Time.timeScale = 0.1f;
    }

    public void ResumeTime()
    {
        Time.timeScale = 1f;
    }
}
