/// <summary>
/// Serializable value type holding a team's captain name as one string.
/// </summary>
[System.Serializable]
public struct CustomTeam
{
  
    public string captainname;
}
