using UnityEngine;

namespace EnumList
{
	/// <summary>
	/// 보상 종류
	/// </summary>
	public enum eREWARD_TYPE
	{
		/// <summary>
		/// NONE is -1 and GUNY is 0, so MAX is 16 and equals the count of real reward types.
		/// </summary>
		eREWARD_TYPE_NONE = -1,
		eREWARD_TYPE_GUNY = 0,
		eREWARD_TYPE_EQUIPITEM,//장비 아이템
		eREWARD_TYPE_USEITEM,//소모성 아이템
		eREWARD_TYPE_MIXITEM,//강화심 아이템
		eREWARD_TYPE_SCOUTITEM,//스카우트 아이템
		eREWARD_TYPE_PLAYER,
		eREWARD_TYPE_COACH,
		eREWARD_TYPE_CHEER,
		eREWARD_TYPE_CASH,
		eREWARD_TYPE_VIP,
		eREWARD_TYPE_SOCIALPOINT,
		eREWARD_TYPE_BAT,
		eREWARD_TYPE_SPON,
		eREWARD_TYPE_CASH_MAGU,
		eREWARD_TYPE_USE_VOLATILITY,
		eREWARD_TYPE_VIP_BUFF,
		eREWARD_TYPE_MAX
	};
}
