using System;

/// <summary>
/// The order in which a side's bowlers bowl their overs, as a list of sessions.
/// </summary>
[Serializable]
public class BowlingSequence
{
	public BowlingSession[] sessions;

	public BowlingSequence()
	{
	}

	public BowlingSequence(BowlingSession[] sessions)
	{
		this.sessions = sessions;
	}
}

/// <summary>
/// One stretch of overs, from startOver up to endOver, in which the bowlers change every
/// oversPerBowler overs.
/// </summary>
[Serializable]
public class BowlingSession
{
	public int startOver;
	public int endOver;
	public int oversPerBowler;

	public BowlingSession()
	{
	}

	public BowlingSession(int startOver, int endOver, int oversPerBowler)
	{
		this.startOver = startOver;
		this.endOver = endOver;
		this.oversPerBowler = oversPerBowler;
	}
}
