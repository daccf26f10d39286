/*
 * Renders one row of an achievement list and handles that row's reward button. InitAchieveItem
 * picks one of two drawing paths from AchieveManager.instance.isAllComplete. When everything is
 * complete, only the row matching currentLevel is drawn in full. Otherwise, only the entry
 * matching achieves[0] is unlocked and the other rows are greyed out. Both paths fall back to
 * DrawComingSoon for placeholder rows and share DrawRwardInfo for the reward label and icon.
 * ClickRewardButton works on the manager's current achievement: it either requests the reward from
 * the server or opens a shortcut, with a short debounce measured from the last init or accepted
 * click.
 */
using UnityEngine;

public class AchieveItem : MonoBehaviour 
{
	// 달성도 완료
	[SerializeField] UISprite		m_Complete;
	// 보상 이미지
	[SerializeField] UISprite		m_RewardImage;
	// 보상 버튼 커버
	[SerializeField] UISprite		m_RewardButtonCover;
	// 잠금 이미지 ( 미션이 잠겨 있을 때 보여줌 )
	[SerializeField] UISprite		m_LockImage;

	// 보상 서브 박스 이미지
	[SerializeField] UISprite		m_RewardSubBoxImage;	
	// 서브 박스
	[SerializeField] UISprite		m_SubBox;	

	// > 화살표 이미지
	[SerializeField] UISprite		m_Arrow;

	// 인덱스 라벨
	[SerializeField] UILabel		m_Index;
	// 임무 라벨
	[SerializeField] UILabel		m_Mission;
	// 계속 수행 완료 라벨
	[SerializeField] UILabel		m_Continue;

	// 타이틀
	[SerializeField] UILabel		m_Title;
	// 내용
	[SerializeField] UILabel		m_Description;
	// 진행도
	[SerializeField] UILabel		m_Progress;

	// 버튼에 출력될 텍스트
	[SerializeField] UILabel		m_RewardButtonText;

	// 보상 텍스트
	[SerializeField] UILabel		m_RewardText;

	// 보상 버튼
	[SerializeField] UIButtonMessage	m_RewardButton;

	[SerializeField] GameObject		m_ComingSoon;
	
	/// <summary>
	/// Time.time of the last InitAchieveItem call or accepted claim. A press within 0.1 s of it is
	/// ignored; for example, an init at 5.00 followed by a press at 5.05 does nothing.
	/// </summary>
	float							m_ClickDelayTime;

	/// <summary>
	/// Places the mission label to the right of the index label. Its x is the index x plus the
	/// index width plus 10% of the mission label's width; for example, x 20, width 30 and mission
	/// width 50 give 55. Both callers run it right after setting the two labels' text.
	/// </summary>
	private void RepositionMissionLabel()
	{
		float 	x = m_Index.transform.localPosition.x;
		float 	w = m_Index.localSize.x;

		Vector3 pos = m_Mission.transform.localPosition;

		m_Mission.transform.localPosition = new Vector3(x + w + (m_Mission.localSize.x * .1f), pos.y, pos.z);
	}

	// 달성도를 출력해 줌
	private void DrawProgress(EnumList.eACHIEVE type, int currentValue, int targetValue)
	{
		bool isComplete = false;
		
		if(currentValue >= targetValue)
			isComplete = true;

		switch(type)
		{
			// Level-up achievements show a binary 0/1 or 1/1 instead of raw counts. For example,
			// current 3 and target 5 shows "(0/1)", and current 5 and target 5 shows "(1/1)".
			case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_NORMAL:
			case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_SPECIAL:
			case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_RARE:
			case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_PLATINUM:
			case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_ELITE:
			case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_LEGEND:
				
				if(isComplete)
					m_Progress.text = string.Format("({0}/{1})", 1, 1);
				else
					m_Progress.text = string.Format("({0}/{1})", 0, 1);
				
				break;
			default:
				// All other types show the raw counts, for example "(3/5)". A current value above
				// the target is shown as is.
				m_Progress.text = string.Format("({0}/{1})", currentValue, targetValue);
				break;
		}
	}

	private void DrawAllCompleteItem(AchieveInfo info)
	{
		// Only the row whose index equals currentLevel is filled in; every other row becomes a
		// placeholder. Progress is forced to target/target, for example "(10/10)".
		if(info.index.Equals(AchieveManager.instance.currentLevel))
		{
			m_Description.text = info.description;
	
			m_LockImage.gameObject.SetActive(false);
			m_Complete.gameObject.SetActive(true);
			m_RewardButtonCover.gameObject.SetActive(false);
	
			// Level is stored zero-based and shown one-based, so level 0 displays "1".
			m_Index.text = string.Format("{0}", info.level + 1);
			m_Mission.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text28");
			
			RepositionMissionLabel();
	
			m_Title.text = info.title;
	
			m_Progress.text = string.Format("({0}/{1})", info.targetValue, info.targetValue);
			
			DrawRwardInfo(info.rewardType, info.rewardValue, info.rewardCount);
			
			// These two labels may be unassigned, so each is null-checked before it is written.
			if(m_Continue != null)
				m_Continue.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text31");
			if(m_RewardButtonText != null)
				m_RewardButtonText.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text0");
		}
		else
		{
			DrawComingSoon();
		}
	}
			
	private void DrawNotAllCompleteItem(AchieveInfo info)
	{
		// An empty title marks a placeholder row. A null title would throw here.
		if( info.title.Equals(string.Empty) ){

			DrawComingSoon();

		}else{
		
			bool isAccessible = false;
			
			// Reads achieves[0], so the manager's list must contain at least one entry. Only the
			// row matching that entry is unlocked.
			if(info.index.Equals(AchieveManager.instance.achieves[0].index))
				isAccessible = true;
	
			m_Description.text = info.description;
			
			if(isAccessible)
			{
				m_LockImage.gameObject.SetActive(false);
				
				// Both branches hide the button cover; they differ only in whether the complete
				// mark is shown.
				if(info.currentValue >= info.targetValue)
				{
					m_Complete.gameObject.SetActive(true);
					m_RewardButtonCover.gameObject.SetActive(false);
				}
				else
				{
					m_Complete.gameObject.SetActive(false);
					m_RewardButtonCover.gameObject.SetActive(false);
				}
			}
			else
			{
				// A locked row gets the lock image, grey lock and sub-box sprites, and its
				// description newlines replaced with spaces so the text runs on one line.
				m_LockImage.gameObject.SetActive(true);
				m_LockImage.GrayScale(true);
				m_SubBox.GrayScale(true);
				m_Description.text = m_Description.text.Replace("\n", " ");
			}
	
			m_Index.text = string.Format("{0}", info.level + 1);
			m_Mission.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text28");
			
			RepositionMissionLabel();
	
			m_Title.text = info.title;
			
			DrawProgress(info.type, info.currentValue, info.targetValue);
			
			// On locked rows, progress is placed right after the title at title x + title width +
			// 10% of the progress width. On the unlocked row, progress stays where it is, and
			// mission new-icon slot 2 is set to whether the reward can be claimed.
			if(!info.index.Equals(AchieveManager.instance.achieves[0].index))
			{
				float 	x = m_Title.transform.localPosition.x;
				float 	w = m_Title.localSize.x;
	
				Vector3 pos = m_Progress.transform.localPosition;
		
				m_Progress.transform.localPosition = new Vector3(x + w + (m_Progress.localSize.x * .1f), pos.y, pos.z);
			}
			else
			{
				if(info.currentValue >= info.targetValue)
					Network_Web.Net_Data.GetInstance().m_bNewIcon_Mission[2]	= true;
				else
					Network_Web.Net_Data.GetInstance().m_bNewIcon_Mission[2]	= false;
			}
			
			DrawRwardInfo(info.rewardType, info.rewardValue, info.rewardCount);
			
			if(m_Continue != null)
				m_Continue.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text30");
			if(m_RewardButtonText != null)
			{
				// When the reward can be claimed, the button shows the claim text centred with the
				// arrow hidden. Otherwise it shows the shortcut text shifted 15 units right with
				// the arrow visible.
				if(info.currentValue >= info.targetValue)
				{
					m_RewardButtonText.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text0");
					m_RewardButtonText.transform.localPosition = new Vector3(0f, 0f, 0f);
					m_Arrow.alpha = 0f;
				}
				else
				{
					m_RewardButtonText.text = BpTextResourceManager.GetInstance().GetStringWithKey("ui_single_rewardOK_label8");	
					m_RewardButtonText.transform.localPosition = new Vector3(15f, 0f, 0f);
					m_Arrow.alpha = 1f;
				}	
			}		
		}	
	}

	/// <summary>
	/// Hides the row's content labels and images and shows m_ComingSoon if it is assigned. The
	/// complete mark and the button cover keep their current state.
	/// </summary>
	private void DrawComingSoon()
	{
		m_Index.gameObject.SetActive(false);
		m_Mission.gameObject.SetActive(false);
		m_Title.gameObject.SetActive(false);
		m_Progress.gameObject.SetActive(false);
		m_Description.gameObject.SetActive(false);
		m_RewardImage.gameObject.SetActive(false);
		m_RewardText.gameObject.SetActive(false);
		m_LockImage.gameObject.SetActive(false);
		
		if(m_RewardSubBoxImage != null)
			m_RewardSubBoxImage.gameObject.SetActive(false);

		if(m_ComingSoon != null)
			m_ComingSoon.SetActive(true);
	}

	// 보상 정보를 출력해 줌.
	private void DrawRwardInfo(EnumList.eREWARD_TYPE type, int rewardValue, int rewardCount)
	{	
		// The reward type is passed as an int together with the value and count to build the
		// reward text.
		m_RewardText.text = Util.Utility.GetItemBasicName((int)type, rewardValue, rewardCount);
		
		switch (type)
		{
			// Only GUNY and CASH rewards get an icon; every other type hides it.
			case EnumList.eREWARD_TYPE.eREWARD_TYPE_GUNY:
				m_RewardImage.spriteName = string.Format("common_gold_2");
				m_RewardImage.gameObject.SetActive(true);
				break;
			case EnumList.eREWARD_TYPE.eREWARD_TYPE_CASH:
				m_RewardImage.spriteName = string.Format("common_gold_3");
				m_RewardImage.gameObject.SetActive(true);
				break;
			default:
				m_RewardImage.gameObject.SetActive(false);
				break;
		}
	
		
		// Centres text and icon together. The total width is the text width plus 80% of the icon
		// width, the text starts at minus half of that, and the icon sits at the right end. For
		// example, text 100 and icon 50 give a width of 140, text at -70 and icon at 70.
		if(type.Equals(EnumList.eREWARD_TYPE.eREWARD_TYPE_GUNY) ||
			type.Equals(EnumList.eREWARD_TYPE.eREWARD_TYPE_CASH))
		{
			
			float labelW = m_RewardText.localSize.x + (m_RewardImage.localSize.x * .8f);
			float labelX = 0f - (labelW * .5f);

			Vector3 pos = m_RewardText.transform.localPosition;
			
			m_RewardText.transform.localPosition = new Vector3(labelX, pos.y, pos.z);
			
			pos = m_RewardImage.transform.localPosition;
			
			m_RewardImage.transform.localPosition = new Vector3(labelX + labelW, pos.y, pos.z);
		}
		else
		{
			// Without an icon, only the text is centred; for example, width 100 puts it at -50.
			float labelW = m_RewardText.localSize.x;
			float labelX = 0f - (labelW * .5f);

			Vector3 pos = m_RewardText.transform.localPosition;

			m_RewardText.transform.localPosition = new Vector3(labelX, pos.y, pos.z);
		}
	}

	// 항목을 초기화 시켜줌.
	public void InitAchieveItem(AchieveInfo info)
	{	
		if(AchieveManager.instance.isAllComplete)
			DrawAllCompleteItem(info);
		else
			DrawNotAllCompleteItem(info);

		// Starts the click debounce window, so a press in the first 0.1 s after drawing is
		// ignored.
		m_ClickDelayTime = Time.time;
	}
	
	//보상 받기 버튼.
	public void ClickRewardButton()
	{
		AchieveInfo		info;
		
		// Uses the manager's current achievement, not the entry this row was drawn from. A null
		// result makes the click do nothing.
		info = AchieveManager.instance.GetCurrentAchieve();
		
		if(info != null)
		{
			if(info.currentValue >= info.targetValue)
			{
				if(Time.time - m_ClickDelayTime > .1f)
				{
					m_ClickDelayTime	= Time.time;
					
					// The save flag, mission index slots and cleared reward list are all set
					// before the reward request is issued.
					Network_Web.Net_Data.GetInstance().m_bIsAchieveSave = true;
					
					// Writes ten slots, so m_nMissionIndex must hold at least ten. Unused slots
					// are marked -1, and this achievement's index goes in slot 0.
					for(int i = 0;i < 10;i++)
					{
						Network_Web.Net_Data.GetInstance().m_nMissionIndex[i] = -1;
					}
					Network_Web.Net_Data.GetInstance().m_nMissionIndex[0] = info.index;
					
					Network_Web.Net_Data.GetInstance().m_RecvRewardList.Clear();
					Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD);
				}
			}
			else
			{
				// If the achievement is not finished, the click opens the shortcut stored on it.
				MissionShortCutMgr.instance.CallShortCut(info.shortcutType);
			}
		}
		
	}
}
