namespace EnumList
{
	/// <summary>
	/// One entry per card-battle skill type. MAX is the count: the skill types are 0 to 7, as the
	/// eight TRY_CBSKILL_STRENGTHEN achievements index them.
	/// </summary>
	public enum BUFF_INDEX
	{
		MAX = 8,
	}
}
