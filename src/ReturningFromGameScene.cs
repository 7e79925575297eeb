/*
 * Holds return flags and multiplayer tournament settings under a static instance. Each object that
 * runs Awake replaces that instance and creates a fresh MpTournament.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReturningFromGameScene : MonoBehaviour
{
    public static ReturningFromGameScene instance;
    public bool mpIsReturningFromGameScene = false;

    [HeaderAttribute("MULTIPLAYER")]
    public MpTournament mpTournamentConfig;

    [HeaderAttribute("PAYTM MODE")]
    public int paytmModeOppoTeamRef;  // 0=oppo team0 1=oppo team1

    [HeaderAttribute("PvPMode")]
    public bool PvpReturningFromGameScene = false;

    void Awake()
    {
        instance = this;
        this.mpTournamentConfig = new MpTournament();
    }
}
