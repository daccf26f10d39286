using UnityEngine;

namespace EnumList
{
	//팀 관리 페이지
	public enum eTEAM_PAGE
	{
		/// <summary>
		/// NONE is 0. ALL covers the three management pages together, and MGR is a separate entry.
		/// </summary>
		NONE = 0,
		MGR_TEAM,//팀관리
		MGR_MIX,//강화심관리
		MGR_EQUIP,//장착아이템관리
		MGR,//팀관리 ALL
		ALL,//전체 팀관리/강화심관리/장착아이템관리
	}
}
