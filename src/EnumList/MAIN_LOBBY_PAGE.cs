/*
 * Numbers two lobby pages, LOBBY_MAIN 0 and LOBBY_TEAM 1, with MAX 2.
 */
namespace EnumList
{
	public enum MAIN_LOBBY_PAGE
	{
		LOBBY_MAIN	=	0,
		LOBBY_TEAM,
		MAX
	};
}
