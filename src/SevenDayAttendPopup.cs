/*
 * Fills a daily attendance popup with a seven-day reward row (SDay) and a cumulative reward row
 * (CDay), both read from the user's stored attend data. Start clears the menu button flag, sets
 * the effect panel depth, then runs Set_Title, Set_SDay and Set_CDay in that order. Each row puts
 * a RewardCard prefab under its background slot, lays it out by reward type, and turns on check
 * marks for days already earned. When nTodayCheck is 1, the one shared check-effect object is
 * moved onto today's slot. CallBack_Close builds the gift list and either opens an item acquire
 * box that calls back into CallBack_CloseEvent, or removes the popup. The GameObject name must
 * parse as an int, since it is used as panel depth, popup key and retry key.
 */
using UnityEngine;
using Data_Base;

public class SevenDayAttendPopup : MonoBehaviour
{    
	public UILabel[] m_TitleText;
	public UIPanel	 m_EffectPanel;
	
	public GameObject[] m_SDayCheck;
	public GameObject	m_SDayCheckEffect;
	public UILabel[]	m_SDayText;
	public GameObject[] m_SDayRewardCardBG;
	/// <summary>
	/// Holds up to seven created seven-day cards, indexed by day. The reward arrays in the attend
	/// data must not be longer than this.
	/// </summary>
	private GameObject[] m_SDayRewardCard = new GameObject[7];

	public UILabel[] 	m_CDayText;
	public UISprite[]	m_CDayNum;
	public GameObject[]	m_CDayCheck;
	public GameObject	m_CDayCheckEffect;
	public GameObject[]	m_CDayRewardCardBG;
	private GameObject[] m_CDayRewardCard = new GameObject[7];
	
	void Start()
	{
		Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
		// int.Parse throws FormatException if the object's name is not numeric.
		m_EffectPanel.depth = int.Parse(name);
		
		Set_Title();
		
		Set_SDay();
		Set_CDay();
	}
	
	/// <summary>
	/// Sets both title labels from text keys first. Title 0 is then replaced by the first retry
	/// name of the attend entry whose nAtdIdx equals nSelect, with newlines removed. If no entry
	/// matches, the text-key title stays.
	/// </summary>
	private void Set_Title()
	{
		m_TitleText[0].text	= BpTextResourceManager.GetInstance().GetStringWithKey("QuickMenuPopup_label_01");
		m_TitleText[1].text	= BpTextResourceManager.GetInstance().GetStringWithKey("attend_text2");
		
		Data_Base.UserInfo.ST_ATTEND_DATA tempDB = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData;
		for(int i=0; i<Data_Base.PlayerData.GetInstance().m_AttendData.Count; i++)
		{
			if(Data_Base.PlayerData.GetInstance().m_AttendData[i].nAtdIdx == tempDB.nSelect)
			{
				m_TitleText[0].text = Data_Base.PlayerData.GetInstance().m_AttendData[i].strRetryName[0];
				m_TitleText[0].text = m_TitleText[0].text.Replace("\n", string.Empty);
				break;
			}
		}
	}
	
	private void Set_SDay()
	{
		// The count is reset in the stored data before tempDB is read, so tempDB sees nRetryCount
		// as 0.
		Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData.nRetryCount = 0;
		Data_Base.UserInfo.ST_ATTEND_DATA tempDB = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData;
		
		GameObject tempObj = AssetBundleManager.GetInstance ().LoadAsset_GameObject (string.Format ("c_popup/RewardCard", new object[]{}));
		// A null result triggers one more load of the same prefab path before the loop uses it.
		if (tempObj == null) {
			tempObj = AssetBundleManager.GetInstance ().LoadAsset_GameObject (string.Format ("c_popup/RewardCard", new object[]{}));
		}
		
	
		// The loop length comes from nSDayReward_idx. m_SDayRewardCardBG, m_SDayText, m_SDayCheck
		// and nSDayReward_type are indexed with the same i, so each needs at least that many
		// entries.
		for(int i=0; i<tempDB.nSDayReward_idx.Length; i++)
		{
			if(m_SDayRewardCard[i] == null)
			{
				// The spawn position only matters briefly: the card is reparented right away and
				// reset to local zero with scale one.
				m_SDayRewardCard[i] = Instantiate(tempObj, m_SDayRewardCardBG[i].transform.localPosition, m_SDayRewardCardBG[i].transform.rotation);
				m_SDayRewardCard[i].GetComponent<RewardCard>().DrawAttendCard(tempDB.nSDayReward_type[i], tempDB.nSDayReward_idx[i], 1);
				m_SDayRewardCard[i].transform.parent = m_SDayRewardCardBG[i].transform;
				m_SDayRewardCard[i].GetComponent<BoxCollider>().enabled = false;
				m_SDayRewardCard[i].transform.localScale = Vector3.one;
				m_SDayRewardCard[i].transform.localPosition = Vector3.zero;
						
				// Card rewards (type 2) shrink the background to 0.68. If either item check
				// passes, the name label is hidden and the background sits at y -16 instead of
				// -12. Other types keep full scale and show the name.
				switch(tempDB.nSDayReward_type[i])
				{
				case 2:	//카드
					if(Util.Utility.GetInstance().DB_Use_CardItemCheck(tempDB.nSDayReward_idx[i]) || 
						Util.Utility.GetInstance().DB_Use_EquipItemCheck(tempDB.nSDayReward_idx[i])){
						m_SDayRewardCard[i].GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
						m_SDayRewardCardBG[i].transform.localScale = new Vector3(0.68f, 0.68f, 1.0f);
						m_SDayRewardCardBG[i].transform.localPosition = new Vector3(0.0f, -16.0f, 0.0f);
					}
					else{
						m_SDayRewardCard[i].GetComponent<RewardCard>().m_CardName.gameObject.SetActive(true);
						m_SDayRewardCardBG[i].transform.localScale = new Vector3(0.68f, 0.68f, 1.0f);
						m_SDayRewardCardBG[i].transform.localPosition = new Vector3(0.0f, -12.0f, 0.0f);
					}
				break;
				default:
					m_SDayRewardCard[i].GetComponent<RewardCard>().m_CardName.gameObject.SetActive(true);
					m_SDayRewardCardBG[i].transform.localScale = Vector3.one;
					m_SDayRewardCardBG[i].transform.localPosition = new Vector3(0.0f, -12.0f, 0.0f);
				break;
				}
			}
			else
			{
				// A card kept from an earlier fill is redrawn with DrawRewardCard and re-centred.
				// Its collider and the background layout set at creation are left as they were.
				// Within this class only Start calls Set_SDay.
				m_SDayRewardCard[i].GetComponent<RewardCard>().DrawRewardCard(tempDB.nSDayReward_type[i], tempDB.nSDayReward_idx[i], 1, 0);
				m_SDayRewardCard[i].transform.parent = m_SDayRewardCardBG[i].transform;
				m_SDayRewardCard[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				m_SDayRewardCard[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			}
			
			// Day numbers are one-based, so slot 0 reads "1" followed by the attend_text6 text.
			m_SDayText[i].text = string.Format("{0}{1}", i+1, BpTextResourceManager.GetInstance().GetStringWithKey("attend_text6"));
			
			m_SDayCheck[i].SetActive(false);
			// Slots before nSDayCount are earned. With nSDayCount 3, slots 0 and 1 get plain
			// checks. Slot 2 is today: it gets the check effect at y 10 when nTodayCheck is 1, and
			// a plain check otherwise.
			if(i < tempDB.nSDayCount)
			{
				if(i == tempDB.nSDayCount-1)
				{
					if(Network_Web.Net_Data.GetInstance().nTodayCheck == 1)
					{
						m_SDayCheckEffect.SetActive(true);
						m_SDayCheckEffect.transform.parent = m_SDayRewardCardBG[i].transform;
						m_SDayCheckEffect.transform.localPosition = new Vector3(0.0f, 10.0f, 0.0f);
					}
					else{
						m_SDayCheck[i].SetActive(true);
					}
				}
				else{
					m_SDayCheck[i].SetActive(true);
				}
			}
			
		}
	}
	
	/// <summary>
	/// Fills the cumulative row. It shows the day counter, labels for the 7/14/21/28-day
	/// milestones, and one card per milestone, with checks derived from how many full weeks
	/// nCDayCount covers.
	/// </summary>
	private void Set_CDay()
	{
		Data_Base.UserInfo.ST_ATTEND_DATA tempDB = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData;
		
		// Splits the count into two digit sprites. 23 gives "vip_num_3" for [0] and "vip_num_2"
		// for [1]. A count of 100 or more gives a tens value of 10 or above.
		m_CDayNum[0].spriteName = string.Format("vip_num_{0}",tempDB.nCDayCount%10);
		m_CDayNum[1].spriteName = string.Format("vip_num_{0}",tempDB.nCDayCount/10);
		
		m_CDayText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("attend_text7");
		m_CDayText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("attend_text6");
		m_CDayText[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("attend_text8");
		
		m_CDayText[3].text = string.Format("7{0}", BpTextResourceManager.GetInstance().GetStringWithKey("attend_text9"));
		m_CDayText[4].text = string.Format("14{0}", BpTextResourceManager.GetInstance().GetStringWithKey("attend_text9"));
		m_CDayText[5].text = string.Format("21{0}", BpTextResourceManager.GetInstance().GetStringWithKey("attend_text9"));
		m_CDayText[6].text = string.Format("28{0}", BpTextResourceManager.GetInstance().GetStringWithKey("attend_text9"));
		
		GameObject tempObj = AssetBundleManager.GetInstance ().LoadAsset_GameObject (string.Format ("c_popup/RewardCard", new object[]{}));
		if (tempObj == null) {
			tempObj = AssetBundleManager.GetInstance ().LoadAsset_GameObject (string.Format ("c_popup/RewardCard", new object[]{}));
		}
		
		
		// A value of -1 means fewer than seven days, so no cumulative slot gets a check. A count
		// of 15 gives CDayWeek 2 and CDayWeekCount 1.
		int CDayWeek		= -1;
		int CDayWeekCount   = -1;
		
		if(tempDB.nCDayCount >= 7)
		{
			CDayWeek		= tempDB.nCDayCount / 7;
			CDayWeekCount   = tempDB.nCDayCount % 7;
		}
		
		for(int i=0; i<tempDB.nCDayReward_idx.Length; i++)
		{
			if(m_CDayRewardCard[i] == null)
			{
				m_CDayRewardCard[i] = Instantiate(tempObj, m_CDayRewardCardBG[i].transform.localPosition, m_CDayRewardCardBG[i].transform.rotation);
				m_CDayRewardCard[i].GetComponent<RewardCard>().DrawAttendCard(tempDB.nCDayReward_type[i], tempDB.nCDayReward_idx[i], 1);
				m_CDayRewardCard[i].GetComponent<BoxCollider>().enabled = false;
				m_CDayRewardCard[i].transform.parent = m_CDayRewardCardBG[i].transform;
				m_CDayRewardCard[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			}
			else
			{
				m_CDayRewardCard[i].GetComponent<RewardCard>().DrawAttendCard(tempDB.nCDayReward_type[i], tempDB.nCDayReward_idx[i], 1);
				m_CDayRewardCard[i].transform.parent = m_CDayRewardCardBG[i].transform;
				m_CDayRewardCard[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			}
				
			switch(tempDB.nCDayReward_type[i])
			{
			case 2:	//카드
				if(Util.Utility.GetInstance().DB_Use_CardItemCheck(tempDB.nCDayReward_idx[i]) || Util.Utility.GetInstance().DB_Use_EquipItemCheck(tempDB.nCDayReward_idx[i])){
					// In every case the last milestone card stays at full scale and earlier ones
					// are shrunk to 0.6.
					if(i == tempDB.nCDayReward_idx.Length-1 ){
						m_CDayRewardCard[i].transform.localScale = Vector3.one;
					}else{
						m_CDayRewardCard[i].transform.localScale = new Vector3(0.6f,0.6f,1.0f);
					}
					m_CDayRewardCard[i].GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
				}
				else{
					if(i == tempDB.nCDayReward_idx.Length-1 ){
						m_CDayRewardCard[i].transform.localScale = Vector3.one;
					}else{
						m_CDayRewardCard[i].transform.localScale = new Vector3(0.6f,0.6f,1.0f);
					}
					m_CDayRewardCard[i].GetComponent<RewardCard>().m_CardName.gameObject.SetActive(true);
				}
			break;
			default:
				if(i == tempDB.nCDayReward_idx.Length-1 ){
					m_CDayRewardCard[i].transform.localScale = Vector3.one;
				}else{
					m_CDayRewardCard[i].transform.localScale = new Vector3(0.6f,0.6f,1.0f);
				}
				m_CDayRewardCard[i].GetComponent<RewardCard>().m_CardName.gameObject.SetActive(true);
				// Prepends a colour tag to the name text that DrawAttendCard wrote for non-card
				// rewards.
				m_CDayRewardCard[i].GetComponent<RewardCard>().m_CardName.text = string.Format("[ffff00]{0}", m_CDayRewardCard[i].GetComponent<RewardCard>().m_CardName.text);
			break;
			}
			
			m_CDayCheck[i].SetActive(false);
			// With count 14 (week 2, remainder 0), slot 0 gets a check. Slot 1 gets the effect if
			// today was checked, or a plain check otherwise. With count 15 (remainder 1), slot 1
			// gets a plain check even when today was checked.
			if(CDayWeek != -1)
			{
				if(i == CDayWeek-1)	//오늘 연속출석했다면..
				{
					if(Network_Web.Net_Data.GetInstance().nTodayCheck == 1)
					{
						if(CDayWeekCount == 0)
						{
							m_CDayCheckEffect.SetActive(true);
							m_CDayCheckEffect.transform.parent = m_CDayRewardCardBG[i].transform;
							m_CDayCheckEffect.transform.localPosition = Vector3.zero;
						}
						else{
							m_CDayCheck[i].SetActive(true);
						}
					}
					else
					{
						m_CDayCheck[i].SetActive(true);
					}
				}
				else if(i < CDayWeek-1)	//현재 연속출석보다 낮다면 보여준다.
				{
					m_CDayCheck[i].SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Collects today's rewards into the shared gift list. A seven-day reward is always added when
	/// nSDayCount is positive. A cumulative reward is added only on an exact multiple of seven
	/// days.
	/// </summary>
	private void CallBack_Close()
	{
		Data_Base.UserInfo.ST_ATTEND_DATA tempDB = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData;
		
		if(tempDB.nSDayCount > 0){//반드시 보상 있음
			int SDayCount = tempDB.nSDayCount;
			// Caps the count at 7 so index SDayCount-1 stays within 0..6.
			if(SDayCount > 7)	//방어
				SDayCount = 7;
			
			// The shared list is emptied first, so it holds only this popup's gifts.
			Network_Web.Net_Data.GetInstance().m_RecvGiftList.Clear();
			Data_Base.ST_GIFT_INFO Gift_Info;
			Gift_Info = new Data_Base.ST_GIFT_INFO();
			Gift_Info.Clear();
			
			// Today's reward is entry nSDayCount-1; for a count of 3, that is index 2.
			Gift_Info.nType 		= tempDB.nSDayReward_type[SDayCount-1];
			Gift_Info.nIndex 		= tempDB.nSDayReward_idx[SDayCount-1];
			Gift_Info.nSumCount		= Gift_Info.nCount = tempDB.nSDayReward_count[SDayCount-1];
			
			Network_Web.Net_Data.GetInstance().m_RecvGiftList.Add (Gift_Info);
			
			int CDayWeek = 0;
			// Count 21 adds cumulative entry 2. Count 22, or any count below 7, adds none.
			if(tempDB.nCDayCount >= 7 && tempDB.nCDayCount%7 == 0)
			{
				CDayWeek = tempDB.nCDayCount / 7 - 1;
				
				Gift_Info.Clear();
			
				Gift_Info.nType 		= tempDB.nCDayReward_type[CDayWeek];
				Gift_Info.nIndex 		= tempDB.nCDayReward_idx[CDayWeek];
				Gift_Info.nSumCount		= Gift_Info.nCount = tempDB.nCDayReward_count[CDayWeek];
				
				Network_Web.Net_Data.GetInstance().m_RecvGiftList.Add (Gift_Info);
			}
				
			// Only when today was just checked does the list get shown. The acquire box is opened
			// with CallBack_CloseEvent as its callback, and the flag is cleared before that.
			// Otherwise the popup is removed and the filled list is not displayed here.
			if(Network_Web.Net_Data.GetInstance().nTodayCheck == 1)
			{
				Network_Web.Net_Data.GetInstance().nTodayCheck = 0;
				
				MissionGuerrilla.GetInstance().Check_GuerrillaLobby();
				Util.PopupBox.GetInstance().Set_ItemAcquireBox(Network_Web.Net_Data.GetInstance().m_RecvGiftList, EnumList.eITEM_ACQUIRE.NORMAL_YES, 0, 0, string.Empty, CallBack_CloseEvent);
			}
			else
			{
				Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));	
			}
		}
		else{	//4주간 참가 했지만, 미래 남은 일정에서 보상이 없을 경우
			
			// With no seven-day count there is nothing to grant, so the flag is cleared and the
			// popup is removed.
			Network_Web.Net_Data.GetInstance().nTodayCheck = 0;
			Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
		}
	}
	
	/// <summary>
	/// value is not read. The branch depends only on nSDayCount.
	/// </summary>
	public void CallBack_CloseEvent(int value)
	{
		Data_Base.UserInfo.ST_ATTEND_DATA tempDB = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData;
		
		if(tempDB.nSDayCount >= 7)	//7일차 - 28일차까지 보상 획득 시 다시 도전
		{
			// The key is set on the local copy and the whole struct is stored back before the
			// retry request is sent.
			tempDB.nKey = int.Parse(name);
			Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseAttendData = tempDB;
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_ATDSEVENTDAYSRETRY);
		}
		else
		{
			Network_Web.Net_Data.GetInstance().nTodayCheck = 0;
			MissionGuerrilla.GetInstance().Check_GuerrillaLobby();
			MainLobbyPage.GetInstance().SetPopupStatus(MainLobbyPage.OPEN_EVENT);
		}
		
		// The popup is removed after either branch, including after the retry request.
		Util.PopupBox.GetInstance().DeletePopup (int.Parse(name));
	}
}
