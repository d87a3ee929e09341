/*
 * Applies the stats held in GarageConstants to whichever supported vehicle controller sits on the
 * same object. Awake takes the first controller found in a fixed order, then sets acceleration,
 * max speed, handling and braking by calling setter methods by name through reflection. The static
 * values must be filled before this object wakes, as _GarageUIManager.SaveSelectedVehicleLocalData
 * does; otherwise their default of zero is applied.
 */
using UnityEngine;
using EVP;
using UnityStandardAssets.Vehicles.Car;

public class VehicleDataInitializer : MonoBehaviour
{
    /// <summary>
    /// Typed as object so any of the controller types fits; it is only used through reflection.
    /// </summary>
    public object o_VehicleController;

    private void Awake()
    {
        if (GetComponent<VehicleController>())
        {
            o_VehicleController = GetComponent<VehicleController>();
        }
        else if(GetComponent<UnityStandardAssets.Vehicles.Car.CarController>())
        {
            o_VehicleController = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
        }
        else if(GetComponent<VehicleControl>())
        {
            o_VehicleController = GetComponent<VehicleControl>();
        }
        else if(GetComponent<CarController>())
        {
            o_VehicleController = GetComponent<CarController>();
        }

        Initialize();
    }

    void Initialize()
    {        
        SetVehicleControllerProperty(eVehiclePropertySetterType.SetAcceleration.ToString(),  GarageConstants.currentAcceleration);
        SetVehicleControllerProperty(eVehiclePropertySetterType.SetMaxSpeed.ToString(),      GarageConstants.currentMaxSpeed);
        SetVehicleControllerProperty(eVehiclePropertySetterType.SetHandling.ToString(),      GarageConstants.currentHandling);
        SetVehicleControllerProperty(eVehiclePropertySetterType.SetBraking.ToString(),       GarageConstants.currentBraking);
    }

    /// <summary>
    /// Finds a public method named l_methodName on the controller's runtime type and calls it with
    /// one float. A missing method, a null controller or a mismatched signature throws, and the
    /// exception is only logged, so the stat stays unchanged.
    /// </summary>
    public void SetVehicleControllerProperty(string l_methodName, float l_value)
    {
        try
        {
            o_VehicleController.GetType().GetMethod(l_methodName).Invoke(o_VehicleController, new object[] { l_value });
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }

    }

    /// <summary>
    /// Calls a parameterless method by name and unboxes its result as float. On any failure the
    /// exception is logged and 0 is returned.
    /// </summary>
    public float GetVehicleControllerProperty(string l_methodName)
    {
        float l_returnValue = 0.0f;
        try
        {
            l_returnValue = (float)o_VehicleController.GetType().GetMethod(l_methodName).Invoke(o_VehicleController, null);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }

        return l_returnValue;
    }
}
