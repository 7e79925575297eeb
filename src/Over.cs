/*
 * Holds the deliveries of one over in bowling order and derives totals from them: counted
 * deliveries, extras, runs, fours and sixes. An over is complete once six deliveries that are
 * neither no-balls nor wides have been added.
 */
using System.Collections.Generic;
using VoxelBusters.RuntimeSerialization;

[System.Serializable][RuntimeSerializable]
public class Over
{
	public Player bowledBy;
	public int overNo;
	public Over previousOver;

	/// <summary>
	/// Returns the last ball added, or null while the over is empty.
	/// </summary>
	public BallChar previousBall {
		get {
			if (balls.Count > 0) {
				return balls [balls.Count - 1];
			}
			return null;
		}
	}

	public List<BallChar> balls = new List<BallChar> ();
		

	public void addBall (BallChar ball)
	{
		balls.Add (ball);
	}

	public List<BallChar> getBalls ()
	{
		return balls;
	}

	public int getCountableDeliveries ()
	{
		int count = 0;
		foreach (BallChar bc in balls) {
			// No-balls and wides add nothing here, so an over with two wides needs eight balls
			// before isCompleted turns true.
			count += (bc.isNoBall || bc.isWideBall) ? 0 : 1;
		}
		return count;
	}

	public bool isCompleted ()
	{
		if (getCountableDeliveries () >= 6) {
			return true;
		} else {
			return false;
		}
	}

	public int getExtras ()
	{
        int Balls = 0;
        foreach (BallChar bc in balls)
        {
            // The whole getScore value of each no-ball or wide is counted as extras, not just a
            // fixed penalty.
            Balls += (bc.isNoBall || bc.isWideBall) ? bc.getScore() : 0;
        }
        return Balls;

    }

	public int getScore ()
	{
        int Balls = 0;

        foreach (BallChar bc in balls)
		{
            Balls += bc.getScore(); 
        }
        return Balls;

    }

	public int getFoursBoundaries ()
	{
		int foursBoundaries = 0;
		foreach (BallChar bc in balls) {
			foursBoundaries += bc.isFour ? 1 : 0;
		}
		return foursBoundaries;
	}

	public int getSixesBoundaries ()
	{
		int sixesBoundaries = 0;
		foreach (BallChar bc in balls) {
			sixesBoundaries += bc.isSix ? 1 : 0;
		}
		return sixesBoundaries;
	}
}
