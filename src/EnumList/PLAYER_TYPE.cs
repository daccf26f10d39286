/*
 * Numbers player kinds 0 to 3, the same values as the BATTER 0 to FAMILY 3 card kinds in
 * BASE_TYPE, with MAX 4.
 */
namespace EnumList
{
	public enum PLAYER_TYPE
	{
		BATTER = 0,
		PITCHER,
		COACH,
		CHEER,
		MAX
    };
}
