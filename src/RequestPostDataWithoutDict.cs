/// <summary>
/// Carries a request payload typed as any object, unlike the dictionary variant, with partner,
/// version, package and user id strings; the constructor assigns each argument unchanged.
/// </summary>
public class RequestPostDataWithoutDict
{
    public object requestData;
    public string partnerName;
    public string versionNumber;
    public string versionName;
    public string packageName;
    public string userId;

    public RequestPostDataWithoutDict(object requestData, string partnerName, string versionNumber, string versionName, string packageName, string userId) {
        this.requestData = requestData;
        this.partnerName = partnerName;
        this.versionNumber = versionNumber;
        this.versionName = versionName;
        this.packageName = packageName;
        this.userId = userId;
    }
}
