/*
 * Registers as the static instance and spawns a contest score counter under itself only while ECL
 * mode is playing.
 */
using UnityEngine;

public class ECLScoreCounter : MonoBehaviour
{
    public static ECLScoreCounter instance;
    public ContestScoreCounter contestScoreCounter;
    public Sprite roundedEdge;

    private void Awake()
    {
        // If the handler instance is missing, the comparison is false and nothing is spawned.
        if (CashLeagueContestHandler.instance?.isECLModePlaying == true)
        {
            instance = this;
            Instantiate(contestScoreCounter, transform);
        }
    }
}
