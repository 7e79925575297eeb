/// <summary>
/// Serializable record of one past match: both player names and the result text.
/// </summary>
[System.Serializable]
public class HistoryMatch {

    public string userName;
    public string oppoName;
    public string result;

}
