/// <summary>
/// Groups payment-mode and balance-source keys as string constants; REFUND's value is "wallet".
/// </summary>
[System.Serializable]
public class ECLPaymentMode
{
    public const string UPIMODE = "upimode";
    public const string BANKMODE = "bankmode";
    public const string REFUND = "wallet";
    public const string CONTESTWINNINGS = "winnings";
    public const string REFERRALWINNINGS = "referralWinnings";
}
