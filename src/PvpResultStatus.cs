/// <summary>
/// Result states; NA is zero and default, promotion and demotion separate.
/// </summary>
public enum PvPResultStatus
{
  NA,
  WIN,
  WIN_PROMOTED,
  LOSE,
  LOSE_DEMOTED,
  TIE,
}
