/*
 * A projectile that moves along its local x axis. The first enemy it touches sets off its
 * explosion animation and sound and slows it to 1.5. From then on, every enemy it touches dies by
 * skill, including that first one. It destroys itself off screen or through Remove or
 * RemoveObject.
 */
using UnityEngine;

public class ShirukenRasegan : MonoBehaviour {
    public string name = "Explosion";
    public float moveSpeed;
    public bool hasExplosion;


	void Update () {
        transform.Translate(new Vector2(moveSpeed * Time.deltaTime, 0f));
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            if (!hasExplosion)
            {
                GetComponent<Animator>().Play(name);
                hasExplosion = true;
                MakeExplosionSound();
                moveSpeed = 1.5f;
            }
            
            if (hasExplosion)
            {
                other.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
            }
        }
    }



    public void RemoveObject()
    {
        Destroy(gameObject);
    }

    public void MakeExplosionSound()
    {
        SoundManager.Instance.MakeSusanooAttackSound();
    }

    public void Remove()
    {
        Destroy(gameObject);
    }
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
