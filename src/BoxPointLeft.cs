using UnityEngine;

/// <summary>
/// The left screen-edge marker: an enemy that reaches the right one comes back here.
/// </summary>
public class BoxPointLeft : MonoBehaviour
{
	public static BoxPointLeft instance;

	void Awake ()
	{
		instance = this;
	}
}
