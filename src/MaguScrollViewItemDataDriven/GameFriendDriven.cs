/*
 * Fills a reusable grid with friend rows, taken from either the social (Kakao) list or the game
 * friend list in Net_FriendManagement, as m_isSocialFriend selects. MakeList removes surplus grid
 * items, then replaces or appends one GameFriendData per source entry, built by SetItemFromList,
 * and refreshes all rows. When the scroll view reaches its end, OnReachEnd requests social friend
 * data once, and its callback, Refrash, rebuilds the list. m_bOnReachEndCheck blocks repeat
 * requests until MakeList clears it. Awake must find the grid before Start hooks the end callback
 * onto its scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MaguScrollViewItemDataDriven
{
    public class GameFriendDriven : MonoBehaviour
    {
        public bool m_isSocialFriend = false;
        NGUIUsage.UIReuseGrid m_uiReuseGrid;

        /// <summary>
        /// True while a reach-end request is pending; set by OnReachEnd and cleared at the end of
        /// MakeList.
        /// </summary>
        bool m_bOnReachEndCheck = false;

        // Use this for initialization
        void Awake()
        {
            m_uiReuseGrid = GetComponentInChildren<NGUIUsage.UIReuseGrid>();
        }

        void Start()
        {
            m_uiReuseGrid.m_reuseScrollView.m_OnReachEnd = OnReachEnd;
        }

        public void MakeList()
        {
            List<Network_Web.Net_FriendManagement.ST_FRIEND_DATA> listData;
            if (m_isSocialFriend)
            {
                listData = Network_Web.Net_FriendManagement.GetInstance().m_listKakaoFriendData;
            }
            else
            {
                listData = Network_Web.Net_FriendManagement.GetInstance().m_listGameFriendData;
            }

            // When the new list is shorter than the grid, items from index listData.Count onward
            // are removed; e.g. 10 grid items and 7 friends removes 3, starting at index 7.
            if(listData.Count < m_uiReuseGrid.MaxItemData)
            {
                m_uiReuseGrid.RemoveItem(listData.Count, false, (m_uiReuseGrid.MaxItemData - listData.Count));
            }

            // In the "tw" locale, social entries are set only when their user index appears in the
            // Facebook friend list; the loop index is still used as the row index.
            for (int i = 0; i < listData.Count; ++i)
            {
                // tw 버전은 페이스북에 등록된 친구만 보여준다. 
                if(Game_Setting.Get_Local() == "tw"
                    && m_isSocialFriend)
                {
                    if(Network_Web.Net_FriendManagement.GetInstance().m_stFacebookInfo.m_listFBFriend.Exists(x => x.nUserIndex == listData[i].nUserIndex))
                        setData(listData[i],i);
                }
                else
                {
                    setData(listData[i], i);
                }
            }

            m_uiReuseGrid.UpdateAllItemData();
            m_bOnReachEndCheck = false;
        }

        void setData(Network_Web.Net_FriendManagement.ST_FRIEND_DATA listdata, int index)
        {
            MaguScrollViewItemData.GameFriendData data = SetItemFromList(listdata, index);

            // An index within the grid's current size overwrites that item; a larger one is
            // appended. The loop runs in order, so appends land at the end and the grid grows to
            // match the list.
            if (index < m_uiReuseGrid.MaxItemData)
            {
                m_uiReuseGrid.ReplaceItem(data, index, false);
            }
            else
            {
                m_uiReuseGrid.AddItem(data, false);
            }
        }

        public MaguScrollViewItemData.GameFriendData SetItemFromList(Network_Web.Net_FriendManagement.ST_FRIEND_DATA friendListData, int index)
        {
            MaguScrollViewItemData.GameFriendData data = new MaguScrollViewItemData.GameFriendData();
            data.Index = index;
            data.UserIndex = friendListData.nUserIndex;
            data.Priority = friendListData.nSort;
            data.m_bSocialFriend = m_isSocialFriend;
            data.m_nUserLevel = friendListData.nUserGrade;
            data.m_nStadiumLevel = friendListData.nStadiumLevel;
            data.m_urlPhoto = friendListData.urlKakaoPhoto;                     //< unity www
            data.m_nUserIdx = friendListData.nUserIndex;
            data.m_nTeamIndex = friendListData.nTeamIndex;
            data.m_bSocial = friendListData.bSocialPoint;
            data.m_bPushCheck = friendListData.bPush;
            data.m_nLastPlayTime = friendListData.nLastConnTime;

            // Game friends show their game name. Social friends show the Kakao name, with the game
            // name in parentheses when stadium level is above zero, e.g. "A (B)".
            if (m_isSocialFriend == false)
            {
                data.m_strName = friendListData.strUserName;
            }
            else
            {
                if (data.m_nStadiumLevel > 0)
                {
                    data.m_strName = string.Format("{0} ({1})", friendListData.strKakaoName, friendListData.strUserName);
                }
                else
                {
                    data.m_strName = friendListData.strKakaoName;
                }
            }

            // tw 버전일때 사용할 데이터 셋팅
            if (Game_Setting.Get_Local() == "tw")
            {
                // In the "tw" locale, three goal values are copied into m_nFacebookGoal, which
                // needs at least three slots.
                data.m_nFacebookGoal[0] = friendListData.nGoal1;
                data.m_nFacebookGoal[1] = friendListData.nGoal2;
                data.m_nFacebookGoal[2] = friendListData.nGoal3;
            }

            return data;
        }

        /// <summary>
        /// Used as the request callback in OnReachEnd; rebuilds the whole list from the current
        /// data.
        /// </summary>
        public void Refrash()
        {
            MakeList();
        }

        public void OnReachEnd()
        {
            // Extra reach-end events are ignored while a request is still pending.
            if (m_bOnReachEndCheck)
                return;

            m_bOnReachEndCheck = true;
            // Requests social friend data whatever m_isSocialFriend is set to, and passes Refrash
            // to be called back.
            Network_Web.Net_FriendManagement.GetInstance().m_stKakaoFriendReq.RequestData(false, null, Refrash);
        }

    }
}
