/*
 * Bundles a request payload dictionary with partner, version, package and user id strings. The
 * constructor stores each argument in its public field as given.
 */
using System.Collections.Generic;

[System.Serializable]
public class RequestPostDataWithDict
{
    public Dictionary<string,  object> requestData;
    public string partnerName;
    public string versionNumber;
    public string versionName;
    public string packageName;
    public string userId;

    /// <summary>
    /// No argument is checked; the dictionary is shared with the caller, and nulls are kept.
    /// </summary>
    public RequestPostDataWithDict(Dictionary<string, object> requestData, string partnerName, string versionNumber, string versionName, string packageName, string userId) {
        this.requestData = requestData;
        this.partnerName = partnerName;
        this.versionNumber = versionNumber;
        this.versionName = versionName;
        this.packageName = packageName;
        this.userId = userId;
    }
}
