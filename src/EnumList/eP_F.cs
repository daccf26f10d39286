namespace EnumList
{
    /// <summary>
    /// 일차원 팝업 타입
    /// </summary>
    public enum eP_F
    {
        /// <summary>
        /// Values run 0 to 5, and there is no MAX entry.
        /// </summary>
        YES = 0,
        YES_NO,
        YES_DIRECT,
        YES_CLOSE,
        YES_NO_CLOSE,
        YSE_DIRECT_CLOSE,
        
    }
}
