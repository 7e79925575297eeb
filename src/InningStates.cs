/*
 * Names ten inning states as strings that end in an underscore and an index from 0 to 9, and
 * converts between an index and a name. Static float fields hold timing values that any caller can
 * share.
 */
using UnityEngine;

public class InningStates {

	public const string beginState = "beginState_0";
	public const string bowlerWaiting = "bowlerWaiting_1";
	public const string bowlerRuning = "bowlerRuning_2";
	public const string ballDelivered = "balldelivered_3";
	public const string batsmanReactionComplete = "batsmanReactionComplete_4";
	public const string ballHitTravelling = "ballHitTravelling_5";
	public const string ballReturningBack = "ballReturningBack_6";
	public const string ballCaught = "ballCaught_7";
	public const string Umpire = "Umpire_8";
	public const string Replay = "Replay_9";


	public static float deltaStateTime;

	public static float beginState_SpentTime;
	public static float bowlerWaiting_SpentTime;
	public static float bowlerRuning_SpentTime;
	public static float ballDelivered_SpentTime;
	public static float batsmanReactionComplete_SpentTime;
	public static float ballHitTravelling_SpentTime;
	public static float ballReturningBack_SpentTime;
	public static float ballCaught_SpentTime;
	public static float Umpire_SpentTime;
	public static float Replay_SpentTime;

	/// <summary>
	/// Maps an index from 0 to 9 to the constant with that suffix. Any other value, such as 10 or
	/// -1, returns null.
	/// </summary>
	public static string getStateFromHash(int hash)
	{
		switch (hash)
		{
		   case 0:
				return InningStates.beginState;
		   case 1:
				return InningStates.bowlerWaiting;
		   case 2:
				return InningStates.bowlerRuning;
		   case 3:
				return InningStates.ballDelivered;
		   case 4:
				return InningStates.batsmanReactionComplete;
		   case 5:
				return InningStates.ballHitTravelling;
		   case 6:
				return InningStates.ballReturningBack;
		   case 7:
				return InningStates.ballCaught;
		   case 8:
				return InningStates.Umpire;
		   case 9:
				return InningStates.Replay;
		    
		    default:
		        return null;
		}
				
	}

	public static int getHashFromState(string state)
	{
		// Parses the text after the first underscore, so "ballCaught_7" gives 7. With no
		// underscore this throws IndexOutOfRangeException, and non-numeric text throws
		// FormatException.
		return int.Parse(state.Split('_')[1]);
	}
}
