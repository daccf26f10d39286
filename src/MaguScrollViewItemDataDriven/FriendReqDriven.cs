/*
 * Rebuilds a reuse grid from the friend manager's cached request lists. MakeList picks the
 * recommended list or the received list by m_isRecommend, clears the grid, adds one data item per
 * entry in list order, and refreshes all items once. Awake must run before MakeList because it
 * looks up the grid.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MaguScrollViewItemDataDriven
{
    /// <summary>
    /// Feeds a friend request grid: the received requests, or the recommended players when
    /// m_isRecommend is set.
    /// </summary>
    public class FriendReqDriven : MonoBehaviour
    {
        public bool m_isRecommend = false;
        NGUIUsage.UIReuseGrid m_uiReuseGrid;

        void Awake()
        {
            m_uiReuseGrid = GetComponentInChildren<NGUIUsage.UIReuseGrid>();
        }

        public void MakeList()
        {
            Network_Web.Net_FriendManagement.ST_REQUEST_FRIEND_RECOMMANDS stReq = Network_Web.Net_FriendManagement.GetInstance().m_stRequestFriendRecommands;
            List<Network_Web.Net_FriendManagement.ST_REQ_FRIEND_DATA> listData = m_isRecommend ? stReq.m_listRecommFriend : stReq.m_listRecvReqFriend;

            // The grid is cleared first, so repeated calls do not add the same entries twice.
            m_uiReuseGrid.ClearItem(false);
            for (int i = 0; i < listData.Count; ++i)
            {
                MaguScrollViewItemData.FriendReqData data = new MaguScrollViewItemData.FriendReqData();
                data.Index = i;
                // Priority equals the list index, which keeps the list's own order.
                data.Priority = i;
                data.m_bRecommend = m_isRecommend;
                data.m_nRequestID = listData[i].nRequestID;
                data.m_nUserIndex = listData[i].nUserIndex;
                data.m_strGameName = listData[i].strGameName;
                data.m_strKakaoID = listData[i].strKakaoID;
                m_uiReuseGrid.AddItem(data, false);
            }
            m_uiReuseGrid.UpdateAllItemData();
        }
    }
}
