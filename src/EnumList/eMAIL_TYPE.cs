using UnityEngine;

namespace EnumList
{
	/// <summary>
    /// 서버에 어떤 보상을 보낼건지
    /// </summary>
    public enum eMAIL_TYPE
    {
        /// <summary>
        /// The values are sparse. BATTELMODE is set to 12, so MAX is 15, not the entry count. It
        /// cannot size an array of four.
        /// </summary>
        SOCIALPOINT = 0,
        BATTELMODE = 12,
        HR_SINGLEMODE = 13,
        HR_BATTLEMODE = 14,
        MAX,
    }
}
