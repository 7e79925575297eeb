/*
 * Builds Team objects from the server team results, linking each team to eleven PlayerInfo entries
 * in AllPlayerData.allPlayerInfos, so player data must be initialised first. A second pass fills
 * arch rivals and index positions, because rivals are found by full name among teams that all have
 * to exist already. The Test, ODI and IPL team lists are then picked by short name. On builds not
 * flagged for high-end devices, each player's model prefab name is also rewritten from the team
 * short name. Awake keeps one persistent instance in atd.
 */
using UnityEngine;
using System.Linq;

public class AllTeamData : MonoBehaviour
{

    public static AllTeamData atd;

    public Team[] allTeams;

    public Team[] testModeTeams;

    /// <summary>
    /// Matched against Team.teamName, which has any "_T" suffix removed, so these are bare short
    /// names.
    /// </summary>
    private string[] testModeTeamsName = new string[]
        {"AUS", "BAN", "ENG", "PAK", "NZL", "IND", "SAF", "SLK", "WIN", "ZIM", "AFG", "IRE"};

    public Team[] odiModeTeams;

    private string[] odiModeTeamsName = new string[]
    {"WIN", "SLK", "SAF", "PAK", "NZL", "IND", "ENG", "BAN", "AUS", "HK", "SCO", "OMA", "ZIM", "AFG", "IRE", "NL", "NEP", "UAE"};

    public Team[] iplModeTeams;

    private string[] iplModeTeamsName = new string[]
    { "MI", "RCB", "KXIP", "KKR", "CSK", "DD", "RR", "SRH"
     };


    /// <summary>
    /// When true, allTeams is not rebuilt from server results; the mode lists are still resolved
    /// against whatever allTeams holds.
    /// </summary>
    public bool loadTestingTeams;

    // Use this for initialization
    public void Awake()
    {
        // The first instance becomes atd and persists across scenes; a duplicate removes only its
        // own component.
        if (atd == null)
        {
            atd = this;
            DontDestroyOnLoad(this);
        }
        else if (atd != this)
        {
            Destroy(this);
        }
        else
        { Debug.LogError("AWAKE Calling Again", this); }
    }

    public void Initilise() {
 
        if (loadTestingTeams) {

            InitTestingTeams(); }

        else
        {
            allTeams = new Team[ServerDataConfigTeams.RootObject.results.Count];


            for (int loop = 0; loop < allTeams.Length; loop++)
            {
                ServerDataConfigTeams.Result result = ServerDataConfigTeams.RootObject.results[loop];
                // Writes into shared PlayerInfo objects. For example, shortname "IND_T" gives
                // "LowEndDev/TempINDTest" and "IND" gives "LowEndDev/TempIND"; a player listed in
                // several teams keeps the path set by the last team.
                if (!CustomBuildSettings.isForHighEndDevices) {
                    // A count other than 11 is only logged; the Team array below reads indices 0
                    // to 10 only.
                    if (result.players.Count != 11) {
                        Debug.LogError("AllTeamData::Initilise() result.players.Count !=11   ");
                        Debug.LogError(result.players.Count);
                    }

                    for (int i = 0; i < result.players.Count; i++) {
                        if (result.shortname.Contains("_T") ) {
                            AllPlayerData.allPlayerInfos[result.players[i]].modelDefinationPrefabName = "LowEndDev/Temp" + result.shortname.Replace("_T", "") + "Test";
                        }
                        else
                        {
                            AllPlayerData.allPlayerInfos[result.players[i]].modelDefinationPrefabName = "LowEndDev/Temp" + result.shortname;
                        }
                    }
                }
 
                // The suffix is stripped after the prefab paths are built and is written back into
                // the result, so the team name and flag paths use the bare name, e.g. "ENG_T"
                // loads "Flags/ENG" and "Flags/ENGsml".
                if(result.shortname.Contains("_T"))
                {
				result.shortname =result.shortname.Replace("_T", "");}

                // Resources.Load returns null when no sprite exists at that path, and the null is
                // passed to Team as is.
                Sprite flag = Resources.Load<Sprite>("Flags/" + result.shortname);
                Sprite flagSmall = Resources.Load<Sprite>("Flags/" + result.shortname + "sml");

                // Every listed player key must exist in allPlayerInfos, or the dictionary indexer
                // throws KeyNotFoundException.
                allTeams[loop] = new Team(result.shortname, result.name,new PlayerInfo[]
                        {AllPlayerData.allPlayerInfos[result.players[0]],AllPlayerData.allPlayerInfos[result.players[1]],AllPlayerData.allPlayerInfos[result.players[2]],
                    AllPlayerData.allPlayerInfos[result.players[3]],AllPlayerData.allPlayerInfos[result.players[4]],AllPlayerData.allPlayerInfos[result.players[5]],
                    AllPlayerData.allPlayerInfos[result.players[6]],AllPlayerData.allPlayerInfos[result.players[7]],AllPlayerData.allPlayerInfos[result.players[8]],
                    AllPlayerData.allPlayerInfos[result.players[9]],AllPlayerData.allPlayerInfos[result.players[10]]
                        },  result.bowlingOrder.ToArray(), flag, flagSmall, result.captain, result.rank, result.wins, result.losses, result.matches);
            }
            // A separate pass is needed because getTeamFullName searches allTeams, which is
            // complete only after the first loop; archrivals is compared to full names, not short
            // names.
            for (int i = 0; i < allTeams.Length; i++) {
                ServerDataConfigTeams.Result result = ServerDataConfigTeams.RootObject.results[i];
                allTeams[i].archRival = getTeamFullName(result.archrivals);
                if (allTeams[i].archRival == null) {
                    Debug.LogError("ArchRival Missing for " + allTeams[i].teamName + " should Be " + result.archrivals, this);
                }

                allTeams[i].indexPos = i;

            }
        }

        testModeTeams = new Team[testModeTeamsName.Length];
        for (int i = 0; i < testModeTeams.Length; i++)
        {
            // Reverse search, so when two teams end up with the same bare short name, the one
            // later in allTeams is chosen.
            testModeTeams[i] = getTeamFromShortNameReverseSearch(testModeTeamsName[i]);
        }
        odiModeTeams = new Team[odiModeTeamsName.Length];
        for (int i = 0; i < odiModeTeams.Length; i++)
        {
            odiModeTeams[i] = getTeamFromShortName(odiModeTeamsName[i]);
        }

        iplModeTeams = new Team[iplModeTeamsName.Length];
        for (int i = 0; i < iplModeTeams.Length; i++) {
            iplModeTeams[i] = getTeamFromShortName(iplModeTeamsName[i]);
        }

    }

    /// <summary>
    /// Returns the last team in allTeams with this teamName, or null; Linq's Reverse enumerates the
    /// array from its end.
    /// </summary>
    public Team getTeamFromShortNameReverseSearch(string name)
    {
        foreach (Team i in allTeams.Reverse())
        {
            if (i.teamName == name)
            {
                return i;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first team with this teamName, or null.
    /// </summary>
    public Team getTeamFromShortName(string name)
    {
        foreach(Team i in allTeams)
        {
            if(i.teamName==name)
            {
                return i;
            }
        }
        return null;
    }
    /// <summary>
    /// Searches only testModeTeams, so it needs Initilise to have run.
    /// </summary>
    public Team getTestTeamFromShortName(string name)
    {
        foreach (Team i in testModeTeams)
        {
            if (i.teamName == name)
            {
                return i;
            }
        }
        return null;
    }
    /// <summary>
    /// Compares against Team.fullName, not the short name, and returns the first match or null.
    /// </summary>
    public Team getTeamFullName(string name)
    {
        foreach (Team i in allTeams)
        {
            if (i.fullName == name)
            {
                return i;
            }
        }
        return null;
    }

    public void InitTestingTeams()
    {
    }


}

[System.Serializable]
public class TeamTextureInfo
{
    Texture2D info;
}
