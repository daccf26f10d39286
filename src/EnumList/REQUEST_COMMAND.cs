namespace EnumList
{
	/// <summary>
	/// Login states (m_nGameLoginState); 0 is the plain state.
	/// </summary>
	public enum REQUEST_COMMAND
	{
		REQ_LEAVE_CANCEL_POPUP = 1,
	}
}
