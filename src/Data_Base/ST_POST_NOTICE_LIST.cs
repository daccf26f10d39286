/*
 * Notice entry holding an index, a URL string and text; Clear sets the index to -1 and both
 * strings to empty.
 */
using UnityEngine;

namespace Data_Base {
    public struct ST_POST_NOTICE_LIST
    {
        public int		nIndex;
        public string	strURL;
        public string   strText; // text.

        public void Clear()
        {
            nIndex = -1;
            strURL = string.Empty;
            strText = string.Empty;
        }
    }
}
