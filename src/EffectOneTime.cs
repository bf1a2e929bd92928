/*
 * Lets an effect switch its own GameObject off through a public Hide call.
 */
using UnityEngine;

public class EffectOneTime : MonoBehaviour
{

	public void Hide ()
	{
		gameObject.SetActive (false);
	}

}
