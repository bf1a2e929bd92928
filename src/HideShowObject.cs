/*
 * Exposes Hide and Show so UI events can toggle this GameObject's active state.
 */
using UnityEngine;

public class HideShowObject : MonoBehaviour
{

	public void Hide ()
	{
		gameObject.SetActive (false);
	}

	public void Show ()
	{
		gameObject.SetActive (true);
	}
}
