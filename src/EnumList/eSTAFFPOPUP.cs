/*
 * Two staff popup kinds, valued 0 and 1; MAX is 2.
 */
namespace EnumList
{
	public enum eSTAFFPOPUP
	{
		TEAM_MGR = 0,
		CARD_LEVELUP,
		
        MAX,
	}
}
