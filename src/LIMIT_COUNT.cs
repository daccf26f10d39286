/// <summary>
/// Tournament sizes: eight users in a league, seven reward days in a week.
/// </summary>
public enum LIMIT_COUNT
{
	TOURNAMENT_COUNT = 8,
	WEEK_REWARD_COUNT = 7,
}
