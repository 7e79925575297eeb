/// <summary>
/// Holds one leaderboard id and five achievement ids as string constants; the numbered achievements
/// are declared out of order, so refer to them by name.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard_career_scorecard = "YOUR_LEADERBOARD_ID";

	public const string achievement_achievement_2 = "YOUR_ACHIEVEMENT_2_ID";

	public const string achievement_achievement_3 = "YOUR_ACHIEVEMENT_3_ID";

	public const string achievement_achievement_1 = "YOUR_ACHIEVEMENT_1_ID";

	public const string achievement_achievement_4 = "YOUR_ACHIEVEMENT_4_ID";

	public const string achievement_achievement_5 = "YOUR_ACHIEVEMENT_5_ID";
}
