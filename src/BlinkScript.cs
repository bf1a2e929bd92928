/*
 * Flickers the player's sprite after a hit: a coroutine toggles the child renderer every 0.1 s for
 * about 1.2 s, shows it again, then after 0.2 s lets PlayerController take hits again.
 */
using UnityEngine;
using System.Collections;

public class BlinkScript : MonoBehaviour {

	PlayerController playerControler;

	public Renderer sprite;

	public static BlinkScript instance;

	float blinkTime = 0.1f;
	float duration = 1.2f;

	public static float INVISIBLE_COOLDOWN = 1.5f;

	float invisibleTime;


	void Awake(){
		instance = this;
		sprite = gameObject.GetComponentInChildren<Renderer>();


	}

	public void BlinkWhenGetHit(){
		StartCoroutine("BlinkOut");
	}

	public void StopBlinkThread(){
		sprite.enabled = true;
		StopAllCoroutines();
	}

	IEnumerator BlinkOut() {

		PlayerController.Instance.canGetHit = false;

		invisibleTime = INVISIBLE_COOLDOWN;


		double i = 0;
		// Each pass adds 0.1/1.2, about 0.083, to i, so the loop makes roughly 12 toggles.
		while(i < 1){

			sprite.enabled = !sprite.enabled;
			yield return new WaitForSeconds(blinkTime);
			i += blinkTime * (1/duration);

		}

		// Forces the sprite visible, since the toggle count may leave it hidden.
		sprite.enabled = true;

		yield return new WaitForSeconds(0.2f);

		PlayerController.Instance.canGetHit = true;

	}

	public void EnableSprite(){
		sprite.enabled = true;
	}
	


}
