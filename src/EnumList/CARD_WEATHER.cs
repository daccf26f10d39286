/*
 * Numbers weather kinds CLEAR 1 to RAIN 4 between NONE 0 and EMPTY 5, with MAX 6.
 */
namespace EnumList
{
	public enum CARD_WEATHER
	{
		NONE = 0,
		CLEAR,
		CLOUDY,
		SNOW,
		RAIN,
		EMPTY,
		MAX
	};
}
