using UnityEngine;

namespace EnumList
{
	//상점 탭 리스트
	public enum eSHOP_ITEM_TYPE
	{
        /// <summary>
        /// The tab order follows the implicit values 0 to 8. MAX is 9.
        /// </summary>
        SCOUT ,      //스카우트
        EVENTSCOUT, // 이벤트 스카우트 
        ITEM,       //아이템
		PACKAGE,	//패키지
        EQUIP,      //장비
        MAGU,
        GOLD,
        BAT,
        SPON,   //광고판
		MAX,
	};
}
