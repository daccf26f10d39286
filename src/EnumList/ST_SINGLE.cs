namespace EnumList
{
	/// <summary>
	/// m_nSingleState values: 0 is the normal game, the state the result screens reset to.
	/// </summary>
	public enum ST_SINGLE
	{
		NORMALGAME = 0,
	}
}
