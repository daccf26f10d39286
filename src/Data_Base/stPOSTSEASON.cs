namespace Data_Base
{
	/// <summary>
	/// 포스트시즌 상태. 상대 팀들은 Net_Data.m_stSingleScheduleData (ePOSTSEASON 순서), 진행은 여기에.
	/// </summary>
	public struct stPOSTSEASON
	{
		public int nGame;							// 치른 포스트시즌 경기 수 (다음 경기의 ePOSTSEASON)
	}
}
