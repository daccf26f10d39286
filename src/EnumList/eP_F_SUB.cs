namespace EnumList
{
    /// <summary>
    /// 일차원 팝업 서브 타입
    /// </summary>
    public enum eP_F_SUB
    {
        /// <summary>
        /// NONE is the only value and is 0.
        /// </summary>
        NONE = 0,
        
    }
}
