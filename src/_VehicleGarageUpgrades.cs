/*
 * Connects a garage vehicle to whichever supported controller it carries, reading and writing
 * stats through reflection so one script works with several controller types. Awake picks the
 * controller. The getters call parameterless methods by name, UpdateVehicle calls one-float
 * setters, and GetFloatValueFromController reads public float fields such as limits.
 * SaveVehicleData and GetVehicleData move the four stats and the unlock flag between the
 * controller and player prefs keyed by vehicle index.
 */
using UnityEngine;
using EVP;
using UnityStandardAssets.Vehicles.Car;
using System.Reflection;
using System;

public class _VehicleGarageUpgrades : MonoBehaviour
{
    float _acceleration, _maxSpeed, _handling, _braking;

    /// <summary>
    /// Always used for the unlock key and by SaveVehicleData; GetVehicleData can take another index
    /// for the stats.
    /// </summary>
    public int carIndex;    
    public object o_VehicleController;
    /// <summary>
    /// Stored as 1 or 0 under vehicle{carIndex}_unlocked.
    /// </summary>
    public bool m_isUnlocked                     = false;

    /// <summary>
    /// Each of these properties calls into the controller on every read, so it reflects what the
    /// controller's setter actually kept.
    /// </summary>
    public float m_Acceleration => GetAcceleration();

    public float m_MaxSpeed                      => GetMaxSpeed();

    public float m_Handling                      => GetHandling();

    public float m_Braking                       => GetBraking();

    _DataManager _dataManager;
    public _DataManager m_DataManager
    {
        get { if (this._dataManager.IsNull()) { this._dataManager = FindObjectOfType(typeof(_DataManager)) as _DataManager; } return _dataManager; }
    }

    public void Awake()
    {
        // Checked in a fixed order and the first match wins. If none matches, o_VehicleController
        // stays null and the reflective calls below fail.
        if (GetComponent<VehicleController>())
        {
            o_VehicleController = GetComponent<VehicleController>();
        }
        else if(GetComponent<UnityStandardAssets.Vehicles.Car.CarController>())
        {
            o_VehicleController = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
        }
        else if (GetComponent<VehicleControl>())
        {
            o_VehicleController = GetComponent<VehicleControl>();
        }
        else if (GetComponent<CarController>())
        {
            o_VehicleController = GetComponent<CarController>();
        }
    }

    /// <summary>
    /// Reads the live controller values and stores them under carIndex keys, with the unlock flag
    /// as 1 or 0.
    /// </summary>
    public void SaveVehicleData()
    {
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_acceleration",carIndex), GetAcceleration());
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_max_speed" ,carIndex), GetMaxSpeed());
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_handling", carIndex), GetHandling());
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_braking", carIndex), GetBraking());
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_unlocked", carIndex), System.Convert.ToInt32(m_isUnlocked));        
    }

    /// <summary>
    /// With the default index of -1 the stats are read from this carIndex's keys; the unlock flag
    /// always uses carIndex.
    /// </summary>
    public void GetVehicleData(int index = -1)
    {
        if (index == -1)
        {
            index = carIndex;
        }
        UpdateVehicle(eVehiclePropertySetterType.SetAcceleration.ToString(),
            (float)m_DataManager.GetPlayerPref(ePlayerPrefDataType.Float, string.Format("vehicle{0}_acceleration" , index)));

        UpdateVehicle(eVehiclePropertySetterType.SetMaxSpeed.ToString(),
            (float)m_DataManager.GetPlayerPref(ePlayerPrefDataType.Float, string.Format("vehicle{0}_max_speed", index)));

        UpdateVehicle(eVehiclePropertySetterType.SetHandling.ToString(),
            (float)m_DataManager.GetPlayerPref(ePlayerPrefDataType.Float, string.Format("vehicle{0}_handling", index)));

        UpdateVehicle(eVehiclePropertySetterType.SetBraking.ToString(),
            (float)m_DataManager.GetPlayerPref(ePlayerPrefDataType.Float, string.Format("vehicle{0}_braking", index)));


        // A stored 0 reads as locked and any other number as unlocked.
        m_isUnlocked = System.Convert.ToBoolean(m_DataManager.GetPlayerPref(ePlayerPrefDataType.Integer, string.Format("vehicle{0}_unlocked", carIndex)));
    }

    public void UnlockVehicle()
    {
        m_isUnlocked = true;
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_unlocked", carIndex), System.Convert.ToInt32(m_isUnlocked));
    }

    /// <summary>
    /// Reads a public instance field by name. It has no try block, so a missing field throws a
    /// NullReferenceException to the caller and a non-float field throws on the cast.
    /// </summary>
    public float GetFloatValueFromController(string fieldName)
    {
        FieldInfo field = o_VehicleController.GetType().GetField(fieldName);
        return (float)field.GetValue(o_VehicleController);
    }

    /// <summary>
    /// Calls a one-float setter by name; any failure is only logged.
    /// </summary>
    public void UpdateVehicle(string l_methodName, float l_value)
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
    /// On failure it logs and returns 0, and callers such as UpdateVehicleProperty build on that
    /// value. The other three getters follow the same pattern.
    /// </summary>
    public float GetAcceleration()
    {
        float l_returnValue = 0.0f;
        try
        {
            l_returnValue = (float)o_VehicleController.GetType().GetMethod("GetAcceleration").Invoke(o_VehicleController, null);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }

        return l_returnValue;
    }

    public float GetMaxSpeed()
    {
        float l_returnValue = 0.0f;
        try
        {
            l_returnValue = (float)o_VehicleController.GetType().GetMethod("GetMaxSpeed").Invoke(o_VehicleController, null);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }

        return l_returnValue;
    }

    public float GetHandling()
    {
        float l_returnValue = 0.0f;
        try
        {
            l_returnValue = (float)o_VehicleController.GetType().GetMethod("GetHandling").Invoke(o_VehicleController, null);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }

        return l_returnValue;
    }

    public float GetBraking()
    {
        float l_returnValue = 0.0f;
        try
        {
            l_returnValue = (float)o_VehicleController.GetType().GetMethod("GetBraking").Invoke(o_VehicleController, null);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }

        return l_returnValue;
    }
}
