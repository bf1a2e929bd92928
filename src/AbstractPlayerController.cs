using UnityEngine;

public abstract class AbstractPlayerController : MonoBehaviour
{
	/// <summary>
	/// A hit from an enemy on that side.
	/// </summary>
	public abstract void Die (string side);
}
