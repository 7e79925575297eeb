/// <summary>
/// Serializable wrapper holding one PvPResult in a field of the same name.
/// </summary>
[System.Serializable]
public class PvPResultData
{
    public PvPResult PvPResult;
}
