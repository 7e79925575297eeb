using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The user's edits to players (name, batting and bowling hand, captaincy), kept in PlayerPrefs
/// and laid over the bundled data each time it loads.
/// </summary>
public class CustomizePlayerData : MonoBehaviour
{
    public static CustomizePlayerData cpd;

    const string prefsKey = "CustomPlayers";

    /// <summary>
    /// Set when an edit is saved; the squad screen clears it when it is left.
    /// </summary>
    public bool isTeamEdited;

    [Serializable]
    public class CustomPlayer
    {
        public string keyName;
        public string teamName;
        public string name;
        public bool isRightHanded;
        public bool isRightHandedBowler;
        public bool isCaptain;
    }

    [Serializable]
    public class CustomPlayerList
    {
        public List<CustomPlayer> players = new List<CustomPlayer>();
    }

    void Awake()
    {
        if (cpd != null && cpd != this)
        {
            Destroy(this);
            return;
        }
        cpd = this;
        DontDestroyOnLoad(this);
    }

    CustomPlayerList load()
    {
        string json = PlayerPrefs.GetString(prefsKey, "");
        if (json.Length == 0)
        {
            return new CustomPlayerList();
        }
        return JsonUtility.FromJson<CustomPlayerList>(json);
    }

    void save(CustomPlayerList list)
    {
        PlayerPrefs.SetString(prefsKey, JsonUtility.ToJson(list));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Lays every saved edit over the loaded players and teams.
    /// </summary>
    public void fetchAndUpdateCustomPlayers()
    {
        CustomPlayerList list = load();
        foreach (CustomPlayer c in list.players)
        {
            PlayerInfo p;
            if (!AllPlayerData.allPlayerInfos.TryGetValue(c.keyName, out p))
            {
                MyDebug._logError("CustomizePlayerData: no player " + c.keyName);
                continue;
            }
            apply(c, p);
        }
        MyDebug._log("CustomizePlayerData: custom players applied ", list.players.Count);
    }

    /// <summary>
    /// Saves the edit of one player and applies it at once. A new captain replaces the team's
    /// earlier one, in the saved edits too.
    /// </summary>
    public void updatePlayer(string shortname, bool isRightHanded, bool isRightHandedBowler, string keyName, string teamName, bool isCaptain, PlayerInfo p)
    {
        CustomPlayerList list = load();
        CustomPlayer c = list.players.Find(x => x.keyName == keyName && x.teamName == teamName);
        if (c == null)
        {
            c = new CustomPlayer();
            c.keyName = keyName;
            c.teamName = teamName;
            list.players.Add(c);
        }
        c.name = shortname;
        c.isRightHanded = isRightHanded;
        c.isRightHandedBowler = isRightHandedBowler;
        c.isCaptain = isCaptain;
        if (isCaptain)
        {
            foreach (CustomPlayer other in list.players)
            {
                if (other != c && other.teamName == teamName)
                {
                    other.isCaptain = false;
                }
            }
        }
        save(list);
        apply(c, p);
        isTeamEdited = true;
    }

    void apply(CustomPlayer c, PlayerInfo p)
    {
        p.name = c.name;
        p.isRightHanded = c.isRightHanded;
        p.isRightHandedBowler = c.isRightHandedBowler;
        if (c.isCaptain && AllTeamData.atd != null && AllTeamData.atd.allTeams != null)
        {
            foreach (Team t in AllTeamData.atd.allTeams)
            {
                if (t.teamName != c.teamName) continue;
                int index = Array.FindIndex(t.rosterPlayerInfos, x => x.keyName == c.keyName);
                if (index >= 0)
                {
                    t.captainIndex = index;
                }
            }
        }
    }
}
