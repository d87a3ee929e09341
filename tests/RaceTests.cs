/*
 * Starts race scenes with seeded prefs and checks the rules of a race: checkpoints and their
 * timing, unlocks and rewards, the countdown, navigation hints, crashes, health and pause. Race
 * stores the level and the first car, loads a scene and runs one frame. Finish then triggers that
 * level's checkpoints in order, with one frame after each. Passing an existing Session to Race
 * keeps its prefs, so a later race sees the unlocks and coins left by an earlier one.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>A race of that level with the first car; level index 0 has two checkpoints, index 1 three.</summary>
    static Session Race(int level, Session game = null)
    {
        // A reused Session keeps its earlier prefs, such as unlocks and coins from a previous
        // race.
        game = (game ?? new Session()).Pref("PayingLevel", level).Pref("PlayerCar", 0);
        game.Do("load GamePlayDay", "frames 1");
        return game;
    }

    static void Finish(Session game, int level, int checkPoints)
    {
        // Checkpoints are numbered from 1 and named after the level plus one, so level 0's second
        // is CheckPoint1_2; the frame after each lets the next one activate.
        for (int i = 1; i <= checkPoints; i++) game.Do($"trigger PlayerCar1 CheckPoint{level + 1}_{i}", "frames 1");
    }

    static string Text(Session game, string name) => game.State(name, "Text");

    [Fact]
    public void MenuButtonAfterFinishedRaceOpensTrackList()
    {
        // Going to the menu from the result panel opens on the track list rather than the main
        // panel.
        Session game = Race(0);
        Finish(game, 0, 2);
        Assert.True(game.Active("ResultPanel"));
        game.Do("call GamePlayUIManager GamePlayUIManager.LoadMainMenu", "frames 1");
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.True(game.Active("LevelSelectionPanel"));
        Assert.False(game.Active("MainPanel"));
    }

    [Fact]
    public void StoredCarStartsAtLevelStartWithFirstCheckPoint()
    {
        // PayingLevel 5 with PlayerCar 1 spawns the second car at StartPoint6, and only that
        // level's first checkpoint is active.
        Session game = new Session().Pref("PayingLevel", 5).Pref("PlayerCar", 1);
        string log = game.Do("load GamePlayEvening", "frames 1");
        Assert.True(game.Active("PlayerCar2"));
        Assert.False(game.Active("PlayerCar1"));
        Assert.Equal(Engine.FindAny("StartPoint6").transform.position, Engine.FindAny("PlayerCar2").transform.position);
        Assert.True(game.Active("CheckPoint6_1"));
        Assert.False(game.Active("CheckPoint6_2"));
        Assert.Contains("Analytics: screen GamePlayEvening", log);
    }

    [Fact]
    public void ScreenLoggedByTimeOfDay()
    {
        Assert.Contains("screen GamePlayDay", new Session().Pref("PayingLevel", 3).Do("load GamePlayDay", "frames 1"));
        Assert.Contains("screen GamePlayEvening", new Session().Pref("PayingLevel", 7).Do("load GamePlayEvening", "frames 1"));
        Assert.Contains("screen GamePlayNight", new Session().Pref("PayingLevel", 8).Do("load GamePlayNight", "frames 1"));
    }

    [Fact]
    public void CheckPointsCarryTimeOverAndLastCompletesLevel()
    {
        Session game = Race(1);
        // Ten seconds pass before the first checkpoint; afterwards the counter shows 02 and only
        // the next checkpoint is active.
        game.Do("wait 10");
        Assert.Contains("Sound: CheckPoint", game.Do("trigger PlayerCar1 CheckPoint2_1"));
        Assert.False(game.Active("CheckPoint2_1"));
        Assert.True(game.Active("CheckPoint2_2"));
        Assert.Equal("Text: \"02\"", Text(game, "CheckPointCounterText"));
        game.Do("wait 1");
        // The clock reads 01:28 one second later, which includes the time carried over at the
        // checkpoint.
        Assert.Equal("Text: \"01:28\"", Text(game, "TimeText"));

        game.Do("trigger PlayerCar1 CheckPoint2_2");
        // The checkpoint time read after the second checkpoint must not change at the last one,
        // because passing it completes the level.
        float lastCheckPointTime = GamePlayManager.instance.GetCurrentCheckPointTime();
        game.Do("trigger PlayerCar1 CheckPoint2_3", "frames 1");
        Assert.Equal(lastCheckPointTime, GamePlayManager.instance.GetCurrentCheckPointTime());
        Assert.Equal("Text: \"Level Complete\"", Text(game, "ResultText"));
        Assert.Equal("Text: \"Level 3\"", Text(game, "UnlockedLevelText"));
        string prefs = game.Do("prefs");
        Assert.Contains("Level 3 = 1", prefs);
        // Completing level index 1 unlocks level 3, raises the count to 2 and pays 100 coins,
        // starting from zero.
        Assert.Contains("TotalUnlockedLevels = 2", prefs);
        Assert.Contains("Currency = 100", prefs);
    }

    [Fact]
    public void UnlockRules()
    {
        // With 5 levels already unlocked, finishing level 0 still names Level 2 but leaves the
        // count at 5.
        Session game = Race(0, new Session().Pref("TotalUnlockedLevels", 5).Pref("Currency", 40));
        Finish(game, 0, 2);
        Assert.Equal("Text: \"Level 2\"", Text(game, "UnlockedLevelText"));
        Assert.Contains("TotalUnlockedLevels = 5", game.Do("prefs"));

        // A second finish of the same level unlocks nothing new and shows N/A; coins go from 40 to
        // 240, which is 100 for each finish.
        Race(0, game);
        Finish(game, 0, 2);
        Assert.Equal("Text: \"N/A\"", Text(game, "UnlockedLevelText"));
        Assert.Contains("Currency = 240", game.Do("prefs"));

        // Finishing level index 10 also shows N/A and stores no Level 12.
        Race(10, game);
        Finish(game, 10, 2);
        Assert.Equal("Text: \"N/A\"", Text(game, "UnlockedLevelText"));
        Assert.DoesNotContain("Level 12", game.Do("prefs"));
    }

    [Fact]
    public void ClockCountsDownAndTimeUpEndsLevel()
    {
        Session game = Race(7);
        game.Do("wait 4.3");
        Assert.Equal("Text: \"02:05\"", Text(game, "TimeText"));

        game = Race(0);
        // Level 0 shows 00:01 after 58.5 s with no result yet; two more seconds stop the clock at
        // 00:00 and end the level with Time Up.
        game.Do("wait 58.5");
        Assert.Equal("Text: \"00:01\"", Text(game, "TimeText"));
        Assert.False(game.Active("ResultPanel"));
        game.Do("wait 2");
        Assert.Equal("Text: \"00:00\"", Text(game, "TimeText"));
        Assert.Equal("Text: \"Time Up\"", Text(game, "ResultText"));
    }

    [Fact]
    public void DistanceAndDirectionToCheckPoint()
    {
        Session game = Race(0);
        game.Do("frames 1");
        // At the start the first checkpoint is 200 units away and straight ahead.
        Assert.Equal("Text: \"200\"", Text(game, "DistanceText"));
        Assert.True(game.Active("DirectionAhead"));
        // With the car at x 100 the checkpoint lies to its left; at x -100 it lies to its right.
        game.Do("move PlayerCar1 100 0 200", "frames 1");
        Assert.True(game.Active("DirectionLeft"));
        Assert.False(game.Active("DirectionAhead"));
        game.Do("move PlayerCar1 -100 0 200", "frames 1");
        Assert.True(game.Active("DirectionRight"));
        Assert.False(game.Active("DirectionLeft"));
    }

    [Fact]
    public void MarkerTiltsWithin50UnitsForEachParentYaw()
    {
        // For levels 0 to 3 the marker's yaw is 0, 90, 180 and 270 degrees.
        for (int level = 0; level < 4; level++)
        {
            Session game = Race(level);
            Transform marker = Engine.FindAny($"CheckPointMarker{level + 1}_1").transform;
            string start = marker.localRotation.ToString();
            // At z 180 the marker tilts, and moving back to z 100 changes its rotation again.
            game.Do($"move PlayerCar1 {level * 10} 0 180", "frames 10");
            Assert.Equal(90f * level, marker.eulerAngles.y);
            Assert.NotEqual(start, marker.localRotation.ToString());
            string tilted = marker.localRotation.ToString();
            game.Do($"move PlayerCar1 {level * 10} 0 100", "frames 2");
            Assert.NotEqual(tilted, marker.localRotation.ToString());
        }
    }

    [Fact]
    public void LamppostAndFireHydrantCrashes()
    {
        Session game = Race(0);
        // Hitting the lamppost plays the crash sound, turns on its gravity, gives it a small
        // backward velocity, switches off its light and shows crash text, which is gone five
        // seconds later.
        string log = game.Do("collide PlayerCar1 Lamppost");
        Assert.Contains("Sound: Crash", log);
        Assert.Contains("useGravity=True", game.State("Lamppost", "Rigidbody"));
        Assert.Contains("velocity=(0.00, 0.00, -0.02)", game.State("Lamppost", "Rigidbody"));
        Assert.False(game.Active("LamppostLight"));
        Assert.True(game.Active("CrashText"));

        game.Do("wait 5");
        Assert.False(game.Active("CrashText"));
        // The hydrant starts its fountain at once, rain follows within about a second, and both
        // stop within the next four seconds.
        Assert.Contains("Sound: WaterHydrant", game.Do("collide PlayerCar1 FireHydrant"));
        Assert.Equal("EllipsoidParticleEmitter: emit=True", game.State("WaterFountain", "EllipsoidParticleEmitter"));
        game.Do("wait 1.1");
        Assert.True(game.Active("Rain"));
        game.Do("wait 4");
        Assert.False(game.Active("Rain"));
        Assert.False(game.Active("WaterFountain"));
    }

    [Fact]
    public void HealthDropsOnceEveryFiveSecondsUntilLevelFails()
    {
        Session game = Race(0);
        // Each counted crash takes 0.17 of health: 1 becomes 0.83, and so on down to 0.15. A
        // second hit in the same loop still plays the sound but is not counted.
        foreach (string fill in new[] { "0.83", "0.66", "0.49", "0.32", "0.15" })
        {
            game.Do("collide PlayerCar1 Lamppost", "frames 1");
            Assert.Contains("Sound: Crash", game.Do("collide PlayerCar1 Lamppost", "frames 1"));
            Assert.Equal("Image: fill " + fill, game.State("HealthBar", "Image"));
            Assert.False(game.Active("ResultPanel"));
            game.Do("wait 5");
        }
        // A sixth counted crash would leave -0.02, which shows as 0.00 and fails the level.
        game.Do("collide PlayerCar1 Lamppost", "frames 1");
        Assert.Equal("Image: fill 0.00", game.State("HealthBar", "Image"));
        Assert.Equal("Text: \"Level Failed\"", Text(game, "ResultText"));
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndShowsCheckPointsLeft()
    {
        Session game = Race(1);
        // Pausing sets time scale and volume to 0, and the panel shows the three checkpoints of
        // level index 1 as left.
        Assert.Contains("timeScale 0  volume 0", game.Do("call GamePlayManager GamePlayManager.PauseRace", "show PausePanel"));
        Assert.Equal("Text: \"3\"", Text(game, "CheckPointsLeftText"));
        game.Do("wait 3");
        // Three seconds later the paused clock still reads 01:09.
        Assert.Equal("Text: \"01:09\"", Text(game, "TimeText"));
        // A second PauseRace call resumes the race and hides the panel.
        Assert.Contains("timeScale 1  volume 1", game.Do("call GamePlayManager GamePlayManager.PauseRace", "show PausePanel"));
        Assert.False(game.Active("PausePanel"));
    }

    [Fact]
    public void PausePanelMenuButtonGoesBackToMenu()
    {
        Session game = Race(0);
        // Leaving for the menu while paused restores time scale and volume to 1.
        game.Do("call GamePlayManager GamePlayManager.PauseRace", "call GamePlayUIManager GamePlayUIManager.LoadMainMenu", "frames 1");
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.Contains("timeScale 1  volume 1", game.Do("show MainPanel"));
    }
}
