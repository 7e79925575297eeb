/// <summary>
/// One player card of the PvP collection. Each stat is [value at this level, value at the top level],
/// a factor between 0 and 1 applied to the player's own range. cost and cardsRequiredToUpgrade are
/// indexed by the current level: what the next level costs.
/// </summary>
[System.Serializable]
public class Card
{
    public string keyname;
    public int level;
    public string cardType;
    public string upgradeClass;
    public float[] battingAccuracy;
    public float[] bowlingAccuracy;
    public float[] minPower;
    public float[] maxPower;
    public float[] minBowlingSpeed;
    public float[] maxBowlingSpeed;
    public float[] minTurn;
    public float[] maxTurn;
    public int skillPoints;
    public int noOfCards;
    public int[] cost;
    public int[] cardsRequiredToUpgrade;
}

/// <summary>
/// The cards the player owns.
/// </summary>
[System.Serializable]
public class CardCollection
{
    public System.Collections.Generic.List<Card> cards = new System.Collections.Generic.List<Card>();
}

/// <summary>
/// The reply to a card upgrade: the upgraded card and the wallet after paying for it.
/// </summary>
[System.Serializable]
public class CardUpgradeInfo
{
    public Card card;
    public Wallet wallet;
}
