namespace EnumList
{
    /// <summary>
    /// ok,no,주의 등
    /// </summary>
    public enum eP_F_ICON
    {
        /// <summary>
        /// Values run 0 to 4, and there is no MAX entry.
        /// </summary>
        OK = 0,
        NONO,
        CAUTION,
        RE_MATCH,
        DISABLE,
        
    }
}
