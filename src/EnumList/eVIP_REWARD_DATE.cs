namespace EnumList
{
	/// <summary>
	/// NOMAL marks a VIP entry that lasts for good: an entry of type 15 shows no period label
	/// (PopupBox_VIP).
	/// </summary>
	public enum eVIP_REWARD_DATE
	{
		NOMAL = 15,
	}
}
