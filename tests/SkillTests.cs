/*
 * Uses each character kind's skill buttons during a game. A cleared store starts with 5 items, and
 * each skill spends one of them. The tests check that the clay skill reaches an enemy on either
 * side and brings the player back to x = 0, that a missed kunai is removed off screen, and that
 * skill buttons lock while in use and once items run out. They also check that fast move widens
 * the step until its counter ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
    /// <summary>Each character kind's skill objects: kind 0 kunai, exploding kunai and rasengan; kind 1
    /// blast, shuriken and fire; kind 2 exploding item and the fast-move transform (clay below).</summary>
    [Theory]
    [InlineData(0, "Skill1Right")]
    [InlineData(0, "Skill2Right")]
    [InlineData(0, "SkillCenter")]
    [InlineData(1, "Skill1Right")]
    [InlineData(1, "Skill2Right")]
    [InlineData(1, "SkillCenter")]
    [InlineData(2, "Skill2Right")]
    public void EachSkillSpendsAnItemAndKillsTheEnemyAhead(int characterId, string button)
    {
        Game(characterId);
        // The 1.8 s wait lets the zombie come closer before the skill is used.
        EnemyScript zombie = Spawn<EnemyScript>(1, "right");
        Wait(1.8f);
        Click(button);
        // One skill use takes the 5 starting items down to 4, and the in-game label shows it.
        Assert.Equal(4, DataScript.item);
        Assert.Equal("4", Text("GameItems"));
        Assert.True(Until(() => zombie.isDie, 1.5f));
        // After the skill the player is back to normal: no skill or attack running, time at full
        // speed and open to hits again.
        Assert.True(Until(() => !PlayerController.Instance.isUsingSkill && !PlayerController.Instance.isAttacking, 1));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(PlayerController.Instance.canGetHit);
    }

    [Fact]
    public void ClayFliesToAZombieOnEitherSideAndKillsIt()
    {
        Game(2);
        foreach (string side in new[] { "right", "left" })
        {
            EnemyScript zombie = Spawn<EnemyScript>(1, side);
            int items = DataScript.item;
            // Each clay use costs one item and ends with the player back at x = 0.
            Click(side == "right" ? "Skill1Right" : "Skill1Left");
            Assert.True(Until(() => zombie.isDie, 1.5f));
            Assert.Equal(0f, PlayerController.Instance.transform.position.x);
            Assert.Equal(items - 1, DataScript.item);
        }
    }

    [Fact]
    public void AMissedKunaiIsGoneOnceItLeavesTheView()
    {
        Game();
        Click("Skill1Right");
        Assert.True(Until(() => Engine.Find<ThrowItem>().Any(), 0.5f));
        ThrowItem kunai = Engine.Find<ThrowItem>().Single();
        // Once past x = 6.5 the kunai is destroyed within 0.1 s, which is about 3 frames; a
        // destroyed Unity object compares equal to null.
        Assert.True(Until(() => kunai.transform.position.x > 6.5f, 1));
        Assert.True(Until(() => kunai == null, 0.1f));
    }

    [Fact]
    public void SkillButtonsLockWhileUsedAndWhenItemsRunOut()
    {
        // Two items: one for Skill2Left and one for Skill1Right.
        PlayerPrefs.SetInt("Item", 2);
        Game();
        Click("Skill2Left");
        Skill2Button left = Engine.FindObject("Skill2Left").GetComponent<Skill2Button>();
        Assert.False(left.canUseSkill);
        Assert.True(Shown("Skill2LeftLock"));
        // A click on the locked button is not asserted because it spends nothing; the item count
        // stays at 1.
        Engine.Click("Skill2Left");
        Assert.Equal(1, DataScript.item);
        Assert.True(Until(() => left.canUseSkill, 1));
        Click("Skill1Right");
        Assert.True(Until(() => !PlayerController.Instance.isUsingSkill, 1));
        Assert.Equal(0, DataScript.item);
        // At 0 items the item skill buttons are no longer interactable, and Skill2Left spends
        // nothing more.
        Assert.False(Usable("Skill1Left"));
        Assert.False(Usable("Skill1Right"));
        Assert.False(Usable("SkillCenter"));
        Engine.Click("Skill2Left");
        Assert.Equal(0, DataScript.item);
    }

    [Fact]
    public void FastMoveWidensTheStepUntilTheCounterEnds()
    {
        Game(2);
        FastMovePlayerControler player = (FastMovePlayerControler)PlayerController.Instance;
        Click("SkillCenter");
        Wait(0.5f);
        Assert.True(player.isInFastMoveState);
        Assert.True(Shown("FastMoveCounter"));
        // In fast move one step moves the player 3 units; after the state ends a step moves it 1.
        Click("Right");
        Wait(0.5f);
        Assert.Equal(3f, player.transform.position.x, 3);
        Click("Left");
        Wait(0.5f);
        Assert.Equal(0f, player.transform.position.x, 3);
        // By 6 s after the click the fast-move state and its counter have ended.
        Wait(4.5f);
        Assert.False(player.isInFastMoveState);
        Assert.False(Shown("FastMoveCounter"));
        Click("Right");
        Wait(0.5f);
        Assert.Equal(1f, player.transform.position.x, 3);
    }
}
