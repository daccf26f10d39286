namespace EnumList
{
	/// <summary>
	/// Bone slots of the pitcher model: neck 2 and hip root 6, where MenuPitcher binds goggles and
	/// leg guards.
	/// </summary>
	public enum pitchingBallObject
	{
		BIP01_NECK = 2,
		BIP01 = 6,
	}
}
