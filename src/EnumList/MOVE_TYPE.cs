/*
 * Numbers six move kinds from STOP_OVER 0 to SLOW_RUN 5, with MAX 6.
 */
namespace EnumList
{
	public enum MOVE_TYPE
	{
		STOP_OVER = 0,
		STOP_BREAK,
		STOP_BREAK_CATCH,
		DIVING,
		JUMP,
		SLOW_RUN,
		MAX
	};
}
