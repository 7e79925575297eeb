using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The captains shown standing on the menu: the two chosen sides' captains during team selection,
/// or one tournament team's captain.
/// </summary>
public class MenuAnimation : MonoBehaviour
{
    public static MenuAnimation instance;

    public GameObject players;
    public Animator animator;
    public Text yourCaptainName;
    public Text opponentCaptainName;

    void Awake()
    {
        instance = this;
        players.SetActive(false);
    }

    /// <summary>
    /// Shows the captains of the sides chosen on the team selection screen.
    /// </summary>
    public void showPlayers()
    {
        Team[] teams = LoadGameMenu.instance.teamDataArray;
        yourCaptainName.text = teams[TeamSelectionScreen.instance.yourTeamSelectedID].captainPlayerInfo.name;
        opponentCaptainName.text = teams[TeamSelectionScreen.instance.opponentTeamSelectedID].captainPlayerInfo.name;
        players.SetActive(true);
        animator.SetTrigger(AnHash.Coming);
    }

    /// <summary>
    /// Shows the captain of the tournament's team at this index; resetAnim plays the walk-in again.
    /// </summary>
    public void showPlayerTournament(int index, bool resetAnim)
    {
        Team team = TournamentManager.instance.currentTournamentConfig.tournamentTeams[index];
        yourCaptainName.text = team.captainPlayerInfo.name;
        opponentCaptainName.text = "";
        players.SetActive(true);
        if (resetAnim)
        {
            animator.SetTrigger(AnHash.Coming);
        }
    }

    public void hidePlayers()
    {
        animator.SetTrigger(AnHash.Going);
        players.SetActive(false);
    }
}
