/// <summary>
/// Rating box actions; NONE is zero, then open, later, low and high.
/// </summary>
public enum RateBoxActions
{
  NONE,
  OPEN,
  LATERSELECTED,
  RATELOWSELECTED,
  RATEHIGHSELECTED,
}
