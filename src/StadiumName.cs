using System;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// The ground a match is played at, by its display name.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class StadiumName
{
    public static StadiumName MELBOURNE = new StadiumName("MELBOURNE");
    public static StadiumName LORDS = new StadiumName("LORDS");
    public static StadiumName OVAL = new StadiumName("OVAL");
    public static StadiumName EDEN = new StadiumName("EDEN GARDENS");
    public static StadiumName WANKHEDE = new StadiumName("WANKHEDE");
    public static StadiumName CHEPAUK = new StadiumName("CHEPAUK");
    public static StadiumName CHINNASWAMY = new StadiumName("CHINNASWAMY");
    public static StadiumName RAJIV = new StadiumName("RAJIV GANDHI");
    public static StadiumName DUBAI = new StadiumName("DUBAI");

    public static StadiumName[] allStadiums = { MELBOURNE, LORDS, OVAL, EDEN, WANKHEDE, CHEPAUK, CHINNASWAMY, RAJIV, DUBAI };

    public string name;

    public StadiumName()
    {
    }

    public StadiumName(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Copies the other's values into this one, so every holder of this object sees the change.
    /// </summary>
    public void setValues(StadiumName other)
    {
        this.name = other.name;
    }
}
