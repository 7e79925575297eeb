/// <summary>
/// Game mode tags; None is member zero, so it is the default.
/// </summary>
public enum GameModeEventsTags
{
	None,
	WTC,
	Custom_Tour,
	ECL,
	Epic_Career,
	Live_Event,
	TestMatch,
	Quick,
	Tournament
}
