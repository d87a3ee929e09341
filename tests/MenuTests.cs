/*
 * Drives the main menu scene through a Session with typed commands and checks which panels are
 * active, what the stored prefs hold and what the host printed. Each case starts from empty prefs
 * unless Pref seeds values before Load. Menu methods are called through one shared command prefix.
 * The level and car chosen here are stored in prefs that the race scenes read later. Some cases
 * reload the scene partway through to check that stored values survive.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The method name and any argument are appended to this prefix, as in "SetLevelIndex 2".
    /// </summary>
    const string Menu = "call MenuScript MenuScript.";

    /// <summary>
    /// Loads the menu on fresh prefs and runs its first frame before the given commands, in order.
    /// </summary>
    static Session InMenu(params string[] commands) => new Session().Load("MainMenu", commands);

    [Fact]
    public void PanelsMoveWithButtonsKeysAndEscape()
    {
        Session game = InMenu(Menu + "ToLevelSelection");
        Assert.True(game.Active("LevelSelectionPanel"));
        Assert.False(game.Active("MainPanel"));
        game.Do(Menu + "ToCarSelection");
        Assert.True(game.Active("CarSelectionPanel"));
        // Escape steps back one panel at a time: car selection to level selection, then to the
        // main panel, where Back opens the exit prompt.
        game.Do("key Escape", "frames 1");
        Assert.True(game.Active("LevelSelectionPanel"));
        game.Do("key Escape", "frames 2");
        Assert.True(game.Active("MainPanel"));
        game.Do(Menu + "Back");
        Assert.True(game.Active("GameExitPanel"));
        game.Do(Menu + "NotQuitGame");
        Assert.False(game.Active("GameExitPanel"));
        // Only QuitGame reaches the quit call; NotQuitGame just closes the prompt.
        Assert.Contains("Application.Quit", game.Do(Menu + "QuitGame"));
    }

    [Fact]
    public void LockedTrackOpensLockedPanelAndIndexStaysInList()
    {
        // With empty prefs the track at index 2 is locked, so asking for car selection opens the
        // locked panel instead.
        Session game = InMenu(Menu + "ToLevelSelection", Menu + "SetLevelIndex 2", Menu + "ToCarSelection");
        Assert.True(game.Active("LevelLockedPanel"));
        Assert.False(game.Active("CarSelectionPanel"));
        // LeftArrow moves back to an open track, and car selection then opens.
        game.Do(Menu + "HideLevelLockedPanel", "key LeftArrow", "frames 2", Menu + "ToCarSelection");
        Assert.True(game.Active("CarSelectionPanel"));

        // Two Prev calls from the first tracks must not leave the list, so car selection still
        // opens.
        game.Do("key Escape", "frames 2", Menu + "Prev", Menu + "Prev", "frames 1", Menu + "ToCarSelection");
        Assert.True(game.Active("CarSelectionPanel"));
        // Index 40 is past the end; it is held inside the list on a locked track, so the locked
        // panel shows again.
        game.Do("key Escape", "frames 2", Menu + "SetLevelIndex 40", "frames 1", Menu + "ToCarSelection");
        Assert.True(game.Active("LevelLockedPanel"));
    }

    [Fact]
    public void OneCarShownBarsFillAndBackRevertsUnselectedCar()
    {
        // One Next moves from the first car to the second, and only that car's model is shown.
        Session game = InMenu(Menu + "ToLevelSelection", Menu + "ToCarSelection", Menu + "Next", "frames 1");
        Assert.True(game.Active("MenuCar2"));
        Assert.False(game.Active("MenuCar1"));
        // The speed bar starts partly filled and grows toward its target; three seconds after the
        // second Next, the third car's bar has settled at 0.95.
        float fill = Engine.FindAny("TopSpeedBar").GetComponent<Image>().fillAmount;
        Assert.InRange(fill, 0.01f, 0.74f);
        game.Do(Menu + "Next");
        Assert.True(Engine.FindAny("TopSpeedBar").GetComponent<Image>().fillAmount > fill);
        game.Do("wait 3");
        Assert.Equal("Image: fill 0.95", game.State("TopSpeedBar", "Image"));

        // Next, Next, Prev lands on index 1, which SelectVehicle stores.
        game.Do(Menu + "Prev", Menu + "SelectVehicle");
        Assert.Contains("PlayerVehicleIndex = 1", game.Do("prefs"));
        // Leaving with Back without selecting the third car shows the stored second car again.
        game.Do(Menu + "ToCarSelection", Menu + "Next", Menu + "Back", "frames 1");
        Assert.True(game.Active("MenuCar2"));
        Assert.False(game.Active("MenuCar3"));
    }

    [Fact]
    public void BuyingAndUpgradingNeedEnoughCoins()
    {
        // With 600 coins, buying the second car leaves 100, so it costs 500; the upgrade button
        // then appears for the owned car.
        Session game = new Session().Pref("Currency", 600).Load("MainMenu", Menu + "ToLevelSelection", Menu + "ToCarSelection", Menu + "Next", Menu + "BuyVehicle");
        string prefs = game.Do("prefs");
        Assert.Contains("Car2 = 1", prefs);
        Assert.Contains("Currency = 100", prefs);
        Assert.Equal("Text: \"100\"", game.State("UserTotalCoinsText", "Text"));
        Assert.True(game.Active("UpdateCarButton"));

        // 100 coins is not enough to upgrade or to buy the third car: neither appears in prefs,
        // and the balance stays 100.
        Assert.Contains("You don't have enough currency", game.Do(Menu + "UpdateVehicle"));
        game.Do(Menu + "Next", Menu + "BuyVehicle");
        prefs = game.Do("prefs");
        Assert.DoesNotContain("Car2Updated", prefs);
        Assert.DoesNotContain("Car3", prefs);
        Assert.Contains("Currency = 100", prefs);

        // After a reload with 300 coins the upgrade goes through and its button hides.
        game.Pref("Currency", 300).Do("load MainMenu", "frames 1", Menu + "ToLevelSelection", Menu + "ToCarSelection", Menu + "Next", Menu + "UpdateVehicle");
        Assert.Contains("Car2Updated = 1", game.Do("prefs"));
        Assert.False(game.Active("UpdateCarButton"));
    }

    [Fact]
    public void UnlockAllCarsAndLevelsAndClearData()
    {
        // A stored UCAR flag makes the menu unlock the third car on load.
        Session game = new Session().Pref("UCAR", 1).Pref("Currency", 500).Load("MainMenu");
        string prefs = game.Do("prefs");
        Assert.Contains("Car3 = 1", prefs);

        game.Do(Menu + "UnLockAllLevels");
        Assert.Contains("Level 11 = 1", game.Do("prefs"));
        Assert.Equal("Image (disabled): fill 1.00", game.State("LevelLock11", "Image"));

        // ClearData removes these keys and zeroes the in-memory currency, yet keeps the first
        // level open.
        game.Do(Menu + "ClearData", "frames 1");
        prefs = game.Do("prefs");
        Assert.DoesNotContain("Currency", prefs);
        Assert.DoesNotContain("UCAR", prefs);
        Assert.DoesNotContain("Car3", prefs);
        Assert.DoesNotContain("Level 11", prefs);
        Assert.Contains("Level 1 = 1", prefs);
        Assert.Equal(0, PlayerData.currency);
    }

    [Fact]
    public void RaceStartStoresChoiceFillsLoadingBarAndLoadsTrackScene()
    {
        // SetLevelIndex 6 is stored as PayingLevel 5, and that level loads the GamePlayEvening
        // scene.
        Session game = InMenu(Menu + "UnLockAllLevels", Menu + "ToLevelSelection", Menu + "SetLevelIndex 6", Menu + "ToCarSelection", Menu + "ToGamePlayLoadingPanel");
        Assert.True(game.Active("GamePlayLoadingPanel"));
        string prefs = game.Do("prefs");
        Assert.Contains("PayingLevel = 5", prefs);
        Assert.Contains("PlayerCar = 0", prefs);
        // Two frames fill the loading bar to 0.30; two more finish the load.
        game.Do("frames 2");
        Assert.Equal("Image: fill 0.30", game.State("LoadingProgressBar", "Image"));
        game.Do("frames 2");
        Assert.Equal("GamePlayEvening", Engine.ActiveScene);
    }

    [Fact]
    public void RewardedVideosUnlockTheFirstLockedTrack()
    {
        // A rewarded video unlocks level 2, the first locked track.
        Session game = InMenu();
        Assert.True(game.Active("RewardedVideoButton"));
        game.Do("call GooglePlugin GooglePlugin.ShowRewardedVideo");
        Assert.Contains("Level 2 = 1", game.Do("prefs"));
        Assert.False(game.Active("LevelLock2"));
        // A failed ad load hides the rewarded-video button.
        game.Raise(() => GooglePlugin.onRewardedVideoAdFailedToLoadEvent());
        Assert.False(game.Active("RewardedVideoButton"));

        Assert.True(game.Active("VideoRewardButton"));
        game.Do("call RewardedVideoManager RewardedVideoManager.ShowVideo");
        Assert.Contains("Level 3 = 1", game.Do("prefs"));
        // With every level open, both video calls log no error and request another video.
        string log = game.Do(Menu + "UnLockAllLevels", "call GooglePlugin GooglePlugin.ShowRewardedVideo", "call RewardedVideoManager RewardedVideoManager.ShowVideo");
        Assert.DoesNotContain("error", log);
        Assert.Contains("GooglePlugin: load rewarded video", log);

        // Storing 11 unlocked levels hides the reward button after a reload.
        game.Pref("TotalUnlockedLevels", 11).Do("load MainMenu", "frames 1");
        Assert.False(game.Active("VideoRewardButton"));
    }

    [Fact]
    public void AdsUnlessRemovedAndOnlyTheRemoveAdsPurchaseRemovesThem()
    {
        Session game = new Session();
        string log = game.Do("load MainMenu", "frames 1", Menu + "ToLevelSelection");
        Assert.Contains("Ads: show banner", log);
        Assert.Contains("Ads: show interstitial", log);
        Assert.Contains("OpenURL: market://search?q=pub:Example+Games", game.Do(Menu + "MoreApps"));

        // Any other product id leaves the remove-ads button; only the remove-ads product destroys
        // the banner and stores the flag.
        game.Raise(() => IAPPlugin.onPurchaseSuccessfullEvent("com.ccrs.other"));
        Assert.True(game.Active("RemoveAdsButton"));
        Assert.Contains("Ads: destroy banner", game.Raise(() => IAPPlugin.onPurchaseSuccessfullEvent("com.ccrs.removeads")));
        Assert.False(game.Active("RemoveAdsButton"));
        Assert.Contains("RemoveAds = 1", game.Do("prefs"));

        // After a reload the stored flag suppresses every ad.
        log = game.Do("load MainMenu", "frames 1", Menu + "ToLevelSelection");
        Assert.DoesNotContain("Ads: show", log);
        Assert.False(game.Active("RemoveAdsButton"));
    }
}
