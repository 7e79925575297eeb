using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of a contest's prize pool: the ranks and their prize.
/// </summary>
public class ECLPrizePoolItem : MonoBehaviour
{
    public Text rankText;
    public Text prizeAmountText;
}
