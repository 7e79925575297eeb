using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the weekly and monthly aggregation point table: the event and its points.
/// </summary>
public class ECLPointListDataItem : MonoBehaviour
{
    public Text eventText;
    public Text pointText;
}
