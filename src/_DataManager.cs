/*
 * Wraps PlayerPrefs reads and writes in helpers that switch on value type, and on Awake seeds the
 * saved currency if absent and loads it into GarageConstants.vCurrency.
 */
using UnityEngine;
using System;

public class _DataManager : MonoBehaviour
{
    public int vCurrency = 0;
    
    private void Awake()
    {
        // A first launch starts with 15000 coins; a saved balance is kept.
        if (!PlayerPrefs.HasKey(eGlobalPlayerPrefsKeys.vCurrency.ToString()))
        {
            SetPlayerPref(eGlobalPlayerPrefsKeys.vCurrency.ToString(), 15000);
        }
        GarageConstants.vCurrency = (int)GetPlayerPref(ePlayerPrefDataType.Integer, eGlobalPlayerPrefsKeys.vCurrency.ToString());
    }

    #region PLAYER PREF
    /// <summary>
    /// Returns the value boxed as object; an unhandled type gives null, and a missing key gives
    /// PlayerPrefs' default for that type.
    /// </summary>
    public object GetPlayerPref(ePlayerPrefDataType prefType, string keyName)
    {
        switch (prefType)
        {
            case ePlayerPrefDataType.Integer:                
                return PlayerPrefs.GetInt(keyName);

            case ePlayerPrefDataType.Float:
               return PlayerPrefs.GetFloat(keyName);

            case ePlayerPrefDataType.String:
                return PlayerPrefs.GetString(keyName);
        }
        return null;
    }

    public void SetPlayerPref(string keyName, object value)
    {
        // Type is matched exactly, so only int, float and string are written; others are skipped
        // though Save still runs. A null or empty key, or a null value, throws.
        if (!string.IsNullOrEmpty(keyName) && value != null)
        {
            if (value.GetType() == typeof(int))
            {
                PlayerPrefs.SetInt(keyName, (int)value);
            }

            if (value.GetType() == typeof(float))
            {
                PlayerPrefs.SetFloat(keyName, (float)value);
            }

            if (value.GetType() == typeof(string))
            {
                PlayerPrefs.SetString(keyName, value.ToString());
            }

            PlayerPrefs.Save();
        }
        else
        {
            throw new ArgumentNullException("keyName or value is null. ", "Please provide the parameters.");
        }
    }
    #endregion

}
