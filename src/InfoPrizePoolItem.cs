using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A prize pool row of the result screen's contest info.
/// </summary>
public class InfoPrizePoolItem : MonoBehaviour
{
    public Text rankText;
    public Text prizeText;
}
