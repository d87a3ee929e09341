/*
 * Keeps the coin count in a static field mirrored to PlayerPrefs under one key, along with unlock
 * flags and the state the menu opens in. AddCurrency rereads the stored count first, while
 * DeductCurrency writes back whatever the field holds, so the field should be loaded before
 * deducting.
 */
using UnityEngine;

/// <summary>
/// Coins and unlocks kept in PlayerPrefs, and the state the menu opens in.
/// </summary>
public static class PlayerData
{
    public static string sceneLoadState = string.Empty;
    public static int currency;

    public static void LoadCurrency()
    {
        currency = PlayerPrefs.GetInt(GameConstants.CURRENCY_KEY);
    }

    public static void Unlock(string key)
    {
        PlayerPrefs.SetInt(key, 1);
    }

    public static void DeductCurrency(int amount)
    {
        currency -= amount;
        PlayerPrefs.SetInt(GameConstants.CURRENCY_KEY, currency);
    }

    public static void AddCurrency(int amount)
    {
        LoadCurrency();
        currency += amount;
        PlayerPrefs.SetInt(GameConstants.CURRENCY_KEY, currency);
    }

    public static void ClearData()
    {
        PlayerPrefs.DeleteAll();
        currency = 0;
    }
}
