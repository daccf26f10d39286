/*
 * Numbers push id kinds from EXPLORE 0 to LOGIN 4, with MAX 5.
 */
namespace EnumList
{
	public enum PUSHID_TPYE
	{
		EXPLORE	=	0,
		SCOUT,
		BATTLERACKING,
		PREECARD,
		LOGIN,
		MAX
	}
}
