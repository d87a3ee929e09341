/*
 * Routes on-screen controls and the chosen input mode into the cross-platform input layer that
 * vehicle code reads from. UI elements call the Set methods with an axis or button name. In
 * accelerometer mode, Update writes the device tilt to the steering axis every frame.
 * HandleVehicleInputType switches mode from a dropdown index, announces the change through
 * _EventManager so control panels can swap, and zeroes steering when tilt control is off.
 * SetFreeLookCamera switches the scene's vehicle camera between orbit and follow.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using EVP;

public class _UniversalVehicleInput : MonoBehaviour
{
    public eInputControlType inputType;
    public bool FreeLookCamera;
    public bool bAccel;

    /// <summary>
    /// Static so other scripts use the same axis names.
    /// </summary>
    public static string steerAxis               = "Horizontal";
    public static string AccelerationAndBrakeAxis = "Vertical";
    public static string handBrakeAxis           = "HandBrake";

    private void Awake()
    {
        // Always starts in button mode, whatever the Inspector holds.
        inputType = eInputControlType.Buttons;
    }

    private void Update()
    {
        if (bAccel)
        {
            // The tilt's x component is written unscaled, replacing any earlier steering value
            // each frame.
            CrossPlatformInputManager.SetAxis(steerAxis, Input.acceleration.x);
        }
    }

    public void SetDownState(string Name)
    {
        CrossPlatformInputManager.SetButtonDown(Name);
    }

    public void SetUpState(string Name)
    {
        CrossPlatformInputManager.SetButtonUp(Name);
    }

    public void SetAxisPositiveState(string Name)
    {
        CrossPlatformInputManager.SetAxisPositive(Name);
    }

    public void SetAxisNeutralState(string Name)
    {
        CrossPlatformInputManager.SetAxisZero(Name);
    }

    public void SetAxisNegativeState(string Name)
    {
        CrossPlatformInputManager.SetAxisNegative(Name);
    }

    public void SetFreeLookCamera(Toggle toggle)
    {
        print(toggle.isOn);
        EdyVehicleCamera vehicleCamera = FindObjectOfType<EdyVehicleCamera>();
        if (toggle.isOn)
        {
            // FindObjectOfType returns null when the scene has no EdyVehicleCamera, and then the
            // toggle has no effect.
            if(!vehicleCamera.IsNull())
            {
                vehicleCamera.mode = EdyVehicleCamera.Mode.MouseOrbit;
            }
        }
        else
        {
            if (!vehicleCamera.IsNull())
            {
                vehicleCamera.mode = EdyVehicleCamera.Mode.SmoothFollow;
            }
        }
    }

    public void HandleVehicleInputType(int inputId)
    {
        GamePlayUIManager.instance.PlayButtonSFX();
        // Cast straight from the dropdown index, so the dropdown order must follow
        // eInputControlType. An index outside the enum matches no case and only changes inputType.
        inputType = (eInputControlType)inputId;

        switch(inputType)
        {
            case eInputControlType.Buttons:
                {
                    _EventManager.OnInputControlDropdownValueChangedEvent(inputType);

                    bAccel = false;
                    // Zeroing clears the last tilt value, which would otherwise stay on the axis
                    // because Update no longer writes it.
                    CrossPlatformInputManager.SetAxisZero(steerAxis);
                }
                break;
            case eInputControlType.SteeringWheel:
                {
                    _EventManager.OnInputControlDropdownValueChangedEvent(inputType);

                    bAccel = false;
                    CrossPlatformInputManager.SetAxisZero(steerAxis);
                }
                break;
            case eInputControlType.Accelerometer:
                {
                    _EventManager.OnInputControlDropdownValueChangedEvent(inputType);

                    bAccel = true;
                }
                break;
        }
    }
}
