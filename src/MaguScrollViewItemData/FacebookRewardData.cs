using UnityEngine;

namespace MaguScrollViewItemData
{
    /// <summary>
    /// Row data for one invite goal of the Facebook reward tab.
    /// </summary>
    public class FacebookRewardData : NGUIUsage.IReuseItemData
    {
        int m_nIndex;
        int m_nPriority;

        public string m_strGoal;
        public int m_nRewardPoint;
        public int m_nInvitedCount;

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
