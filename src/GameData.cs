/// <summary>
/// The player's PvP state as the server keeps it: profile, wallet, energy and league, and the saved
/// team strategy.
/// </summary>
[System.Serializable]
public class GameData
{
    public UserProfile userProfile;
    public PvPMetadata metadata;
    public Strategy strategy;
}

[System.Serializable]
public class PvPMetadata
{
    public int stars;
    public EnergySystem energySystem;
    public string currentLeagueName;
    public bool isReferralBonusAvailable;
    public Wallet wallet;
}
