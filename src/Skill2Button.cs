using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Skill2 button: while it can be used, a tap uses Skill2 on its side and locks the button (the
/// foreground covers it) until Skill2ButtonsControl refreshes it.
/// </summary>
public class Skill2Button : MonoBehaviour
{
	public Image foreGround;
	public bool canUseSkill;
	public bool isRight;

	public void UseSkill ()
	{
		if (!canUseSkill) {
			return;
		}
		canUseSkill = false;
		foreGround.gameObject.SetActive (true);
		if (isRight) {
			Skill2.instance.UseSkillRight ();
		} else {
			Skill2.instance.UseSkillLeft ();
		}
	}
}
