/// <summary>
/// Who logs in or registers: the account ids the server keys the player by (Google, Facebook or the
/// device for a guest) and the sign-in data.
/// </summary>
[System.Serializable]
public class RegisterationRequest
{
    public string userType = "guest";
    public string name = "";
    public string emailId = "";
    public string facebookId = "";
    public string facebookResponseData = "";
    public string deviceId = "";
    public string googleId = "";
    public string googleResponseData = "";
}
