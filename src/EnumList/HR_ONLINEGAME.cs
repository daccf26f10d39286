/*
 * Numbers online states NONE 0, ONLINE 1 and OFFLINE 2.
 */
namespace EnumList
{
	public enum HR_ONLINEGAME
	{
		NONE		=	0,
		ONLINE,
		OFFLINE,
	};
}
