namespace EnumList
{
	/// <summary>
	/// Result codes of a home-run battle item attack. The blocked and returned results double as
	/// the other-view particle index (HR_ITEM_OTHERVIEW_PATICLES 11 defence, 12 return); a
	/// plain hit shows none (0).
	/// </summary>
	public enum CB_AttackType
	{
		VAL_ATTACK = 0,
		VAL_BLOCK_GREENBULL = 11,
		VAL_LAST_WCLUTCH = 12,
	}
}
