/*
 * Tests the Garage scene: browsing vehicles, buying stat upgrades with the stored currency,
 * unlocking, saving and reloading vehicle data through PlayerPrefs, the data manager's typed
 * prefs, menu navigation, the managers that survive a reload, and checkpoints. Each test starts a
 * fresh Session with InGarage and calls methods of the garage UI manager through the G prefix. It
 * reads results back from the prefs dump, State and Active. Vehicle stats are stored under 0-based
 * keys, so GarageVehicle1 uses the vehicle0_ prefix. The visible stat values (50, 75, 100) show a
 * step of 25 up to a maximum of 100.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests
{
    const string G = "call _GarageUIManager _GarageUIManager.";

    static Session InGarage(params string[] commands) => new Session().Load("Garage", commands);

    [Fact]
    public void BrowseShowsOneVehicleLockedTextButtonsBarsAndNextValues()
    {
        Session game = InGarage();
        // The first vehicle is unlocked, so its upgrade buttons show. The second is locked, which
        // shows the locked text and hides the upgrade buttons, while its bars and next-value texts
        // still show its stats.
        Assert.Contains("vehicle1_acceleration = 50", game.Do("prefs"));
        Assert.False(game.Active("LockedText"));
        Assert.True(game.Active("UpgradeBrakingButton"));
        game.Do(G + "NavigateVehicleForward");
        Assert.True(game.Active("GarageVehicle2"));
        Assert.False(game.Active("GarageVehicle1"));
        Assert.True(game.Active("LockedText"));
        Assert.False(game.Active("UpgradeBrakingButton"));
        Assert.Equal("Slider: 50 in 0..100", game.State("AccelerationBar", "Slider"));
        Assert.Equal("Text: \"75\"", game.State("AccelerationNextText", "Text"));
    }

    [Fact]
    public void NothingPastEitherEndAndStoredStatsReadBackOnLoad()
    {
        // Going back from the first vehicle stays on it, and going forward three times from the
        // first stops at the third.
        Session game = InGarage(G + "NavigateVehicleBack");
        Assert.True(game.Active("GarageVehicle1"));
        game.Do(G + "UpdateVehicleProperty 3", G + "NavigateVehicleForward", G + "NavigateVehicleForward", G + "NavigateVehicleForward");
        Assert.True(game.Active("GarageVehicle3"));
        game.Do(G + "NavigateVehicleBack");
        Assert.True(game.Active("GarageVehicle2"));
        Assert.False(game.Active("GarageVehicle3"));
        // The handling upgrade made before the reload reads back as 50 from the stored prefs. It
        // appears on the bar, and on the vehicle once GetVehicleData has read it.
        game.Do("load Garage", "frames 1");
        Assert.Equal("Slider: 50 in 0..100", game.State("HandlingBar", "Slider"));
        Engine.FindAny("GarageVehicle1").GetComponent<_VehicleGarageUpgrades>().GetVehicleData();
        Assert.Contains("GetHandling=50", game.State("GarageVehicle1", "VehicleController"));
    }

    [Fact]
    public void UpgradeTakesOneStepStoresItAndTakesThePrice()
    {
        // Upgrade id 2 is the maximum speed. The stat, the bar and the stored pref all read 50,
        // the next-value text reads 75, and the currency drops by 150, from 15000 to 14850.
        Session game = InGarage(G + "UpdateVehicleProperty 2");
        Assert.Contains("GetMaxSpeed=50", game.State("GarageVehicle1", "VehicleController"));
        Assert.Equal("Slider: 50 in 0..100", game.State("MaxSpeedBar", "Slider"));
        Assert.Equal("Text: \"75\"", game.State("MaxSpeedNextText", "Text"));
        Assert.Contains("vehicle0_max_speed = 50", game.Do("prefs"));
        Assert.Equal("Text: \"14850\"", game.State("VCurrencyText", "Text"));
    }

    [Fact]
    public void KeptWithinMaxPriceTakenWhileAboveZeroOtherIndexDoesNothing()
    {
        Session game = InGarage(G + "NavigateVehicleForward", G + "NavigateVehicleForward");
        // GarageConstants is static, so the test sets the currency directly. Two acceleration
        // upgrades on the third vehicle leave it at the maximum of 100, and the currency reads 100
        // − 150 = −50, so only one price is taken.
        GarageConstants.vCurrency = 100;
        game.Do(G + "UpdateVehicleProperty 1", G + "UpdateVehicleProperty 1");
        Assert.Equal("Slider: 100 in 0..100", game.State("AccelerationBar", "Slider"));
        Assert.Contains("vehicle2_acceleration = 100", game.Do("prefs"));
        // At the maximum the next-value text is hidden, and it shows again for a vehicle below the
        // maximum.
        Assert.False(game.Active("AccelerationNextText"));
        Assert.Equal("Text: \"-50\"", game.State("VCurrencyText", "Text"));
        game.Do(G + "NavigateVehicleBack");
        Assert.True(game.Active("AccelerationNextText"));
        game.Do(G + "NavigateVehicleForward");
        // Snapshots of the UI, the vehicle and the prefs taken before and after ids 0 and 5 must
        // match word for word, so these ids change nothing.
        string[] look = { "show _GarageUIManager", "show GarageVehicle3", "prefs" };
        string before = game.Do(look);
        game.Do(G + "UpdateVehicleProperty 0", G + "UpdateVehicleProperty 5");
        Assert.Equal(before, game.Do(look));
    }

    [Fact]
    public void UnlockSelectedAndAllUpgradeCurrentAndAllToMaximum()
    {
        // Unlocking and maxing the selected second vehicle (index 1) must not touch the third,
        // which keeps braking at 75 and stays locked until the "all" calls. The upgrade button
        // stays visible at the maximum while the next-value text hides.
        Session game = InGarage(G + "NavigateVehicleForward", G + "UnlockSelectedVehicle");
        Assert.Contains("vehicle1_unlocked = 1", game.Do("prefs"));
        game.Do(G + "UpgradeCurrentVehicleToMaximum");
        Assert.Contains("GetAcceleration=100 GetMaxSpeed=100 GetHandling=100 GetBraking=100", game.State("GarageVehicle2", "VehicleController"));
        Assert.True(game.Active("UpgradeBrakingButton"));
        Assert.False(game.Active("BrakingNextText"));
        string prefs = game.Do("prefs");
        Assert.Contains("vehicle1_braking = 100", prefs);
        Assert.Contains("vehicle2_braking = 75", prefs);
        Assert.Contains("vehicle2_unlocked = 0", prefs);
        game.Do(G + "UnlockAllVehicles", G + "UpgradeAllVehiclesToMaximum");
        prefs = game.Do("prefs");
        Assert.Contains("vehicle2_unlocked = 1", prefs);
        Assert.Contains("vehicle2_braking = 100", prefs);
        Assert.Contains("vehicle0_acceleration = 100", prefs);
        Assert.Contains("GetBraking=100", game.State("GarageVehicle3", "VehicleController"));
    }

    [Fact]
    public void DriveCarTakesTheSavedVehicleStats()
    {
        // After saving and reloading, the driven car takes the saved second vehicle, including its
        // maximum speed of 75 from the one upgrade. The currency is also stored, at 14850.
        Session game = InGarage(G + "NavigateVehicleForward", G + "UpdateVehicleProperty 2", G + "SaveSelectedVehicleLocalData");
        Assert.Contains("vCurrency = 14850", game.Do("prefs"));
        game.Do("load Garage", "frames 1");
        Assert.Contains("GetAcceleration=50 GetMaxSpeed=75 GetHandling=50 GetBraking=50", game.State("DriveCar", "VehicleController"));
    }

    [Fact]
    public void SavedCurrencyKeptOnLoad()
    {
        // A saved currency is not reset by the reload, and the text shows the stored value.
        Session game = InGarage(G + "UpdateVehicleProperty 1", G + "SaveSelectedVehicleLocalData", "load Garage", "frames 1");
        Assert.Contains("vCurrency = 14850", game.Do("prefs"));
        Assert.Equal("Text: \"14850\"", game.State("VCurrencyText", "Text"));
    }

    [Fact]
    public void PrefsByTypeAndNullKeyOrValueThrows()
    {
        InGarage();
        _DataManager data = Engine.FindAny("_DataManager").GetComponent<_DataManager>();
        // The value's type decides how it is stored, and the enum decides how it is read back;
        // 15000 is the starting currency. A null key or a null value throws ArgumentNullException.
        data.SetPlayerPref("name", "Ann");
        data.SetPlayerPref("speed", 2.5f);
        Assert.Equal("Ann", data.GetPlayerPref(ePlayerPrefDataType.String, "name"));
        Assert.Equal(2.5f, data.GetPlayerPref(ePlayerPrefDataType.Float, "speed"));
        Assert.Equal(15000, data.GetPlayerPref(ePlayerPrefDataType.Integer, "vCurrency"));
        Assert.Throws<ArgumentNullException>(() => data.SetPlayerPref(null, 1));
        Assert.Throws<ArgumentNullException>(() => data.SetPlayerPref("name", null));
    }

    [Fact]
    public void MainMenuFirstNavigateSwapsMenusStateEventGoesToCharacterSelection()
    {
        Session game = InGarage();
        Assert.True(game.Active("MainMenuUI"));
        // Navigating to the menu that is already shown keeps it shown. The state event then moves
        // the game manager to CharacterSelection.
        game.Do("call _UIController _UIController.NavigateToUI CharacterSelection");
        Assert.True(game.Active("CharacterSelectionUI"));
        Assert.False(game.Active("MainMenuUI"));
        game.Do("call _UIController _UIController.NavigateToUI CharacterSelection");
        Assert.True(game.Active("CharacterSelectionUI"));
        _EventManager.ChangeGameStateEvent();
        Assert.Equal("_GameManager: currentGameState=CharacterSelection", game.State("_GameManager", "_GameManager"));
    }

    [Fact]
    public void GameLoadedOnAwakeAndClicksManagersKeptAcrossLoad()
    {
        // The event is static, so the handler is detached in finally; otherwise it would keep
        // counting in later tests.
        int fired = 0;
        Action count = () => fired++;
        _EventManager.OnGameLoaded += count;
        try
        {
            Session game = InGarage("click 1 1", "frames 1");
            Assert.Equal(2, fired);
            _GameManager manager = _GameManager.Instance;
            _EventManager events = _EventManager.Instance;
            // After a reload the same manager instances remain, and exactly one object of each
            // name exists, so the scene's copies do not duplicate them.
            game.Do("load Garage", "frames 1");
            Assert.Same(manager, _GameManager.Instance);
            Assert.Same(events, _EventManager.Instance);
            Assert.Single(Engine.Objects, o => o.name == "_GameManager");
            Assert.Single(Engine.Objects, o => o.name == "_EventManager");
        }
        finally
        {
            _EventManager.OnGameLoaded -= count;
        }
    }

    [Fact]
    public void OnlyFirstCheckpointShownEnteringOrSpaceShowsNextLastStays()
    {
        // Only the first checkpoint shows at first. Entering it, or pressing Space and waiting two
        // frames, shows the next one, and the last one stays shown.
        Session game = InGarage();
        Assert.Equal(new[] { true, false, false }, Shown(game));
        game.Do("trigger Checkpoint1 DriveCar");
        Assert.Equal(new[] { false, true, false }, Shown(game));
        game.Do("key Space", "frames 2");
        Assert.Equal(new[] { false, false, true }, Shown(game));
        game.Do("key Space", "frames 2");
        Assert.Equal(new[] { false, false, true }, Shown(game));
    }

    /// <summary>
    /// Reports whether Checkpoint1 to Checkpoint3 are active, in that order.
    /// </summary>
    static bool[] Shown(Session game) => Enumerable.Range(1, 3).Select(i => game.Active("Checkpoint" + i)).ToArray();
}
