using UnityEngine;

namespace MaguScrollViewItem
{
    /// <summary>
    /// One row of the friend stadium list: the friend's name and stadium level, the explore button
    /// while his stadium is not explored yet and the reward button after.
    /// </summary>
    public class FriendStadium : NGUIUsage.UIReuseScrollViewItem
    {
        #region UI Handle
        public UILabel m_NameLabel;
        public UILabel m_LevelLabel;
        public GameObject m_ExploreBtn;
        public GameObject m_RewardBtn;
        #endregion

        int m_nIndex;

        public override void UpdateData(NGUIUsage.IReuseItemData itemData)
        {
            MaguScrollViewItemData.FriendStadiumData data = itemData as MaguScrollViewItemData.FriendStadiumData;
            if (data == null) return;

            // Index is the place in the stadium list, which the page's buttons read.
            m_nIndex = data.Index;

            if (m_NameLabel != null)
                m_NameLabel.text = data.m_strName;
            if (m_LevelLabel != null)
                m_LevelLabel.text = string.Format("LV.{0}", data.m_nStadiumLevel);
            if (m_ExploreBtn != null)
                m_ExploreBtn.SetActive(data.m_bExplore);
            if (m_RewardBtn != null)
                m_RewardBtn.SetActive(!data.m_bExplore);
        }

        public void OnClickExplore()
        {
            FriendManagementDriven.GetInstance().StadiumExploreBtn(m_nIndex);
        }

        public void OnClickReward()
        {
            FriendManagementDriven.GetInstance().StadiumRewardBtn(m_nIndex);
        }
    }
}
