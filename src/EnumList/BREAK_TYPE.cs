/*
 * Numbers break kinds from NONE 0 to STOP_LEAD 7, with MAX 8.
 */
namespace EnumList
{
	public enum BREAK_TYPE
	{
		NONE = 0,
		STOP,
		TURN,
		SLOWSTOP,
		DIVING,
		OVER,
		STOPTHROW,
		STOP_LEAD,
		MAX
	};
}
