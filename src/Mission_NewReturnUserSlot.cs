/*
 * Draws one row of the new/returning-user mission list and handles its reward button. InitControls
 * first resets the row through Clear. It then compares the row's mission index with the manager's
 * currentMissionIdx to draw the row as completed, locked or active, lays out the reward through
 * DrawReward, and sets the button by comparing the row with the manager's active slot.
 * ClickRewardButton reads the slot back from the manager and either posts a reward request or
 * closes the mission window and follows the mission's shortcut.
 */
using UnityEngine;
using Util;
using EnumList;


public class Mission_NewReturnUserSlot : MonoBehaviour {
    
    [SerializeField]
    UISprite        m_Background;
    [SerializeField]
    UISprite        m_Select;
    [SerializeField]
    UISprite        m_Complete;
    [SerializeField]
    UISprite        m_Lock;
    [SerializeField]
    UISprite        m_RewardButton;
    [SerializeField]
    UISprite        m_RewardCover;
    [SerializeField]
    UISprite        m_Arrow;
    [SerializeField]
    UISprite        m_RewardImage;
    [SerializeField]
    UISprite        m_SubBox;
    [SerializeField]
    UILabel         m_Title;
    [SerializeField]
    UILabel         m_Description;
    [SerializeField]
    UILabel         m_Progress;
    [SerializeField]
    UILabel         m_RewardText;
    [SerializeField]
    UILabel         m_RewardBtnText;

    // vars
    private byte    m_MissionIdx;

    public Mission_NewReturnUserSlot() {
    }

    /// <summary>
    /// Blanks the row; the background reference is replaced by this GameObject's own UISprite
    /// rather than the serialized one.
    /// </summary>
    private void Clear() {
        // vars
        m_Background = this.GetComponent<UISprite>();

        m_Complete.alpha = 0.0f;
        m_Lock.alpha = 0.0f;
        m_RewardImage.alpha = 0.0f;
        // The cover starts half transparent, and InitControls later shows or hides its GameObject.
        m_RewardCover.alpha = 0.5f;

        m_Title.text = string.Empty;
        m_Description.text = string.Empty;
        m_Progress.text = string.Empty;
        m_RewardText.text = string.Empty;
        m_RewardBtnText.text = string.Empty;

        // Because 0 is also a real index, a row left blank by the 255 sentinel still reads slot 0
        // when clicked.
        m_MissionIdx = 0;
    

    }

    private void DrawReward(Mission_NewReturnUserMgr.stNewReturnMission info) {
        // reward text
        m_RewardText.text = Utility.GetItemBasicName((int)info.rewardType, info.rewardValue, info.rewardCount);
        // Only GUNY and CASH rewards get an icon; any other type hides it.
        switch (info.rewardType) {
            case eREWARD_TYPE.eREWARD_TYPE_GUNY:
                m_RewardImage.alpha = 1f;
                m_RewardImage.spriteName = string.Format("common_gold_2");
                m_RewardImage.gameObject.SetActive(true);
                break;
            case eREWARD_TYPE.eREWARD_TYPE_CASH:
                m_RewardImage.alpha = 1f;
                m_RewardImage.spriteName = string.Format("common_gold_3");
                m_RewardImage.gameObject.SetActive(true);
                break;
            default:
                m_RewardImage.alpha = 0f;
                m_RewardImage.gameObject.SetActive(false);
                break;
        }

        // reward text position
        if (info.rewardType.Equals(eREWARD_TYPE.eREWARD_TYPE_GUNY) ||
            info.rewardType.Equals(eREWARD_TYPE.eREWARD_TYPE_CASH)) {
            // Centres the text and icon as one group, with the icon counted at 80% of its width.
            // Example: text 100 wide and icon 50 wide give length 140, putting the text at x -70
            // and the icon at x 70.
            float length = m_RewardText.localSize.x + m_RewardImage.localSize.x * 0.8f;
            float textX = 0 - (length * 0.5f);
            Vector3 position = m_RewardText.transform.localPosition;
            m_RewardText.transform.localPosition = new Vector3(textX, position.y, position.z);
            position = m_RewardImage.transform.localPosition;
            m_RewardImage.transform.localPosition = new Vector3(textX + length, position.y, position.z);
        }
        else {
            // Without an icon the text alone is centred; for example, width 100 puts it at x -50.
            float length = m_RewardText.localSize.x;
            float textX = 0 - (length * 0.5f);
            Vector3 position = m_RewardText.transform.localPosition;
            m_RewardText.transform.localPosition = new Vector3(textX, position.y, position.z);
        }
    }

    /// <summary>
    /// Init slot ui
    /// </summary>
    public void InitControls(Mission_NewReturnUserMgr.stNewReturnMission info) {
        Clear();

        // The 255 sentinel leaves the row blank and skips both reward and button drawing.
        if (info.index >= 255) { return; }
        m_MissionIdx = info.index;

        // Rows are ordered by mission index, so a finished row shows total/total whatever progress
        // is stored.
        if (info.index < Mission_NewReturnUserMgr.instance.currentMissionIdx) {
            // 완료 미션
            m_Complete.alpha = 1.0f;
            m_Progress.text = string.Format("({0}/{1})", info.totalValue, info.totalValue);
            m_Progress.alpha = 1f;
            m_Description.alpha = 1.0f;
            m_Title.text = info.title;
            m_Description.text = info.description;
            m_Select.gameObject.SetActive(false);
        }
        else if (info.index > Mission_NewReturnUserMgr.instance.currentMissionIdx) {
            // 잠김 미션
            m_Lock.alpha = 1.0f;
            m_Progress.alpha = 0.0f;
            m_Description.alpha = 0.0f;
            m_Title.text = info.title;
            m_Description.text = string.Empty;
            m_Progress.text = string.Empty;
            m_Background.GrayScale(true);
            m_RewardButton.GrayScale(true);
            m_SubBox.GrayScale(true);
            m_Select.gameObject.SetActive(false);
        }
        else {
            // Displayed progress never exceeds the target; for example, stored 7 of 5 shows (5/5).
            if (info.currentValue >= info.totalValue) {
                m_Progress.text = string.Format("({0}/{1})", info.totalValue, info.totalValue);
            }
            else {
                m_Progress.text = string.Format("({0}/{1})", info.currentValue, info.totalValue);
            }
            m_Progress.alpha = 1f;
            m_Description.alpha = 1.0f;
            m_Title.text = info.title;
            m_Description.text = info.description;
            m_Background.GrayScale(false);
            m_RewardButton.GrayScale(false);
            m_SubBox.GrayScale(false);
            m_Select.gameObject.SetActive(true);
        }

        // draw reward
        DrawReward(info);

        // update buttons
        Mission_NewReturnUserMgr.stNewReturnMission CurrentMission = Mission_NewReturnUserMgr.instance.GetCurrentMissionInfo();
        // Only the row matching the active slot gets a live button. Every other row is covered and
        // uses the same text key as a completed active row.
        if (CurrentMission.index.Equals(info.index)) {
            // A reached target centres the label with no arrow; otherwise the shortcut label sits
            // 15 units right, beside the visible arrow.
            if (info.currentValue >= info.totalValue) {
                if (info.index < Mission_NewReturnUserMgr.instance.currentMissionIdx) {
                    m_RewardCover.gameObject.SetActive(true);
                }
                else {
                    m_RewardCover.gameObject.SetActive(false);
                }
                m_RewardBtnText.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text3");
                m_RewardBtnText.transform.localPosition = new Vector3(0.0f, 0.0f);
                m_Arrow.alpha = 0f;
            }
            else {
                m_RewardCover.gameObject.SetActive(false);
                m_RewardBtnText.text = BpTextResourceManager.GetInstance().GetStringWithKey("ui_single_rewardOK_label8");
                m_RewardBtnText.transform.localPosition = new Vector3(15.0f, 0.0f);
                m_Arrow.alpha = 1f;
            }
        }
        else {
            m_RewardCover.gameObject.SetActive(true);
            m_RewardBtnText.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text3");
            m_RewardBtnText.transform.localPosition = new Vector3(0.0f, 0.0f);
            m_Arrow.alpha = 0f;
        }
    }

    public void ClickRewardButton() {
        // Reads the slot fresh from the manager, so progress made after InitControls drew the row
        // is taken into account.
        Mission_NewReturnUserMgr.stNewReturnMission info = Mission_NewReturnUserMgr.instance.GetMissionInfo(m_MissionIdx % 10);
        // A reached target posts the reward request; otherwise the mission window closes and the
        // stored shortCutType goes to the shortcut manager.
        if (info.currentValue >= info.totalValue) {
            Network_Web.Net_Send.GetInstance().Web_MakePost_LOGIN_NEWCOMBACKMISSIONREWARD();
        }
        else {
            Mission_NewReturnUser.instance.CloseBtn();
            MissionShortCutMgr.instance.CallShortCut(info.shortCutType);
        }
    }
}
