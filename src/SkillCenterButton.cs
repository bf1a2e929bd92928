using UnityEngine;
using UnityEngine.UI;

public class SkillCenterButton : MonoBehaviour
{
	public static SkillCenterButton instance;
	public Button button;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		Refresh ();
	}

	/// <summary>
	/// The button can be used while items remain, else it is locked.
	/// </summary>
	public void Refresh ()
	{
		button.interactable = DataScript.item > 0;
	}
}
