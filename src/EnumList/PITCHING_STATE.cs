/*
 * Numbers thirteen pitching states from READY 0 to HR_SIGN 12, with MAX 13.
 */
namespace EnumList
{
	public enum PITCHING_STATE
	{
		READY = 0,
		LOCATION,
		CHOOSE,
		SIGN,
		PITCHING_READY,
		PITCHING,
		PITCHING_AI,
		BACKWORK,
		CATCH,
		HOLD,
		HOLD_HIT,
		HR_PITCHING_AI,
		HR_SIGN,
		MAX
	};
}
