/*
 * Numbers ten batting states 0 to 9 and two ready kinds, NOMAL 0 and DERBY 1, each list with its
 * own MAX.
 */
namespace EnumList
{
	public enum BATTING_STATE
	{
		READY = 0,
		CHOOSE,
		BATTING_READY,
		BATTING,
		BATTING_AI,
		BATTING_AI_READY,
		MISS_SWING,
		HOLD,
		HR_BATTING_READY,
		HR_BATTING,
		MAX
	};
	
	public enum BATTING_STATE_RAEDY_TYPE
	{
		NOMAL = 0,
		DERBY,
		MAX
	};
}
