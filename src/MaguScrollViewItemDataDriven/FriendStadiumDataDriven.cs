/*
 * Builds the friend stadium grid from the friend manager's stadium list. Each entry is marked
 * explored or not and given a priority from one of two bands. Its name, level, team and photo come
 * from the game friend list, or from the social list when the game list has no match. The items
 * are sorted with AscendingSort after all have been added, then refreshed once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MaguScrollViewItemDataDriven
{
    /// <summary>
    /// Feeds the friend stadium grid from the stadium info: each friend's name, level, team and
    /// photo come from the game friend list, or else the social one. Stadiums not explored yet
    /// are listed first.
    /// </summary>
    public class FriendStadiumDataDriven : MonoBehaviour
    {
        NGUIUsage.UIReuseGrid m_uiReuseGrid;

        void Awake()
        {
            m_uiReuseGrid = GetComponentInChildren<NGUIUsage.UIReuseGrid>();
        }

        public void MakeFriendStadiumData()
        {
            Network_Web.Net_FriendManagement pFriend = Network_Web.Net_FriendManagement.GetInstance();
            List<Network_Web.Net_FriendManagement.ST_FRIEND_STADIUM_DATA> listStadium = pFriend.m_stStadiumInfo.listFriendStadiumData;

            m_uiReuseGrid.ClearItem(false);
            for (int i = 0; i < listStadium.Count; ++i)
            {
                int nUserIndex = listStadium[i].UserIndex;
                MaguScrollViewItemData.FriendStadiumData data = new MaguScrollViewItemData.FriendStadiumData();
                data.Index = i;
                data.m_nUserIndex = nUserIndex;
                // Explored state is a lookup of the user index in the explore list.
                data.m_bExplore = pFriend.m_stStadiumInfo.listExploreData.Contains(nUserIndex);
                // Unexplored stadiums sort before explored ones, each group in the server's order.
                data.Priority = (data.m_bExplore ? 0 : listStadium.Count) + i;

                // A game friend wins over a social friend with the same user index. An entry found
                // in neither list keeps its friend fields unset.
                int nFind = pFriend.m_listGameFriendData.FindIndex(x => x.nUserIndex == nUserIndex);
                if (nFind >= 0)
                {
                    SetFriendInfo(data, pFriend.m_listGameFriendData[nFind], false);
                }
                else
                {
                    nFind = pFriend.m_listKakaoFriendData.FindIndex(x => x.nUserIndex == nUserIndex);
                    if (nFind >= 0)
                        SetFriendInfo(data, pFriend.m_listKakaoFriendData[nFind], true);
                }

                m_uiReuseGrid.AddItem(data, false);
            }

            // Sorting must follow every AddItem call. The priorities come from the loop, where
            // explored entries get i and unexplored ones Count + i: with 3 stadiums where only
            // index 1 is explored, the priorities are 3, 1 and 5.
            m_uiReuseGrid.GetItemList().Sort(m_uiReuseGrid.AscendingSort);
            m_uiReuseGrid.UpdateAllItemData();
        }

        void SetFriendInfo(MaguScrollViewItemData.FriendStadiumData data, Network_Web.Net_FriendManagement.ST_FRIEND_DATA friend, bool bSocial)
        {
            // A social entry shows the social name followed by the user name in parentheses, for
            // example "A (B)".
            data.m_strName = bSocial ? string.Format("{0} ({1})", friend.strKakaoName, friend.strUserName) : friend.strUserName;
            data.m_nStadiumLevel = friend.nStadiumLevel;
            // A negative team index is clamped to 0.
            data.m_nTeamIndex = friend.nTeamIndex < 0 ? 0 : friend.nTeamIndex;
            data.m_urlPhoto = friend.urlKakaoPhoto;
        }
    }
}
