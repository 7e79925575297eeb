/*
 * Tests that simulated balls add up to the brain's own run and wicket tallies before stopping, and
 * that the run-rate lookup clamps and interpolates.
 */
using simulation;
using UnityEngine;
using Xunit;

// Simulated balls.
public class SimulationTests : GameTest
{
    [Fact]
    public void SimulatedBallsGiveRunsAndTheOwedWicketsThenStop()
    {
        // A fixed seed makes the random picks repeat on every run.
        Random.InitState(7);
        SimulatorBrain.Set(36, 24, 3);
        int runs = 0, wickets = 0;
        for (int ball = 0; ball < 24; ball++)
        {
            int result = SimulatorBrain.pickNext();
            // A pick of -1 counts as a wicket; any other pick is runs.
            if (result == -1) wickets++; else runs += result;
        }
        Assert.Equal(runs, SimulatorBrain.sb.runsGiven);
        Assert.InRange(wickets, 0, 3);
        Assert.Equal(wickets, SimulatorBrain.sb.wicketsFallen);
        // Once the 24 balls are used, further picks give 0.
        Assert.Equal(0, SimulatorBrain.pickNext());
    }

    [Fact]
    public void RunRateLookupClampsAtBothEndsAndInterpolatesBetween()
    {
        var rate = SimulationTargets.runRateBattingWRTDayOvers;
        Assert.Equal(8f, rate.getValue(5f));
        Assert.Equal(3f, rate.getValue(120f));
        // 35 falls between table points, so its interpolated rate is compared to three decimal
        // places.
        Assert.Equal(6f, rate.getValue(35f), 3);
    }
}
