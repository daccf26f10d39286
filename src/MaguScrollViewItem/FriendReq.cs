using UnityEngine;

namespace MaguScrollViewItem
{
    /// <summary>
    /// One row of the friend request tab: a received request (accept, refuse) or a recommended
    /// player (ask to be friends, line-up); the buttons hand the row's index to the friend
    /// management page.
    /// </summary>
    public class FriendReq : NGUIUsage.UIReuseScrollViewItem
    {
        #region UI Handle
        public UILabel m_NameLabel;
        // Accept and refuse, shown for a received request.
        public GameObject[] m_RequestBtn;
        // Ask and line-up, shown for a recommended player.
        public GameObject[] m_RecommendBtn;
        #endregion

        int m_nIndex;

        public override void UpdateData(NGUIUsage.IReuseItemData itemData)
        {
            MaguScrollViewItemData.FriendReqData data = itemData as MaguScrollViewItemData.FriendReqData;
            if (data == null) return;

            m_nIndex = data.Index;

            if (m_NameLabel != null)
                m_NameLabel.text = data.m_strGameName;
            for (int i = 0; m_RequestBtn != null && i < m_RequestBtn.Length; ++i)
                m_RequestBtn[i].SetActive(!data.m_bRecommend);
            for (int i = 0; m_RecommendBtn != null && i < m_RecommendBtn.Length; ++i)
                m_RecommendBtn[i].SetActive(data.m_bRecommend);
        }

        public void OnClickYes()
        {
            FriendManagementDriven.GetInstance().ReqYesBtn(m_nIndex);
        }

        public void OnClickNo()
        {
            FriendManagementDriven.GetInstance().ReqNoBtn(m_nIndex);
        }

        public void OnClickRequest()
        {
            FriendManagementDriven.GetInstance().FriendRequestBtn(m_nIndex);
        }

        public void OnClickLineUp()
        {
            FriendManagementDriven.GetInstance().LineUpBtn(m_nIndex, false, true);
        }
    }
}
