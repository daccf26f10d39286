/*
 * Defines two separate mode lists: GAMEMODE 0 to 3 without a MAX, and GAMEMODE_TYPE 0 to 4 with
 * MAX 5.
 */
namespace EnumList
{
	public enum GAMEMODE
	{
		SINGLEGAME = 0,
		CARDBATTLE,
		HOMERUNBATTLE,
		SINGLEBATTLE
	};
	
	public enum GAMEMODE_TYPE
	{
		NONE = 0,
		SINGLE_MODE,
		BATTLE_MODE,
		HR_SINGLE_MODE,
		HR_ONLINE_MODE,
		MAX,
	};
}
