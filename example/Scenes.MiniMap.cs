// The MiniMap scene: the minimap example, a ground to click on, a wandering bot, a world-space
// panel, and the small utilities: billboard, FPS readout, wheel, distance, player car sounds,
// objectives, game utilities and leaderboard sign-in.
using _CustomUtilities;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public static partial class Scenes
{
    static void MiniMap()
    {
        // The camera sits 50 units up with a 90-degree pitch, so it looks straight down on the
        // map.
        GameObject camera = Obj("MainCamera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 50, 0);
        camera.transform.eulerAngles = new Vector3(90, 0, 0);

        GameObject example = Obj("MiniMapExample");
        example.AddComponent<bl_MMExampleManager>().miniMap = Add<bl_MiniMap>("MiniMap");
        example.AddComponent<bl_CreateItemExample>();

        GameObject ground = Obj("Ground");
        ground.AddComponent<Collider>();
        // The ground is scaled to 200 by 200 and has a collider, giving clicks something to hit.
        ground.transform.localScale = new Vector3(200, 1, 200);

        GameObject bot = Obj("RandomBot");
        bot.AddComponent<NavMeshAgent>();
        bot.AddComponent<bl_RandomBot>();

        // The cast below works only because RectTransform is among the components given at
        // creation.
        GameObject worldSpace = new GameObject("WorldSpace", typeof(RectTransform), typeof(bl_WorldSpace));
        ((RectTransform)worldSpace.transform).sizeDelta = new Vector2(200, 100);
        worldSpace.transform.localPosition = new Vector3(5, 0, 5);

        // The billboard is handed the scene camera directly rather than finding one.
        Add<CameraFacingBillboard>("Billboard").m_Camera = camera.GetComponent<Camera>();
        Add<FPSDisplay>("FPSDisplay");
        Add<WheelRotation>("Wheel");
        DistanceCalculator distance = Add<DistanceCalculator>("DistanceCalculator");
        distance.other = Obj("DistanceTarget").transform;
        // The target sits at (3, 0, 4), 5 units from the origin (a 3-4-5 triangle).
        distance.other.position = new Vector3(3, 0, 4);

        GameObject car = Obj("PlayerCar", null, true, GameConstants.PLAYER_CAR_TAG);
        car.AddComponent<Rigidbody>();
        car.AddComponent<CarController>();
        PlayerCollisionScript sounds = car.AddComponent<PlayerCollisionScript>();
        sounds.AS = car.AddComponent<AudioSource>();
        sounds.crashClip = Named<AudioClip>("CrashClip");
        sounds.driftClip = Named<AudioClip>("DriftClip");
        // The health slider runs 0..10 and starts full.
        sounds.Health = Add<Slider>("HealthSlider");
        sounds.Health.maxValue = 10;
        sounds.Health.value = 10;
        // A tagged barrier object with no components.
        Obj("Barrier", null, true, "IgnoreCollision");

        Add<ObjectivesManager>("Objectives").title = "Objectives";
        Add<AGameUtils>("AGameUtils");
        // The leaderboard sign-in gets a GooglePlugin of its own, separate from any other scene's.
        Add<LeaderBoardSignIn>("LeaderBoardSignIn").googlePlugin = Add<GooglePlugin>("LeaderBoardGooglePlugin");
        Add<GooglePlayCenterWrapper>("GooglePlayCenterWrapper");
    }
}
