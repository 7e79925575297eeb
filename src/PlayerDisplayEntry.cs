/*
 * Binds the name, overs, runs-given and wicket labels to the first four children in that order,
 * replacing any inspector-assigned Text.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerDisplayEntry : MonoBehaviour
{
    public Text palName;
    public Text palOvers;
    public Text palRunsGiven;
    public Text palWicket;

    public void Awake()
    {
        palName = transform.GetChild(0).GetComponent<Text>();
        palOvers = transform.GetChild(1).GetComponent<Text>();
        palRunsGiven = transform.GetChild(2).GetComponent<Text>();
        palWicket = transform.GetChild(3).GetComponent<Text>();
    }
}
