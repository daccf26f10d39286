/*
 * Holds one item entry; Clear marks it empty with serial 0, count 0 and -1 for index, slot and
 * type.
 */
using UnityEngine;

namespace Data_Base {
    public struct ST_ITEM {
        public long nSerialIdx;
        public int	nIdx;
        public int	nCount;
        public int	nSlot;
        public int  nType;

        public void Clear() {
            nSerialIdx = 0;
            nIdx = -1;
            nCount = 0;
            nSlot = -1;
            nType = -1;
        }
    }
}
