/*
 * A projectile that slides along its local x axis until it touches an enemy, then plays its
 * explosion animation in place and kills enemies by skill until Dissapear is called. It destroys
 * itself when no camera sees it any more, or when Remove or RemoveObject is called.
 */
using UnityEngine;

public class MiniBlast : MonoBehaviour
{
    public string name = "Explosion";
    public string direction;
    public float moveSpeed;
    public bool hasExplosion;
    public bool hasFinishExplosion;
    private void Update()
    {
        if (!hasExplosion)
        {
            transform.Translate(new Vector2(moveSpeed * Time.deltaTime, 0f));
        }
    }

    public void SetDirection(string direction)
    {
        this.direction = direction;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            if(!hasExplosion)
            {
                GetComponent<Animator>().Play(name);
                hasExplosion = true;
            }
            // Every enemy touched between the first contact and the Dissapear call dies, not only
            // the first one.
            if (!hasFinishExplosion)
            {
                other.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
            }
        }
    }

    public void RemoveObject()
    {
        Destroy(gameObject);
    }

    public void Dissapear()
    {
        hasFinishExplosion = true;
    }

    public void MakeExplosionSound()
    {
        SoundManager.Instance.MakeSusanooAttackSound();
    }

    public void MakeBlastSound()
    {
        SoundManager.Instance.MakeBlastSound();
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
