/*
 * Bundles a request payload dictionary with partner, version, package and user id strings. The
 * constructor assigns each argument to the matching public field as given.
 */
using System.Collections.Generic;

public class ECLRequestPostDataWithoutDict
{
    public Dictionary<string, object> requestData;
    public string partnerName;
    public string versionNumber;
    public string versionName;
    public string packageName;
    public string userID;

    /// <summary>
    /// Arguments are not validated; a null payload or id is stored unchanged, and the dictionary is
    /// shared with the caller, not duplicated.
    /// </summary>
    public ECLRequestPostDataWithoutDict(Dictionary<string, object> requestData, string partnerName, string versionNumber, string versionName, string packageName, string userID)
    {
        this.requestData = requestData;
        this.partnerName = partnerName;
        this.versionNumber = versionNumber;
        this.versionName = versionName;
        this.packageName = packageName;
        this.userID = userID;
    }
}
