/*
 * Collects every FieldArrangement under this object, publishes itself as the static fm, and starts
 * on the arrangement at index 9. The last arrangement is then overwritten with index 9's positions
 * and names, so the final slot begins as a copy of the default.
 */
using UnityEngine;
using System.Timers;
using UnityEngine.UI;
using UnityEngine.Events;

public class FieldManagerMainMenu : MonoBehaviour
{
    public FieldArrangement[] fieldArrangements;
    public int activeIndex;
    public static FieldManagerMainMenu fm;

    public FieldArrangement currentArrangement
    {
        get { return fieldArrangements[activeIndex]; }
        // Matches the arrangement by reference; a value that is not in the array leaves
        // activeIndex unchanged.
        set
        {
            FieldArrangement tempArrangement = value;
            for (int i = 0; i < fieldArrangements.Length; i++)
            {
                if (fieldArrangements[i] == tempArrangement)
                {
                    activeIndex = i;
                    return;
                }
            }
        }
    }
    void Awake()
    {
        // The array follows hierarchy order, so which arrangements sit at index 9 and in the last
        // slot depends on child order in the scene.
        fieldArrangements = GetComponentsInChildren<FieldArrangement>();

        fm = this;
        currentArrangement = fieldArrangements[9]; //taking equi spaced as default startup field arrangement
        activeIndex = 9;
        //copy the current arrangement into the last one,
        //because after start lerping loads end arrangements
        for (int i = 0; i < fieldArrangements[fm.fieldArrangements.Length - 1].fieldPositions.Length; i++)
        {
            fieldArrangements[fm.fieldArrangements.Length - 1].fieldPositions[i].transform.position = currentArrangement.fieldPositions[i].transform.position;
            fieldArrangements[fm.fieldArrangements.Length - 1].fieldPositions[i].positionName = currentArrangement.fieldPositions[i].positionName;
        }
    }

    void Start()
    {
    }
}
