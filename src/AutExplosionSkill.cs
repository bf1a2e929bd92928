/*
 * An enemy that walks forward each frame until a ray cast from rayOrigion toward its incoming side
 * hits a collider tagged "Player" or "Skill". It then explodes: it plays the "Explosion" animation
 * and sound, calls Die on a hit player, and sets off a hit ClayRet at once. hasExplore is a
 * one-way flag: once set, movement stops and every Die variant returns early. SetSide receives the
 * side the enemy came from, and that choice sets both the ray direction and the facing rotation.
 */
using UnityEngine;

public class AutExplosionSkill : AbstractEnemyScript {
	
	public Transform rayOrigion;
	public float moveSpeed;
	public bool hasExplore;
	public float attackLength;
	public int health=1;
	
	public string currentDirection = "right";
	public string currentSide = "right"; //come from right or left

	void Update(){

		detector.DrawRay (rayOrigion.position, currentSide == "right"?Vector2.left:Vector2.right, attackLength);

		//move
		if (!hasExplore) {
			// Translate works in local space, so the rotation set by ChangeDirection decides which
			// way a positive moveSpeed carries the enemy.
			transform.Translate (new Vector2 (moveSpeed * Time.deltaTime, 0));
		}

		hits = detector.DetectedCollision (rayOrigion.position, currentSide == "right"?Vector2.left:Vector2.right, attackLength);
		if (hits.Length > 1 && !hasExplore) {
			foreach(RaycastHit2D hit in hits){
				if (hit.collider.tag == "Player" || hit.collider.tag == "Skill"){
					hasExplore=true;
					animator.Play("Explosion");
					SoundManager.Instance.MakeExplosionSound();

					if (hit.collider.tag == "Player"){
						// The player is told the side this enemy came from.
						hit.collider.gameObject.GetComponent<AbstractPlayerController>().Die(currentSide);
					}
					if(hit.collider.gameObject.GetComponent<ClayRet>() != null){
						hit.collider.gameObject.GetComponent<ClayRet>().ExplosionImmediately();
					}
					// Only the first matching collider is acted on.
					break;
				}
			}
		}


	}

	public override void Die() {
		//already die
		if (hasExplore) {
			return;
		} 
		hasExplore = true;
		this.gameObject.tag = "Enemy_Die";
		animator.Play ("Explosion");
	}

	//kill by skill: SuSanoo
	public override void DieBySkill() {
		//already die
		if (hasExplore) {
			return;
		} 
		hasExplore = true;
		this.gameObject.tag = "Enemy_Die";
		animator.Play ("Explosion");

	}

	public override void Die(int damage) {
		//already die
		if (hasExplore) {
			return;
		} 
		hasExplore = true;
		this.gameObject.tag = "Enemy_Die";
		animator.Play ("Explosion");

	}

	
	protected void ChangeDirection(string direction){
		if (currentDirection == direction) {
			return;
		}
		if (direction == "right") {
			// "right" maps to a 180° Y rotation and "left" to no rotation; any other string leaves
			// the rotation alone but is still stored.
			transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		}
		
		if (direction == "left") {
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
		
		currentDirection = direction;
	}
	
	public void SetSide(string side){
		currentSide = side;
		//cling the left
		if (side == "right") {
			
			// Coming from the right means facing left, which matches the leftward ray used in
			// Update.
			ChangeDirection ("left");
			
			
		} else {
			
			ChangeDirection("right");
		}

	}

	public void ChangeTag(){
		this.gameObject.tag = "Enemy_Die";
	}

	public override void  Remove(){
		Destroy (this.gameObject);
	}
}
