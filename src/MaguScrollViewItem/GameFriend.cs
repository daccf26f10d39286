using UnityEngine;

namespace MaguScrollViewItem
{
    /// <summary>
    /// One row of the game or social friend list: the friend's name and levels, and the buttons
    /// that hand the row's index to the friend management page (social point, line-up, delete).
    /// </summary>
    public class GameFriend : NGUIUsage.UIReuseScrollViewItem
    {
        #region UI Handle
        public UILabel m_NameLabel;
        public UILabel m_LevelLabel;
        public UILabel m_StadiumLabel;
        // Shown while today's social point can still go to this friend.
        public GameObject m_SocialPointBtn;
        #endregion

        int m_nIndex;
        bool m_bSocialFriend;
        bool m_bSocial;

        public override void UpdateData(NGUIUsage.IReuseItemData itemData)
        {
            MaguScrollViewItemData.GameFriendData data = itemData as MaguScrollViewItemData.GameFriendData;
            if (data == null) return;

            m_nIndex = data.Index;
            m_bSocialFriend = data.m_bSocialFriend;
            m_bSocial = data.m_bSocial;

            if (m_NameLabel != null)
                m_NameLabel.text = data.m_strName;
            if (m_LevelLabel != null)
                m_LevelLabel.text = string.Format("LV.{0}", data.m_nUserLevel);
            if (m_StadiumLabel != null)
                m_StadiumLabel.text = string.Format("LV.{0}", data.m_nStadiumLevel);
            if (m_SocialPointBtn != null)
                m_SocialPointBtn.SetActive(data.m_bSocial);
        }

        /// <summary>
        /// A single send: this friend is the one selected, and the send is of one point (none when
        /// today's point went to him already).
        /// </summary>
        public void OnClickSocialPoint()
        {
            Network_Web.Net_Data.GetInstance().m_nSocialSelect = m_nIndex;
            Network_Web.Net_Data.GetInstance().m_nSocialSendMax = m_bSocial ? 1 : 0;
            FriendManagementDriven.GetInstance().SocialPointBtn(m_bSocialFriend);
        }

        public void OnClickLineUp()
        {
            FriendManagementDriven.GetInstance().LineUpBtn(m_nIndex, m_bSocialFriend);
        }

        public void OnClickDelete()
        {
            FriendManagementDriven.GetInstance().FriendDeleteBtn(m_nIndex);
        }
    }
}
