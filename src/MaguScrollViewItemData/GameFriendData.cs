using UnityEngine;

namespace MaguScrollViewItemData
{
    /// <summary>
    /// Row data for one game or social friend of the friend lists, filled by GameFriendDriven from
    /// a ST_FRIEND_DATA.
    /// </summary>
    public class GameFriendData : NGUIUsage.IReuseItemData
    {
        int m_nIndex;
        int m_nPriority;
        int m_nUserIndex;

        public bool m_bSocialFriend;
        public string m_strName;
        public int m_nUserLevel;
        public int m_nStadiumLevel;
        public string m_urlPhoto;       //< unity www
        public int m_nUserIdx;
        public int m_nTeamIndex;
        public bool m_bSocial;
        public bool m_bPushCheck;
        public int m_nLastPlayTime;

        /// <summary>
        /// The three goal values of the "tw" locale; they stay 0 elsewhere.
        /// </summary>
        public int[] m_nFacebookGoal = new int[3];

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

        public int UserIndex
        {
            get { return m_nUserIndex; }
            set { m_nUserIndex = value; }
        }
    }
}
