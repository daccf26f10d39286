namespace EnumList
{
	/// <summary>
	/// Bat effect levels: levels past the third use FIRE, the third (2).
	/// </summary>
	public enum FX_LEVEL
	{
		FIRE = 2,
	}
}
