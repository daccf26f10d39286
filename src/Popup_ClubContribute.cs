/*
 * Builds the club contribution popup. Start takes the popup key from the object name, raises the
 * reward list one depth above it, fills the fixed labels and the grade progress bar from
 * ClubManager, then creates one reward row per club level-up entry. Closing removes both popup
 * keys.
 */
using UnityEngine;

using NGUIUsage;
using Data_Base;
using Util;

public class Popup_ClubContribute : MonoBehaviour {

	public UILabel[] m_normalLabel;
	public UILabel lbProgress;
	public UIProgressBar m_gradeExpBar;
	public UIPanel m_rewardList;
	public UIGrid m_Grid;

	int m_nKey;
	/// <summary>
	/// Indexed by MyGrade - 1, so grades must be 1 to 6: grade 3 shows "C".
	/// </summary>
	string[] userGradeText = new string[6]
	{  "E", "D", "C", "B", "A", "S" };

	// Use this for initialization
	void Start () {
		m_nKey = int.Parse(this.name);	
		m_rewardList.depth = m_nKey+1;

		Set_normalLabel();
		Set_rewardList();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Set_normalLabel()
	{
		ClubManager cm = PlayerData.GetInstance().getClubManager();
		
		m_normalLabel[0].text = string.Format("공헌보상 획득");
		m_normalLabel[1].text = string.Format("[fff600]게임하기, 실시간 대전 [-]참여 및 [fff600]클럽 기부를 [-]통해 클럽 회원은 [fff600]공헌도[-]를 획득할 수 있습니다.");
		m_normalLabel[2].text = string.Format("클럽공헌");
		m_normalLabel[3].text = string.Format("{0} 등급", userGradeText[cm.MyGrade-1]);		
		m_normalLabel[4].text = string.Format("회원 등급 달성 후 [c0ff00]보상획득[-]을 하지 않고\n[fff600]게임하기, 실시간대전 [-]참여 및 [fff600]클럽 기부[-]시 [ff8400]공헌도를 획득할 수 없습니다.[-]");

		m_gradeExpBar.value = Database.GetInstance().SetClubUserLevelText(null, "", cm.MyGrade, cm.MyExp);
		// The bar value is scaled to a percentage, so 0.45 shows as "45 %".
		lbProgress.text = string.Format("{0} %", m_gradeExpBar.value * 100f);
	}

	void Set_rewardList()
	{
		ClubManager cm = PlayerData.GetInstance().getClubManager();
		
		int max = Database.GetInstance().clubUserLevelUpData.Count;
		int last = max - 1;
		bool bInterval = false;

		GameObject prefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Club_GradeRewardItem");
		GameObject slot = null;

		// Each row shows the reward for level i + 1. Rows below the user's honor level get the
		// second flag, the matching row gets neither, and later rows get the first flag. For honor
		// level 2, rows 0 and 1 are below, row 2 matches, and the rest are later. Every row but
		// the last asks for an interval.
		for (int i = 0; i < max; ++i) {
			
			PlayerData.stLEVEL_UP_PRESENT rewards = PlayerData.GetInstance().GetHonorLevelUpPresent(i+1);
			
			
			slot = Instantiate(prefab, Vector3.zero, m_Grid.transform.rotation);
			slot.transform.parent = m_Grid.transform;
			
			slot.transform.localScale = Vector3.one;
			slot.transform.localPosition = Vector3.zero;
			
			bInterval = true;
			if(i==last) 
				bInterval = false;
			
			if(i == UserInfo.GetInstance().m_stUserInfo.nHonorLevel) 
			{
				slot.GetComponent<User_GradeRewardItem>().Set_ClubItem(false, false, bInterval, rewards._type, rewards._index, rewards._count, i+1);
				
			} else if(i < UserInfo.GetInstance().m_stUserInfo.nHonorLevel) {
				
				slot.GetComponent<User_GradeRewardItem>().Set_ClubItem(false, true, bInterval, rewards._type, rewards._index, rewards._count, i+1);
				
			} else {
				
				slot.GetComponent<User_GradeRewardItem>().Set_ClubItem(true, false, bInterval, rewards._type, rewards._index, rewards._count, i+1);
				
			}			
		}
	}

	/// <summary>
	/// Deletes the key one above this popup's own key, then its own key.
	/// </summary>
	public void CallBack_Close()
	{
		PopupBox.GetInstance().DeletePopup(m_nKey+1);
		PopupBox.GetInstance().DeletePopup(m_nKey);
	}

}
