using UnityEngine;

/// <summary>
/// The pool of player objects: eleven for the user's side and eleven for the opponent (its Player
/// children, in that order, when the arrays are not given), handed out for the match, the toss
/// and the menus' showcases.
/// </summary>
public class PlayerGOholder : MonoBehaviour
{
	public static PlayerGOholder pp;

	public Player[] yourPlayers;
	public Player[] oppPlayers;

	private int nextPlayer;

	void Awake()
	{
		pp = this;
		collectPlayers();
	}

	void Start()
	{
		collectPlayers();
	}

	private void collectPlayers()
	{
		if (yourPlayers == null || yourPlayers.Length == 0 || oppPlayers == null || oppPlayers.Length == 0)
		{
			Player[] all = GetComponentsInChildren<Player>(true);
			int half = all.Length / 2;
			yourPlayers = new Player[half];
			oppPlayers = new Player[all.Length - half];
			System.Array.Copy(all, 0, yourPlayers, 0, half);
			System.Array.Copy(all, half, oppPlayers, 0, all.Length - half);
		}
	}

	/// <summary>
	/// The next player of the pool (the user's side first, then the opponent's), round again after
	/// the last.
	/// </summary>
	public Player getPlayer()
	{
		int total = yourPlayers.Length + oppPlayers.Length;
		int i = nextPlayer % total;
		nextPlayer++;
		return i < yourPlayers.Length ? yourPlayers[i] : oppPlayers[i - yourPlayers.Length];
	}

	public Player GetCaptianYourForToss()
	{
		return captainOf(yourPlayers);
	}

	public Player GetCaptianOppForToss()
	{
		return captainOf(oppPlayers);
	}

	private static Player captainOf(Player[] players)
	{
		for (int i = 0; i < players.Length; i++)
		{
			if (players[i].isCaptain)
				return players[i];
		}
		return players[0];
	}

	/// <summary>
	/// Takes every player of both sides off the field.
	/// </summary>
	public void EmptyFieldOfPlayers()
	{
		foreach (Player p in yourPlayers)
			p.movePlayerOutOfStadium();
		foreach (Player p in oppPlayers)
			p.movePlayerOutOfStadium();
	}

	public void hideDemoBallInHand()
	{
		foreach (Player p in yourPlayers)
			p.playerRenderer.hideDemoBallInHand();
		foreach (Player p in oppPlayers)
			p.playerRenderer.hideDemoBallInHand();
	}
}
