/// <summary>
/// Named share points; FIRST_SCORE is member zero, so it is the default.
/// </summary>
public enum SharePoint
{
  FIRST_SCORE,
  TOP_3,
  HIGHSCORE,
  CASH_WIN,
  HOF_3,
}
