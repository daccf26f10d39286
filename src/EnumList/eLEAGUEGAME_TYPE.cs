namespace EnumList
{
    /// <summary>
    /// 게임 진행 타입
    /// </summary>
    public enum eLEAGUEGAME_TYPE
    {
		/// <summary>
		/// Numbering starts at 1, not 0, so MAX is 7 while there are only six types. Subtract 1
		/// before using a value as a zero-based index.
		/// </summary>
		SINGLE = 1, 		//싱글 게임
        BATTLE, 			//대전 게임
        HOMERUN_SINGLE, 	//홈런 더비 싱글 게임
        HOMERUN_BATTLE, 	//홈런 더비 대전 게임
		CHALLENGE,			//챌린지 게임
		SEASON_BATTLE,		//시즌 대전 게임
        MAX,
    }
}
