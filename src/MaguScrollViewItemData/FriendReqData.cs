using UnityEngine;

namespace MaguScrollViewItemData
{
    /// <summary>
    /// Row data for one received friend request or one recommended player; m_bRecommend tells the
    /// two lists apart.
    /// </summary>
    public class FriendReqData : NGUIUsage.IReuseItemData
    {
        int m_nIndex;
        int m_nPriority;

        public bool m_bRecommend;
        public int m_nRequestID;
        public int m_nUserIndex;
        public string m_strGameName;
        public string m_strKakaoID;

        public int Index
        {
            get { return m_nIndex; }
            set { m_nIndex = value; }
        }

        public int Priority
        {
            get { return m_nPriority; }
            set { m_nPriority = value; }
        }
    }
}
