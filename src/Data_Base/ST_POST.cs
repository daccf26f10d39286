/*
 * Post box with a count and an array; Clear allocates a fresh Database.define_POST_MAX array of
 * default entries.
 */
using UnityEngine;

namespace Data_Base {
    public struct ST_POST
    {
        public int nCount;
        public ST_POSTDATA[] stData;

        public void Clear()
        {
            nCount = 0;
            stData = new ST_POSTDATA[Database.define_POST_MAX];
        }
    }
}
