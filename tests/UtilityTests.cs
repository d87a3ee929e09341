/*
 * Loads the MiniMap scene and checks its utility behaviours: drift and crash sounds with health
 * loss, a frame-time label, wheel and billboard rotation, clicks that place map items,
 * viewport-to-map conversion, a wandering bot, gizmos, analytics, links and inspector attributes.
 * Most cases start from InMiniMap, which uses empty prefs and runs the first frame before any
 * command. Static state that Session does not reset, such as the sign-in flag and the default
 * button width, is set or restored by the case itself.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class UtilityTests
{
    const string Utils = "call AGameUtils AGameUtils.";

    static Session InMiniMap(params string[] commands) => new Session().Load("MiniMap", commands);

    [Fact]
    public void DriftSoundWhenSlidingFastAndCrashLowersHealth()
    {
        Session game = InMiniMap();
        // A sideways speed of 20 held for three frames plays the drift sound once, not once per
        // frame.
        Assert.Single(Regex.Matches(game.Do("velocity PlayerCar 20 0 0", "frames 3"), "Sound: DriftClip"));
        Assert.Contains("Sound: CrashClip", game.Do("collide PlayerCar Ground"));
        // A crash on the ground drops health from 10 to 9 on a 0 to 10 slider.
        Assert.Equal("Slider: 9 in 0..10", game.State("HealthSlider", "Slider"));
    }

    [Fact]
    public void NoDriftWhenSlowOrStraightNoCrashOnIgnoreCollision()
    {
        Session game = InMiniMap();
        // Sideways 14 is too slow to drift, straight ahead at 20 does not drift, and the barrier
        // collision is ignored. No sound plays, and health stays at 10.
        Assert.DoesNotContain("Sound:", game.Do("velocity PlayerCar 14 0 0", "frames 2", "velocity PlayerCar 0 0 20", "frames 2", "collide PlayerCar Barrier"));
        Assert.Equal("Slider: 10 in 0..10", game.State("HealthSlider", "Slider"));
    }

    [Fact]
    public void FpsBillboardWheelAndDistance()
    {
        Session game = new Session();
        // After 100 frames the label shows 20 ms per frame, and 1000 / 20 = 50 fps.
        Assert.Contains("Distance to other: 5", game.Do("load MiniMap", "frames 100"));
        string wheel = game.Do("show Wheel");
        Assert.Contains("gui label \"20.0 ms (50 fps)\"", wheel);
        Assert.Contains("Wheel pos (0.00, 0.00, 0.00) rot (280.00, 0.00, 0.00)", wheel);
        Assert.Contains("Billboard pos (0.00, 0.00, 0.00) rot (90.00, 0.00, 0.00)", game.Do("show Billboard"));
    }

    [Fact]
    public void ClickOnGroundAddsItemClickOnNothingNoneAndHitEffect()
    {
        // A centre click hits the ground and places an item half a unit up; once the ground is
        // moved away, the same click adds nothing.
        Session game = InMiniMap("click 640 360", "frames 1");
        Assert.Contains("MiniMapItem1 pos (0.00, 0.50, 0.00)", game.Do("show MiniMap"));
        Assert.Contains("MiniMap hit effect", game.Do("key H", "frames 1"));
        game.Do("move Ground 500 0 0", "click 640 360", "frames 1");
        Assert.DoesNotContain("MiniMapItem2", game.Do("show MiniMap"));
    }

    [Fact]
    public void MiniMapPositionRandomBotAndWorldSpaceGizmo()
    {
        Session game = InMiniMap();
        RectTransform rect = (RectTransform)Engine.FindAny("WorldSpace").transform;
        // The rect is 200 by 100 and centred. Viewport (0.5, 0.5) maps to zero, and (1, 1) maps to
        // ((1 - 0.5) * 200, (1 - 0.5) * 100) = (100, 50). Depth is ignored.
        Assert.Equal(Vector3.zero, bl_MiniMapUtils.CalculateMiniMapPosition(new Vector3(0.5f, 0.5f, 3), rect));
        Assert.Equal(new Vector3(100, 50, 0), bl_MiniMapUtils.CalculateMiniMapPosition(Vector3.one, rect));

        NavMeshAgent bot = Engine.FindAny("RandomBot").GetComponent<NavMeshAgent>();
        // The bot's destination lies on the ground plane within 50 units of the origin, and one
        // frame brings the bot closer to it.
        Vector3 target = bot.destination, at = bot.transform.position;
        Assert.True(bot.hasPath);
        Assert.Equal(0, target.y);
        Assert.InRange(new Vector3(target.x, 0, target.z).magnitude, 0, 50);
        game.Do("frames 1");
        Assert.True(Vector3.Distance(bot.transform.position, target) < Vector3.Distance(at, target));

        string gizmos = game.Do("show WorldSpace");
        Assert.Contains("gizmo cube (5.00, 0.00, 5.00) size (200.00, 2.00, 100.00)", gizmos);
        Assert.Contains("gizmo wire cube (5.00, 0.00, 5.00) size (200.00, 2.00, 100.00)", gizmos);
    }

    [Fact]
    public void AnalyticsFeedbackMailLinksAndOneSignIn()
    {
        // The flag is static and outlives a Session, so it is cleared first; three frames then
        // give exactly one sign-in attempt.
        LeaderBoardSignIn.allReadySigned = false;
        Session game = new Session();
        Assert.Single(Regex.Matches(game.Do("load MiniMap", "frames 3"), "GooglePlugin: sign-in attempted"));
        Assert.Contains("Flurry: session started", game.Do(Utils + "initAnalytics"));
        // Logging an event prints nothing.
        Assert.Equal("", game.Do(Utils + "LogAnalyticEvent LevelStart"));
        Assert.Contains($"sendEmail({AGameUtils.EMAIL_SUBJECT}, {AGameUtils.PACKAGE_NAME}, {AGameUtils.EMAIL_VERSION}, {AGameUtils.EMAIL_ID})", game.Do(Utils + "SendFeedbackMail"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=" + AGameUtils.PACKAGE_NAME + "&hl=en", game.Do(Utils + "rateUsLink"));
        Assert.Contains("OpenURL: market://search?q=pub:Example+Studio", game.Do(Utils + "moreAppsLink"));
    }

    [Fact]
    public void InspectorAttributesAndObjectivesTitle()
    {
        // The default width is read when an attribute is constructed, so a later change does not
        // affect an earlier attribute. The old value is restored for other cases.
        float width = InspectorButtonAttribute.kDefaultButtonWidth;
        InspectorButtonAttribute early = new InspectorButtonAttribute("Run");
        InspectorButtonAttribute.kDefaultButtonWidth = 80;
        try
        {
            Assert.Equal(width, early.ButtonWidth);
            Assert.Equal(80, new InspectorButtonAttribute("Run").ButtonWidth);
        }
        finally
        {
            InspectorButtonAttribute.kDefaultButtonWidth = width;
        }
        Assert.Equal("Stats", new SeparatorAttribute("Stats").title);
        Session game = InMiniMap("call Objectives ObjectivesManager.Init");
        Assert.Equal("ObjectivesManager: title=taylor objectiveText=Jordan", game.State("Objectives", "ObjectivesManager"));
    }
}
