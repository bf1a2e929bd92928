/*
 * Tests the enemy types one scenario at a time. Each test starts a game with Game() and spawns an
 * enemy by a numeric type and a side. It then advances play with Until and Wait, and taps the
 * on-screen buttons by object name with Click. It checks the enemy's x against the player's, the
 * player's and the enemy's health, and the enemy's flags and animator state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Read afresh on each use, so conditions passed to Until compare against the player's position
    /// at that moment.
    /// </summary>
    static float PlayerX
    {
        get { return PlayerController.Instance.transform.position.x; }
    }

    [Fact]
    public void ZombieStopsAtThePlayerAndStrikes()
    {
        Game();
        EnemyScript zombie = Spawn<EnemyScript>(1, "right");
        Assert.True(Until(() => zombie.isNearPlayer));
        float stoppedAt = zombie.transform.position.x;
        Assert.True(Until(() => PlayerController.Instance.health == 3, 2));
        // The x recorded when the zombie came near must not change while it strikes, so it stays
        // put once near the player.
        Assert.Equal(stoppedAt, zombie.transform.position.x);
    }

    [Fact]
    public void ChargerPausesThenRunsThroughThePlayerAndWrapsAtTheScreenEdge()
    {
        Game();
        FastAttackEnemy volka = Spawn<FastAttackEnemy>(2, "left");
        Assert.True(Until(() => volka.hasStop));
        Assert.Equal("PrepareFastAttack", volka.animator.currentState);
        Assert.True(Until(() => volka.transform.position.x > PlayerX, 2));
        // Passing through the player must leave its health untouched, unlike the zombie's strike
        // above.
        Assert.Equal(3, PlayerController.Instance.health);
        // Having passed the player heading right, the charger can only end up more than 5 left of
        // the player by reappearing from the far edge.
        Assert.True(Until(() => volka.transform.position.x < PlayerX - 5, 3));
        Assert.False(volka.hasTouchPlayer);
    }

    [Fact]
    public void LongAttackerPausesOnceThenApproachesAndAttacks()
    {
        Game();
        LongAttacker omija = Spawn<LongAttacker>(3, "right");
        Assert.True(Until(() => omija.hasStop));
        float x = omija.transform.position.x;
        // The long attacker's first stop is more than 1.5 from the player, and the 0.2 s wait
        // below shows it holds that spot before closing to under 1 to attack.
        Assert.True(x - PlayerX > 1.5f);
        Wait(0.2f);
        Assert.Equal(x, omija.transform.position.x);
        Assert.True(Until(() => omija.isAttacking, 3));
        Assert.True(omija.transform.position.x - PlayerX < 1f);
    }

    [Fact]
    public void TeleporterJumpsBehindThePlayerWhenHitThenDiesToTheSecondHit()
    {
        Game();
        TeleportableEnemy tobi = Spawn<TeleportableEnemy>(4, "right");
        Assert.True(Until(() => tobi.isNearPlayer));
        Click("Right");
        // The tag is checked right after the click, with no frame run, so the hit itself switches
        // it.
        Assert.Equal("Teleporting", tobi.tag);
        Assert.True(Until(() => tobi.tag == "Enemy", 1));
        Assert.True(tobi.transform.position.x < PlayerX);
        Assert.Equal("left", tobi.currentSide);
        Assert.True(Until(() => tobi.isNearPlayer && !tobi.isTeleporting));
        Click("Left");
        Assert.True(Until(() => tobi.isDie, 0.5f));
    }

    [Fact]
    public void AppearingEnemyShootsABombThatExplodesOnThePlayer()
    {
        Game();
        AppearableEnemy kakka = Spawn<AppearableEnemy>(6, "right");
        kakka.percent_skill_attack = 0;
        // Its spawn point is already within 3.6 of the player, and it must not move while the bomb
        // is thrown and explodes.
        float x = kakka.transform.position.x;
        Assert.True(x - PlayerX < 3.6f);
        Wait(0.3f);
        Assert.Equal(x, kakka.transform.position.x);
        Assert.True(Until(() => Engine.Find<AutExplosionSkill>().Any(), 2));
        AutExplosionSkill bomb = Engine.Find<AutExplosionSkill>().Single();
        Assert.True(Until(() => bomb.hasExplore, 3));
        Assert.Equal(3, PlayerController.Instance.health);
        // A destroyed bomb compares equal to null through the stub's Object == operator, so this
        // waits for its destruction.
        Assert.True(Until(() => bomb == null, 1));
        Assert.True(kakka.isAppear);
    }

    [Fact]
    public void RobotStandsStillWhileStunnedThenStopsAtRangeAndShoots()
    {
        Game();
        RobotEnemy robot = Spawn<RobotEnemy>(7, "left");
        // Placed 3.5 left of the player so the left skill reaches it; afterwards it must stop more
        // than 2 away to shoot.
        robot.transform.position = new Vector3(PlayerX - 3.5f, robot.transform.position.y, 0);
        Click("Skill1Left");
        Assert.True(Until(() => robot.isStun, 1));
        float x = robot.transform.position.x;
        Wait(0.2f);
        Assert.Equal(x, robot.transform.position.x);
        Assert.True(Until(() => robot.isNearPlayer));
        Assert.True(PlayerX - robot.transform.position.x > 2);
        Assert.Equal("SkillAttack", robot.animator.currentState);
        Assert.True(Until(() => PlayerController.Instance.health == 3, 3));
    }

    [Fact]
    public void ANonLethalHitStunsAndPullsBackThenTheStunEnds()
    {
        Game();
        // High health gives room for the four rounds below, each of which waits for the player to
        // lose health.
        PlayerController.Instance.health = 9;
        foreach (int type in new[] { 5, 8 })
        {
            foreach (bool walking in new[] { false, true })
            {
                EnemyScript enemy = Spawn<EnemyScript>(type, "right");
                // The walking case hits the enemy while it is still approaching (within 1.5); the
                // other waits until it is attacking.
                Assert.True(Until(() => walking ? enemy.transform.position.x - PlayerX < 1.5f : enemy.isAttacking));
                float x = enemy.transform.position.x;
                Click("Right");
                Assert.True(Until(() => enemy.isStun, 0.3f));
                Assert.Equal("GetHit", enemy.animator.currentState);
                Wait(0.2f);
                // Spawned on the right, a larger x means the hit pushed it away from the player.
                Assert.True(enemy.transform.position.x > x);
                int health = PlayerController.Instance.health;
                Assert.True(Until(() => !enemy.isStun, 1));
                Assert.True(Until(() => PlayerController.Instance.health < health, 3));
                Assert.False(enemy.isDie);
                // One hit leaves this enemy at 1 health, so the second click below is what kills
                // it.
                Assert.Equal(1, enemy.health);
                Click("Right");
                Assert.True(Until(() => enemy.isDie, 0.5f));
            }
        }
    }

    [Fact]
    public void DamageOverkillsAndSkillsKillWhateverTheHealth()
    {
        Game();
        EnemyScript brute = Spawn<EnemyScript>(5, "right");
        brute.Die(0);
        Assert.True(brute.isStun);
        Assert.False(brute.isDie);
        brute.Die(3);
        Assert.True(brute.isDie);
        // The -1 after Die(3) shows the damage is not clamped at zero; the earlier Die(0) only
        // stunned it.
        Assert.Equal(-1, brute.health);
        EnemyScript trung = Spawn<EnemyScript>(8, "left");
        trung.DieBySkill();
        Assert.True(trung.isDie);
        // Both kills count, the one by damage and the one by DieBySkill, in the score and in the
        // spawner's tally.
        Assert.Equal(2, DataScript.Instance.currentScore);
        Assert.Equal(2, Spawner.instance.numberEnemyKilled);
        Assert.True(Until(() => brute == null && trung == null, 1));
    }
}
