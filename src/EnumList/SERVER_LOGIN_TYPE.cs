namespace EnumList
{
	/// <summary>
	/// Declares a login type enum whose only value, NONE_EXIT, is 0.
	/// </summary>
	public enum SERVER_LOGIN_TYPE
	{
		NONE_EXIT,
	}
}
