/*
 * Fills one mission list row, daily by default, from the mission at a given index and decides
 * which of its buttons is live. InItData writes the name, description, progress and reward. It
 * then resets every toggled element before turning on the ones for the mission's state, so a
 * reused row keeps nothing from its last mission. SetActiveReward and SetActiveShortcut show a
 * button and set or clear the function name its UIButtonMessage sends.
 */
using UnityEngine;
using Data_Base;

public class MissionDay : MonoBehaviour {
	public UILabel				m_NoticeName;
	public UILabel              m_UserLineUp;
	public UILabel              m_KBO_Count;
	public UILabel              m_KBO_AllCount;

	public UISprite				m_gold;
	public GameObject			m_Cover;
	public GameObject			m_Check;

	public UILabel m_Reward_text;
	public UILabel m_Shortcut_text;
	public GameObject m_ShortcutBtn, m_GetRewardBtn;

	public UIButtonMessage m_ShortcutBtnMsg, m_GetRewardBtnMsg;

	/// <summary>
	/// Button captions come from the text resource table once, when the row starts.
	/// </summary>
	void Start () {
		m_Reward_text.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text3");
		m_Shortcut_text.text = BpTextResourceManager.GetInstance().GetStringWithKey("ui_single_rewardOK_label8");
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void InItData(GameObject scr, int i, MISSIONTYPE type = MISSIONTYPE.DAILY)
	{
		UISprite refSprite = null;

		ST_ACHIEVE_DATA	missionData = MissionData.GetInstance().Get_MissionTargetArryIndex(type, i);

		m_NoticeName.text	= missionData.strName;
		m_UserLineUp.text	= missionData.strDesc;

		// Progress past the target is capped in the text: 7 of 5 shows (5/5).
		if(missionData.nProgress >= missionData.nTargetCnt){
			m_KBO_Count.text = string.Format("({0}/{1})", missionData.nTargetCnt, missionData.nTargetCnt);
		}else{
			m_KBO_Count.text = string.Format("({0}/{1})", missionData.nProgress, missionData.nTargetCnt);
		}

		m_KBO_AllCount.text	= Util.Utility.GetItemBasicName(missionData.stRewardInfo.nType, missionData.stRewardInfo.nIndex, missionData.stRewardInfo.nCount);
			
		// Reward types 0 and 11 also move the icon, 8 and 10 leave it where it was last placed,
		// and any other type hides it.
		switch(missionData.stRewardInfo.nType)
		{
		case 0:
			m_gold.gameObject.SetActive(true);
			m_gold.transform.localPosition = new Vector3(27f, 11.69f, 0f);
			m_gold.spriteName = string.Format("common_gold_2");
			break;
		case 11:
			m_gold.gameObject.SetActive(true);
			m_gold.transform.localPosition = new Vector3(42f, 10f, 0f);
			m_gold.spriteName = string.Format("common_gold_1");
			break;
		case 8:
			m_gold.gameObject.SetActive(true);
			m_gold.spriteName = string.Format("common_gold_3");
			break;
		case 10:
			m_gold.gameObject.SetActive(true);
			m_gold.spriteName = string.Format("common_gold_4");
			break;
		default:
			m_gold.gameObject.SetActive(false);
			break;
		}

		m_Check.SetActive(true);
		m_Cover.SetActive (false);
		SetActiveReward (false);
		SetActiveShortcut (false);
		m_GetRewardBtn.SetActive (false);

		// Finished and claimed shows the cover and a reward button with no function to call.
		// Finished and unclaimed leaves the button calling CallBackRewardBtn. Unfinished shows the
		// off check icon and the shortcut button.
		if(missionData.nProgress >= missionData.nTargetCnt )
		{
			if(missionData.nCheckReward == 1){
				m_Cover.SetActive (true);
				refSprite = m_Check.GetComponent<UISprite>();
				refSprite.spriteName = "common_check_icon";
				refSprite.MakePixelPerfect();

				SetActiveReward (true, true);
			}else{
				refSprite = m_Check.GetComponent<UISprite>();
				refSprite.spriteName = "common_check_icon";
				refSprite.MakePixelPerfect();

				SetActiveReward (true, false);
			}
		}
		else{
			refSprite = m_Check.GetComponent<UISprite>();
			refSprite.spriteName = "common_check_icon_off";
			refSprite.MakePixelPerfect();

			SetActiveShortcut (true);
		}
	}
	private void SetActiveReward(bool bActive, bool disableToCallback = false)
	{
		m_GetRewardBtn.SetActive (bActive);
		if (disableToCallback) {
			// An empty function name leaves the button visible but sending nothing when clicked.
			m_GetRewardBtnMsg.functionName = "";
		}else{
			m_GetRewardBtnMsg.functionName = "CallBackRewardBtn";
		}
	}
	private void SetActiveShortcut(bool bActive, bool disableToCallback = false)
	{
		m_ShortcutBtn.SetActive (bActive);
		if (disableToCallback) {
			m_ShortcutBtnMsg.functionName = "";
		}else{
			m_ShortcutBtnMsg.functionName = "CallBackShortcutToGoCompleteMission";
		}
	}

}
