using System;
using UnityEngine;

/// <summary>
/// Keeps in PlayerPrefs the player's country as the device's time zone tells it (India by its
/// UTC+5:30 offset), with the time zone itself.
/// </summary>
public class PlayerPrefCountry : MonoBehaviour
{
    public static PlayerPrefCountry instance;

    public string country;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
    }

    public void checkTimeZone()
    {
        TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
        country = offset == new TimeSpan(5, 30, 0) ? "IND" : "OTHER";
        PlayerPrefs.SetString("PlayerPrefCountry", country);
        PlayerPrefs.SetString("PlayerPrefTimeZone", TimeZoneInfo.Local.Id);
        MyDebug._log("PlayerPrefCountry: " + country + " (" + TimeZoneInfo.Local.Id + ")");
    }
}
