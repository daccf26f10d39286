/*
 * Three parallel five-entry arrays, which Clear allocates zero-filled.
 */
using UnityEngine;

namespace Data_Base
{
    public struct stSOCIAL_ITEM
    {
        public int[] nType;
        public int[] nValue;
        public int[] nCount;

        public void Clear()
        {
            nType = new int[5];
            nValue = new int[5];
            nCount = new int[5];
        }
    }
}
