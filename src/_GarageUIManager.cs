/*
 * Drives the garage screen: it steps through a fixed array of vehicles, shows the current one's
 * four stats on sliders, and applies, stores and charges for upgrades. Each vehicle's
 * _VehicleGarageUpgrades reads and writes its controller through reflection, and stats persist in
 * player prefs under keys such as vehicle0_acceleration. m_Index points one past the vehicle on
 * show, so that vehicle is m_vehicles[m_Index - 1] and upgrade keys use m_Index - 1. Each upgrade
 * adds maxValue / m_Tiers to a stat. SaveSelectedVehicleLocalData hands the current vehicle's
 * stored stats to GarageConstants for later vehicle setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class _GarageUIManager : MonoBehaviour
{    
    [Header ("Required Input")]
    [Tooltip ("Enter number of Tiers.")]
    public int m_Tiers;
    
    [Tooltip ("Drag vehicle game objects here.")]
    public GameObject[] m_vehicles;

    [HideInInspector]
    public bool isNextValuePercentage = false;

    [Header("UI Dependencies")]
    public Slider m_AccelerationStatusBar;
    public Slider m_MaxSpeedStatusBar;
    public Slider m_HandlingStatusBar;
    public Slider m_BrakingStatusBar;

    public Text m_VCurrencyText;
    public Text m_AccelerationNextValText;
    public Text m_MaxSpeedNextValText;
    public Text m_HandlingNextValText;
    public Text m_BrakingNextValText;
    public Text m_LockedText;
    /// <summary>
    /// Shown only while the current vehicle is unlocked.
    /// </summary>
    public GameObject[] m_UpgradeButtons;

    /// <summary>
    /// 0 before the first NavigateVehicleForward. After that it runs from 1 to m_vehicles.Length
    /// and stays one past the vehicle on show.
    /// </summary>
    int m_Index                    = 0;
    _VehicleGarageUpgrades         m_VehicleUpgrades;
    _DataManager                   _dataManager;
    /// <summary>
    /// Found by a scene search on first use and cached. The search runs again whenever IsNull
    /// reports the cache as empty.
    /// </summary>
    public _DataManager m_DataManager
    {
        get { if (this._dataManager.IsNull()) { this._dataManager = FindObjectOfType(typeof(_DataManager)) as _DataManager; } return _dataManager; }
    }

    void Start()
    {
        // On a first run, marked by a stored 0, each vehicle's current controller values are saved
        // as its starting stats and the marker is set to 1, so later runs keep their upgrades.
        if (m_DataManager.GetPlayerPref(ePlayerPrefDataType.Integer, eGlobalPlayerPrefsKeys.LoadDataFirstTime.ToString()).Equals(0))
        {
            for (int l_vehicles = 0; l_vehicles < m_vehicles.Length; l_vehicles++)
            {
                m_vehicles[l_vehicles].GetComponent<_VehicleGarageUpgrades>().SaveVehicleData();
            }

            m_DataManager.SetPlayerPref(eGlobalPlayerPrefsKeys.LoadDataFirstTime.ToString(), 1);
        }
        
        // Every vehicle then loads its stats from the keys for its array position and is hidden,
        // so only the vehicle shown next is active.
        for(int l_vehicles = 0; l_vehicles < m_vehicles.Length; l_vehicles++)
        {
            m_vehicles[l_vehicles].GetComponent<_VehicleGarageUpgrades>().GetVehicleData(l_vehicles);
            m_vehicles[l_vehicles].SetActive(false);
        }
        // With m_Index at 0 this shows vehicle 0 and leaves m_Index at 1.
        NavigateVehicleForward();        
    }
    
    /// <summary>
    /// Rebuilds the whole panel from m_VehicleUpgrades, so that field must be set first. Slider
    /// limits come from public fields on the controller read by reflection; slider values come from
    /// the controller's getters.
    /// </summary>
    void UpdateUIControls()
    {
        // Upgrade buttons follow the unlock flag: all are hidden for a locked vehicle and all are
        // shown otherwise.
        if (!m_VehicleUpgrades.m_isUnlocked)
        {
            for (int l_i = 0; l_i < m_UpgradeButtons.Length; l_i++)
            {
                m_UpgradeButtons[l_i].SetActive(false);
            }
        }
        else
        {
            for (int l_i = 0; l_i < m_UpgradeButtons.Length; l_i++)
            {
                m_UpgradeButtons[l_i].SetActive(true);
            }
        }

        m_AccelerationStatusBar.minValue    = m_VehicleUpgrades.GetFloatValueFromController("minAcceleration");
        m_AccelerationStatusBar.maxValue    = m_VehicleUpgrades.GetFloatValueFromController("maxAcceleration");
        m_AccelerationStatusBar.value       = m_VehicleUpgrades.m_Acceleration;
        // Preview of the next upgrade: a value of 50 with a max of 100 and 4 tiers shows 75.
        m_AccelerationNextValText.text = (m_AccelerationStatusBar.value + m_AccelerationStatusBar.maxValue / m_Tiers).ToString();
        // This is an exact float compare, so a value that passes max or misses it by rounding
        // keeps the text visible. The text shows again for a vehicle below max.
        m_AccelerationNextValText.gameObject.SetActive(m_AccelerationStatusBar.value != m_AccelerationStatusBar.maxValue);

        m_MaxSpeedStatusBar.minValue        = m_VehicleUpgrades.GetFloatValueFromController("minMaxSpeed");
        m_MaxSpeedStatusBar.maxValue        = m_VehicleUpgrades.GetFloatValueFromController("maxMaxSpeed");
        m_MaxSpeedStatusBar.value           = m_VehicleUpgrades.m_MaxSpeed;
        m_MaxSpeedNextValText.text = (m_MaxSpeedStatusBar.value + m_MaxSpeedStatusBar.maxValue / m_Tiers).ToString();
        m_MaxSpeedNextValText.gameObject.SetActive(m_MaxSpeedStatusBar.value != m_MaxSpeedStatusBar.maxValue);

        m_HandlingStatusBar.minValue        = m_VehicleUpgrades.GetFloatValueFromController("minHandling");
        m_HandlingStatusBar.maxValue        = m_VehicleUpgrades.GetFloatValueFromController("maxHandling");
        m_HandlingStatusBar.value           = m_VehicleUpgrades.m_Handling;
        m_HandlingNextValText.text = (m_HandlingStatusBar.value + m_HandlingStatusBar.maxValue / m_Tiers).ToString();
        m_HandlingNextValText.gameObject.SetActive(m_HandlingStatusBar.value != m_HandlingStatusBar.maxValue);

        m_BrakingStatusBar.minValue         = m_VehicleUpgrades.GetFloatValueFromController("minBraking");
        m_BrakingStatusBar.maxValue         = m_VehicleUpgrades.GetFloatValueFromController("maxBraking");
        m_BrakingStatusBar.value            = m_VehicleUpgrades.m_Braking;
        m_BrakingNextValText.text = (m_BrakingStatusBar.value + m_BrakingStatusBar.maxValue / m_Tiers).ToString();
        m_BrakingNextValText.gameObject.SetActive(m_BrakingStatusBar.value != m_BrakingStatusBar.maxValue);

        // The balance is one static value shared by all vehicles.
        m_VCurrencyText.text = GarageConstants.vCurrency.ToString();
    }

    /// <summary>
    /// Stops at the end: once m_Index equals the array length, nothing happens. Otherwise it hides
    /// the previous vehicle, shows m_vehicles[m_Index] and then advances. For example, m_Index goes
    /// from 1 to 2 when moving from vehicle 0 to vehicle 1.
    /// </summary>
    public void NavigateVehicleForward()
    {
        if(m_Index < m_vehicles.Length)
        {            
            // Skipped on the first call, when no vehicle is on show yet.
            if(m_Index != 0)
            {
                m_vehicles[m_Index - 1].SetActive(false);
            }
            m_vehicles[m_Index].SetActive(true);
            m_VehicleUpgrades = m_vehicles[m_Index].GetComponent<_VehicleGarageUpgrades>();
            m_Index++;

            if(m_VehicleUpgrades.m_isUnlocked)
            {
                m_LockedText.gameObject.SetActive(false);
            }
            else
            {
                m_LockedText.gameObject.SetActive(true);
            }

            // Runs after m_VehicleUpgrades is reassigned, so the sliders describe the new vehicle.
            UpdateUIControls();
        }
    }

    /// <summary>
    /// Stops at vehicle 0, that is, while m_Index is 1. Otherwise it steps m_Index down, so m_Index
    /// names the vehicle being left and m_Index - 1 the one shown. For example, 3 becomes 2, which
    /// hides vehicle 2 and shows vehicle 1.
    /// </summary>
    public void NavigateVehicleBack()
    {
        if (m_Index > 1)
        {
            m_Index--;
            if (m_Index != m_vehicles.Length)
            {
                m_vehicles[m_Index].SetActive(false);
            }
            m_vehicles[m_Index - 1].SetActive(true);
            m_VehicleUpgrades = m_vehicles[m_Index - 1].GetComponent<_VehicleGarageUpgrades>();
            if (m_VehicleUpgrades.m_isUnlocked)
            {
                m_LockedText.gameObject.SetActive(false);
            }
            else
            {
                m_LockedText.gameObject.SetActive(true);
            }
            UpdateUIControls();
        }
    }

    /// <summary>
    /// An index of 1 to 4 picks acceleration, max speed, handling or braking; any other value does
    /// nothing. Each case reads the stat from the controller, adds one tier step and writes it back
    /// by reflection. It then stores the stat under the current vehicle's key, charges that stat's
    /// price and refreshes the texts.
    /// </summary>
    public void UpdateVehicleProperty(int index)
    {
        switch(index)
        {
            //Acceleration
            case 1:
                {
                    // Example: acceleration 25 with a max of 100 and 4 tiers is set to 50. The
                    // slider then reads the value back from the controller, so it shows what the
                    // setter kept rather than the requested sum.
                    m_VehicleUpgrades.UpdateVehicle(eVehiclePropertySetterType.SetAcceleration.ToString(), m_VehicleUpgrades.GetAcceleration() + (m_AccelerationStatusBar.maxValue / m_Tiers));
                    m_AccelerationStatusBar.value   = m_VehicleUpgrades.m_Acceleration;

                    m_AccelerationNextValText.text = (m_AccelerationStatusBar.value + m_AccelerationStatusBar.maxValue / m_Tiers).ToString();

                    // The key uses the array position, e.g. vehicle1_acceleration while the second
                    // vehicle is shown.
                    m_DataManager.SetPlayerPref(string.Format("vehicle{0}_acceleration", m_Index - 1), m_VehicleUpgrades.m_Acceleration);

                    if (GarageConstants.vCurrency > 0)
                    {
                        GarageConstants.vCurrency -= GarageConstants.accelerationPrice;
                    }

                    m_VCurrencyText.text = GarageConstants.vCurrency.ToString();

                    // The preview is hidden once the stat equals the slider max.
                    if (m_AccelerationStatusBar.value == m_AccelerationStatusBar.maxValue)
                        m_AccelerationNextValText.gameObject.SetActive(false);
                }
                break;
            //MaxSpeed
            case 2:
                {
                    // Same steps as acceleration, using the max speed setter, key and price.
                    m_VehicleUpgrades.UpdateVehicle(eVehiclePropertySetterType.SetMaxSpeed.ToString(), m_VehicleUpgrades.GetMaxSpeed() + (m_MaxSpeedStatusBar.maxValue / m_Tiers));
                    m_MaxSpeedStatusBar.value = m_VehicleUpgrades.m_MaxSpeed;
                    m_MaxSpeedNextValText.text = (m_MaxSpeedStatusBar.value + m_MaxSpeedStatusBar.maxValue / m_Tiers).ToString();

                    m_DataManager.SetPlayerPref(string.Format("vehicle{0}_max_speed", m_Index - 1), m_VehicleUpgrades.m_MaxSpeed);

                    if (GarageConstants.vCurrency > 0)
                    {
                        GarageConstants.vCurrency -= GarageConstants.maxSpeedPrice;
                    }
                    m_VCurrencyText.text = GarageConstants.vCurrency.ToString();


                    if (m_MaxSpeedStatusBar.value == m_MaxSpeedStatusBar.maxValue)
                        m_MaxSpeedNextValText.gameObject.SetActive(false);

                }
                break;
            //Handling
            case 3:
                {
                    m_VehicleUpgrades.UpdateVehicle(eVehiclePropertySetterType.SetHandling.ToString(), m_VehicleUpgrades.GetHandling() + (m_HandlingStatusBar.maxValue / m_Tiers));
                    m_HandlingStatusBar.value = m_VehicleUpgrades.m_Handling;
                    m_HandlingNextValText.text = (m_HandlingStatusBar.value + m_HandlingStatusBar.maxValue / m_Tiers).ToString();

                    m_DataManager.SetPlayerPref(string.Format("vehicle{0}_handling", m_Index - 1), m_VehicleUpgrades.m_Handling);

                    if (GarageConstants.vCurrency > 0)
                    {
                        GarageConstants.vCurrency -= GarageConstants.handlingPrice;
                    }

                    m_VCurrencyText.text = GarageConstants.vCurrency.ToString();


                    if (m_HandlingStatusBar.value == m_HandlingStatusBar.maxValue)
                        m_HandlingNextValText.gameObject.SetActive(false);

                }
                break;
            //Braking
            case 4:
                {
                    m_VehicleUpgrades.UpdateVehicle(eVehiclePropertySetterType.SetBraking.ToString(), m_VehicleUpgrades.GetBraking() + (m_BrakingStatusBar.maxValue / m_Tiers));
                    m_BrakingStatusBar.value = m_VehicleUpgrades.m_Braking;                    
                    m_BrakingNextValText.text = (m_BrakingStatusBar.value + m_BrakingStatusBar.maxValue / m_Tiers).ToString();

                    m_DataManager.SetPlayerPref(string.Format("vehicle{0}_braking", m_Index - 1), m_VehicleUpgrades.m_Braking);

                    if (GarageConstants.vCurrency > 0)
                    {
                        GarageConstants.vCurrency -= GarageConstants.brakingPrice;
                    }
                  
                    m_VCurrencyText.text = GarageConstants.vCurrency.ToString();


                    if (m_BrakingStatusBar.value == m_BrakingStatusBar.maxValue)
                        m_BrakingNextValText.gameObject.SetActive(false);

                }
                break;
        }
    }

    /// <summary>
    /// Stores the unlock and hides the locked text and shows the upgrade buttons.
    /// </summary>
    public void UnlockSelectedVehicle()
    {
        m_VehicleUpgrades.UnlockVehicle();
        m_LockedText.gameObject.SetActive(false);
        UpdateUIControls();
    }

    /// <summary>
    /// Stores the unlock under each vehicle's carIndex key and updates each component's flag, then
    /// refreshes only the panel of the vehicle on show.
    /// </summary>
    public void UnlockAllVehicles()
    {
        for(int i = 0; i < m_vehicles.Length; i++)
        {
            _VehicleGarageUpgrades vehicleGarageUpgrades = m_vehicles[i].GetComponent<_VehicleGarageUpgrades>();
            vehicleGarageUpgrades.UnlockVehicle();
        }
        m_LockedText.gameObject.SetActive(false);
        UpdateUIControls();
    }

    /// <summary>
    /// Writes the controller's max values into the current vehicle's keys, then loads them back
    /// into the controller through GetVehicleData, so stored and live values agree before the panel
    /// refresh.
    /// </summary>
    public void UpgradeCurrentVehicleToMaximum()
    {
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_acceleration",m_Index - 1), m_VehicleUpgrades.GetFloatValueFromController("maxAcceleration"));
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_max_speed", m_Index - 1), m_VehicleUpgrades.GetFloatValueFromController("maxMaxSpeed"));
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_handling", m_Index - 1), m_VehicleUpgrades.GetFloatValueFromController("maxHandling"));
        m_DataManager.SetPlayerPref(string.Format("vehicle{0}_braking", m_Index - 1), m_VehicleUpgrades.GetFloatValueFromController("maxBraking"));

        m_VehicleUpgrades.GetVehicleData(m_Index - 1);

        UpdateUIControls();
    }

    /// <summary>
    /// Does the same for every vehicle by array position. SaveVehicleData then writes the values
    /// read back from each controller under its carIndex keys, together with its unlock flag.
    /// </summary>
    public void UpgradeAllVehiclesToMaximum()
    {
        for (int i = 0; i < m_vehicles.Length; i++)
        {
            _VehicleGarageUpgrades vehicleGarageUpgrades = m_vehicles[i].GetComponent<_VehicleGarageUpgrades>();

            m_DataManager.SetPlayerPref(string.Format("vehicle{0}_acceleration", i), vehicleGarageUpgrades.GetFloatValueFromController("maxAcceleration"));
            m_DataManager.SetPlayerPref(string.Format("vehicle{0}_max_speed", i), vehicleGarageUpgrades.GetFloatValueFromController("maxMaxSpeed"));
            m_DataManager.SetPlayerPref(string.Format("vehicle{0}_handling", i), vehicleGarageUpgrades.GetFloatValueFromController("maxHandling"));
            m_DataManager.SetPlayerPref(string.Format("vehicle{0}_braking", i), vehicleGarageUpgrades.GetFloatValueFromController("maxBraking"));

            vehicleGarageUpgrades.GetVehicleData(i);
            vehicleGarageUpgrades.SaveVehicleData();
        }

        // Only the vehicle on show needs its panel redrawn.
        UpdateUIControls();
    }

    /// <summary>
    /// Copies the current vehicle's stored stats, not the controller's live values, into
    /// GarageConstants and stores the currency balance. VehicleDataInitializer reads those statics
    /// in Awake, so this must run before a vehicle using it wakes.
    /// </summary>
    public void SaveSelectedVehicleLocalData()
    {
        GarageConstants.currentAcceleration = (float)m_DataManager.GetPlayerPref(ePlayerPrefDataType.Float, string.Format("vehicle{0}_acceleration", m_Index - 1));
        GarageConstants.currentMaxSpeed     = (float)m_DataManager.GetPlayerPref(ePlayerPrefDataType.Float, string.Format("vehicle{0}_max_speed", m_Index - 1));
        GarageConstants.currentHandling     = (float)m_DataManager.GetPlayerPref(ePlayerPrefDataType.Float, string.Format("vehicle{0}_handling", m_Index - 1));
        GarageConstants.currentBraking      = (float)m_DataManager.GetPlayerPref(ePlayerPrefDataType.Float, string.Format("vehicle{0}_braking", m_Index - 1));


        Debug.Log("Data Saved!: " + GarageConstants.currentAcceleration + "  " + GarageConstants.currentMaxSpeed + "  " + GarageConstants.currentHandling + "  " + GarageConstants.currentBraking);

        m_DataManager.SetPlayerPref(eGlobalPlayerPrefsKeys.vCurrency.ToString(), GarageConstants.vCurrency);
    }
}
