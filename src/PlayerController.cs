using UnityEngine;
using System.Collections;

/// <summary>
/// The player: steps left or right and strikes the first enemy ahead, uses skills, and is hit by
/// enemies until its health runs out. Facing comes from the rotation: y 0 faces right, 180 left.
/// </summary>
public class PlayerController : AbstractPlayerController
{
	public static PlayerController Instance;
	public bool canGetHit = true;
	public bool isUsingSkill;
	public bool isAttacking;
	public bool isDie;
	public Animator animator;
	public float moveSpeed = 5;
	public float distanceMove = 1;
	public float attackLength = 0.8f;
	public float delayToReturnIdle = 0.2f;
	public int health;

	// the character's skill projectiles, spawned by its skill animations
	public GameObject[] skillObjects;
	public Transform spawnSkillPoint;

	private IEnumerator autoReturnIdle;

	void Awake ()
	{
		Instance = this;
		animator = GetComponent<Animator> ();
	}

	void Start ()
	{
		health = DataScript.Instance.GetCurrentHealth ();
	}

	public virtual void MoveRight ()
	{
		if (!isAttacking && !isDie) {
			Step ("right");
		}
	}

	public virtual void MoveLeft ()
	{
		if (!isAttacking && !isDie) {
			Step ("left");
		}
	}

	public void MoveRightInTutorial ()
	{
		Step ("right");
	}

	public void MoveLeftInTutorial ()
	{
		Step ("left");
	}

	void Step (string direction)
	{
		StopAllCoroutines ();
		animator.Play ("Move");
		isAttacking = true;
		ChangeDirection (direction);
		float deltaX = (direction == "right") ? distanceMove : -distanceMove;
		StartCoroutine ("Move", new Vector2 (transform.position.x + deltaX, transform.position.y));
	}

	/// <summary>
	/// Steps toward the target at moveSpeed and strikes the first enemy within attackLength ahead.
	/// </summary>
	public IEnumerator Move (Vector2 target)
	{
		Vector2 direction = (target.x > transform.position.x) ? Vector2.right : Vector2.left;
		bool hasHit = false;
		while (!hasHit) {
			foreach (RaycastHit2D hit in Physics2D.RaycastAll (transform.position, direction, attackLength)) {
				if (hit.collider.tag == "Enemy") {
					SoundManager.Instance.MakeRandomHitSound ();
					SpecialEffectsHelper.Instance.GenRandomEffect (hit.collider.gameObject);
					hit.collider.gameObject.GetComponent<AbstractEnemyScript> ().Die ();
					hasHit = true;
					break;
				}
			}
			if (hasHit || transform.position.x == target.x) {
				break;
			}
			transform.position = Vector3.MoveTowards (transform.position, target, moveSpeed * Time.deltaTime);
			yield return null;
		}
		if (!hasHit) {
			SoundManager.Instance.MakeMissSound ();
		}
		isAttacking = false;
		AutoReturn (delayToReturnIdle);
	}

	public void ChangeDirection (string direction)
	{
		transform.rotation = Quaternion.Euler (0, (direction == "right") ? 0 : 180, 0);
	}

	/// <summary>
	/// Enters the skill state and spends one item; the last one locks every skill button in the scene.
	/// </summary>
	public void UseSkill ()
	{
		StopAllCoroutines ();
		isUsingSkill = true;
		isAttacking = true;
		DataScript.Instance.UseItem ();
		UI_Item.instance.UpdateItem ();
		if (DataScript.item <= 0) {
			if (Skill1ButtonsControl.instance != null) {
				Skill1ButtonsControl.instance.Refresh ();
			}
			if (Skill2ButtonsControl.instance != null) {
				Skill2ButtonsControl.instance.Refresh ();
			}
			if (SkillCenterButton.instance != null) {
				SkillCenterButton.instance.Refresh ();
			}
		}
	}

	/// <summary>
	/// Animation event of the skills: throws the character's skill object at that index.
	/// </summary>
	public void ThrowSkillObject (int index)
	{
		Instantiate (skillObjects [index], spawnSkillPoint.position, transform.rotation);
	}

	public void AutoReturn (float delay)
	{
		StopAutoReturnThread ();
		autoReturnIdle = AutoReturnIdle (delay);
		StartCoroutine (autoReturnIdle);
	}

	public void StopAutoReturnThread ()
	{
		if (autoReturnIdle != null) {
			StopCoroutine (autoReturnIdle);
		}
	}

	IEnumerator AutoReturnIdle (float delay)
	{
		yield return new WaitForSeconds (delay);
		isAttacking = false;
		if (!isDie) {
			animator.Play ("Idle");
		}
	}

	public override void Die (string side)
	{
		if (!canGetHit || isDie) {
			return;
		}
		health--;
		if (health > 0) {
			BlinkScript.instance.BlinkWhenGetHit ();
		} else {
			isDie = true;
			StopAllCoroutines ();
			animator.Play ("Die");
			GameController.Instance.StartCoroutine (GameController.Instance.GameOver ());
		}
	}
}
