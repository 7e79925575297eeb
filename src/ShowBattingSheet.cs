/*
 * Exposes four UI Text references named pal* and has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowBattingSheet : MonoBehaviour
{
    public Text palName, palStatus, palRuns, palBalls;
}
