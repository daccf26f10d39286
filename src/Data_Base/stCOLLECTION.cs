/*
 * A collection entry: classification integers, a max-level flag and references to a batter or
 * pitcher object. Clear sets the integers to -1, drops both references and clears the flag.
 */
using UnityEngine;

namespace Data_Base
{
    public struct stCOLLECTION
    {
        public int nType;	    // 분류
        public int nYear;	    // 연도
        public int nTeam;	    // 팀
        public int nGrade;      // 등급 
        public int nIndex;	    // 인덱스
        public int nPos;
        public bool maxLevel;
        public BatterInfo pBat; // 타자
        public PitcherInfo pPit;// 투수

        public void Clear()
        {
            nType = -1;
            nYear = -1;
            nTeam = -1;
            nGrade = -1;
            nIndex = -1;
            nPos = -1;
            pBat = null;
            pPit = null;
            maxLevel = false;
        }

    }
}
