/// <summary>
/// Holds string constants naming the two PvP purchase kinds.
/// </summary>
public class PvPPurchaseType
{
    public const string KIT_BAG = "Kit_Bag";
    public const string COINS = "Coins";
}
