namespace EnumList
{
    //마구볼 모드 체크
    public enum eMAGUBALL_MODE
    {
        /// <summary>
        /// CHECK must come before USE, because USE is the result after a check.
        /// </summary>
        CHECK = 0, // 체크
        USE, // 체크 후 결과

        MAX,
    }
}
