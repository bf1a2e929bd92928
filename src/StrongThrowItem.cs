/*
 * A thrown item that reacts only to the first "Enemy" trigger it touches. It shows a sword-skill
 * effect and kills that enemy with Die(2). It then either stops and plays its explosion animation
 * or plays a random hit sound and destroys itself. Dissapear and Remove are meant to be called
 * from the animation.
 */
using UnityEngine;

public class StrongThrowItem : ThrowItem {
	
	private bool hasExplosion;

	public bool hasFinishExplosion = false;
	void OnTriggerEnter2D(Collider2D other) {
		// hasExplosion limits the effect to the first enemy touched.
		if (other.tag == "Enemy" && (!hasExplosion)) {
			//make effect
			SpecialEffectsHelper.Instance.GenSwordSkillEffect(other.gameObject);
			//kill enemy
			if (hasFinishExplosion==false){
				other.gameObject.GetComponent<AbstractEnemyScript> ().Die (2);
			}
			hasExplosion = true;
			if (hasExplosionEffect) {
				//make sound
				SoundManager.Instance.MakeExplosionSound ();

				// Zeroing both speeds holds the item in place while the explosion animation plays.
				moveSpeedX = 0;
				moveSpeedY = 0;
				this.GetComponent<Animator> ().Play ("Explosion");
				
			} else {
				//make sound
				
				SoundManager.Instance.MakeRandomHitSound ();
				
				
				Destroy (this.gameObject);
			}
			
		}
	}

	//use this for animation
	public void Dissapear(){
		hasFinishExplosion = true;
	}

	//use this for animation
	public void Remove(){
		Destroy (this.gameObject);
	}
	
}
