using UnityEngine;

namespace MaguScrollViewItemDataDriven
{
    /// <summary>
    /// Feeds the Facebook reward grid: one row per invite goal of the player's Facebook data, with
    /// its reward points and the invites sent so far.
    /// </summary>
    public class FacebookRewardDriven : MonoBehaviour
    {
        NGUIUsage.UIReuseGrid m_uiReuseGrid;

        void Awake()
        {
            m_uiReuseGrid = GetComponentInChildren<NGUIUsage.UIReuseGrid>();
        }

        public void MakeList()
        {
            Data_Base.PlayerData.stFacebookUserData stData = Data_Base.PlayerData.GetInstance().m_stFacebookUserData;

            m_uiReuseGrid.ClearItem(false);
            if (stData.strGoal != null)
            {
                for (int i = 0; i < stData.strGoal.Length; ++i)
                {
                    MaguScrollViewItemData.FacebookRewardData data = new MaguScrollViewItemData.FacebookRewardData();
                    data.Index = i;
                    data.Priority = i;
                    data.m_strGoal = stData.strGoal[i];
                    data.m_nRewardPoint = (stData.nGoalRewardPoint != null && i < stData.nGoalRewardPoint.Length) ? stData.nGoalRewardPoint[i] : 0;
                    data.m_nInvitedCount = stData.nInvitedCount;
                    m_uiReuseGrid.AddItem(data, false);
                }
            }
            m_uiReuseGrid.UpdateAllItemData();
        }
    }
}
