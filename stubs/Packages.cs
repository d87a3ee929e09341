// Stand-ins for the asset-store packages the scripts use: EVP vehicle physics and camera, Standard
// Assets car controller and cross-platform input, Simple Waypoint System's splineMove and DOTween's
// namespace. The minimap kit is in minimap/, built with the scripts that it shares a type with.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Nothing of this namespace is called; it only has to exist.</summary>
    internal static class Unused { }
}

namespace EVP
{
    /// <summary>Vehicle physics: each stat is kept inside its min..max.</summary>
    public class VehicleController : MonoBehaviour
    {
        public float minAcceleration, maxAcceleration = 100, minMaxSpeed, maxMaxSpeed = 100;
        public float minHandling, maxHandling = 100, minBraking, maxBraking = 100;
        float acceleration, maxSpeed, handling, braking;

        public void SetAcceleration(float value) => acceleration = Mathf.Clamp(value, minAcceleration, maxAcceleration);
        public void SetMaxSpeed(float value) => maxSpeed = Mathf.Clamp(value, minMaxSpeed, maxMaxSpeed);
        public void SetHandling(float value) => handling = Mathf.Clamp(value, minHandling, maxHandling);
        public void SetBraking(float value) => braking = Mathf.Clamp(value, minBraking, maxBraking);
        public float GetAcceleration() => acceleration;
        public float GetMaxSpeed() => maxSpeed;
        public float GetHandling() => handling;
        public float GetBraking() => braking;
    }

    public class EdyVehicleCamera : MonoBehaviour
    {
        public enum Mode { Fixed, SmoothFollow, MouseOrbit }
        public Mode mode = Mode.SmoothFollow;
        public Transform targetFixedPosition;
    }
}

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float CurrentSpeed => GetComponent<Rigidbody>().velocity.magnitude;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>Named virtual axes and buttons.</summary>
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetAxisPositive(string name) => axes[name] = 1;
        public static void SetAxisNegative(string name) => axes[name] = -1;
        public static void SetAxisZero(string name) => axes[name] = 0;
        public static void SetButtonDown(string name) => buttons[name] = true;
        public static void SetButtonUp(string name) => buttons[name] = false;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButton(string name) => buttons.TryGetValue(name, out bool v) && v;

        /// <summary>Every axis and button set so far, for the host's display.</summary>
        public static string State => string.Join(" ", axes.OrderBy(a => a.Key).Select(a => $"{a.Key}={a.Value:0.##}")
            .Concat(buttons.OrderBy(b => b.Key).Select(b => $"{b.Key}={(b.Value ? "down" : "up")}")));
    }
}

/// <summary>The third vehicle controller type the garage looks for.</summary>
public class VehicleControl : MonoBehaviour { }

namespace SWS
{
    /// <summary>Moves an object along a path; here only its running state is kept.</summary>
    public class splineMove : MonoBehaviour
    {
        public bool isPaused { get; private set; }

        public void Pause(float seconds = 0)
        {
            isPaused = true;
            CancelInvoke("Resume");
            if (seconds > 0) Invoke("Resume", seconds);
        }

        public void Resume() => isPaused = false;
    }
}
