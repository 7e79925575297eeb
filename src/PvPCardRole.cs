using UnityEngine;

/// <summary>
/// Marks a group of team slots with the role its cards take ("BATSMAN", "BOWLER", "ALL_ROUNDER" or
/// "KEEPER").
/// </summary>
public class PvPCardRole : MonoBehaviour
{
    public string playerRole;
}
