/*
 * Numbers twelve fielder states from WAIT 0 to CHANGE 11, with MAX 12.
 */
namespace EnumList
{
	public enum DEF_STATE
	{
		WAIT = 0,
		WAIT_UP,
		WAIT_TURN,
		ACCELERATION,
		BREAK,	
		RUNNING,
		THROW,
		DIVING,
		JUMP,
		CATCH,
		RETURN,
		CHANGE,
		MAX
	};
}
