namespace EnumList
{
    //우편 탭 구분
    public enum ePOST_TYPE
    {
        /// <summary>
        /// GLOVE is 0 and BAT is 1, so MAX is 2.
        /// </summary>
        GLOVE = 0,
        BAT,

        MAX,
    }
}
