using UnityEngine;

namespace EnumList
{
	//보상팝업 종류
	public enum eREWARD_POPUP_TYPE
	{
		/// <summary>
		/// Numbering starts at 1, so MAX is 6 for five kinds.
		/// </summary>
		DIRECT = 1,			//보상팝업(바로받기)을 여러 개 띄울 수 있는 종류
		YES,				//보상팝업(예)를 한 번에 하나씩만 띄울 수 있는 종류
		MONTH_EVENT,		//출석이벤트 보상 팝업
        CARD_CHANGE,            //카드 교체 확인팝업
        YES_GET,          

        MAX,
	};
}
