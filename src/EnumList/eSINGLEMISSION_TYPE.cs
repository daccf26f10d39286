using UnityEngine;

namespace EnumList
{
    //싱글모드 일일 미션 종류
    public enum eSINGLEMISSION_TYPE
    {
        /// <summary>
        /// Numbering starts at 1, so MAX is 7 for six mission kinds.
        /// </summary>
        SINGLE_1B = 1, // 1루타
        SINGLE_2B, // 2루타
        SINGLE_3B, // 3루타
        SINGLE_HOMERUN, // 홈런
        SINGLE_STEAL, // 도루
        SINGLE_K, // 삼진
		
		MAX,
    }
}
