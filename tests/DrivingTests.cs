/*
 * Tests the driving scene GamePlayDay through a Session's text commands: touch input, choosing the
 * input widget, tilt steering, the free-look camera, stepping the camera through fixed positions,
 * screen fading, and traffic cars pausing on trigger contacts. Each test builds a fresh Session
 * with OnTrack, which loads the scene and runs the given commands. It then drives the Session with
 * Do and reads results back through the text of show, State and Active. The Touch and Cam prefixes
 * address a method of a component on a named object, so a method name and its arguments can be
 * appended to them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests
{
    const string Touch = "call TouchControls _UniversalVehicleInput.";
    const string Cam = "call MainCamera _CameraSwitchController.";

    static Session OnTrack(params string[] commands) => new Session().Load("GamePlayDay", commands);

    [Fact]
    public void TouchInputDropdownTiltAndFreeLook()
    {
        // A positive vertical axis reads 1, a negative horizontal axis reads -1, and a held hand
        // brake reads down. Setting the axis neutral and releasing the brake brings these back to
        // 0 and up.
        Session game = OnTrack(Touch + "SetAxisPositiveState Vertical", Touch + "SetAxisNegativeState Horizontal", Touch + "SetDownState HandBrake");
        string input = game.Do("show TouchControls");
        Assert.Contains("Horizontal=-1", input);
        Assert.Contains("Vertical=1", input);
        Assert.Contains("HandBrake=down", input);
        input = game.Do(Touch + "SetAxisNeutralState Vertical", Touch + "SetUpState HandBrake", "show TouchControls");
        Assert.Contains("Vertical=0", input);
        Assert.Contains("HandBrake=up", input);
        // Input type 1 shows the steering wheel and hides the buttons. Type 2 hides both, and then
        // a tilt of 0.5 appears as the horizontal axis after one frame.
        game.Do(Touch + "HandleVehicleInputType 1");
        Assert.True(game.Active("SteeringWheel"));
        Assert.False(game.Active("ControlButtons"));
        input = game.Do(Touch + "HandleVehicleInputType 2", "tilt 0.5", "frames 1", "show TouchControls");
        Assert.False(game.Active("SteeringWheel") || game.Active("ControlButtons"));
        Assert.Contains("Horizontal=0.5", input);
        // The toggle is set without notifying its listeners, so only SetFreeLookCamera reads it.
        // On gives MouseOrbit and off gives SmoothFollow.
        game.Do("call FreeLookToggle Toggle.SetIsOnWithoutNotify true", Touch + "SetFreeLookCamera FreeLookToggle");
        Assert.Equal("EdyVehicleCamera: mode=MouseOrbit", game.State("MainCamera", "EdyVehicleCamera"));
        game.Do("call FreeLookToggle Toggle.SetIsOnWithoutNotify false", Touch + "SetFreeLookCamera FreeLookToggle");
        Assert.Equal("EdyVehicleCamera: mode=SmoothFollow", game.State("MainCamera", "EdyVehicleCamera"));
    }

    [Fact]
    public void UnknownInputIdChangesNoWidgetAndTiltSteersOnlyInTiltMode()
    {
        // An unknown id of 7 after id 1 must leave the widgets as id 1 set them. Horizontal is set
        // neutral first, so a reading of 0.5 could only come from tilt, which must not steer
        // outside tilt mode.
        Session game = OnTrack(Touch + "HandleVehicleInputType 1", Touch + "HandleVehicleInputType 7", Touch + "SetAxisNeutralState Horizontal");
        Assert.True(game.Active("SteeringWheel"));
        Assert.False(game.Active("ControlButtons"));
        Assert.DoesNotContain("Horizontal=0.5", game.Do("tilt 0.5", "frames 1", "show TouchControls"));
    }

    [Fact]
    public void SwitchCameraViewFadesThroughFixedPositionsThenSmoothFollow()
    {
        Session game = OnTrack();
        const string fixedAt = "EdyVehicleCamera: mode=Fixed targetFixedPosition=CameraPosition";
        // One switch followed by four frames, which is enough for the fade to pass and the camera
        // to settle; the helper returns the camera's state.
        string Switch()
        {
            game.Do(Cam + "SwitchCameraView", "frames 4");
            return game.State("MainCamera", "EdyVehicleCamera");
        }
        // One frame after a switch the screen is fully faded; three more frames make four in all,
        // the same as Switch, and the camera then sits at the first fixed position.
        Assert.Contains("alpha 1.00", game.Do(Cam + "SwitchCameraView", "frames 1", "show Fading"));
        game.Do("frames 3");
        Assert.Equal(fixedAt + "1", game.State("MainCamera", "EdyVehicleCamera"));
        Assert.Equal(fixedAt + "2", Switch());
        Assert.Equal(fixedAt + "3", Switch());
        // The cycle runs through positions 1, 2 and 3, then SmoothFollow, then back to 1, which
        // makes four states per loop.
        Assert.StartsWith("EdyVehicleCamera: mode=SmoothFollow", Switch());
        Assert.Equal(fixedAt + "1", Switch());

        // With no fixed positions left, a switch goes straight to SmoothFollow, and one second
        // later the fade is clear again.
        Engine.FindAny("MainCamera").GetComponent<_CameraSwitchController>().m_CameraSwitchPositions = new Transform[0];
        Assert.StartsWith("EdyVehicleCamera: mode=SmoothFollow", Switch());
        Assert.Contains("alpha 0.00", game.Do("wait 1", "show Fading"));
    }

    [Fact]
    public void AsignCameraPositionsTakesThePresentersChildren()
    {
        Session game = OnTrack();
        _CameraSwitchController cameraSwitch = Engine.FindAny("MainCamera").GetComponent<_CameraSwitchController>();
        // Three empty slots are filled in child order from the object named in the call.
        cameraSwitch.m_CameraSwitchPositions = new Transform[3];
        game.Do(Cam + "AsignCameraPositions CameraPositions");
        Assert.Equal(new[] { "CameraPosition1", "CameraPosition2", "CameraPosition3" }, cameraSwitch.m_CameraSwitchPositions.Select(t => t.name));
    }

    [Fact]
    public void FadesInAfterLoadAndBeginFadeFadesOut()
    {
        Session game = OnTrack();
        // Just after loading, the screen is nearly opaque at 0.98 and clears within 1.3 s.
        // BeginFade 1 darkens it fully within the same time.
        Assert.Contains("alpha 0.98", game.Do("show Fading"));
        Assert.Contains("alpha 0.00", game.Do("wait 1.3", "show Fading"));
        Assert.Contains("-> 0.8", game.Do("call Fading Fading.BeginFade 1"));
        Assert.Contains("alpha 1.00", game.Do("wait 1.3", "show Fading"));
    }

    [Fact]
    public void TrafficPausesForPlayerOrTrafficCarAndResumesWhenItLeaves()
    {
        // Entering the trigger pauses the traffic car's spline movement and leaving it resumes it.
        // Another traffic car pauses it as well.
        Session game = OnTrack("trigger TrafficCar1 PlayerCar1");
        Assert.Equal("splineMove: isPaused=True", game.State("TrafficCar1", "splineMove"));
        game.Do("untrigger TrafficCar1 PlayerCar1");
        Assert.Equal("splineMove: isPaused=False", game.State("TrafficCar1", "splineMove"));
        game.Do("trigger TrafficCar1 TrafficCar2");
        Assert.Equal("splineMove: isPaused=True", game.State("TrafficCar1", "splineMove"));
    }

    [Fact]
    public void OtherTagDoesNotPause()
    {
        // A contact with an object of any other kind leaves the car moving.
        Session game = OnTrack("trigger TrafficCar1 Lamppost");
        Assert.Equal("splineMove: isPaused=False", game.State("TrafficCar1", "splineMove"));
    }
}
