/// <summary>
/// Plain data holder for a stadium's name and unlocked flag.
/// </summary>
public class StadiumJson
{
    public string name;
    public bool isUnlocked;

}
