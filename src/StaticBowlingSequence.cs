/*
 * Holds one shared bowling sequence built from a single session.
 */
using UnityEngine;

public class StaticBowlingSequence {
	public static BowlingSequence
            bowlingSequence = new BowlingSequence(new BowlingSession[] { new BowlingSession(0, 5, 1) });
}
