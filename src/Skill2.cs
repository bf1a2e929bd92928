/*
 * Follows the same flow as Skill1 for the second skill, except that each entry point turns the
 * player before calling UseSkill, and the return step refreshes the skill 2 buttons.
 */
using UnityEngine;

public class Skill2 : MonoBehaviour
{
    public static Skill2 instance;
    protected Animator animator;
    public float delayToReturnIdle;

    public string skillName;

    public void Awake()
    {
        // Each Awake overwrites the static instance, so with several Skill2 objects the last one
        // to wake is the one other code reaches.
        instance = this;
        animator = GetComponent<Animator>();
    }

    public void TurnLeft()
    {
        PlayerController.Instance.ChangeDirection("left");
    }

    public void TurnRight()
    {
        PlayerController.Instance.ChangeDirection("right");
    }

    public void UseSkillLeft()
    {
        TurnLeft();
        PlayerController.Instance.UseSkill();
        animator.Play(skillName);
    }

    public void UseSkillRight()
    {
        TurnRight();
        PlayerController.Instance.UseSkill();
        animator.Play(skillName);
    }

    public void AutoReturnIdleAfterSkill2()
    {
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.AutoReturn(delayToReturnIdle);
        Skill2ButtonsControl.instance.Refresh();
    }
}
