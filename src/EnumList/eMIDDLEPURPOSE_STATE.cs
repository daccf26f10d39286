namespace EnumList
{
	public enum eMIDDLEPURPOSE_STATE
	{
		/// <summary>
		/// NONE is 0, and MAX is 4 after SEASON_END.
		/// </summary>
		eMIDDLEPURPOSE_STATE_NONE = 0,	// 중간 목표 정보 없음
		eMIDDLEPURPOSE_STATE_SET,		// 중간 목표 정보 있음
		eMIDDLEPURPOSE_STATE_FINISH,	// 중간 목표 달성
		eMIDDLEPURPOSE_STATE_SEASON_END,// 시즌 종료
		eMIDDLEPURPOSE_STATE_MAX
	}
}
