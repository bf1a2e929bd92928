using UnityEngine;

/// <summary>
/// Base of every enemy: the scene's detector, the last ray hits, the animator and the body.
/// </summary>
public abstract class AbstractEnemyScript : MonoBehaviour
{
	public DetectorCollision detector;
	public RaycastHit2D[] hits;
	public Animator animator;
	public Rigidbody2D rig2D;

	protected void Awake ()
	{
		detector = DetectorCollision.Instance;
		animator = GetComponent<Animator> ();
		rig2D = GetComponent<Rigidbody2D> ();
	}

	public virtual void Die ()
	{
	}

	public virtual void Die (int damage)
	{
	}

	public virtual void Die (float xForce, float yForce)
	{
	}

	public virtual void DieBySkill ()
	{
	}

	/// <summary>
	/// Counts the kill for the spawner's wave and adds one to the score.
	/// </summary>
	public void RealDie ()
	{
		if (Spawner.instance != null) {
			Spawner.instance.KillEnemy ();
		}
		DataScript.Instance.AddScore ();
	}

	/// <summary>
	/// The end of the Dying animation.
	/// </summary>
	public virtual void Remove ()
	{
		Destroy (gameObject);
	}
}
