/*
 * Numbers scene object slots in blocks: BATTER, PITCHER and BALL take 0 to 2. Defenders take 3 to
 * 11, runners 12 to 15, referees 16 to 19, and MAX is 20.
 */
namespace EnumList
{
	public enum OBJECT_TYPE
	{
		BATTER = 0,
		PITCHER,
		BALL,
		DEFENDER,
		DEFENDER1,
		DEFENDER2,
		DEFENDER3,
		DEFENDER4,
		DEFENDER5,
		DEFENDER6,
		DEFENDER7,
		DEFENDER8,
		RUNNER,
		RUNNER1,
		RUNNER2,
		RUNNER3,
		REFEREE,
		REFEREE1,
		REFEREE2,
		REFEREE3,
		MAX
	}
}
