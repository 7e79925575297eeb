/// <summary>
/// Game screens; NA is member zero and therefore the default value.
/// </summary>
public enum PvpGameScreen
{
  NA,
  RESULT,
  STORE,
  MATCHMAKING,
}
