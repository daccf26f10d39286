namespace EnumList
{
    //마구볼 모드 타입
    public enum eMAGUBALL_TYPE
    {
        /// <summary>
        /// CARDBATTLE is 0 and MAX is 3.
        /// </summary>
        CARDBATTLE = 0, // 카드 배틀 모드
        HOMERUNRACE,  // 홈런 배틀 모드
        BAT, // 배트

        MAX,
    }
}
