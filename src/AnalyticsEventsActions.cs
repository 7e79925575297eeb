/// <summary>
/// Holds action labels that go with analytics events, grouped by flow: wallet withdraw and history,
/// refresh and unlock, error and alert outcomes, wallet navigation targets, back key and load, and
/// the transaction steps from initiation through UPI or bank confirmation to success, failure or
/// pending.
/// </summary>
public static class AnalyticsEventsActions
{
    public const string Withdraw = "Withdraw";
    public const string Earn_More = "Earn_More";

    /// <summary>
    /// The value is mixed case "Txn_Fee", not the uppercase of the name.
    /// </summary>
    public const string TXN_Fee = "Txn_Fee";
    public const string View_History = "View_History";

    public const string Refresh = "Refresh";
    public const string Unlock = "Unlock";

    public const string Closed = "Closed";

    public const string Error_Retry = "Error_Retry";
    public const string Error_Home = "Error_Home";

    public const string Returning = "Returning";
    public const string Error_Alert_Duplicate = "Error_Alert_Duplicate";
    public const string Error_Alert_Invalid = "Error_Alert_Invalid";
    public const string Error_Alert_Returning = "Error_Alert_Returning";
    public const string Error_Alert_Network = "Error_Alert_Network";
    public const string Error_Alert_Server = "Error_Alert_Server";

    public const string My_Wallet = "My_Wallet";
    public const string Hall_Of_Fame = "Hall_Of_Fame";
    public const string Monthly_Contest = "Monthly_Contest";

    public const string Back_Key = "Back_Key";

    public const string Loaded = "Loaded";

    public const string TXN_Initiated = "TXN_Initiated";
    /// <summary>
    /// Confirm maps to the value "UPI_Name_OK", in the same form as TXN_Charges_OK.
    /// </summary>
    public const string UPI_Name_Confirm = "UPI_Name_OK";
    public const string UPI_Name_Cancel = "UPI_Name_Cancel";
    public const string TXN_Charges_OK = "TXN_Charges_OK";
    public const string TXN_Charges_Cancel = "TXN_Charges_Cancel";
    public const string TXN_Success = "TXN_Success";
    public const string TXN_Failed = "TXN_Failed";
    public const string TXN_Pending = "TXN_Pending";

    public const string BankMethod = "Bank";
    public const string UPIMethod = "UPI";
    /// <summary>
    /// Both bank account values are written "AcountNo", so string matches must use these values,
    /// not the constant names.
    /// </summary>
    public const string Bank_AccountNo_Confirm = "Bank_AcountNo_OK";
    public const string Bank_AccountNo_Cancel = "Bank_AcountNo_Cancel";

}
