/*
 * Indexes ten player stats from CON 0 to MENT 9, with MAX 10.
 */
namespace EnumList
{
	public enum PLAYER_STAT
	{
		CON = 0,
		POW, 
		SPD,
		THRO,
		DEF,
		STA,
		CONT,
		BSPD,
		MVT,
		MENT,
		MAX
	};
}
