/// <summary>
/// The nine levels of the batting power meter, in order of PowerMeter.clampPoints: the first three
/// keep the ball on the ground, from the fourth on lofted shots are allowed (allowsLofted), and the
/// top levels aim for four (LOB4) and six (LOB6).
/// </summary>
public enum PowerType
{
	GROUND_GREEN0,
	GROUND_GREEN1,
	GROUND_GREEN2,
	LOB4_YELLOW3,
	LOB4_YELLOW4,
	LOB4_ORANGE5,
	LOB4_ORANGE6,
	LOB6_RED7,
	LOB6_RED8
}
