namespace EnumList
{
	//소모성 스카우트 아이템 종류
	public enum eSCOUT_ITEM
	{
		/// <summary>
		/// Values are 0 to 5 by grade. MAX is 6.
		/// </summary>
		NORMAL = 0,			//일반 스카우트
		SPACIAL,			//특수 스카우트
		RARE,				//레어 스카우트
		PLATINUM,			//플래티넘 스카우트
		LEGEND,				//전설 스카우트
		ELITE,				//엘리트 스카우트
		MAX
	}
}
