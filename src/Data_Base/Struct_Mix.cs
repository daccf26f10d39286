/*
 * Small value records for card mixing: a grade and score pair, a total with six visibility flags,
 * and four integers keyed by nIdx. Each Clear sets its integers to 0.
 */
using UnityEngine;

namespace Data_Base
{
    // 합성 데이터 구조체
    public struct stMIX_BASESCORE
   {
        public int nGrade;
        public int nScore;

        public void Clear()
        {
            nGrade = 0;
            nScore = 0;
        }
    }
    public struct stMIX_SCORE
    {
        public int nTotal;
        public bool[] nVisible;

        public void Clear()
        {
            nTotal = 0;
            // Allocates a fresh six-flag array on each call, so copies made earlier keep the old
            // flags.
            nVisible = new bool[6];
            for (int i = 0; i < 6; ++i)
            {
                nVisible[i] = false;
            }
        }
    }

    // 합성용 선수 데이터 구조체
    public struct stLEAGUE_SORT
    {
        public int nIdx;
        public int nDegrade;    
        public int nKeep;       
        public int nGradeUp;	

        public void Clear()
        {
            nIdx        = 0;	
            nDegrade    = 0;	
            nKeep       = 0;	
            nGradeUp    = 0;	
        }
    }
}
