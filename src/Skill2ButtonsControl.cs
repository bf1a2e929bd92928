using UnityEngine;

public class Skill2ButtonsControl : MonoBehaviour
{
	public static Skill2ButtonsControl instance;
	public Skill2Button[] buttons;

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
		foreach (Skill2Button button in buttons) {
			button.canUseSkill = DataScript.item > 0;
			button.foreGround.gameObject.SetActive (!button.canUseSkill);
		}
	}
}
