using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared preferences and loads a fresh scene of the console host, then presses
/// its buttons and runs its frames.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        StoreController.answerPaid = false;
        Scenes.Register();
    }

    /// <summary>A launch after the first, with character 0 unlocked and the tutorial seen.</summary>
    protected static void Returning(int characterId = 0)
    {
        PlayerPrefs.SetInt("removeAds", PlayerPrefs.GetInt("removeAds"));
        PlayerPrefs.SetInt(characterId.ToString(), 1);
        PlayerPrefs.SetInt("currentId", characterId);
        PlayerPrefs.SetInt("firstTime", 0);
    }

    protected static void Load(int scene)
    {
        Engine.Start(scene);
        Engine.Frame();
    }

    protected static void Click(string button)
    {
        Assert.True(Engine.Click(button), "no active button " + button);
        Engine.Frame();
    }

    protected static void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    protected static string Text(string name)
    {
        return Engine.Find<Text>().Single(t => t.name == name).text;
    }

    protected static bool Shown(string name)
    {
        GameObject go = Engine.FindObject(name);
        return go != null && go.activeInHierarchy;
    }

    protected static bool Usable(string button)
    {
        return Engine.Find<Button>().Any(b => b.name == button && b.interactable);
    }

    protected static bool BannerShown
    {
        get { return ((GoogleMobileAds.AdClient)AdmobManager.Instance.bannerClient).visible; }
    }

    /// <summary>The game, played from the menu by a returning player, with the spawner stopped so the test places enemies.</summary>
    protected static void Game(int characterId = 0)
    {
        Returning(characterId);
        Load(0);
        Click("Play");
        Engine.Frame();
        Spawner.instance.enabled = false;
    }

    /// <summary>What the action prints.</summary>
    protected static string Captured(System.Action action)
    {
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>An enemy of that type from the spawner, on that side of the player.</summary>
    protected static T Spawn<T>(int type, string side) where T : AbstractEnemyScript
    {
        while (true)
        {
            AbstractEnemyScript[] before = Engine.Find<AbstractEnemyScript>().ToArray();
            Spawner.instance.GenEnemy(type);
            AbstractEnemyScript enemy = Engine.Find<AbstractEnemyScript>().Except(before).Single();
            if (enemy.transform.position.x > PlayerController.Instance.transform.position.x == (side == "right"))
            {
                return (T)enemy;
            }
            Object.Destroy(enemy.gameObject);
            Engine.Frame();
        }
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    protected static bool Until(System.Func<bool> condition, float seconds = 10f)
    {
        for (float t = 0; t < seconds; t += 1f / 30f)
        {
            if (condition())
            {
                return true;
            }
            Engine.Frame();
        }
        return condition();
    }
}
