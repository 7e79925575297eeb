using System;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// The pitch of the day, shown with the match conditions. Named like MatchTime: an upper-case key
/// and a display form.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class PitchType
{
    // Green pitches help the seamers' swing, dry and dusty ones the spinners' turn.
    public static PitchType FLAT = new PitchType("FLAT", "Flat", 1f, 1f);
    public static PitchType GREEN = new PitchType("GREEN", "Green", 0.9f, 1.3f);
    public static PitchType DRY = new PitchType("DRY", "Dry", 1.2f, 0.9f);
    public static PitchType DUSTY = new PitchType("DUSTY", "Dusty", 1.4f, 0.8f);

    public static PitchType[] allPitches = { FLAT, GREEN, DRY, DUSTY };

    public string name;
    public string camelCase;
    public float spinFactor = 1f;
    public float swingFactor = 1f;

    public PitchType(string name, string camelCase, float spinFactor, float swingFactor)
    {
        this.name = name;
        this.camelCase = camelCase;
        this.spinFactor = spinFactor;
        this.swingFactor = swingFactor;
    }

    public PitchType()
    {
    }

    /// <summary>
    /// Case-insensitive; unknown text gives FLAT.
    /// </summary>
    public static PitchType getPitch(string _pitch)
    {
        for (int i = 0; i < allPitches.Length; i++)
        {
            if (allPitches[i].name == _pitch.ToUpper())
            {
                return allPitches[i];
            }
        }
        return FLAT;
    }
}
