/*
 * Numbers league states from EMPTY 0 to INGEND 3, with MAX 4.
 */
namespace EnumList
{
	public enum LEAGUE_STATE
	{
		LEAGUE_EMPTY = 0,
		LEAGUE_ING,
		LEAGUE_END,
		LEAGUE_INGEND,
		MAX
	};
}
