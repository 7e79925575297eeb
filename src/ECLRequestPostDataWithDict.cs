/*
 * Bundles a request payload dictionary with partner, version and package strings. The constructor
 * stores each argument in its public field with no checks.
 */
using System.Collections.Generic;

public class ECLRequestPostDataWithDict
{
    public Dictionary<string, object> requestData;
    public string partnerName;
    public string versionNumber;
    public string versionName;
    public string packageName;

    /// <summary>
    /// The dictionary reference is stored as given, so later changes to it by the caller show up
    /// here, and null stays null.
    /// </summary>
    public ECLRequestPostDataWithDict(Dictionary<string, object> requestData, string partnerName, string versionNumber, string versionName, string packageName)
    {
        this.requestData = requestData;
        this.partnerName = partnerName;
        this.versionNumber = versionNumber;
        this.versionName = versionName;
        this.packageName = packageName;
    }
}
