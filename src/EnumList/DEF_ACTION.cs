/*
 * Numbers fielder actions, giving HOME to B3 the values 0 to 3 as in BASE_TYPE, with NONE -1 and
 * MAX 16.
 */
namespace EnumList
{
	public enum DEF_ACTION
	{
		NONE = -1,
		HOME = 0,
		B1,
		B2,
		B3,
		RELAY_SS,
		RELAY_2B,
		BALL,
		CATCH,
		COVER,
		MOVE,
		STOP,
		MOVE_DUGOUT,
		MOVE_TAG,
		MOVE_BUNT_1B,
		MOVE_BUNR_3B,
		ERROR,
		MAX
	};
}
