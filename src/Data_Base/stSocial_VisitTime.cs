/*
 * A small record whose Clear sets nIdx and fTime to -1 but nLevel to 0.
 */
using UnityEngine;

namespace Data_Base
{
    public struct stSocial_VisitTime
    {
        public int nIdx;
        public int nLevel;
        public int fTime;

        public void Clear()
        {
            nIdx = -1;
            fTime = -1;
            nLevel = 0;
        }
    }
}
