namespace EnumList
{
    //마구볼 연출 단계
    public enum eMAGUBALL_SEQUENCE
    {
        /// <summary>
        /// The stages are listed in the order they play, from 0 to 6. MAX is 7.
        /// </summary>
        IN_MODE,    // 마구볼이 뜨는 단계
        IN_GAME,    // 마구볼 게임 플레이 중
        IN_MENU,    // 마구볼 모드 종료 후
        RETRY_POPUP,    // 다시하기 팝업
        RETRY_GAME, // 재경기

        LASTWEEK_RANKING,   // 랭킹 뜨는 단계

		MAINMENU,	// 무조건 게임 나갈 단계

        MAX,
    }
}
