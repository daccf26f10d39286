namespace EnumList
{
	/// <summary>
	/// Owned card kinds (m_HPInfo.type): batter 0, pitcher 1.
	/// </summary>
	public enum SELECT_TYPE
	{
		BATTER,
		PITCHER,
	}
}
