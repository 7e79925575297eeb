/*
 * Fills in the series result screen once at Start from the selected series: the result text, the
 * series name and the trophy sprite.
 */
using UnityEngine;
using UnityEngine.UI;
public class CustomTourPreResultScreen : MonoBehaviour
{
    public Image trophyImage;
    public Text seriesName;
    public Text matchResult;

    public GameObject celebrationParticles;

    // Start is called before the first frame update
    void Start()
    {
        // A win takes precedence over a tie. The celebration particles play only on a win and only
        // when assigned.
        if (CustomTourManager.ctm.selectedSeries.isSeriestWon)
        {
            matchResult.text = "YOU WON";
            if(celebrationParticles!=null) celebrationParticles.SetActive(true);
        }
        else if (CustomTourManager.ctm.selectedSeries.isSeriestTie == true)
        {
            matchResult.text = "TIE";
        }
        else
        {
            matchResult.text = "YOU LOST";
        }
        seriesName.text = CustomTourManager.ctm.selectedSeries.seriesName + " SERIES";
        trophyImage.sprite = CustomTourManager.ctm.getTrophyImage( CustomTourManager.ctm.selectedSeries);
    }
}
