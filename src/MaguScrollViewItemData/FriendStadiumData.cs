using UnityEngine;

namespace MaguScrollViewItemData
{
    /// <summary>
    /// Row data for one friend's stadium; m_bExplore is true while it has not been explored yet.
    /// </summary>
    public class FriendStadiumData : NGUIUsage.IReuseItemData
    {
        int m_nIndex;
        int m_nPriority;

        public int m_nUserIndex;
        public string m_strName;
        public int m_nStadiumLevel;
        public int m_nTeamIndex;
        public string m_urlPhoto;       //< unity www
        public bool m_bExplore;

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
