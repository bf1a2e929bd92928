using UnityEngine;
using UnityEngine.UI;

public class Skill1ButtonsControl : MonoBehaviour
{
	public static Skill1ButtonsControl instance;
	public Button[] buttons;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		Refresh ();
	}

	/// <summary>
	/// The buttons can be used while items remain, else they are locked.
	/// </summary>
	public void Refresh ()
	{
		foreach (Button button in buttons) {
			button.interactable = DataScript.item > 0;
		}
	}
}
