/*
 * One row of the tournament list, filled by MPUserTournamentStatus through the public setData.
 * Each setData resets the row's one-shot flag, re-registers everyUpdate with ServerTime and
 * rewires the button to open the leaderboard screen. everyUpdate refreshes the countdown to
 * ends_at. When a RESUME row reaches zero, it asks the server once to finish the tournament and
 * then refreshes the whole list.
 */
using Facebook.Unity;
using Nakama;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MPUserTournamentStatusItem : MonoBehaviour
{   
    public string tournamentID;
    public MpTournament tournament;

    [Header("Button")]
 
    public Button btn;
    public Sprite btnImage;
    public Sprite btnWhiteImage;

    [Header("Text")]
    public Text prizeText;
    public Text tNameText;
    public Text rankText;
    public Text leftMatchesText;
    public Text resumePlayText;
    [Header("Timer Panel")]
    public TimerUI timerUI;
    private long epocEndTime;
    long timeLeft;
    TimeSpan leftTimeSpan;
    string status;
    bool atOnce;

    private void setData(int prize, string tName, int rank, int leftMatches, long epocTime, string btnStatus, Color resumePlayTextColor, MpTournament mpTournament)
    {
        atOnce = false;
        prizeText.text = prize.ToString();
        Debug.Log("tname::"+tName);
        // Keeps only the first word of the name, so "Summer Cup" is shown as "SUMMER".
        tName = tName.Split(' ')[0];
        tNameText.text = tName.ToUpper();
        rankText.text = rank.ToString();
        leftMatchesText.text = leftMatches.ToString();
        resumePlayText.color = resumePlayTextColor;
        resumePlayText.text = btnStatus;
        status = btnStatus;
        this.epocEndTime = epocTime;
        tournament = mpTournament;
        tournamentID = mpTournament.tournament_id;
        // Removes the earlier registration before setEpocTime registers again, so a reused row is
        // not updated twice per tick.
        deregister();               
        setEpocTime(this.epocEndTime);
        addBtnHandler(mpTournament,btnStatus);
        
        Debug.LogError(prize + "<<<>>>" + tName + "<<<>>>" + rank + "<<<>>>" + leftMatches + "<<<>>>" + this.epocEndTime);
        
    }



    void setEpocTime(long epocEndTime)
    {
        // ends_at is in seconds and the server time in milliseconds. With ends_at 1000 and a
        // server time of 940000, there are 60000 ms left.
        this.timeLeft = epocEndTime * 1000L - ServerTime.instance.serverTimeEpoc;
        Debug.LogError("timeLeft    " + this.timeLeft);
        
        ServerTime.instance.registerForUpdate(everyUpdate);
    }
    void callBack(MpTournament callback)
    {
        Debug.LogError("ERRRORRRRRRRRRRRRRRR"+JsonUtility.ToJson(callback));
        // After the finish call answers, the whole list is refetched rather than just this row.
        MPUserTournamentStatus.instance.refreshItem();
    }
    void handleError(INError error)
    {
        Debug.LogError("handleError>>>>   " + error.Message);
    }
    public void setData(MpTournament mpTournament, string btnStatus, Color resumePlayTextColor)
    {
        Debug.LogError("setData>>" + JsonUtility.ToJson(mpTournament));

        setData(mpTournament.config.total_pot,
            mpTournament.config.name,
            mpTournament.getRank(NkSessionMgr.mgr.userId),
            mpTournament.getLeftMatches(NkSessionMgr.mgr.userId), 
            mpTournament.ends_at,
            btnStatus,
            resumePlayTextColor,
            mpTournament);
    }

    void addBtnHandler(MpTournament mpTournament, string btnName)
    {
        // Old listeners are cleared so a reused row does not open several screens on one click.
        btn.onClick.RemoveAllListeners();
        // RESULT rows use btnImage with a white tint, and other rows use btnWhiteImage tinted dark
        // blue; both open the same leaderboard screen.
        if (btnName == "RESULT")
        {
            btn.interactable = true;
            btn.image.color = Color.white;
            btn.image.sprite = btnImage;
            btn.onClick.AddListener(() =>  loadFixturesScreen(mpTournament) );
        }
        else {
            btn.interactable = true;
            
           
            btn.image.sprite = btnWhiteImage;
      
            btn.image.color = new Color32(24, 42, 74, 255);
            btn.onClick.AddListener(() => loadFixturesScreen(mpTournament) );
        }

    }

    void loadFixturesScreen(MpTournament mpTournament)
    {
        Debug.LogError("^^^^^^^" + JsonUtility.ToJson(mpTournament));
        // Uses the first strategy and first match; an empty list there is logged as blank.
        Debug.LogError(">>>>Load Fixture Screen -----------> id " + mpTournament.tournament_id + " team name " + (mpTournament.strategy.Any() ? mpTournament.strategy[0].team_name : "")+"<<<>>>>"+(mpTournament.matches.Any() ? mpTournament.matches[0].match_id.ToString() : ""));
        InstantiateMPLeaderBoardScreen.instance.InstantiatePrefab(mpTournament, 0);
    }
    public void everyUpdate()
    {
       
        timeLeft = epocEndTime * 1000L - ServerTime.instance.serverTimeEpoc;
        // atOnce limits the finish call to one per setData, and RESULT rows never make it.
        if (timeLeft <= 0&&!atOnce&&status!="RESULT")
        {
            Debug.LogError("ERRRORRRRRRRRRRRRRRR>>>  "+tournamentID);
            atOnce = true;
            GameRPCs.instance.RPC_FinishTournament(NkSessionMgr.mgr._client, tournamentID,callBack,handleError,null);
        }
        else
        if (timeLeft > 0)
        {
            // TimeSpan ticks are 100 ns, so milliseconds times 10000 gives ticks: 60000 ms becomes
            // one minute.
            leftTimeSpan = new TimeSpan(timeLeft * 10000L);
            timerUI.refreshBreakTimeUI(leftTimeSpan);
        }
    }
    private long getTimeLeft(long ends_at, long server_time)
    {
        long timeLeft = ends_at - server_time;
        Debug.LogError("DIFFERENCE>>" + timeLeft);
        return timeLeft;
    }
    void deregister()
    {

        ServerTime.instance.deRegisterForUpdate(everyUpdate);
    }
}
