/*
 * A timed fire skill object. Enabling it starts a coroutine that plays End after skillTime
 * seconds, Hide deactivates it, and OnDisable restores startSprite so the next enable starts from
 * that sprite. Enemies die by skill when they touch its trigger, or when CastFireAttack casts a
 * ray of fireLength in the facing direction.
 */
using UnityEngine;
using System.Collections;

public class tCocScrip : MonoBehaviour
{
    public Transform rayOrigion;
    public float rayLength;
    public float fireLength;
    public float skillTime;

    private RaycastHit2D[] hits;

    public Sprite startSprite;

    public GameObject smoke;
    public Transform smokeTransform;
    
	void Update () {
        Debug.DrawRay(rayOrigion.position, GetDirection()*fireLength, Color.red);
	}

    void OnEnable()
    {
        // Deactivating the GameObject stops its coroutines, so each enable restarts the full
        // skillTime wait.
        StartCoroutine("AutoFinish");
    }

    void OnDisable()
    {
        GetComponent<SpriteRenderer>().sprite = startSprite;
    }

    public void ShowSmoke()
    {
        smoke.transform.position = smokeTransform.position;
        smoke.transform.rotation = smokeTransform.rotation;
        smoke.SetActive(true);
    }

    IEnumerator AutoFinish()
    {
        yield return new WaitForSeconds(skillTime);
        GetComponent<Animator>().Play("End");

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void CastFireAttack()
    {
        hits = Physics2D.RaycastAll(rayOrigion.position, GetDirection(), fireLength);
        // The kill loop runs only when the ray reports at least two hits.
        if (hits.Length > 1)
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

    public Vector2 GetDirection()
    {
        // Uses the object's own rotation: a y component of 0 (no yaw) faces right, and a 180° yaw
        // (y = 1) faces left.
        if (transform.rotation.y == 0f)
        {
            return Vector2.right;
        }
        return -Vector2.right;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            SoundManager.Instance.MakeRandomHitSound();
            SpecialEffectsHelper.Instance.GenRandomEffect(other.gameObject);
            other.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
        }
    }
}
