namespace EnumList
{
	//타이틀 씬 State
	public enum eTITLE_STATE
	{
		/// <summary>
		/// NONE is 0 and MAX is 4.
		/// </summary>
		eTITLE_STATE_NONE = 0,				//업데이트 필요 없음
		eTITLE_STATE_AGREE,					//약관 동의(웹뷰) 필요
		eTITLE_STATE_DOWNLOADING,			//필수 데이터 다운로드 중
		eTITLE_STATE_TITLE,					//업데이트 필요 있으면 플레이그명, 앱아이콘 변경
		eTITLE_STATE_MAX
	}
}
