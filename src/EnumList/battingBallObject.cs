namespace EnumList
{
	/// <summary>
	/// Bone and renderer slots of a player model. The bone layout is the one legguardData.legBones
	/// indexes for batters and pitchers alike: neck 2, hip root 6 (MenuPitcher binds goggles and
	/// leg guards there). Renderers: 3 the hand, 4 and 5 the two in-hand pieces (a pitcher's
	/// glove, a batter's bat).
	/// </summary>
	public enum battingBallObject
	{
		BIP01_NECK = 2,
		BIP01 = 6,
		SKINRENDERER_HANDGLOVE = 3,
		SKINRENDERER_BAT_1 = 4,
		SKINRENDERER_BAT_2 = 5,
		SKINRENDERER_GLOVE_L = 4,
		SKINRENDERER_GLOVE_R = 5,
	}
}
