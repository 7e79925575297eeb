/*
 * Serializable struct wrapping a list of names; copies share that list.
 */
using System.Collections.Generic;
[System.Serializable]
public struct CustomTeamPlayers
{
    public List<string> cplayerName;
}
