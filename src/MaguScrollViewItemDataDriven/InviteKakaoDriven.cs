/*
 * Fills a reusable grid with invite rows built from Net_FriendManagement's m_listNonMG2UserData.
 * MakeInviteKakao removes grid items beyond the list length, replaces items at existing indexes,
 * appends the rest and then refreshes every row. SetItemFromList maps one friend record to an
 * InviteKakaoData and picks its invite status. InviteKakao then turns that status into a mark and
 * a button state.
 */
using UnityEngine;

namespace MaguScrollViewItemDataDriven
{
    public class InviteKakaoDriven : MonoBehaviour
    {
        NGUIUsage.UIReuseGrid m_uiReuseGrid;

        // Use this for initialization
        void Awake()
        {
            m_uiReuseGrid = GetComponentInChildren<NGUIUsage.UIReuseGrid>();
        }

        public void MakeInviteKakao()
        {
            // Trims the grid to the list length; e.g. 12 grid items and 5 friends removes 7,
            // starting at index 5.
            if(Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData.Count < m_uiReuseGrid.MaxItemData)
            {
                m_uiReuseGrid.RemoveItem(Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData.Count,false, (m_uiReuseGrid.MaxItemData - Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData.Count));
            }

            for (int i = 0; i < Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData.Count;++i )
            {
                MaguScrollViewItemData.InviteKakaoData data = SetItemFromList(Network_Web.Net_FriendManagement.GetInstance().m_listNonMG2UserData[i], i);

                // Existing grid slots are overwritten in place; indexes past the grid's size are
                // appended in order.
                if (i < m_uiReuseGrid.MaxItemData)
                {
                    m_uiReuseGrid.ReplaceItem(data, i, false);
                }
                else
                {
                    m_uiReuseGrid.AddItem(data, false);
                }
            }

            m_uiReuseGrid.UpdateAllItemData();
        }
        
        public MaguScrollViewItemData.InviteKakaoData SetItemFromList(Network_Web.Net_FriendManagement.ST_FRIEND_DATA friendListData, int index)
        {
            MaguScrollViewItemData.InviteKakaoData data = new MaguScrollViewItemData.InviteKakaoData();

            data.Index = index;
            data.UserIndex = friendListData.nUserIndex;
            data.Priority = friendListData.nSort;
            data.m_bMaguUser = friendListData.bMagumagu2013;
            data.m_bDeviceSupport = friendListData.bDeviceSupport;
            data.m_bBlock = friendListData.bBlocked;
            // Formatting with "{0}" turns a null Kakao name into an empty string.
            data.m_strName = string.Format("{0}", friendListData.strKakaoName);
            data.m_urlPhoto = friendListData.urlKakaoPhoto;                 //< unity www

            // Status precedence: blocked or unsupported device comes first, then invited, then
            // selected. For example, a friend who is both invited and blocked gets
            // CANNOT_INVITATION.
            if (data.m_bBlock || !data.m_bDeviceSupport)
            {
                data.m_eInviteResult = MaguScrollViewItemData.InviteKakaoData.eINVITE_KAKAO_TYPE.eINVITE_KAKAO_RESULT_CANNOT_INVITATION;
            }
            else
            {
                if (friendListData.bInvited)        //초대 완료한 친구.
                {
                    data.m_eInviteResult = MaguScrollViewItemData.InviteKakaoData.eINVITE_KAKAO_TYPE.eINVITE_KAKAO_RESULT_COMPLETED;
                }
                else if (friendListData.bSelected)  //현재 초대권 사용 가능한 체크된 친구.
                {
                    data.m_eInviteResult = MaguScrollViewItemData.InviteKakaoData.eINVITE_KAKAO_TYPE.eINVITE_KAKAO_RESULT_CHECK;
                }
                else                                //초대하지 않은 친구.
                {
                    // NONE leaves the row with no mark and an enabled button.
                    data.m_eInviteResult = MaguScrollViewItemData.InviteKakaoData.eINVITE_KAKAO_TYPE.eINVITE_KAKAO_RESULT_NONE;
                }
            }

            return data;
        }
    }
}
