// The scenes, built in code in place of the engine's scene files: each object named uniquely, its
// inspector fields set as its script needs. No art: textures and clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// These three names are all built by the same GamePlay method. LevelScene picks among them by
    /// index.
    /// </summary>
    public static readonly string[] GamePlayScenes = { "GamePlayDay", "GamePlayEvening", "GamePlayNight" };
    /// <summary>
    /// The menu's level list and each race scene's level list both have this many entries, so their
    /// indices line up.
    /// </summary>
    public const int LevelCount = 11;

    /// <summary>
    /// Maps each scene name to the method that builds it when the scene is loaded.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        foreach (string scene in GamePlayScenes) Engine.RegisterScene(scene, GamePlay);
        Engine.RegisterScene("Garage", Garage);
        Engine.RegisterScene("MiniMap", MiniMap);
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the child at its parent's origin. The tag is
    /// set before activation, and SetActive comes last.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Creates a named object and adds a T to it, returning the component, not the object.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        Text label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, float fill = 1, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        image.fillAmount = fill;
        return image;
    }

    /// <summary>
    /// Makes an asset that carries only its name.
    /// </summary>
    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>The sound manager is kept across scenes; a scene entered first makes it.</summary>
    static void SoundManagerObject()
    {
        // Leaves an existing sound manager in place, so there is only one across scenes.
        if (SoundManager.instance) return;
        SoundManager sounds = Add<SoundManager>("SoundManager");
        sounds.audioSource = sounds.gameObject.AddComponent<AudioSource>();
        // PlaySound looks clips up by these names, as GamePlayUIManager does with "CheckPoint" and
        // "Crash".
        sounds.sounds = new[] { "Button", "CheckPoint", "Crash", "WaterHydrant" }.Select(n => Named<AudioClip>(n)).ToArray();
    }

    /// <summary>
    /// Indices 0-3 use the day scene, 4-7 evening, and 8-10 night. Example: index 5 (Level 6) loads
    /// GamePlayEvening.
    /// </summary>
    static string LevelScene(int index) => index <= 3 ? GamePlayScenes[0] : index <= 7 ? GamePlayScenes[1] : GamePlayScenes[2];

    /// <summary>
    /// One row per car: price to unlock, upgrade price, then the four stats. A price of 0 marks the
    /// car unlocked in the menu.
    /// </summary>
    static readonly (string name, int price, int update, float speed, float accel, float handling, float braking)[] Cars =
    {
        ("Car1", 0, 200, 60, 50, 70, 40),
        ("Car2", 500, 300, 75, 70, 60, 65),
        ("Car3", 1000, 500, 95, 90, 80, 85),
    };

    static void MainMenu()
    {
        SoundManagerObject();
        MenuScript menu = Add<MenuScript>("MenuScript");
        Transform canvas = Obj("Canvas").transform;
        menu.removeAdsButton = Obj("RemoveAdsButton", canvas);
        menu.rewardedVideoButton = Obj("RewardedVideoButton", canvas);
        menu.mainPanel = Obj("MainPanel", canvas);
        // Only the main panel and ad buttons start visible; every other panel starts inactive.
        menu.carSelection = Obj("CarSelectionPanel", canvas, false);
        menu.levelSelection = Obj("LevelSelectionPanel", canvas, false);
        menu.gamePlayLoading = Obj("GamePlayLoadingPanel", canvas, false);
        menu.levelLockedPanel = Obj("LevelLockedPanel", canvas, false);
        menu.carLockedPanel = Obj("CarLockedPanel", canvas, false);
        menu.gameExitpanel = Obj("GameExitPanel", canvas, false);

        Transform cars = menu.carSelection.transform;
        menu.carNameText = Label("CarNameText", cars);
        menu.carUnlockCoinsText = Label("CarUnlockCoinsText", cars);
        menu.carUpdateCoinsText = Label("CarUpdateCoinsText", cars);
        menu.userTotalCoinsText = Label("UserTotalCoinsText", cars);
        menu.selectCarButton = Add<Button>("SelectCarButton", cars);
        menu.buyCarButton = Add<Button>("BuyCarButton", cars);
        menu.updateCarButton = Add<Button>("UpdateCarButton", cars);
        menu.updateCoinsImage = Picture("UpdateCoinsImage", cars);
        menu.carCoinsImage = Picture("CarCoinsImage", cars);
        // Stat bars start empty.
        menu.topSpeedSlideImage = Picture("TopSpeedBar", cars, 0);
        menu.accelerationSlideImage = Picture("AccelerationBar", cars, 0);
        menu.handlingSlideImage = Picture("HandlingBar", cars, 0);
        menu.brakingSlideImage = Picture("BrakingBar", cars, 0);
        menu.menuCarPanel = Obj("MenuCarPanel", cars);

        Transform showroom = Obj("MenuCars").transform;
        foreach (var car in Cars)
        {
            menu.menuCars.Add(new MenuScript.MenuCar
            {
                carName = car.name, car = Obj("Menu" + car.name, showroom), unlockPrice = car.price, updatePrice = car.update,
                topSpeedValue = car.speed, acelerationValue = car.accel, handlingValue = car.handling, brakingValue = car.braking,
                unlocked = car.price == 0,
            });
        }

        Transform tracks = menu.levelSelection.transform;
        menu.trackpanelImage = Picture("TrackPanelImage", tracks);
        menu.trackNameText = Label("TrackNameText", tracks);
        menu.trackBestTime = Label("TrackBestTime", tracks);
        menu.trackLockedImage = Picture("TrackLockedImage", tracks);
        menu.raceButton = Add<Button>("RaceButton", tracks);
        // Every level gets its own lock image. Only Level 1 starts unlocked.
        for (int i = 0; i < LevelCount; i++)
        {
            menu.gameLevelsList.Add(new MenuScript.GameLevels
            {
                levelName = "Level " + (i + 1), levelLockedImage = Picture("LevelLock" + (i + 1), tracks),
                levelSceneName = LevelScene(i), unlocked = i == 0,
            });
        }

        // The loading bar starts empty inside the loading panel.
        menu.loadingProgressBar = Picture("LoadingProgressBar", menu.gamePlayLoading.transform, 0);
        menu.shouldRotateCar = true;
        menu.googlePlugIn = Add<GooglePlugin>("GooglePlugin");

        RewardedVideoManager videos = Add<RewardedVideoManager>("RewardedVideoManager");
        videos.rewardedVideoButton = Obj("VideoRewardButton", canvas);
    }
}
