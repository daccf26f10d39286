using UnityEngine;

namespace EnumList
{
	//재화류 획득 시 팝업
	public enum eITEM_ACQUIRE
	{
		/// <summary>
		/// Starts at 0 with no MAX entry, so the count cannot be read from the type.
		/// </summary>
		NORMAL = 0,				//일반 (최초 획득시 타이틀 Icon)
		NORMAL_YES,				//일반 (최초 획득시 was획득)
		NORMAL_YESNO,			//재화 가져가겠어요?
		TUTORIAL,				//튜토리얼 보상팝업..
		MONTH_EVENT,			//출석 보상팝업..
        CARD_CHANGE,            //카드 교체 확인팝업
        YES_GET,        //스카우트 타이틀 YES 획득 확인창
		MONEY,					// bought with money (lucky roulette)
	};
}
