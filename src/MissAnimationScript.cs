/*
 * Disable deactivates the object and then resets its local scale to one.
 */
using UnityEngine;

public class MissAnimationScript : MonoBehaviour
{
	void OnEnable ()
	{
		
	}

	void OnDisable ()
	{
		
	}

	public void Disable ()
	{
		gameObject.SetActive (false);
		gameObject.transform.localScale = new Vector2 (1, 1);
	}

}
