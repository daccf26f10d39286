namespace EnumList
{
	/// <summary>
	/// Start of the season block in m_Record: block 2 of 16 batting slots (32) and of 17 pitching
	/// slots (34), the block the record ranking reads.
	/// </summary>
	public enum ePLAYER_RECORD
	{
		BATTING_PA = 32,
		PITCH_WIN = 34,
	}
}
