/*
 * On start, shows the current tournament config's name and loads its sprite from Resources under
 * "Tournament/" plus its image name.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentPreResultScreen : MonoBehaviour {

	public Image tournamentImage;
	public Text tournamentName;

	void Start () {

		tournamentName .text = TournamentManager.instance.currentTournamentConfig.name ;
		tournamentImage .sprite = Resources.Load <Sprite > ("Tournament/" + TournamentManager.instance.currentTournamentConfig.imageName) ;
	}

}
