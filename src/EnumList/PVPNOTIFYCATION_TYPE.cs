/*
 * Explicitly numbers 28 notifications 0 to 27, with MAX 28. They fall into three groups:
 * failed-hit results 0 to 5, hit results 6 to 16, and connection and game notices 17 to 27.
 */
namespace EnumList
{
	public enum PVPNOTIFYCATION_TYPE
	{
		HITFAIL_STRIKE				= 0,
		HITFAIL_BALL				= 1,
		HITFAIL_HIT_BY_PITCH_BALL	= 2,
		HITFAIL_STRIKEOUT			= 3,
		HITFAIL_3OUT				= 4,
		HITFAIL_4BALL				= 5,
		HIT_HIT						= 6,
		HIT_BUNT					= 7,
		/// <summary>
		/// HIT_1HOMERUN to HIT_4HOMERUN fill 8 to 11, so a count n from 1 to 4 sits at 7 + n; for
		/// example, n = 2 gives 9.
		/// </summary>
		HIT_1HOMERUN				= 8,
		HIT_2HOMERUN				= 9,
		HIT_3HOMERUN				= 10,
		HIT_4HOMERUN				= 11,
		HIT_OUT						= 12,
		HIT_DOUBLEOUT				= 13,
		/// <summary>
		/// The base hits follow in order at 14, 15 and 16, so HIT_3BASEHIT is 13 + 3.
		/// </summary>
		HIT_1BASEHIT				= 14,
		HIT_2BASEHIT				= 15,
		HIT_3BASEHIT				= 16,
		FOMATION_CHANGE				= 17,
		NOTI_TIMEOUT				= 18,
		NOTI_PRE_COLODGAME			= 19,
		NOTI_COLODGAME				= 20,
		NOTI_DISCONNECTION			= 21,
		NOTI_RECONNECTION			= 22,
		NOTI_TERMINATE_GAMEEND		= 23,
		NOTI_CONNECTING				= 24,
		NOTI_SYNCHRONIZATION		= 25,
		NOTI_CUT					= 26,
		NOTI_FOUL					= 27,
		MAX = 28,
	};
}
