using Nakama.TinyJson;
using System;

/* ******************************************************************* */
/* T O U R N A M E N T    R E S P O N S E    S T R U C T U R E   (start)*/
/* ******************************************************************* */


[Serializable]
public class Leaderboard
{
    public float combined_points;
    public int lose;
    public float nrr;
    public int played;
    public int points;
    public int reward;
    public int tie;
    public string user_id;
    public int win;
}
