/*
 * Numbers gauge kinds 1 to 3 after NONE 0, with MAX 4.
 */
namespace EnumList
{
	public enum PVP_GAGE_TYPE
	{
		NONE = 0,
		PIT_LOCATION,
		PIT_ASENALSEL,
		PLAYCHANGE,
		MAX
	};
}
