/*
 * Numbers seven notice kinds 1 to 7 after NONE 0, with MAX 8.
 */
namespace EnumList
{
	public enum PVP_NOTICE_TYPE
	{
		NONE	= 0,
		PLAYERCHANGE,
		AI,	
		OTHER_CONNECTING,
		MY_RECONNECTING,
		MY_STARTSCENE_CONNECTING,
		SYNC_NOTI,
		WAIT_NOTI,
		MAX
	};
}
