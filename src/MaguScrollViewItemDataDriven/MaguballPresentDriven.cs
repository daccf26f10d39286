/*
 * Fills the gift-recipient popup's reusable grid from the network friend list. Awake requests the
 * list with SetData as the callback, and Start hooks the scroll view's reach-end event so that
 * reaching the bottom asks for more. SetData only looks at list entries it has not seen before,
 * builds a row for each friend with a stadium level above zero, and either replaces or appends
 * grid items. m_bOnReachEndCheck blocks repeated reach-end requests until SetData handles a longer
 * list.
 */
using UnityEngine;
using Network_Web;

namespace MaguScrollViewItemDataDriven
{
    public class MaguballPresentDriven : MonoBehaviour
    {
        public UILabel m_SubTitle;

        NGUIUsage.UIReuseGrid m_uiReuseGrid;

        bool m_bOnReachEndCheck;

        /// <summary>
        /// Position in the friend list where the next SetData pass starts; it counts list entries,
        /// not grid rows.
        /// </summary>
        int m_nNextFriendIndex = 0;

        void Awake()
        {
            m_uiReuseGrid = GetComponentInChildren<NGUIUsage.UIReuseGrid>();

            m_SubTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("PresentPopup_text02");

            Net_FriendManagement.GetInstance().m_stKakaoFriendReq.RequestData(false, SetData, null);
        }

        void Start()
        {
            m_uiReuseGrid.m_reuseScrollView.m_OnReachEnd = OnReachEnd;
        }

        public void SetData()
        {
            // If the completed request returned no friends, the shop switches to its no-friends
            // state.
            if (Net_FriendManagement.GetInstance().m_stKakaoFriendReq.isDone() && Net_FriendManagement.GetInstance().m_listKakaoFriendData.Count <= 0)
            {
                MaguballShop.GetInstance().haveNoKakaoFriend();
            }
            else
            {
				// Work is done only when the list is longer than the grid's current item count,
				// for example 8 friends against 5 items.
				if (m_uiReuseGrid.MaxItemData < Net_FriendManagement.GetInstance().m_listKakaoFriendData.Count)
				{
					// Starts at the first list entry not yet processed, since friends skipped for
					// having no stadium keep rows and list entries from lining up one to one.
					for (int i = m_nNextFriendIndex; i < Net_FriendManagement.GetInstance().m_listKakaoFriendData.Count; ++i)
					{
                        if (Net_FriendManagement.GetInstance().m_listKakaoFriendData[i].nStadiumLevel > 0)
                        {
                            MaguScrollViewItemData.MaguballPresentData getData = SetItemFromListData(Net_FriendManagement.GetInstance().m_listKakaoFriendData[i], i);

                            // The list index doubles as the grid slot: with 3 items, i = 1
                            // replaces slot 1 and i = 3 appends.
                            if (i < m_uiReuseGrid.MaxItemData)
                                m_uiReuseGrid.ReplaceItem(getData, i, false);
                            else
                                m_uiReuseGrid.AddItem(getData, false);
                        }
					}
					// The next pass starts after the entries just handled.
					m_nNextFriendIndex = Net_FriendManagement.GetInstance().m_listKakaoFriendData.Count;
					m_uiReuseGrid.UpdateAllItemData();
                    // Clears the guard so the next reach-end event can request more.
                    m_bOnReachEndCheck = false;

                    m_SubTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("PresentPopup_text01");
				}
            }
        }

        public MaguScrollViewItemData.MaguballPresentData SetItemFromListData(Net_FriendManagement.ST_FRIEND_DATA listData, int index)
        {
            MaguScrollViewItemData.MaguballPresentData mItemData = new MaguScrollViewItemData.MaguballPresentData();

            mItemData.Index = index;
            mItemData.UserIndex = listData.nUserIndex;
            mItemData.Priority = listData.nSort;
            // The displayed name has the form "listName (userName)".
            mItemData.m_strName = (listData.strKakaoName + " (" + listData.strUserName + ")");
            mItemData.m_nStadiumLevel = listData.nStadiumLevel;
            mItemData.m_urlPhoto = listData.urlKakaoPhoto;

            mItemData.m_nTeamIndex = listData.nTeamIndex;

            // A negative team index is clamped to 0 before the logo lookup.
            if (mItemData.m_nTeamIndex < 0)
                mItemData.m_nTeamIndex = 0;

            return mItemData;
        }

        public void OnReachEnd()
        {
            // Further reach-end events are ignored while a request is pending.
            if (m_bOnReachEndCheck)
                return;

            m_bOnReachEndCheck = true;

            // Requests more of the friend list, passing SetData in the third argument instead of
            // the second as Awake does.
            Net_FriendManagement.GetInstance().m_stKakaoFriendReq.RequestData(false, null, SetData);
        }

        public void OnClickClose()
        {
            MaguballShop.GetInstance().hideMaguballPresentPopup();
        }

    }
}
