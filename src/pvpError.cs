/// <summary>
/// Holds an error flag, message and numeric code, each set by the constructor as given.
/// </summary>
public class pvpError {
    public bool isError;
    public string errorMsg;
    public long errorCode;

    public pvpError(bool isError, string errorMsg, long errorCode) {
        this.isError = isError;
        this.errorMsg = errorMsg;
        this.errorCode = errorCode;
    }

}
