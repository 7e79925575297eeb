/*
 * Shows the tournament room list in two passes: first from the JSON copy last stored in
 * PlayerPrefs, then from the server's answer to the tournament-config RPC. Both paths fill
 * allConfigs and hand the same list to MPRoomScrollView, which is told by its second argument
 * whether the data is the cached copy. fetchMPTournamentRoomConfig draws the cache before making
 * the request, so the cached rows are on screen until a reply redraws them.
 */
using Nakama;
using UnityEngine;
using UnityEngine.UI;

public class MPTournamentRoomConfig : MonoBehaviour
{
    public static MPTournamentRoomConfig instance;
    public Config[] allConfigs;

    void Awake()
    {
        instance = this;
    }

    public void fetchMPTournamentRoomConfig() {
        showCachedCopy();
        GameRPCs.instance.RPC_TournamentConfig(NkSessionMgr.mgr._client, callbackMPRoomConfig, handleError);
    }
    private void callbackMPRoomConfig(MpTournamentConfig mpConfig) {
        Debug.Log("MPTournamentRoomConfig:callbackMPRoomConfig(MpTournamentConfig)>>    ");
        if (mpConfig != null) {
            // The server copy is stored under the key that showCachedCopy reads, so the next fetch
            // can draw it before the request runs.
            PlayerPrefs.SetString("User.JRoom", JsonUtility.ToJson(mpConfig));
            Debug.Log("From Server"+JsonUtility.ToJson(mpConfig));
            allConfigs = mpConfig.tournament_config.ToArray();
            Debug.Log("MPTournamentRoomConfig:callbackMPRoomConfig(MpTournamentConfig)>>    ");
            // false marks these rows as server data; showCachedCopy passes true for the stored
            // copy.
            MPRoomScrollView.instance.InitAndPopulateMPRoomItems(mpConfig.tournament_config, false);
            MpMainMenuFTUE.instance.showJoinTournament();
           
        }
        else {
            Debug.Log("mpConfig is null, this should not happen or be reached");
        }
    }

    void showCachedCopy()
    {
        // With no stored key nothing is drawn, and the list stays empty until the RPC answers.
        if (PlayerPrefs.HasKey("User.JRoom"))
        {
            MpTournamentConfig userJoinedRooms = JsonUtility.FromJson<MpTournamentConfig>(PlayerPrefs.GetString("User.JRoom"));
            Debug.Log("ffgfd"+ JsonUtility.ToJson(userJoinedRooms));
            allConfigs = userJoinedRooms.tournament_config.ToArray();
            Debug.Log("showCachedCopy()   MPTournamentRoomConfig:callbackMPRoomConfig(MpTournamentConfig)>>    ");
            MPRoomScrollView.instance.InitAndPopulateMPRoomItems(userJoinedRooms.tournament_config, true);
            MpMainMenuFTUE.instance.showDarkPanel();
        }
    }

    /// <summary>
    /// Failures are only logged, so whatever the cache drew stays on screen.
    /// </summary>
    private void handleError(INError error) {
        Debug.Log("MPTournamentRoomConfig:handleError()>>    " + error.Message);
    }


}
