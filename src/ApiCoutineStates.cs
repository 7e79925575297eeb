/// <summary>
/// States an API call moves through: idle, in progress, succeeded, failed.
/// </summary>
public enum ApiCoutineStates
{
    Idle,
    InProgress,
    SuccessfullyFinished,
    Failed,
}
