/*
 * Drives the game from standard input. It registers the scenes, starts scene 0, runs one frame and
 * prints, then for each line that is not blank and not a # line it echoes the line, runs the
 * command and prints again. Run turns a command into an engine call followed by frames. Print
 * reads live objects through Engine.Find and the game's singletons, which only hold their values
 * once the scene's Start methods have run. That is why Main adds a frame after a load. When input
 * ends, Engine.Quit is called.
 */
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: a console host that does the engine's part. It loads the menu, reads one command a line
/// (click NAME, tap X Y, key NAME, wait S), runs frames of 1/30 s and prints the screen after each
/// command. At the end of the input the application quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Start(0);
        // One frame runs before the first Print so that the menu's objects have started before
        // they are read.
        Engine.Frame();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries makes runs of spaces harmless, so "tap  1   2" still gives the
            // three words tap, 1 and 2.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with # are skipped without an echo or
            // a print.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            // The load count is taken before the command. Comparing counts rather than scene
            // numbers still notices a load that returns to the same scene number.
            int loads = Engine.levelsLoaded;
            Run(words);
            if (Engine.levelsLoaded != loads)
            {
                // a scene loaded at the end of the frame is shown after its first frame, where Start runs
                Engine.Frame();
            }
            Print();
        }
        Engine.Quit();
    }

    /// <summary>
    /// Every command except wait runs exactly one frame after its input, so listeners and input are
    /// handled before Print. An unknown first word only prints the usage and runs no frame.
    /// </summary>
    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                // The length check comes first, so "click" with no name reports a missing button
                // instead of indexing past the array. A false result from Engine.Click is reported
                // the same way, and the frame still runs.
                if (words.Length < 2 || !Engine.Click(words[1]))
                {
                    Console.WriteLine("no active button " + (words.Length < 2 ? "" : words[1]));
                }
                Engine.Frame();
                break;
            case "tap":
                // InvariantCulture makes "1.5" parse with a dot whatever the machine's locale is.
                Input.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                Engine.Frame();
                break;
            case "key":
                // Enum.Parse takes the KeyCode member name, for example "key Escape".
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("commands: click NAME, tap X Y, key NAME, wait S");
                break;
        }
    }

    static void Print()
    {
        Console.WriteLine("scene " + Application.loadedLevel);
        foreach (Text text in Engine.Find<Text>())
        {
            Console.WriteLine("  " + text.name + ": " + text.text);
        }
        foreach (Image image in Engine.Find<Image>().Where(i => i.sprite != null))
        {
            Console.WriteLine("  image " + image.name + ": " + image.sprite.name);
        }
        // Every Transform is scanned, and any object whose name ends in Panel is listed, except
        // those carrying a ScorePanel. The score itself is printed through its Text above.
        foreach (GameObject panel in Engine.Find<Transform>().Select(t => t.gameObject).Where(g => g.name.EndsWith("Panel") && g.GetComponent<ScorePanel>() == null))
        {
            Console.WriteLine("  panel " + panel.name);
        }
        // The banner state is read from the AdClient the scene hands to AdmobManager. The as cast
        // gives null for any other IBannerClient, and that prints hidden.
        AdClient banner = AdmobManager.Instance == null ? null : AdmobManager.Instance.bannerClient as AdClient;
        Console.WriteLine("  banner " + (banner != null && banner.visible ? "shown" : "hidden"));
        Console.WriteLine("  buttons: " + string.Join(", ", Engine.Find<Button>().Where(b => b.interactable).Select(b => b.name)));
        GameObject hand = Engine.FindObject("Hand");
        if (hand != null && hand.activeInHierarchy)
        {
            // Only the sign of x matters. The tutorial's hand points sit at x 2 and -2, so a
            // positive x prints right.
            Console.WriteLine("  hand " + (hand.transform.position.x > 0 ? "right" : "left"));
        }
        // Player and enemy lines appear only in scenes above 0, and only while a PlayerController
        // instance exists.
        if (Application.loadedLevel > 0 && PlayerController.Instance != null)
        {
            Console.WriteLine("  player x=" + PlayerController.Instance.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) + " health=" + PlayerController.Instance.health);
            foreach (AbstractEnemyScript enemy in Engine.Find<AbstractEnemyScript>())
            {
                // An enemy tagged Enemy_Die is still listed, marked (dying), until it is removed.
                Console.WriteLine("  enemy " + enemy.name + " x=" + enemy.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) + (enemy.tag == "Enemy_Die" ? " (dying)" : ""));
            }
            // State, coins and scores are printed only in scene 1, the game.
            if (Application.loadedLevel == 1)
            {
                Console.WriteLine("  state " + GameStateManager.Instance().gameState + ", coins " + DataScript.coin + ", score " + DataScript.Instance.currentScore + ", high score " + DataScript.Instance.GetHiScore());
            }
        }
    }
}
