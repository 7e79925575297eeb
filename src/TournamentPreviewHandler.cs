using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pop-up that tells what a tournament is: a locked one shows its description and how to open
/// it (the store's buy button), an open or bought one shows the description of the unlocked cup.
/// </summary>
public class TournamentPreviewHandler : MonoBehaviour
{
    public static TournamentPreviewHandler instance;

    public Text titleText;
    public Text descriptionText;
    public Image trophyImage;
    public GameObject buyButton;
    public Tournament selectedTournament;

    void Awake()
    {
        instance = this;
    }

    public void ShowDescription(Tournament t)
    {
        selectedTournament = t;
        titleText.text = t.name.ToUpper();
        descriptionText.text = t.description;
        trophyImage.sprite = Resources.Load<Sprite>("Tournament/" + t.imageName);
        buyButton.SetActive(!t.isPurchased);
    }

    public void ShowDescriptionForPurchased(Tournament t)
    {
        selectedTournament = t;
        titleText.text = t.name.ToUpper();
        descriptionText.text = t.unlockedDescription;
        trophyImage.sprite = Resources.Load<Sprite>("Tournament/" + t.imageName);
        buyButton.SetActive(false);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
