using UnityEngine;

/// <summary>
/// The settings screen: the commentary language (commentryLayout, 0 Hindi, 1 English, kept by Prefences) and the panel of
/// batting-control pictures, which closes again when any choice of the screen is made.
/// </summary>
public class Settings : MonoBehaviour
{
    public static Settings instance;
    public HorizontalButtonsLayout commentryLayout;
    public GameObject battingControlImages;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        commentryLayout.setLayout(2, onCommentrySelected);
    }

    void onCommentrySelected(int index)
    {
        Prefences.p.setCommentry(index == 1);
    }

    public void MangeBattingUI()
    {
        battingControlImages.SetActive(!battingControlImages.activeSelf);
    }
}
