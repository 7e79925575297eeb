/*
 * Produces made-up per-player scorecard figures from an innings total, overs and wickets stored
 * once through generateFakeData. The getters split those totals across player indexes by fixed
 * tenths, so lower indexes get bigger shares. In matches under two overs, the bowler figures go
 * entirely to index 0 and come from Match.mmd instead. isBowlerMom compares the index-0 bowler and
 * batsman figures.
 */
using System;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

namespace simulation
{
	[RuntimeSerializable]
    [Serializable]
    public class FakeData
    {

        public int totalScored;
        public int totalOvers;
        public int wickets;

        

        public void generateFakeData(int totalScored,int totalOvers,int wickets)
        {
            // Stores one less than given, and the getters subtract one more, so passing 101 makes
            // them split 99.
            this.totalScored = totalScored - 1;
            this.totalOvers = totalOvers;
            this.wickets = wickets;
        }

        public int getBowlerWickets(int index)
        {
            if (Match.mmd.noOfOvers < 2){
                return index == 0 ? Match.mmd.wicketsLost : 0;
            }
            
            //odd logic, byt works better
            return Mathf.Clamp(3 - index,0, 3);
        }

        public bool isBowlerMom()
        {
            float bowlerMomScore = Player.calcMomPoints(0,getBowlerWickets(0));
            float batsmanMomScore = Player.calcMomPoints(getBatsmanRunsScored(0),0);

            return bowlerMomScore > batsmanMomScore;
        }

        public int getBowlerRunsGiven(int index)
        {
            if (Match.mmd.noOfOvers < 2)
            {
                return index == 0 ? Match.mmd.target - 1 : 0;
            }

            // Lerp clamps its fraction, so with 99 to split index 0 gets 29, index 1 gets 19 and
            // index 3 or above gets 0.
            return (int)Mathf.Lerp(0, totalScored - 1, ((3.0f - index) / 10.0f));
        }

        public int getBatsmanRunsScored(int index)
        {
            float p = 4.0f - index;
            return (int) (((float)(totalScored - 1)) * p / 10.0f);
        }

        public int getBatsmanBallsPlayer(int index)
        {
            float p = 4.0f - index;
            int totalBalls = totalOvers * 6 - 1;
            // With 20 overs there are 119 balls, so index 0 gets 47 and index 1 gets 35.
            return (int)(((float)totalBalls) * p / 10.0f);
        }

    }
}
