namespace EnumList
{
	//포스트 시즌 Index
	public enum ePOSTSEASON
	{
		/// <summary>
		/// Values are 0 to 2 in series order. MAX is 3.
		/// </summary>
		PO1,				//플레이오프 1차전
		PO2,				//플레이오프 2차전
		KS,					//한국시리즈
		MAX
	}
}
