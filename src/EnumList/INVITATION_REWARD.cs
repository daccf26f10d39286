namespace EnumList
{
	/// <summary>
	/// Kinds of the invitation reward popup: 0 the invitation results, 1 the social send summary
	/// (InvitationRewadPopup.m_nType).
	/// </summary>
	public enum INVITATION_REWARD
	{
		SEND,
		SOCIAL,
	}
}
