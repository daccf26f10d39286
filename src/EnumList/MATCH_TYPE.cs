/*
 * Numbers match types starting with NONE at 1, not 0, so no member has the value 0. EXERCISE_GAME
 * is 2, and MAX 14 follows the thirteen named types.
 */
namespace EnumList
{
	public enum MATCH_TYPE
	{
		NONE	= 1,
		EXERCISE_GAME,
		TEAMLEAGUE,
		TEAMLEAGUE_POSTSEASON,
		CARDBATTLE,
		HOMERUN_BATTLE,
		TUTORIAL,
		DUEL,
		RIVAL_BATTER,
		RIVAL_PITCHER,
		GOLDEN_BATTER,
		GOLDEN_PITCHER,
		PVPTEAMLEAGUE,
		MAX
	};
}
