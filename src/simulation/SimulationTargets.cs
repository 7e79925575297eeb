/*
 * Provides three piecewise-linear lookup tables, built once as statics on the same input keys 10,
 * 20, 50 and 90, giving a batting run rate, a bowling run rate and a wicket rate; Sampler1D does
 * the lookup.
 */
using UnityEngine;

namespace simulation
{
    public class SimulationTargets
    {
        public static Sampler1D runRateBattingWRTDayOvers = new Sampler1D(new float[] { 10f, 20f, 50f, 90f }, new float[] { 8f, 7f, 5f, 3f });

        public static Sampler1D runRateBowlingWRTDayOvers = new Sampler1D(new float[] { 10f, 20f, 50f, 90f }, new float[] { 8.2f, 7.12f, 5.1f, 3.2f });


        public static Sampler1D fowRateWRTDayOvers = new Sampler1D(new float[] { 10f, 20f, 50f, 90f }, new float[] { 1f, 0.5f, 0.2f, 0.1111f });

        public class Sampler1D
        {
            public float[] inputKeys;
            public float[] outputValues;
            public Sampler1D(float[] inputKeys, float[] outputValues)
            {
                setKeyValuePairs(inputKeys, outputValues);
            }


            /// <summary>
            /// Keeps the arrays by reference, so later edits to them change the results.
            /// </summary>
            public void setKeyValuePairs(float[] inputKeys, float[] outputValues)
            {
                this.inputKeys = inputKeys;
                this.outputValues = outputValues;
            }

            /// <summary>
            /// Finds the last key below the query and interpolates toward the next one; queries at
            /// or below the first key return the first output, and queries above the last return
            /// the last. Keys must be ascending. Example on the batting table: 30 lies a third of
            /// the way from 20 to 50, giving about 6.33; 5 gives 8 and 100 gives 3.
            /// </summary>
            public float getValue(float key)
            {
                int startKeyIndex = -1;
                for (int i = 0; i < inputKeys.Length; i++)
                {
                    if (inputKeys[i] >= key)
                    {
                        break;
                    }
                    else
                    {
                        startKeyIndex = i;
                    }
                }

                if (startKeyIndex == -1)
                {
                    return outputValues[0];
                }

                if (startKeyIndex == inputKeys.Length - 1)
                {
                    return outputValues[inputKeys.Length - 1];
                }

                return Mathf.Lerp(outputValues[startKeyIndex], outputValues[startKeyIndex + 1],
                    Mathf.InverseLerp(inputKeys[startKeyIndex], inputKeys[startKeyIndex + 1], key));
            }
        }
    }
}
