/*
 * Shows a widget for the next challenge-star reward and lets the player claim it. Start hides the
 * widget when Net_Data reports no reward to collect. Otherwise InitRewardInfo finds the reward
 * whose _indexDB matches the server's next index, fills the labels, creates a scaled RewardCard,
 * and sets the disabled flag from the star count. RefreshRewardInfo reruns the same fill, and
 * CallBackGetRewardBtn sends the claim request only while that flag is clear. The static pInstance
 * holds the live widget and is cleared in OnDestroy.
 */
using UnityEngine;
using Data_Base;
using Network_Web;

public class ChallengeStarRewardNotice : MonoBehaviour
{
    /// <summary>
    /// Set to the scene component in Start when empty, and cleared in OnDestroy.
    /// </summary>
    private static ChallengeStarRewardNotice pInstance = null;

    public UILabel m_Title, m_StarAchieveCount, m_RewardItemName, m_RewardItemCount, m_RewardBtn;
    public GameObject m_RewardDisableBtn;
    private GameObject m_RewardCard;
    

    private string m_RewardPopupTitleName;
    private bool m_bDisableGetRewardBtn;

    public static ChallengeStarRewardNotice GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = new ChallengeStarRewardNotice();
        }
        return ChallengeStarRewardNotice.pInstance;
    }

    void Start()
    {
        // 예외처리
        if (pInstance == null)
        {
            pInstance = new ChallengeStarRewardNotice();
            // From here on, GetInstance returns the component that ran Start.
            pInstance = this;
        }

        // 받을 보상이 없을 경우 위젯 닫음
        if (!Net_Data.GetInstance().m_bChallengeStarRewardFlag)
        {
            gameObject.SetActive(false);
            return;
        }
        
        m_RewardPopupTitleName = string.Empty;

        // A null card reference makes this first fill create the card; later refreshes reuse it
        // and do not redraw it.
        m_RewardCard = null;
        m_bDisableGetRewardBtn = false;
        
        InitRewardInfo();
    }

    void OnDestroy()
    {
        pInstance = null;
    }

    public void RefreshRewardInfo()
    {
        InitRewardInfo();
    }

    private void InitRewardInfo()
    {
        System.Collections.Generic.List<PlayerData.stCHALLENGE_STAR_REWARD> list = Net_Data.GetInstance().m_stChallengeStarRewards;
        int nCountRewards = list.Count;

        int nNextChallengeStarIdxDB = Net_Data.GetInstance().m_nNextChallangeStarRewardIndexDB;

        // 다음 획득할 보상 정보
        PlayerData.stCHALLENGE_STAR_REWARD curReward = new PlayerData.stCHALLENGE_STAR_REWARD();
        // If no entry matches the next index, curReward keeps its newly constructed value and the
        // labels below use that value.
        for (int i = 0; i < nCountRewards; i++)
        {
            if (list[i]._indexDB == nNextChallengeStarIdxDB)
            {
                curReward = list[i];
                break;
            }
        }

        ST_GIFT_INFO rewardItem = new ST_GIFT_INFO();
        rewardItem.nType = curReward._rewardType;
        rewardItem.nIndex = curReward._rewardValue;
        rewardItem.nCount = curReward._rewardCount;

        
        m_RewardPopupTitleName = BpTextResourceManager.GetInstance().GetStringWithKey("CHALLENGE_GET_REWARD_TITLE");

        // Init Text
        m_Title.text = BpTextResourceManager.GetInstance().GetStringWithKey("CHALLENGE_REWARD_NOTICE_TITLE");
        Util.Utility.setOffsetForTw(m_Title.transform, 0, -3);

        m_RewardBtn.text = BpTextResourceManager.GetInstance().GetStringWithKey("CHALLENGE_REWARD_NOTICE_BTN");

        // The reward's _rewardValue serves as the key into Database's use-item table to get the
        // item name.
        m_RewardItemName.text = Database.GetInstance().m_stUseItemInfo[rewardItem.nIndex].strName;
        m_RewardItemCount.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text2"), rewardItem.nCount);
        
        if (m_RewardCard == null)
        {
            m_RewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
            // Instantiate replaces the loaded prefab reference with the copy, which is then
            // parented to this widget, placed at a fixed offset and scaled to 40%.
            m_RewardCard = Instantiate(m_RewardCard, transform.localPosition, transform.rotation);

            m_RewardCard.transform.parent = transform;
            m_RewardCard.transform.localPosition = new Vector3(176, -172, 0);
            m_RewardCard.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            m_RewardCard.GetComponent<RewardCard>().DrawRewardCard(rewardItem.nType, rewardItem.nIndex, rewardItem.nCount);
            m_RewardCard.GetComponent<RewardCard>().m_CardName.text = string.Empty;
            // A zero-size collider keeps the small card from catching taps inside the widget.
            m_RewardCard.GetComponent<BoxCollider>().size = Vector3.zero;
        }

        // The disabled flag follows the star count, so a refresh unblocks the claim button
        // once the mission count is reached.
        if (PlayerData.GetInstance().m_nTotalCountChallengeStars < curReward._missionCount)
        {
            m_RewardDisableBtn.SetActive(true);
            m_bDisableGetRewardBtn = true;
        }
        else
        {
            m_RewardDisableBtn.SetActive(false);
            m_bDisableGetRewardBtn = false;
        }

        m_StarAchieveCount.text = string.Format("{0}/{1}", PlayerData.GetInstance().m_nTotalCountChallengeStars, curReward._missionCount);
    }

    public void CallBackGetRewardBtn()
    {
        // While the star total is below the mission count, the tap does nothing and no request is
        // sent.
        if (m_bDisableGetRewardBtn) return;

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CHALLENGE_STAR_REWARD);
    }

    public void CallBackRewardList()
    {
        Util.PopupBox.GetInstance().SetChallengeStarRewardListBox();
    }
}
