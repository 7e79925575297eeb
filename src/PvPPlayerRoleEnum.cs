/// <summary>
/// Player roles; NA is last, so the default value is BATSMAN.
/// </summary>
public enum PvPPlayerRoleEnum
{
  BATSMAN,
  BOWLER,
  ALL_ROUNDER,
  KEEPER,
  NA,
}
