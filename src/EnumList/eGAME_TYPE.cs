namespace EnumList
{
	/// <summary>
	/// Challenge game types 1 to 4: Net_Send keeps 1 to 4, turns 0 into Sim_1_9 and anything above
	/// 4 into Sim_3_1.
	/// </summary>
	public enum eGAME_TYPE
	{
		Sim_1_9 = 1,
		Sim_3_1 = 2,
		SINGLEBATTING = 3,
		SELECTBATTING = 4,
	}
}
