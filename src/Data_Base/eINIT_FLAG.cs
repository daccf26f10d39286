/*
 * Numbers two separate lists: sixteen init flags from CHAT 0 to EVENT_WEBVIEW 15 with MAX 16, and
 * six URL slots from REVIEW 0 to EVENTWEBVIEW 5 with MAX 6.
 */
using UnityEngine;

namespace Data_Base
{
	public enum eINIT_FLAG
	{
		eINIT_FLAG_CHAT = 0,
		eINIT_FLAG_BATTLE,
		eINIT_FLAG_BANNER,
		eINIT_FLAG_MARKET,
		eINIT_FLAG_COUPON,
		eINIT_FLAG_CARDMSG,
		eINIT_FLAG_GIFT,
		eINIT_FLAG_REVIEW,
		eINIT_FLAG_KAKAO_FRIEND_INVITE,
		eINIT_FLAG_CAFE,
		eINIT_FLAG_SUB_NOTICE,
		eINIT_FLAG_RANKING_SYNC_MINUTE,
		eINIT_FLAG_IOSPACKAGE_LIST,
		eINIT_FLAG_PLUS_FRIEND,
		eINIT_FLAG_VIP_SHOP,
		eINIT_FLAG_EVENT_WEBVIEW,
		eINIT_FLAG_MAX,
	}
	
	/// <summary>
	/// Counts again from 0, so values do not line up with eINIT_FLAG: URL_CAFE is 1 while
	/// INIT_FLAG_CAFE is 9.
	/// </summary>
	public enum eINIT_FLAG_URL
	{
		eINIT_FLAG_URL_REVIEW = 0,
		eINIT_FLAG_URL_CAFE,
		eINIT_FLAG_URL_SUBNOTICE,
		eINIT_FLAG_URL_BAN,
		eINIT_FLAG_URL_PLUSFRIEND,
		eINIT_FLAG_URL_EVENTWEBVIEW,
		eINIT_FLAG_URL_MAX,
	}
}
