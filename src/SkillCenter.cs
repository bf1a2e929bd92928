/*
 * Base for the center skill. UseSkill starts the player's skill state and plays skillName. The
 * virtual return step refreshes the center button, ends the skill, makes the player hittable again
 * and schedules the return to idle.
 */
using UnityEngine;

public class SkillCenter : MonoBehaviour
{
    public static SkillCenter instance;
    protected Animator animator;
    public float delayToReturnIdle;

    public string skillName;

    public void Awake()
    {
        instance = this;
        animator = GetComponent<Animator>();
    }

    public virtual void UseSkill()
    {
        PlayerController.Instance.UseSkill();
        animator.Play(skillName);
    }

    public virtual void AutoReturnIdleAfterSkillCenter()
    {
        SkillCenterButton.instance.Refresh();
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.canGetHit = true;
        PlayerController.Instance.AutoReturn(delayToReturnIdle);
    }
}
