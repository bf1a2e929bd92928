using UnityEngine;

/// <summary>
/// A clay mine the player places. It explodes when an enemy touches it or finds it with its ray, and
/// kills the enemies it touches.
/// </summary>
public class ClayRet : MonoBehaviour
{
	public bool hasExplosion;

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

	//use this for animation
	public void Remove ()
	{
		Destroy (gameObject);
	}
}
