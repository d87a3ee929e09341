// The race scenes GamePlayDay, GamePlayEvening and GamePlayNight: one builder, every level's start
// point and checkpoints, the menu's cars, the HUD, street props, traffic, camera and touch controls.
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// A checkpoint marker's yaw is MarkerYaws[(level index + checkpoint index) % 4]. Example:
    /// level 2's first marker (i=1, j=0) faces 90.
    /// </summary>
    static readonly float[] MarkerYaws = { 0, 90, 180, 270 };

    /// <summary>
    /// Builds all three race scenes the same way, so every time of day has the same levels, cars
    /// and HUD.
    /// </summary>
    static void GamePlay()
    {
        // The sound manager is made only if no earlier scene left one.
        SoundManagerObject();
        GamePlayManager manager = Add<GamePlayManager>("GamePlayManager");
        // Each level gets its own lane: the start point sits at x = 10 × level index.
        for (int i = 0; i < LevelCount; i++)
        {
            GamePlayManager.LevelInfoHandler level = new GamePlayManager.LevelInfoHandler
            {
                levelName = "Level " + (i + 1), levelIndex = i, levelStartPostion = Obj("StartPoint" + (i + 1)).transform,
            };
            level.levelStartPostion.position = new Vector3(i * 10, 0, 0);
            // Even level indices get 2 checkpoints and odd ones 3. Example: Level 1 (i=0) has 2,
            // Level 2 (i=1) has 3.
            for (int j = 0; j < 2 + i % 2; j++)
            {
                GameObject marker = Obj("CheckPointMarker" + (i + 1) + "_" + (j + 1));
                // Markers are 200 units apart along z in the level's lane. Each checkpoint object
                // is an inactive, tagged child of its marker.
                marker.transform.position = new Vector3(i * 10, 0, 200 * (j + 1));
                marker.transform.eulerAngles = new Vector3(0, MarkerYaws[(i + j) % 4], 0);
                GameObject point = Obj("CheckPoint" + (i + 1) + "_" + (j + 1), marker.transform, false, GameConstants.CHECK_POINT_TAG);
                level.checkPointHandlerList.Add(new GamePlayManager.CheckPointInfoHandler
                {
                    checkPointName = point.name, checkPointIndex = j, checkPointCollider = point.AddComponent<Collider>(), checkPointTime = j == 0 ? 60 + 10 * i : 30,
                });
            }
            manager.levelInfoList.Add(level);
        }
        // One inactive, tagged player car per Cars entry, added to playerCarsList in the same
        // order as the menu's car list.
        foreach (var car in Cars)
        {
            GameObject playerCar = Obj("Player" + car.name, null, false, GameConstants.PLAYER_CAR_TAG);
            playerCar.AddComponent<Collider>();
            playerCar.AddComponent<Rigidbody>();
            playerCar.AddComponent<CollisionDetactor>();
            playerCar.AddComponent<DirectionIndicator>();
            manager.playerCarsList.Add(playerCar);
        }

        GamePlayUIManager ui = Add<GamePlayUIManager>("GamePlayUIManager");
        Transform hud = Obj("HUD").transform;
        ui.currentTimeText = Label("TimeText", hud);
        ui.checkPointDistanceText = Label("DistanceText", hud);
        ui.checkPointCounterText = Label("CheckPointCounterText", hud);
        ui.crashText = Label("CrashText", hud, "Crash!", false);
        ui.healthBar = Picture("HealthBar", hud);
        // Order is ahead, right, left, and only ahead starts visible. This matches
        // SetDirectionImage's indices.
        ui.directionImages = new[] { Picture("DirectionAhead", hud), Picture("DirectionRight", hud, 1, false), Picture("DirectionLeft", hud, 1, false) };
        // The pause and result panels start hidden, and their texts live inside them.
        ui.pausePanel = Obj("PausePanel", hud, false);
        ui.checkPointsLeftText = Label("CheckPointsLeftText", ui.pausePanel.transform);
        ui.resultPanel = Obj("ResultPanel", hud, false);
        ui.resultText = Label("ResultText", ui.resultPanel.transform);
        ui.unlockedLevelText = Label("UnlockedLevelText", ui.resultPanel.transform);
        ui.timeLeftText = Label("TimeLeftText", ui.resultPanel.transform);
        ui.rewardText = Label("RewardText", ui.resultPanel.transform);

        GameObject lamppost = Obj("Lamppost", null, true, GameConstants.CITY_LAMPOSTS_TAG);
        lamppost.AddComponent<Collider>();
        // Street props get a rigidbody with gravity off, so they stay put until something moves
        // them.
        lamppost.AddComponent<Rigidbody>().useGravity = false;
        Obj("LamppostLight", lamppost.transform);

        GameObject hydrant = Obj("FireHydrant", null, true, GameConstants.CITY_FIREHYDRENT_TAG);
        hydrant.AddComponent<Collider>();
        hydrant.AddComponent<Rigidbody>().useGravity = false;
        FireHydrantDistroy water = hydrant.AddComponent<FireHydrantDistroy>();
        // The hydrant's water emitter is its child. The Rain object starts inactive.
        water.waterFontation = Add<EllipsoidParticleEmitter>("WaterFountain", hydrant.transform);
        water.rainGameObject = Obj("Rain", null, false);

        // Two tagged traffic cars, each with a collider, a splineMove and a TrafficeStoper.
        for (int i = 1; i <= 2; i++)
        {
            GameObject traffic = Obj("TrafficCar" + i, null, true, GameConstants.TRAFIC_CAR_TAG);
            traffic.AddComponent<Collider>();
            traffic.AddComponent<splineMove>();
            traffic.AddComponent<TrafficeStoper>();
        }

        GameObject camera = Obj("MainCamera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<EdyVehicleCamera>();
        _CameraSwitchController cameraSwitch = camera.AddComponent<_CameraSwitchController>();
        // The three slots are filled in the loop below from the CameraPositions children, in
        // creation order.
        cameraSwitch.m_CameraSwitchPositions = new Transform[3];
        CameraSwitchPosition_ViewPresenter views = Add<CameraSwitchPosition_ViewPresenter>("CameraPositions");
        views._cameraPositions = new Transform[3];
        for (int i = 1; i <= 3; i++)
        {
            // Views step up and back with the index: position 2 sits at (0, 2, -6). GetChild(i -
            // 1) finds the child just created because children keep their creation order.
            Obj("CameraPosition" + i, views.transform).transform.localPosition = new Vector3(0, i, -3 * i);
            cameraSwitch.m_CameraSwitchPositions[i - 1] = views.transform.GetChild(i - 1);
        }

        Fading fading = Add<Fading>("Fading");
        fading.fadeOutTexture = Named<Texture2D>("FadeTexture");

        Add<_UniversalVehicleInput>("TouchControls");
        // The button and steering control groups are children of the control UI object.
        _VehicleControlUIController controls = Add<_VehicleControlUIController>("VehicleControlUI");
        controls.m_Buttons = Obj("ControlButtons", controls.transform);
        controls.m_Steering = Obj("SteeringWheel", controls.transform);
        Add<Toggle>("FreeLookToggle");
    }
}
