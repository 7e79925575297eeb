/*
 * Holds two private string labels, each equal to its field name.
 */
using UnityEngine;

public class AllPlayersMovementStatus
{
    string MovingToPositions = "MovingToPositions";
    string ReadyForNextAction = "ReadyForNextAction";
}
