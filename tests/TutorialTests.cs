/*
 * Runs the tutorial scene (scene 2), reached on a first launch by unlocking character 0 and
 * pressing Play. Start() gets there and keeps the tutorial controller. TapWhereTheHandIs checks a
 * step's text, taps the side the hand shows and checks the text that follows. The tests walk the
 * enemies and the skill step to the finish panel, and show that wrong taps are ignored and that
 * PlayAgain restarts.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    TutorialControler tutorial;

    /// <summary>
    /// Start is a plain helper, and each test calls it first.
    /// </summary>
    void Start()
    {
        Load(0);
        Click("Unlock");
        Click("Play");
        Engine.Frame();
        tutorial = TutorialControler.instance;
    }

    /// <summary>Waits for the hand, then taps the side it shows.</summary>
    void TapWhereTheHandIs(int step)
    {
        Assert.True(Until(() => Shown("Hand"), 6));
        // A step's texts sit at 2·step+1 before the tap and 2·step+2 after it; step 0 uses indices
        // 1 and 2.
        Assert.Equal(tutorial.tutorialtxtString[2 * step + 1], Text("TutorialText"));
        // A tap at x 600 counts as the right side and one at x 200 as the left, both at height
        // 300.
        Input.Tap(tutorial.isRight ? 600 : 200, 300);
        Engine.Frame();
        Assert.False(Shown("Hand"));
        Assert.Equal(tutorial.tutorialtxtString[2 * step + 2], Text("TutorialText"));
    }

    [Fact]
    public void TutorialRunsItsStepsToTheFinishPanelAndReadyReturnsToTheMenu()
    {
        Start();
        for (int step = 0; step < 3; step++)
        {
            TapWhereTheHandIs(step);
            Assert.True(Until(() => tutorial.enemies[step].GetComponent<EnemyScript>().isDie, 0.5f));
        }
        TeleportEnemyInTutorial teleporter = tutorial.enemies[3].GetComponent<TeleportEnemyInTutorial>();
        TapWhereTheHandIs(3);
        // The fourth enemy teleports to the player's right and survives the first tap; the hand
        // then shows on the right, and a second tap there kills it.
        Assert.True(Until(() => teleporter.transform.position.x > PlayerController.Instance.transform.position.x, 1));
        Assert.False(teleporter.isDie);
        Assert.True(Until(() => Shown("Hand"), 1));
        Assert.True(tutorial.isRight);
        Input.Tap(600, 300);
        Engine.Frame();
        Assert.Equal(tutorial.tutorialtxtString[9], Text("TutorialText"));
        Assert.True(Until(() => teleporter.isDie, 0.5f));
        // Clicking the skill button before it is ready spends nothing.
        Engine.Click("SkillRight");
        Assert.Equal(5, DataScript.item);
        Assert.True(Until(() => tutorial.skillBtnRight.canUseSkill, 6));
        Assert.Equal(tutorial.tutorialtxtString[10], Text("TutorialText"));
        Click("SkillRight");
        Assert.True(Until(() => Text("TutorialText") == "Finish Tutorial!", 2));
        // The finish panel arrives together with an interstitial printed to the console.
        string output = Captured(() => Assert.True(Until(() => Shown("FinishPanel"), 3)));
        Assert.Contains("ad: interstitial shown", output);
        Click("Ready");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TapsOnTheWrongSideOrTheBottomAreIgnoredAndPlayAgainRestarts()
    {
        Start();
        Assert.True(Until(() => Shown("Hand"), 6));
        // A tap on the wrong side and a tap near the bottom (y 50) leave the hand and the text
        // unchanged.
        Input.Tap(200, 300);
        Engine.Frame();
        Input.Tap(600, 50);
        Engine.Frame();
        Assert.True(Shown("Hand"));
        Assert.Equal(tutorial.tutorialtxtString[1], Text("TutorialText"));
        tutorial.ShowFinishPanel();
        Wait(2.1f);
        // PlayAgain reloads scene 2 with a new controller and the first tutorial text.
        Click("PlayAgain");
        Engine.Frame();
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotSame(tutorial, TutorialControler.instance);
        Assert.Equal("Enemies come from both sides.", Text("TutorialText"));
    }
}
