/*
 * A thrown projectile that moves by moveSpeedX and moveSpeedY per second. Each enemy it touches
 * gets a sword effect, a call to Die and a hit sound. Without hasExplosionEffect it is destroyed
 * at once. With it, the projectile stops and plays Explosion, still killing any enemy that touches
 * it, until RemoveObject or leaving view destroys it.
 */
using UnityEngine;

public class ThrowItem : MonoBehaviour {

    public float moveSpeedX;
    public float moveSpeedY;
    public bool hasExplosionEffect;
	void Update () {
        transform.Translate(new Vector2(moveSpeedX*Time.deltaTime,moveSpeedY*Time.deltaTime));
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            SpecialEffectsHelper.Instance.GenSwordSkillEffect(other.gameObject);
            other.gameObject.GetComponent<AbstractEnemyScript>().Die();
            SoundManager.Instance.MakeRandomHitSound();
            if (hasExplosionEffect)
            {
                moveSpeedX = 0;
                moveSpeedY = 0;
                GetComponent<Animator>().Play("Explosion");
            }
            else
            {
                Destroy(gameObject);
            }
            
        }
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    public void RemoveObject()
    {
        Destroy(gameObject);
    }
}
