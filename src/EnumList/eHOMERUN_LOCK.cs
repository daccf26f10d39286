namespace EnumList
{
    //홈런 더비 경기 조건
    public enum eHOMERUN_LOCK
    {
        /// <summary>
        /// Conditions are numbered in declaration order, so NONE is 0 and MAX is 10. Reordering
        /// changes the number that each condition maps to.
        /// </summary>
        NONE = 0, 


        SINGLE_PLAY,        // 싱글 게임 Play
        SINGLE_YEAR,        // 싱글 레벨(연차)
        SINGLE_VICTORY,     // 싱글 승리
        BATTLE_PLAY,        // 대전(PVP) 게임 Play
        BATTLE_POINT,       // 대전 승점
        HOMERUN_PLAY,       // 홈런더비 Play
        HOMERUN_POINT,      // 홈런더비 점수
        PLAYER_LEVEL,       // 유저 레벨
        LINEUP_RATING,      // 라인업 팀평
        
        
        MAX,
    }

}
