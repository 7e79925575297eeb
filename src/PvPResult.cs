using System.Collections.Generic;

/// <summary>
/// The envelope of every PvP reply. success is the string "true" or "false"; payload maps each
/// reply's key ("userProfile", "gameData", "cards" …) to its JSON object.
/// </summary>
[System.Serializable]
public class PvPResult
{
    public string success;
    public string errorMsg;
    public long errorCode;
    public Dictionary<string, object> payload;
}
