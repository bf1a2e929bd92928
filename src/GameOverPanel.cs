using UnityEngine;

public class GameOverPanel : MonoBehaviour
{
	/// <summary>
	/// The panel's quit button: back to the menu with the game's coins.
	/// </summary>
	public static void Quit ()
	{
		GameController.Instance.Quit ();
	}
}
