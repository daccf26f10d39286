/*
 * Builds the challenge-star reward list popup. Init sets the titles and the panel depth, then
 * Init_Rewards takes the reward list from Net_Data, or from PlayerData when that list is empty,
 * and passes it to CreateList, which makes one User_GradeRewardItem row per reward. While building
 * rows, CreateList counts the rewards already claimed. That count then drives the progress label,
 * the star bar and, a tenth of a second later, the scroll bar position. The GameObject's name must
 * parse as an integer, because it serves both as the depth base and as the popup index to delete.
 */
using System.Collections.Generic;
using UnityEngine;
using Data_Base;
using Network_Web;

public class ChallengeStarRewardList : MonoBehaviour
{
    public UILabel m_RewardTitle, m_RewardTitle2, m_RewardProgress;
    public UISprite m_StarProgressBar;
    public UIPanel m_RewardScroll;
    public UIScrollBar m_RewardScrollBar;

    public GameObject m_RewardGrid;

    /// <summary>
    /// Number of rows built by the last CreateList call; Set_ScrollBar_OffsetMove also uses it as
    /// the base of its divisor.
    /// </summary>
    public int m_CountRewardDatas;

    /// <summary>
    /// Count of rewards whose _indexDB is below the server's next reward index, meaning the ones
    /// already claimed; CreateList sets it.
    /// </summary>
    private int m_nNextRewardIdxFromList;

    // Use this for initialization
    public void Init()
    {
        m_RewardScrollBar.value = 0.0f;
        
        m_RewardTitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("CHALLENGE_STAR_REWARD_TITLE");
        m_RewardTitle2.text = BpTextResourceManager.GetInstance().GetStringWithKey("CHALLENGE_STAR_REWARD_TITLE2");

        // The scroll panel sits one depth above the number in the object name, so a name of "5"
        // gives depth 6; a name that is not a number throws.
        m_RewardScroll.depth = int.Parse(name) + 1;

        Init_Rewards();

        // The delay leaves the new rows a moment to settle before the bar moves, and by then
        // Init_Rewards has set the claimed count this call reads.
        Invoke("Set_ScrollBar_OffsetMove", 0.1f);
    }

    void Set_ScrollBar_OffsetMove()
    {
        // Example: with 10 rewards and 3 claimed, the value is 3 / 6.6 ≈ 0.45, which scrolls
        // toward the first unclaimed row.
        m_RewardScrollBar.value = m_nNextRewardIdxFromList / (m_CountRewardDatas - 3.4f);
    }

    public void CallBack_Close()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        int popIdx = int.Parse(name);
        Util.PopupBox.GetInstance().DeletePopup(popIdx);
        // Also deletes the popup stacked at the next index, so it closes together with this list.
        Util.PopupBox.GetInstance().DeletePopup(popIdx + 1);
    }

    public void CreateList(List<PlayerData.stCHALLENGE_STAR_REWARD> list)
    {
        GameObject itemPrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/User_GradeRewardItem"));
        GameObject instantiated = null;
        EnumList.eREWARD_LIST_TYPE nListType = EnumList.eREWARD_LIST_TYPE.CHALLENGE_STAR;

        m_CountRewardDatas = list.Count;

        int lastListIdx = m_CountRewardDatas - 1;
        bool showLine = true;
        bool enableGauge = true;
        bool isReceived = false;

        int nNextChallengeStarIdxDB = Net_Data.GetInstance().m_nNextChallangeStarRewardIndexDB;

        m_nNextRewardIdxFromList = 0;

        int nCountDotBat = PlayerData.GetInstance().m_nTotalCountChallengeStars;

        // Per row, the gauge stays on only while the star total is below that reward's mission
        // count.
        for (int i = 0; i < m_CountRewardDatas; i++)
        {
            instantiated = Instantiate(itemPrefab, Vector3.zero, m_RewardGrid.transform.rotation);
            // set parent
            instantiated.transform.parent = m_RewardGrid.transform;
            instantiated.transform.localScale = Vector3.one;
            instantiated.transform.localPosition = Vector3.zero;

            // showLine starts true and is cleared only at the last index, so every row but the
            // last draws its connecting line.
            if (i == lastListIdx)
            {
                showLine = false;
            }

            if (list[i]._missionCount <= nCountDotBat)
            {
                enableGauge = false;
            }
            else
            {
                enableGauge = true;
            }

            // Example: with next index 4 and rows indexed 1 to 6, rows 1 to 3 are marked received
            // and the claimed count ends at 3, whatever the row order.
            if (list[i]._indexDB < nNextChallengeStarIdxDB)
            {
                isReceived = true;
                m_nNextRewardIdxFromList++;
            }
            else
            {
                isReceived = false;
            }

            instantiated.GetComponent<User_GradeRewardItem>().Set_Item(enableGauge, isReceived, showLine, list[i]._rewardType,
                                            list[i]._rewardValue, list[i]._rewardCount, list[i]._missionCount, nListType);
        }
    }
    
    public void Init_Rewards()
    {
        List<PlayerData.stCHALLENGE_STAR_REWARD> list = Net_Data.GetInstance().m_stChallengeStarRewards;
        // If both lists are empty, nShowIdx becomes -1 below and list[nShowIdx] throws.
        if(list.Count == 0)
        {
            list = PlayerData.GetInstance().GetChallengeStarReward();
        }
        
        CreateList(list);

        // If every reward has been claimed, the index equals list.Count, so the last reward is shown.
        int nShowIdx = Mathf.Min(m_nNextRewardIdxFromList, list.Count - 1);
        m_RewardProgress.text = string.Format("{0}/{1}", PlayerData.GetInstance().m_nTotalCountChallengeStars, list[nShowIdx]._missionCount);

        // Example: 12 of 20 stars gives 0.6 and a bar width of (int)90.6 = 90 out of 151; with
        // zero stars the bar object is hidden instead of resized.
        float fRate = PlayerData.GetInstance().m_nTotalCountChallengeStars / (float)list[nShowIdx]._missionCount;
        if (fRate > 1.0f) fRate = 1.0f;
        if (fRate <= 0) m_StarProgressBar.gameObject.SetActive(false);
        else m_StarProgressBar.width = (int)(151f * fRate);
    }
}
