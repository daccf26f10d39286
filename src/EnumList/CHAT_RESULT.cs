namespace EnumList
{
	/// <summary>
	/// Chat room enter results: 0 is success.
	/// </summary>
	public enum CHAT_RESULT
	{
		ENTER_FAIL = 1,
	}
}
