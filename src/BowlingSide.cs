/// <summary>
/// The side of the stumps the bowler runs in from, as BowlerManager.bowlingSide holds it: positive
/// is the right side, negative the left.
/// </summary>
public enum BowlingSide
{
	Left = -1,
	Right = 1
}
