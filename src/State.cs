/// <summary>
/// A flag held by reference, so a keeper or bowler routine and the code that set it share one value.
/// </summary>
[System.Serializable]
public class State
{
    public bool b;
}
