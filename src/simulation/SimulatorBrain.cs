/*
 * Simulates an innings ball by ball, spreading a target of runs and wickets over a fixed number of
 * balls. Set replaces the shared instance sb. Each later pickNext draws one ball: the required
 * per-over rate picks a runPicker row, a random column gives the runs, and a dot ball may turn
 * into a wicket, returned as -1.
 */
using System;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

namespace simulation
{
    [RuntimeSerializable]
	[Serializable]
    public class SimulatorBrain
    {
        public static SimulatorBrain sb;


        public int runs;
        public int balls;
        public int wicketsToDrop;

        public float requiredRunRate;
        public float requiredWicketRate;


        public int runsGiven;
        public int ballsCount;
        public int wicketsFallen;

        /// <summary>
        /// A new instance starts ballsCount and wicketsFallen at zero, so calling Set restarts the
        /// count.
        /// </summary>
        public static void Set(int runs,int balls,int wicketsToDrop)
        {
            sb = new SimulatorBrain();
            sb.runs = runs;
            sb.balls = balls;
            sb.wicketsToDrop = wicketsToDrop;
            sb.runsGiven = 0;
        }

        public int _pickNext()
        {
            if (ballsCount > balls)
            {
                MyDebug._log("ALREADY COMPLETED THE SIMULATION");
                return 0;

            }
            else if(balls - ballsCount == 0)
            {
                MyDebug._log("ALREADY COMPLETED THE SIMULATION :: DIVIDE BY 0 ERROR");
                return 0;
            }
            else
            {
                requiredRunRate = ( (float)(runs - runsGiven) / (float)(balls - ballsCount) )*6;
                //today this represents over run rate, not balls

                int rri = Mathf.Clamp(Mathf.RoundToInt(requiredRunRate),3,14) - 3;

                // Example: 60 runs over 60 balls needs 6 an over, so row 3 is used and each of its
                // ten columns is equally likely. Rates are clamped to 3 through 14, matching the
                // twelve rows.
                int i = runPicker[rri,UnityEngine.Random.Range(0, 10)];
                runsGiven += i;

                // A dot ball becomes a wicket only while wickets remain and more than one is still
                // due per ten balls left: 3 over 20 balls (0.15) qualifies, but 2 over 20 (0.1)
                // does not.
                if (i == 0)
                {
                    //dot ball

                    if (wicketsFallen != wicketsToDrop && ( (float)(wicketsToDrop - wicketsFallen) / (float)(balls - ballsCount) ) > 0.1f)
                    {
                        //take the wickets


                        //WICKET
                        i = -1;
                        wicketsFallen++;
                    }
                }

                ballsCount++;

                return i;
            }

            
        }

        /// <summary>
        /// Set must run first, since sb is otherwise null.
        /// </summary>
        public static int pickNext()
        {
            return sb._pickNext();
        }

        /// <summary>
        /// Rows are indexed by the clamped rate minus 3; the last four rows are identical.
        /// </summary>
        public int[,] runPicker = new int[,]
        {
            {1,0,0,1,0,0,0,1,2,0 },//3 runRate
             {1,0,0,1,0,0,0,1,2,0 },//4 runRate
              {1,0,2,2,0,1,0,0,4,0 },//5 runRate
              {1,0,2,2,0,1,0,0,4,6 },//6 runRate
              { 0,3,1,0,2,1,0,0,4,6 },//7 runRate
              {1,0,6,0,2,4,1,0,0,6 },
             {6,6,1,0,4,4,1,0,2,6 },
             {3,0,0,6,2,6,0,0,4,6 },
             {6,0,1,4,0,6,0,1,4,6 },
             {6,0,1,4,0,6,0,1,4,6 },
             {6,0,1,4,0,6,0,1,4,6 },
             {6,0,1,4,0,6,0,1,4,6 }
        };

    }
}
