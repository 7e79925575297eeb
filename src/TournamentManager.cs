using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

/*
 * Class name :- TournamentManager
 * Use :-
 *     Maintains the list of all types of tournaments in the game.
 *     Maintains the config of the tournament being played.
 *     Saves the tournament state and configuration.
 */
public class TournamentManager : MonoBehaviour
{
    #region VARIABLES

    //The list that maintains the config of all types of tournaments in the game.
    public TournamentConfig[] allTournamentsConfig;

    //The singleton instance.
    public static TournamentManager instance;

    //The config of current tournament in play
    public CurrentTournamentConfig currentTournamentConfig;

    //The current tournament selected
    public Tournament currentTournament;
    public bool isMenuBtnClickedGS;
    public bool isTournamentModeActive;
    public string  tempUserTeamName;
    public bool tournamentWonInLastMatch;

    public TextAsset tournamentConfigFile;
    #endregion
    #region INITIALIZERS

    void Awake()
    {
        // The first manager to wake keeps the singleton. A later one does not replace it.
        if (instance == null)
        {
            instance = this;
        }
    }
    public void Initialise(){
		currentTournamentConfig = new CurrentTournamentConfig();
		allTournamentsConfig = getTournamentDataFromConfig();
	}

	#endregion


	#region PUBLIC METHODS

	//Identifies the current tournament selected.
	public void selectedTournemtIdentifier(Tournament current)
    {
        currentTournamentConfig.setData(current);
    }

    //Returns the instance of the tournament based on the name.
    public int GetTournamentIndex(string tName)
    {
        // A name that is not found gives index 0, the same as the first tournament, so a caller
        // cannot tell a miss from a match on entry 0.
        for (int i = 0; i < allTournamentsConfig.Length; i++)
        {
            if (tName == allTournamentsConfig[i].name)
            {
                return i;
            }
        }
        return 0;
    }

    //Adds the default data of a match to the current tournament config
    public void addMatchInConfig(TournamentMatch matchData)
    {
        TournamentMatchData tournamentMatchData = new TournamentMatchData();
        tournamentMatchData.setData(matchData);
        instance.currentTournamentConfig.tournamentMatches.Add(tournamentMatchData);
    }

    //Saves the current tournament config.
    public void saveCurrentTournamentConfig()
    {
		print( "TournamentManager.instance.currentTournamentConfig" + instance.currentTournamentConfig.isTournamentWon );
        // Each tournament is saved under "newTempTour_" plus its name, so two tournaments with the
        // same name would overwrite each other's save.
        PlayerPrefs.SetString("newTempTour_" + instance.currentTournamentConfig.name, JsonUtility.ToJson(instance.currentTournamentConfig));
        print(PlayerPrefs.GetString("newTempTour_" + instance.currentTournamentConfig.name));
    }

        //Resets the current tournament config.
    public void resetCurrentTournamentConfig()
    {
        // Deleting the saved key alone does not clear the config in memory. Only the PlayerPrefs
        // copy goes.
        TournamentMatchSelectionScrollView.activateUserMatch = true;
        PlayerPrefs.DeleteKey("newTempTour_" + instance.currentTournamentConfig.name);
    }

    //Identifies the currently selected match in the current tournament.
    public void selectedMatchIdentifier(TournamentMatch matchData, int index)
    {
        currentTournamentConfig.currentMatchIndex = index;
        // index must already exist in tournamentMatches, since setData writes into that slot.
        currentTournamentConfig.tournamentMatches[index].setData(matchData);
    }

    public string getMomName(Team winningTeam)
    {
        // getMoM is called twice, so both calls need to return the same player for the points and
        // the name to match.
        currentTournamentConfig.tournamentMatches[currentTournamentConfig.currentMatchIndex].momPoints = (int)winningTeam.getMoM().momPoints;
        return currentTournamentConfig.tournamentMatches[currentTournamentConfig.currentMatchIndex].momPLayerName = winningTeam.getMoM().info.fullName;
    }

    /// <summary>
    /// Starts from match 0 and walks the rest in order. When a later match names the same player as
    /// the current leader, its points are added to the leader's running total; the stored match
    /// data is left as it is. A different player takes the lead, with that match's points as his
    /// total, only when that single match's points are higher than the leader's running total. The
    /// list must not be empty, or index 0 throws.
    /// </summary>
    public string getManOfTheTournament()
    {
        string manOfTour = currentTournamentConfig.tournamentMatches[0].momPLayerName;
        string tempPlayerName;
        int momPoints = currentTournamentConfig.tournamentMatches[0].momPoints;
        for (int i = 1; i < currentTournamentConfig.tournamentMatches.Count; i++)
        {
            tempPlayerName = currentTournamentConfig.tournamentMatches[i].momPLayerName;
            TournamentMatchData currentMatch = currentTournamentConfig.tournamentMatches[i];
            if (manOfTour == tempPlayerName)
            {
                momPoints += currentMatch.momPoints;
            }
            if (currentMatch.momPoints > momPoints)
            {
                manOfTour = tempPlayerName;
                momPoints = currentMatch.momPoints;
            }
        }
        return manOfTour;
    }

	#endregion

	private static TournamentManager getInstance(){
		if ( instance == null ) {
			// Falls back to a scene object named exactly "TournamentManager" when Awake has not
			// run yet.
			instance = GameObject.Find("TournamentManager").GetComponent<TournamentManager>();
		}
		return instance;

	}

	public static TournamentManager.RootObjectTournamentData obj_tournamentData =  new TournamentManager.RootObjectTournamentData();

    public static TournamentConfig[] getTournamentDataFromConfig()
    {        
        // The JSON is parsed into the static tournaments list, and the returned array is built from
        // that list.
        deserialiseTournamentDataFormString(TournamentManager.getInstance().tournamentConfigFile.ToString());
        TournamentConfig[] tourConfig = new TournamentConfig[RootObjectTournamentData.tournaments.Count];
        for (int i = 0; i < RootObjectTournamentData.tournaments.Count; i++)
        {
            TournamentManager.TournamentData tData = RootObjectTournamentData.tournaments[i];
            tourConfig[i] = new TournamentConfig(tData.type, tData.name, tData.imageName, tData.description, tData.unlockedDescription, tData.lockedUnlockedStatus, tData.numberOfGroups,tData.pairMatchCount, tData.noOfStages, tData.matchesNumber, tData.overLimit, tData.teamsName,tData.tourPlayAgainCount);
            Debug.LogError("==== tData.tourPlayAgainCount ." + tData.tourPlayAgainCount);
        }
        return tourConfig;
    }

    public static void deserialiseTournamentDataFormString(string dataString)
    {
        obj_tournamentData = JsonReader.Deserialize<RootObjectTournamentData>(dataString);
    }

    [System.Serializable]
    public class RootObjectTournamentData

    {
        /// <summary>
        /// Declared static, so every parse writes to one list shared by all callers, whatever
        /// instance the deserialiser returns.
        /// </summary>
        public static List<TournamentManager.TournamentData> tournaments { get; set; }
    }

    [System.Serializable]
    public class TournamentData
    {
        public string type { get; set; }

        public string name { get; set; }

        public string imageName { get; set; }

        public string description { get; set; }

        public string unlockedDescription { get; set; }

        public bool lockedUnlockedStatus { get; set; }

        public int numberOfGroups { get; set; }

        public int pairMatchCount { get; set; }

        public int noOfStages { get; set; }

        public int matchesNumber { get; set; }

        public int[] overLimit { get; set; }

        public string[] teamsName { get; set; }

        public int tourPlayAgainCount { get; set; }

    }

    public void setLastMatchData(string Tournamentname,string matchNo)
    {
        PlayerPrefs.SetString("lastTournament", Tournamentname);
        PlayerPrefs.SetString("lastMatchIndex", matchNo);
    }
    public string getLastSelectedTournamentName()
    {
        return PlayerPrefs.GetString("lastTournament","noData");
    }
    public string getLastSelectedMatchIndex()
    {
        // With no saved value this returns "30", the same way the tournament name falls back to
        // "noData".
        return PlayerPrefs.GetString("lastMatchIndex","30");
    }
}
#region CONFIG CLASS FOR TOURNAMENTS

//This class represents configuration of each type of tournament in the game.
[System.Serializable]
public class TournamentConfig
{
    public string type;
    public string name;
    public string imageName;
    public string description;
    public string unlockedDescription;
    public bool lockedUnlockedStatus;
    public int numberOfGroups;
    public int pairMatchCount;
    public int noOfStages;
	public int tourPlayAgainCount;
	public int matchesNumber;
    public int[] overLimit;
	public string[] teamsName;


	public TournamentConfig ( string type,string name, string imageName, string description, string unlockedDescription, bool lockedUnlockedStatus,
        int noOfGroups, int pairMatchCount, int noOfStages, int matchesNumber, int[] overLimit, string[] teamsName,int tourPlayAgainCount )
    {
        this.type = type;
        this.name = name;
        this.imageName = imageName;
        this.description = description;
        this.unlockedDescription = unlockedDescription;
        this.lockedUnlockedStatus = lockedUnlockedStatus;
        this.numberOfGroups = noOfGroups;
        this.pairMatchCount = pairMatchCount;
        this.noOfStages = noOfStages;
        this.matchesNumber = matchesNumber;
        this.overLimit = overLimit;
		this.teamsName = teamsName;
		this.tourPlayAgainCount = tourPlayAgainCount;
	}
}

#endregion
