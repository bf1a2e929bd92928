using UnityEngine;

/// <summary>
/// A clay the player throws. It flies along its local x and explodes on the first enemy it touches,
/// or where an enemy's ray or bomb finds it, and kills the enemies it touches.
/// </summary>
public class ClayRet : MonoBehaviour
{
	public bool hasExplosion;
	public float moveSpeed;

	void Update ()
	{
		if (!hasExplosion) {
			transform.Translate (new Vector2 (moveSpeed * Time.deltaTime, 0));
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Enemy") {
			ExplosionImmediately ();
			other.gameObject.GetComponent<AbstractEnemyScript> ().DieBySkill ();
		}
	}

	public void ExplosionImmediately ()
	{
		if (hasExplosion) {
			return;
		}
		hasExplosion = true;
		GetComponent<Animator> ().Play ("Explosion");
		SoundManager.Instance.MakeExplosionSound ();
		Collider2D box = GetComponent<Collider2D> ();
		Vector2 start = new Vector2 (transform.position.x - box.size.x / 2, transform.position.y);
		foreach (RaycastHit2D hit in Physics2D.RaycastAll (start, Vector2.right, box.size.x)) {
			if (hit.collider.tag == "Enemy") {
				hit.collider.gameObject.GetComponent<AbstractEnemyScript> ().DieBySkill ();
			}
		}
	}

	void OnBecameInvisible ()
	{
		Destroy (gameObject);
	}

	//use this for animation
	public void Remove ()
	{
		Destroy (gameObject);
	}
}
