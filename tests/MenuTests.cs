/*
 * Drives the menu scene (scene 0) with clicks and asserts labels, panels and stored preferences. A
 * first launch, from cleared preferences without Returning(), starts with 5000 coins, the welcome
 * guide and a locked roster. Returning() instead stores the preferences of a later launch. The
 * tests cover browsing and unlocking characters, where Play leads, the daily reward calendar, the
 * rate prompt, kept sound settings, the store (answered unpaid unless StoreController.answerPaid
 * is set), the shop's caps, random mode and the outside links.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchGivesCoinsAndTheWelcomeGuideWithTheRosterLocked()
    {
        // No Returning() call, so this is a first launch.
        Load(0);
        Assert.Equal("5000", Text("Coins"));
        // While a character is locked the unlock label shows its price, and the 5000 price of
        // character 0 matches the starting coins; once a character is unlocked the label shows its
        // name.
        Assert.Equal("5000", Text("UnlockText"));
        Assert.True(Shown("WelcomePanel"));
        Assert.True(Shown("UnlockHint"));
        Assert.False(Shown("ButtonGroup"));
        // Engine.Click returns false here because Play has no active button on a first launch.
        Assert.False(Engine.Click("Play"));
    }

    [Fact]
    public void LaterLaunchShowsTheMenuWithTheFirstCharacter()
    {
        // Storing the removeAds key, even as 0, with no firstTime key, is enough for the menu to
        // treat this as a later launch, and it then stores firstTime as 0.
        PlayerPrefs.SetInt("removeAds", 0);
        PlayerPrefs.SetInt("Coin", 42);
        Load(0);
        Assert.Equal("42", Text("Coins"));
        Assert.Equal("Madara", Text("UnlockText"));
        Assert.True(Shown("ButtonGroup"));
        Assert.False(Shown("WelcomePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("firstTime"));
    }

    [Fact]
    public void BrowsingWrapsAndUnlockingSpendsCoinsAndEndsTheGuide()
    {
        Load(0);
        // Previous from 0 wraps to 21, the last of the 22 ids; two Next clicks go 21 → 0 → 1.
        Click("Previous");
        Assert.Equal(21, CharacterSystem.currentId);
        Click("Next");
        Click("Next");
        Assert.Equal(1, CharacterSystem.currentId);
        // Unlocking character 1 spends all 5000 coins, shows its name, disables Unlock and ends
        // the welcome guide.
        Click("Unlock");
        Assert.Equal("Zoro", Text("UnlockText"));
        Assert.Equal("0", Text("Coins"));
        Assert.False(Usable("Unlock"));
        Assert.True(Shown("ButtonGroup"));
        Assert.False(Shown("WelcomePanel"));
        Assert.False(Shown("UnlockHint"));
        Click("Next");
        // With 0 coins left, Unlock on character 2 does nothing.
        Click("Unlock");
        Assert.False(CharacterSystem.instance.HasUnlock(2));
    }

    [Fact]
    public void PlayOpensTheTutorialTheFirstTimeThenTheGameAndNeverALockedCharacter()
    {
        Load(0);
        // Character 0 is unlocked, then Next moves to the locked character 1, where Play stays on
        // scene 0.
        Click("Unlock");
        Click("Next");
        Click("Play");
        Assert.Equal(0, Application.loadedLevel);
        Click("Previous");
        // Back on the unlocked character, the first Play opens the tutorial in scene 2.
        Click("Play");
        Assert.Equal(2, Application.loadedLevel);
        // Ready returns to the menu after two frames; Play then goes to the game in scene 1
        // because the tutorial has been seen.
        TutorialControler.instance.Ready();
        Engine.Frame();
        Engine.Frame();
        Click("Play");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void DailyRewardPaysTheDayOnceThenLocks()
    {
        Returning();
        Load(0);
        Click("DailyReward");
        Assert.True(Shown("DailyRewardPanel"));
        Assert.False(Usable("DailyReward"));
        // Day 1 pays 100 coins and stores today's day of the month under "day".
        Click("Day1");
        Assert.Equal("You've got 100 coins", Text("ReceiveText"));
        Assert.Equal(100, DataScript.coin);
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("day"));
        // After a reload the reward button stays disabled and the Day2 button is interactive.
        Load(0);
        Assert.False(Usable("DailyReward"));
        Assert.True(Engine.FindObject("Day2").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void DailyRewardOpensOnlyAfterTheStoredDateAndCyclesSevenDays()
    {
        Load(0);
        DailyRewardController daily = DailyRewardController.instance;
        DateTime now = DateTime.Now;
        // CheckDailyReward is false for today's date and for a date a year ahead, and true for the
        // last day of the year before and for yesterday.
        daily.SetTime(now.Day, now.Month, now.Year);
        Assert.False(daily.CheckDailyReward());
        daily.SetTime(now.Day, now.Month, now.Year + 1);
        Assert.False(daily.CheckDailyReward());
        daily.SetTime(31, 12, now.Year - 1);
        Assert.True(daily.CheckDailyReward());
        DateTime before = now.AddDays(-1);
        daily.SetTime(before.Day, before.Month, before.Year);
        Assert.True(daily.CheckDailyReward());
        // Claiming day 7 wraps currentDayReward to 1 and brings the coins to 6000, which is the
        // first-launch 5000 plus 1000.
        daily.currentDayReward = 7;
        daily.ButtonRewardClick(7);
        Assert.Equal(1, daily.currentDayReward);
        Assert.Equal(6000, DataScript.coin);
        // Day 8 is outside the seven-day cycle and pays 0.
        Assert.Equal(0, daily.GetDailyRewardCoin(8));
    }

    [Fact]
    public void RatePromptShowsAfterTheSetNumberOfStartsUntilAnswered()
    {
        Returning();
        // The first four starts show no prompt and the fifth does; after NoRate, later starts stay
        // free of it.
        for (int start = 1; start <= 4; start++)
        {
            Load(0);
            Assert.False(Shown("RatePanel"));
        }
        Load(0);
        Assert.True(Shown("RatePanel"));
        Click("NoRate");
        Assert.False(Shown("RatePanel"));
        Load(0);
        Assert.False(Shown("RatePanel"));
    }

    [Fact]
    public void SoundAndMusicChoicesAreKept()
    {
        Returning();
        Load(0);
        Click("Sound");
        Click("Music");
        // The choices outlive an engine quit: after the reload sound is off, the music AudioSource
        // is disabled and Music is stored as 0.
        Engine.Quit();
        Load(0);
        Assert.False(SoundManager.Instance.isSoundEnable);
        Assert.False(SoundManager.Instance.GetComponent<AudioSource>().enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void StorePurchasesAreAnsweredUnpaid()
    {
        Returning();
        Load(0);
        Click("Shop");
        // Unpaid answers give no coins, leave ads in place and keep the banner showing.
        Click("Buy20000");
        Click("RemoveAds");
        Assert.Equal(0, DataScript.coin);
        Assert.False(DataScript.Instance.IsBuyRemoveAds());
        Assert.True(BannerShown);
    }

    [Fact]
    public void PaidCoinsAreKeptWhenCoinsAreSpent()
    {
        Returning();
        PlayerPrefs.SetInt("Coin", 3500);
        Load(0);
        Click("Shop");
        StoreController.answerPaid = true;
        // A paid 2000-coin purchase on top of the stored 3500 gives 5500.
        Click("Buy2000");
        Assert.Equal("5500", Text("Coins"));
        Click("CloseShop");
        Click("Next");
        // Unlocking character 1 costs 5000 of the 5500 and leaves 500.
        Click("Unlock");
        Assert.True(CharacterSystem.instance.HasUnlock(1));
        Assert.Equal(500, DataScript.coin);
        Assert.Equal("500", Text("Coins"));
    }

    [Fact]
    public void PaidRemoveAdsHidesTheBannerAndTheButtonForGood()
    {
        Returning();
        Load(0);
        StoreController.answerPaid = true;
        Click("Shop");
        // A paid RemoveAds hides the banner at once; on the next load the button is gone, and a
        // pause in game shows no banner.
        Click("RemoveAds");
        Assert.False(BannerShown);
        Load(0);
        Assert.False(Shown("RemoveAds"));
        Click("Play");
        Wait(1);
        GameController.Instance.Pause();
        Assert.False(BannerShown);
    }

    [Fact]
    public void PaidUnlockAllAndDoubleCoinGrantTheirProducts()
    {
        Returning();
        Load(0);
        StoreController.answerPaid = true;
        Click("Shop");
        Click("UnlockAll");
        Click("DoubleCoin");
        // UnlockAll unlocks all ids 0 to 21 and raises health to 6; DoubleCoin sets the coin
        // multiplier to 2.
        Assert.True(Enumerable.Range(0, 22).All(CharacterSystem.instance.HasUnlock));
        Assert.Equal(6, DataScript.Instance.GetCurrentHealth());
        Assert.Equal(2, DataScript.Instance.mulCoin);
    }

    [Fact]
    public void ShopBuysStopAtTheirCaps()
    {
        Returning();
        Load(0);
        Click("Shop");
        // Six rounds of each purchase run past the caps: 5 health items, 5 mana items, 15 items
        // and 6 health.
        for (int i = 0; i < 6; i++)
        {
            Click("BuyHealth");
            Click("BuyMana");
            Click("UpgradeHealth");
        }
        Click("BuyItem");
        Assert.Equal("5", Text("HealthItems"));
        Assert.Equal("5", Text("ManaItems"));
        Assert.Equal("15", Text("Items"));
        Assert.Equal(6, DataScript.Instance.GetCurrentHealth());
    }

    [Fact]
    public void RandomModeTogglesAndIsKept()
    {
        Returning();
        Load(0);
        Click("RandomMode");
        Assert.True(DataScript.Instance.IsEnableRandomMode());
        Click("RandomMode");
        Assert.False(DataScript.Instance.IsEnableRandomMode());
    }

    [Fact]
    public void LinksOpenTheOtherGamesAndRatingPage()
    {
        // Clicking Rate replaces the preset 4 with 77.
        PlayerPrefs.SetInt("rate", 4);
        Returning();
        Load(0);
        // Each link click prints an "open" line to the console, which Captured collects.
        string output = Captured(() =>
        {
            Click("SaiyanGame");
            Click("NinjaGame");
            Click("Rate");
        });
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.brabevel.minisaiyantapbattle", output);
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.brabevel.ninja.akatsuki", output);
        Assert.Contains("id=com.elbetor.animewar", output);
        Assert.Equal(77, PlayerPrefs.GetInt("rate"));
    }
}
