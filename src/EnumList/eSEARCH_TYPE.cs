using UnityEngine;

namespace EnumList
{
	/**
		@brief 혹시모를 경우를 대비해 적용 함
	*/
	public enum eSEARCH_TYPE
	{
		/// <summary>
		/// All three values name a lookup key. Only SERIAL is the database index.
		/// </summary>
		SERIAL = 0,	//실제 DB의 인덱스
		SLOT,	//SlotTable에서 가져온 Index
		INDEX,	//내부 관리를 위한 순번
		MAX
	};
}
