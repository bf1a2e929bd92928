/*
 * Plays the game scene through the GameTest helpers: each test sets preferences, then either loads
 * the menu and presses Play with the spawner stopped (Game) or loads scene 1 with the spawner
 * running (Load), then places enemies, clicks buttons or presses keys and runs frames until a
 * condition holds. Preferences such as DoubleCoin, characterHealth, randomMode and removeAds are
 * set before Game() so the scene starts with them. The tests cover strikes, score and coin
 * bookkeeping, waves and level pacing, enemy speed by level, random-mode type pools, hits and game
 * over, pause and restart, and the full-screen ad timing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void StepsRightAndLeftStrikeTheEnemyAheadForScoreAndCoins()
    {
        Game();
        // Spawn repeats GenEnemy and destroys wrong-side results until the new enemy is on the
        // asked side, so this gives one enemy on each side of the player.
        EnemyScript right = Spawn<EnemyScript>(1, "right");
        EnemyScript left = Spawn<EnemyScript>(1, "left");
        // Until runs frames at a 1/30 s step for up to the default 10 s, so a strike is only
        // clicked once both enemies are in reach.
        Assert.True(Until(() => right.isNearPlayer && left.isNearPlayer));
        Click("Right");
        Assert.True(Until(() => right.isDie, 0.5f));
        Wait(0.3f);
        Click("Left");
        Assert.True(Until(() => left.isDie, 0.5f));
        // Two kills give 2 points and 2 coins; the score, its label, the in-memory coin count, the
        // in-game coin label and the stored Coin preference all have to agree.
        Assert.Equal(2, DataScript.Instance.currentScore);
        Assert.Equal("2", Text("Score"));
        Assert.Equal(2, DataScript.coin);
        Assert.Equal("2", Text("GameCoins"));
        Assert.Equal(2, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void KillsGiveDoubleCoinsAfterTheDoubleCoinPurchase()
    {
        // With DoubleCoin stored, one kill pays 2 coins, where the first test pays 1 coin per
        // kill.
        PlayerPrefs.SetInt("DoubleCoin", 1);
        Game();
        EnemyScript zombie = Spawn<EnemyScript>(1, "right");
        Until(() => zombie.isNearPlayer);
        Click("Right");
        Wait(0.5f);
        Assert.Equal(2, DataScript.coin);
    }

    [Fact]
    public void WavesComeFromTheDataFileAndTheLevelAdvancesWhenAllAreKilled()
    {
        // Loading scene 1 directly leaves the spawner running, so waves come from the wave data
        // rather than from the test.
        Returning();
        Load(1);
        // The level 1 wave puts 5 enemies on the field within 4 seconds; the counter follows the
        // living enemies of the wave.
        Assert.True(Until(() => Spawner.instance.counter == 5, 4));
        Assert.All(Engine.Find<AbstractEnemyScript>(), e => Assert.Equal("Zombie", e.name));
        foreach (AbstractEnemyScript e in Engine.Find<AbstractEnemyScript>())
        {
            // DieBySkill kills each enemy without a player strike, and the score still rises by
            // one per enemy.
            e.DieBySkill();
        }
        Assert.Equal(5, DataScript.Instance.currentScore);
        // Once the counter reaches 0 the next level starts, and within 5 more seconds its wave of
        // 6 fast-attack enemies is on the field.
        Assert.True(Until(() => Spawner.instance.counter == 0, 1));
        Assert.True(Until(() => Spawner.instance.counter == 6, 5));
        Assert.Equal(6, Engine.Find<FastAttackEnemy>().Count(e => e.name == "Volka"));
    }

    [Fact]
    public void EnemiesGetFasterByLevel()
    {
        Game();
        // ratios[level] is the new enemy's moveSpeed divided by the base -1.5; index 0 is left
        // unused because levels start at 1.
        float[] ratios = new float[40];
        for (int level = 1; level < 40; level++)
        {
            Spawner.instance.GenEnemy(1);
            ratios[level] = Engine.Find<EnemyScript>().Last().moveSpeed / -1.5f;
            // Each pass spawns one enemy at the current level, samples its speed, then advances
            // the level.
            Spawner.instance.NextLevel();
        }
        // The speed rises in steps: ×1 up to level 10, ×1.2 for 11 to 15, ×1.35 for 16 to 25, ×1.5
        // for 26 to 35 and ×1.65 from 36; at level 16, for example, moveSpeed is -1.5 × 1.35 =
        // -2.025.
        Assert.Equal(1f, ratios[10], 3);
        Assert.Equal(1.2f, ratios[11], 3);
        Assert.Equal(1.2f, ratios[15], 3);
        Assert.Equal(1.35f, ratios[16], 3);
        Assert.Equal(1.35f, ratios[25], 3);
        Assert.Equal(1.5f, ratios[26], 3);
        Assert.Equal(1.5f, ratios[35], 3);
        Assert.Equal(1.65f, ratios[36], 3);
    }

    [Fact]
    public void RandomModeMixesTypesByOddAndEvenLevels()
    {
        PlayerPrefs.SetInt("randomMode", 1);
        Game();
        for (int i = 0; i < 30; i++)
        {
            // GameTest seeds Random with 1, so these 30 level-one spawns draw the same types on
            // every run.
            Spawner.instance.LevelSpawnEnemy();
        }
        Spawner.instance.NextLevel();
        // Enemies are not cleared between levels, so the even-level names are found by removing
        // these odd-level names from the later set.
        string[] odd = Engine.Find<AbstractEnemyScript>().Select(e => e.name).Distinct().ToArray();
        for (int i = 0; i < 30; i++)
        {
            Spawner.instance.LevelSpawnEnemy();
        }
        string[] even = Engine.Find<AbstractEnemyScript>().Select(e => e.name).Distinct().Except(odd).ToArray();
        // Odd levels draw from five enemy types and even levels from four others, with no overlap
        // between the two pools.
        Assert.Equal(new[] { "Bom", "Kakka", "Spider", "Tobi", "Volka" }, odd.OrderBy(n => n));
        Assert.Equal(new[] { "Brute", "Omija", "Trung", "Zombie" }, even.OrderBy(n => n));
    }

    [Fact]
    public void TheHitPlayerBlinksAndAtNoHealthTheGameIsOver()
    {
        // Two health points mean the first contact leaves 1, and game over comes only after the
        // blink.
        PlayerPrefs.SetInt("characterHealth", 2);
        Game();
        // The score is set by hand so the game over can be checked to store it as both HiScore and
        // Score.
        DataScript.Instance.currentScore = 3;
        Spawn<EnemyScript>(1, "right");
        Assert.True(Until(() => PlayerController.Instance.health == 1));
        // Right after the hit the player can't be hit again, and within 0.2 s the blink turns the
        // sprite off.
        Assert.False(PlayerController.Instance.canGetHit);
        Assert.True(Until(() => !BlinkScript.instance.sprite.enabled, 0.2f));
        // Just after the hit, neither the game over panel nor the banner is shown yet.
        Assert.False(Shown("GameOverPanel"));
        Assert.False(BannerShown);
        Assert.True(Until(() => Shown("GameOverPanel")));
        Assert.True(PlayerController.Instance.isDie);
        // At game over the state changes, the scores are stored, the banner shows and time is
        // frozen at a scale of 0.
        Assert.Equal(GameState.GameOver, GameController.Instance.GSM.gameState);
        Assert.Equal(3, PlayerPrefs.GetInt("HiScore"));
        Assert.Equal(3, PlayerPrefs.GetInt("Score"));
        Assert.True(BannerShown);
        Assert.Equal(0f, Time.timeScale);
        Click("GameOverQuit");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void PauseResumeRestartAndQuitByButtonsAndKeys()
    {
        Game();
        // Pausing freezes time and shows the banner; Resume hides both and sets the time scale
        // back to 1.
        Click("Pause");
        Assert.True(Shown("PausePanel"));
        Assert.True(BannerShown);
        Assert.Equal(0f, Time.timeScale);
        Click("Resume");
        Assert.False(Shown("PausePanel"));
        Assert.False(BannerShown);
        Assert.Equal(1f, Time.timeScale);
        Input.PressKey(KeyCode.Escape);
        // Each key press is only read on the next frame, and Escape toggles between Paused and
        // Playing.
        Engine.Frame();
        Assert.Equal(GameState.Paused, GameController.Instance.GSM.gameState);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(GameState.Playing, GameController.Instance.GSM.gameState);
        GameController before = GameController.Instance;
        // R reloads scene 1, which brings a new GameController instance.
        Input.PressKey(KeyCode.R);
        Engine.Frame();
        Assert.NotSame(before, GameController.Instance);
        Assert.Equal(1, Application.loadedLevel);
        Click("Pause");
        // Quitting from the pause panel loads the menu with the banner still shown.
        Click("Quit");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(BannerShown);
    }

    [Fact]
    public void EscapeOnTheGameOverScreenQuitsToTheMenuWithTheCoins()
    {
        PlayerPrefs.SetInt("Coin", 10);
        Game();
        // The game over state is forced without the player dying.
        GameController.Instance.GSM.SetGameState(GameState.GameOver);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);
        // The menu's coin label shows the stored 10 coins only after one more frame.
        Engine.Frame();
        Assert.Equal("10", Text("Coins"));
    }

    [Fact]
    public void FullScreenAdWaitsForItsTimeAndNoAdShowsAfterRemoveAds()
    {
        Game();
        // Captured collects console output; with a 1000 s gap the check prints no interstitial,
        // and with a gap of 0 it shows one.
        AdmobManager.Instance.timeBetweenFullBanner = 1000;
        Assert.DoesNotContain("interstitial", Captured(AdmobManager.Instance.CheckTimeToShowFullBanner));
        AdmobManager.Instance.timeBetweenFullBanner = 0;
        Assert.Contains("ad: interstitial shown", Captured(AdmobManager.Instance.CheckTimeToShowFullBanner));
        PlayerPrefs.SetInt("removeAds", 1);
        // After removeAds, a new game reaching game over prints no interstitial even with a zero
        // gap, and the banner stays hidden.
        Game();
        AdmobManager.Instance.timeBetweenFullBanner = 0;
        Assert.DoesNotContain("interstitial", Captured(() => GameController.Instance.GSM.SetGameState(GameState.GameOver)));
        Assert.False(BannerShown);
    }
}
