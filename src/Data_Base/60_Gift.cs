/*
 * Defines gift and mail records with a list wrapper, each with a Clear that sets -1 indexes, zero
 * counts and empty strings.
 */
using System.Collections.Generic;

namespace Data_Base {
    public struct ST_GIFT_INFO
    {
        public int nSenderType;
        public int nSenderIndex;
        public int nMaillType;
        public int nMaill_Index;
        public string strTitle;
        public string strText;
        public string strValuedesc;
        public string strSenderName;
        public string strSenderSNS;
        public long nGiftSerialIndex;
        public int nType;       //0 : All type
        public int nIndex;      //-1 : All item
        public int nCount;
        public int nSumCount;
        public int nTime;
        public float nRecvTime;
        public long nKakaoFriendID;

        /// <summary>
        /// Resets only some fields: sender type, mail type and index, sender SNS and nTime keep
        /// their values. nSumCount becomes -1 while nCount becomes 0.
        /// </summary>
        public void Clear()
        {
            nGiftSerialIndex = -1;
            strTitle = string.Empty;
            strText = string.Empty;
            strSenderName = string.Empty;
            strValuedesc = string.Empty;
            nType = -1;
            nIndex = -1;
            nKakaoFriendID = -1;
            nRecvTime = -1;

            nCount = 0;
            nSumCount = -1;

            nSenderIndex = -1;
        }
    }

    public struct ST_GIFT_INFO_LIST
    {
        public int nCount;
        public List<ST_GIFT_INFO> stGiftInfo;

        /// <summary>
        /// Replaces the list with a new empty one; nCount is a separate field that this code does
        /// not keep in step with the list.
        /// </summary>
        public void Clear()
        {
            nCount = 0;
            stGiftInfo = new List<ST_GIFT_INFO>();
        }
    }
}
