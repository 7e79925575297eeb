/*
 * Finds leagues by name in the list given to the constructor.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PvPLeagueSystem {
    public League currentLeague;
    public List<League> allleagues;

    /// <summary>
    /// The list reference is stored as given; currentLeague is left unset.
    /// </summary>
    public PvPLeagueSystem(List<League> allLeagues) {
        this.allleagues = allLeagues;
    }

    /// <summary>
    /// The loop does not break, so with duplicate names the last match wins; an unknown name logs
    /// an error and returns a new empty League.
    /// </summary>
    public League getLeague(string leagueName) {
        League league = new League();
        bool flag = false;
        foreach (League allleague in allleagues) {
            if (leagueName == allleague.name) {
                league = allleague;
                flag = true;
            }
        }
        if (!flag) {
            UnityEngine.Debug.LogError("Legue name is NOT correct , returnign empty object ");
        }
        return league;
    }

    /// <summary>
    /// Returns the first match's index; an unknown name returns 0, which cannot be told apart from
    /// the first league.
    /// </summary>
    public int GetLeagueIndex(string name) {
        for (int i = 0; i < allleagues.Count; i++) {
            if (allleagues[i].name == name) {
                return i;
            }
        }
        return 0;
    }

}
