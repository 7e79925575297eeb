using System;

/// <summary>
/// Reply of the wallet call: the player's balances.
/// </summary>
[Serializable]
public class CashLeagueWallet
{
    public CashLeagueWalletResponse Result = new CashLeagueWalletResponse();
}

[Serializable]
public class CashLeagueWalletResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public CashLeagueWalletData payload = new CashLeagueWalletData();
}

[Serializable]
public class CashLeagueWalletData
{
    public int walletCurrentBalance;
    public int walletAllTimeBalance;
    public int totalReferralWinningCash;
    public bool walletPinStatus;
}

/// <summary>
/// Reply of the PIN setup.
/// </summary>
[Serializable]
public class CashLeagueSetupPin
{
    public CashLeagueSetupPinResponse Result = new CashLeagueSetupPinResponse();
}

[Serializable]
public class CashLeagueSetupPinResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public bool pinStatus;
}

/// <summary>
/// Reply of the forgotten PIN request: whether the recovery mail went out.
/// </summary>
[Serializable]
public class CashLeagueForgotPin
{
    public CashLeagueForgotPinResponse Result = new CashLeagueForgotPinResponse();
}

[Serializable]
public class CashLeagueForgotPinResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public bool statusFlag;
}

/// <summary>
/// Reply of the transaction history call.
/// </summary>
[Serializable]
public class CashLeagueTransactionHistoryRoot
{
    public CashLeagueTransactionHistoryResponse Result = new CashLeagueTransactionHistoryResponse();
}

[Serializable]
public class CashLeagueTransactionHistoryResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public CashLeagueTransactionHistory payload = new CashLeagueTransactionHistory();
}

[Serializable]
public class CashLeagueTransactionHistory
{
    public CashLeagueTransaction[] transactions = new CashLeagueTransaction[0];
}

[Serializable]
public class CashLeagueTransaction
{
    public string Id;
    public string action;
    public string status;
    public int amount;
    public string mode;
    public string date;
    public string upiId;
    public string registerName;
    public string accountNumber;
    public string ifsc;
}

/// <summary>
/// Reply of the UPI id check: a look-up code to ask the verification status with.
/// </summary>
[Serializable]
public class VerifyPaymentRoot
{
    public VerifyPaymentResponse Result = new VerifyPaymentResponse();
}

[Serializable]
public class VerifyPaymentResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public VerifyPaymentData payload = new VerifyPaymentData();
}

[Serializable]
public class VerifyPaymentData
{
    public string lookUpCode;
    public string bhim_upi_id;
}

/// <summary>
/// Reply of the UPI verification status: whether the id is valid and whose it is.
/// </summary>
[Serializable]
public class VerifyUpiStatus
{
    public VerifyUpiStatusResponse Result = new VerifyUpiStatusResponse();
}

[Serializable]
public class VerifyUpiStatusResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public VerifyUpiStatusData payload = new VerifyUpiStatusData();
}

[Serializable]
public class VerifyUpiStatusData
{
    public bool upiValidationStatus;
    public string customerName;
    public string bhimUpiId;
}

/// <summary>
/// Reply of a payout request.
/// </summary>
[Serializable]
public class InitiatePaymentRoot
{
    public InitiatePaymentResponse Result = new InitiatePaymentResponse();
}

[Serializable]
public class InitiatePaymentResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public InitiatePaymentData payload = new InitiatePaymentData();
}

[Serializable]
public class InitiatePaymentData
{
    public string transactionId;
    public string transactionType;
    public string status;
    public int amount;
    public int walletCurrentBalance;
}

/// <summary>
/// Reply of a payout status request.
/// </summary>
[Serializable]
public class InitiatePaymentStatus
{
    public InitiatePaymentStatusResponse Result = new InitiatePaymentStatusResponse();
}

[Serializable]
public class InitiatePaymentStatusResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public InitiatePaymentData payload = new InitiatePaymentData();
}
