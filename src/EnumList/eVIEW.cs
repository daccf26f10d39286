namespace EnumList
{
	/// <summary>
	/// Frame top types for Frame_Top.InitFrameTop, which takes an int, numbered as eFRAME_TOP_TYPE:
	/// the card upgrade screen is LEVELUP (11), as CardEnchantPopup opens it.
	/// </summary>
	static class eVIEW
	{
		public const int M_CARDUPGRADE = (int)eFRAME_TOP_TYPE.LEVELUP;
	};
}
