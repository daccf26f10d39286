/// <summary>
/// Local push ids as AchieveManager.LocalPush takes them: 0 to 2 register push slots 0 to 2
/// and 3 to 5 cancel the same slots. The season reset alert uses slot 0 and the daily player
/// alert slot 1.
/// </summary>
public enum AnType
{
	LEAGUE_RESET_END = 0,
	BEAUTY_GYM_RESET_END = 1,
	LEAGUE_RESET = 3,
	BEAUTY_GYM_RESET = 4,
}
