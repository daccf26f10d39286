namespace EnumList
{
	/// <summary>
	/// Hand index: right is 0 and left is 1, as m_nHand and the glove array use it.
	/// </summary>
	public enum BATHAND
	{
		RIGHT,
		LEFT,
	}
}
