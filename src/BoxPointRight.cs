using UnityEngine;

/// <summary>
/// The right screen-edge marker: an enemy that reaches the left one comes back here.
/// </summary>
public class BoxPointRight : MonoBehaviour
{
	public static BoxPointRight instance;

	void Awake ()
	{
		instance = this;
	}
}
