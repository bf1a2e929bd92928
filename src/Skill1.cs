/*
 * Plays the first skill for the player. The left and right entry points mark the player as using a
 * skill, turn it to that side and play the animator state named by skillName.
 * AutoReturnIdleAfterSkill1 clears the skill flag, schedules the return to idle after
 * delayToReturnIdle and refreshes the skill 1 buttons.
 */
using UnityEngine;

public class Skill1 : MonoBehaviour {
    public static Skill1 instance;
    protected Animator animator;
    public float delayToReturnIdle;

    public string skillName;

    public void Awake()
    {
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
        PlayerController.Instance.UseSkill();
        TurnLeft();
        animator.Play(skillName);
    }

    public void UseSkillRight()
    {
        PlayerController.Instance.UseSkill();
        TurnRight();
        animator.Play(skillName);
    }

    public void AutoReturnIdleAfterSkill1()
    {
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.AutoReturn(delayToReturnIdle);
        Skill1ButtonsControl.instance.Refresh();
    }

    public void RefreshSkill1Btn()
    {
        Skill1ButtonsControl.instance.Refresh();
    }
}
