/*
 * Builds the player's tournament list from a fixed pool of item objects: active tournaments first
 * as RESUME rows, then past ones as RESULT rows. refreshItem starts the active and history fetches
 * separately, and each callback stores its list and calls generateView, so the view is redrawn as
 * each list arrives. Active tournaments pass through updateActiveTournaments, which finishes
 * expired ones by moving them to history and posts a forfeit for the match recorded in PlayerPrefs
 * as started. The history callback also keeps a stored list of the tournament ids it has seen.
 */
using Nakama;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MPUserTournamentStatus : MonoBehaviour
{
    public GameObject[] mpTournamentItems;
    public List<MpTournament> activeTournaments;
    public List<MpTournament> historicalTournaments;
    public static MPUserTournamentStatus instance;

    void Awake()
    {
        instance = this;
    }

    public void refreshItem()
    {
        Debug.Log("MPUserTournamentStatus:refreshItem()");
        getActiveTournamentList();
        fetchTournamentHistory();
    }
    
    public void generateView()
    {
        // Items beyond the pool size are not drawn; both loops stop at mpTournamentItems.Length.
        int countOfItems = activeTournaments.Count + historicalTournaments.Count;
        Debug.Log("::::  generateView" + countOfItems);

        // Turns on as many pool items as there are tournaments and hides the rest. With 2 active,
        // 3 past and a pool of 4, items 0 to 3 are shown, and the third past tournament gets no
        // item.
        for (int i = 0; i < mpTournamentItems.Length; i++)
        {
            if (i < countOfItems)
            {
                mpTournamentItems[i].SetActive(true);
            }
            else
            {
                mpTournamentItems[i].SetActive(false);
            }
        }

        Debug.Log("DRAW ACTIVE TOURNAMENTS");
        int count1 = 0;
        for(; count1 < activeTournaments.Count && count1 < mpTournamentItems.Length; count1++)
        {
            Debug.LogError("<<<onGoingTournamentList>>>> ends at   "+activeTournaments[count1].ends_at);
            mpTournamentItems[count1].GetComponent<MPUserTournamentStatusItem>().setData(activeTournaments[count1], "RESUME", Color.white);
        }


        Debug.Log("DRAW HISTORY TOURNAMENTS");
        int count2 = 0;
        // Past tournaments take the pool slots after the last active one. In the example above
        // they fill slots 2 and 3.
        for (; count2 < historicalTournaments.Count && count1 + count2 < mpTournamentItems.Length; count2++)
        {
            
            mpTournamentItems[count1 + count2].GetComponent<MPUserTournamentStatusItem>().setData(historicalTournaments[count2], "RESULT", Color.black);
        }
    }

    void getActiveTournamentList()
    {
        Debug.Log("MPUserTournamentStatus:getActiveTournamentList()");
        DataStorage.fetchActiveTournamentsList(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, activeTournamentNamesCallback, handlError);
    }
    void activeTournamentNamesCallback(List<string>tName)
    {
        Debug.Log("MPUserTournamentStatus:activeTournamentNamesCallback() "+tName.Count);
        // With no active names the list is not fetched, and activeTournaments is emptied and redrawn.
        if(tName.Count>0)
        DataStorage.fetchMultipleTournaments(NkSessionMgr.mgr._client, tName, activeTournamentsCallback, handlError);
        else
        {
            activeTournaments = new List<MpTournament>();
            generateView();
        }
    }
    void activeTournamentsCallback(List<MpTournament> activeTournaments)
    {
        Debug.LogError("<<<MPUserTournamentStatus:onGoingTournamentList>>>>" + activeTournaments.Count);
        this.activeTournaments = activeTournaments;
        // The same list object becomes this.activeTournaments and goes to updateActiveTournaments,
        // so edits made there in the RPC callbacks change the list that generateView draws.
        BotSimulator.refreshTournaments(activeTournaments);
        updateActiveTournaments(activeTournaments);
        generateView();
    }

    void fetchTournamentHistory() {
        DataStorage.fetchTournamentHistory(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, historicalTournamentsCallback, handlError);
    }

    void historicalTournamentsCallback(List<MpTournament> history)
    {
        Debug.LogError("<<<historicalTournamentsCallback>>>>" + history.Count);
        historicalTournaments = history;
        generateView();
        List<string> tIds = new List<string>();
        // Reads the stored ids, using an empty list as the default when the key is absent.
        tIds = JsonUtility.FromJson<List<string>>(PlayerPrefs.GetString("historyTourIds", JsonUtility.ToJson(tIds)));
        Debug.Log("AAB Begin IDS"+JsonUtility.ToJson(tIds));
        // Drops stored ids that no longer appear in the history.
        for (int i = 0; i < tIds.Count; i++)
        {
            if (history.Count(h => h.tournament_id == tIds[i]) == 0)
            {
                Debug.Log("expired from list i " + i + " t_id " + tIds[i]);
                tIds.RemoveAt(i);
                // RemoveAt shifts the later ids down by one, so i is stepped back to check the id
                // that moved into this slot.
                i--;
            }
        }
        // Appends history ids that were not stored yet.
        foreach (var ht in history)
        {
            if (tIds.Contains(ht.tournament_id))
            {
                Debug.Log("already present " + ht.tournament_id);
            }
            else
            {
                Debug.Log("new one sending event  " + ht.tournament_id);
                tIds.Add(ht.tournament_id);
            }
        }
        tIds = JsonUtility.FromJson<List<string>>(PlayerPrefs.GetString("historyTourIds", JsonUtility.ToJson(tIds)));

        PlayerPrefs.SetString("historyTourIds", JsonUtility.ToJson(tIds));
        Debug.Log("AAB finalIDS" + JsonUtility.ToJson(tIds));

    }

    public void updateActiveTournaments(List<MpTournament> activeTournaments) {
        // "nil" means no started multiplayer match was recorded.
        var matchId = PlayerPrefs.GetString("MultiplayerMatchStarted.matchId", "nil");
        var tournamentId = PlayerPrefs.GetString("MultiplayerMatchStarted.tournamentId", "nil");

        for (var i = 0; i < activeTournaments.Count; i++) {
            // A finished tournament is closed on the server; the reply moves the matching entry
            // from the active list to history and redraws.
            if (activeTournaments[i].HasTournamentFnished()) {
                GameRPCs.instance.RPC_FinishTournament(NkSessionMgr.mgr._client, activeTournaments[i].tournament_id, (MpTournament tournament) => {
                    for (var j = 0; j < activeTournaments.Count; j++) {
                        if (activeTournaments[j].tournament_id == tournament.tournament_id) {
                            historicalTournaments.Add(tournament);
                            activeTournaments.RemoveAt(j);
                            generateView();
                            break;
                        }
                    }
                }, (INError e) => {
                }, null);
            }
            else if (tournamentId != "nil" && tournamentId == activeTournaments[i].tournament_id) {
                GameRPCs.instance.RPC_PostToLeaderboard(
                    NkSessionMgr.mgr._client,
                    PostToLeaderboard.getNewForfeitedInstance(activeTournaments[i].getMatch(matchId), activeTournaments[i].tournament_id),
                    (MpTournament tournament) => {
                        for(var j = 0; j < activeTournaments.Count; j++) {
                            if (activeTournaments[j].tournament_id == tournament.tournament_id) {
                                activeTournaments[j] = tournament;
                                generateView();
                            }
                        }
                    }, (INError err) => {
                    }, null);
            }
        }
        // Clearing both keys after the loop means a recorded match is posted once; later calls
        // read "nil" until the keys are written again.
        PlayerPrefs.DeleteKey("MultiplayerMatchStarted.matchId");
        PlayerPrefs.DeleteKey("MultiplayerMatchStarted.tournamentId");
    }
    private void handlError(INError error)
    {
        Debug.LogError("MPUserTournamentStatus:handleError()>>    " + error.Message);
    }
}
