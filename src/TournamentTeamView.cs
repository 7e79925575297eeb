/*
 * Publishes itself as the static instance on wake and, on start, connects its button's click to
 * the team-selection handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentTeamView : MonoBehaviour
{
    public string teamName;
    public Button btn;
    public static TournamentTeamView instance;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        btn.onClick.AddListener(selectTeamForTournament);
    }

    private void selectTeamForTournament()
    {
    }
}
