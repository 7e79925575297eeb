using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's profile as the game server keeps it: the team name (the account's handle), the team logo, the bot flag and the
/// advertising ids. Dirty saves it as the cached copy NkSessionMgr loads at start and tells the onUpdate listeners.
/// </summary>
[Serializable]
public class LocalUserProfile
{
    public bool is_bot;
    public string team_name;
    public string team_logo;
    public List<string> google_advert_ids = new List<string>();

    public event Action<LocalUserProfile> onUpdate;

    public LocalUserProfile()
    {
    }

    public LocalUserProfile(bool isBot, string handle, string teamLogo, List<string> advertIds)
    {
        is_bot = isBot;
        team_name = handle;
        team_logo = teamLogo;
        google_advert_ids = advertIds;
    }

    public void setData(LocalUserProfile profile)
    {
        is_bot = profile.is_bot;
        team_name = profile.team_name;
        team_logo = profile.team_logo;
        google_advert_ids = profile.google_advert_ids;
    }

    public void Dirty()
    {
        PlayerPrefs.SetString("nk.user_profile", JsonUtility.ToJson(this));
        if (onUpdate != null)
        {
            onUpdate(this);
        }
    }

    public void removeUpdateListners()
    {
        onUpdate = null;
    }
}
