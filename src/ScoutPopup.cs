/*
 * Runs the scout-report popup from the report list in Net_Data.m_stScoutReportInfo. Start and the
 * two redraw methods draw a batter or pitcher card per report into m_ScoutSlot, cover reports
 * already scouted (nScoutCheck 1), lift slot masks and auto-select the first unscouted report,
 * whose stats and price ScoutCardSelectBtn then shows. Update counts the shared
 * Net_Data.m_nScoutTime down once a second and, at zero, closes the popup and calls
 * NewShopPage.Other_SCOUT. Adding a slot and refreshing go through a confirmation popup whose
 * callback sends the web request. m_bScoutTimeZero pauses the countdown between a refresh request
 * and the next redraw.
 */
using UnityEngine;
using Network_Web;
using EnumList;
using Data_Base;
using Util;
using UIManager;
public class ScoutPopup : MonoBehaviour {

	public GameObject[] m_ScoutSlot;
	public GameObject[] m_ScoutSlotCover;

	/// <summary>
	/// Holds the card object drawn into each report slot. Each entry is destroyed before its slot
	/// is redrawn, so repeated draws never leave two cards in one slot.
	/// </summary>
	GameObject[] m_ScoutInfo = new GameObject[6];

	public GameObject m_ScoutPrevCover;
	public GameObject[] m_ScoutInformation;
	public UILabel[] m_BIState = new UILabel[8];
	public UISprite[]	m_BIStateGage = new UISprite[8];
	
	public UILabel[] m_PIState = new UILabel[8];
	public UILabel[] m_PIStateName = new UILabel[8];
	public UISprite[]	m_PIStateGage = new UISprite[8];
	public UISprite m_ButtonMask;

	/// <summary>
	/// Starts false and is set true by the first selection. Because of this, the automatic pick
	/// made during Start is silent, and every later selection plays the select sound.
	/// </summary>
	public bool m_bPage = false;
	/// <summary>
	/// While true, Update stops counting down. ScoutRefashedEvnet sets it, and DrawScoutCard and
	/// SlotAddReflashed clear it.
	/// </summary>
	bool		m_bScoutTimeZero = false;

	int m_ScoutSelect = 0;
	
	public GameObject[] m_PINameBase;
	public GameObject[] m_PIStateBase;
	public GameObject[] m_PIGageBase;
	
	public UISprite		m_ScoutIcon;
	public UILabel		m_ScoutPrice;
	
	public UILabel[]		m_PlayerNameAndTeam;
	public UISprite 		m_PlayerGrade;
	public UILabel 		m_PlayerEnchant;
	public UILabel 		m_ScoutReflashedTime;
	public UILabel 		m_ScoutReflashedPrice;
	public UISprite 		m_ScoutReflashedPriceType;
	
	public GameObject[] m_SlotMask;
	
	/// <summary>
	/// Starts at 0, so the first Update after opening ticks at once.
	/// </summary>
	float m_fNextTime;
	int   m_Minutes, m_Seconds;
	//----------------------------------------------------------------------
	// singleton
	//----------------------------------------------------------------------
 	static ScoutPopup pInstance = null;

	/// <summary>
	/// Finds the instance by scene search on first use and caches it. OnDestroy clears the cache,
	/// so a later popup is looked up again.
	/// </summary>
	public static ScoutPopup GetInstance(){
		if(pInstance == null){
			pInstance = FindObjectOfType(typeof(ScoutPopup)) as ScoutPopup;
		}
		return pInstance;
	}
	//----------------------------------------------------------------------
	void OnDestroy(){
		if(pInstance != null){
			pInstance = null;
		}
	}

	void Start () {	
		CB_Util.GetInstance().LabelManegement(this.gameObject, "ScoutPopup_label0", 16);

		// Besides drawing the cards, this auto-selects the first unscouted report.
		DrawScoutCard();
		// Mask n is lifted only when the report count exceeds n + 3. With 5 reports, masks 0 and 1
		// hide and mask 2 stays.
		for(int nloop = 0 ; nloop < m_SlotMask.Length; ++nloop)
		{
			if(Net_Data.GetInstance().m_stScoutReportInfo.Count > nloop+3)
			{
				m_SlotMask[nloop].SetActive(false);
			}
				
		}

		m_ButtonMask.GrayScale(true);

		// Shows the refresh cost and its currency sprite, as Net_Data currently holds them.
		m_ScoutReflashedPrice.text = string.Format("{0}", Net_Data.GetInstance().m_nScoutReflashedPrice);
		m_ScoutReflashedPriceType.spriteName = CB_Util.GetInstance().Get_PriceType(Net_Data.GetInstance().m_nScoutReflashedPriceType);

	}
	
	void Update ()
	{
		// Ticks at most once per second of game time, and not while a refresh request is pending.
		if(Time.time > m_fNextTime && !m_bScoutTimeZero)
		{
			m_fNextTime = Time.time + 1;
			// The countdown lives on the shared Net_Data value, so the remaining time outlasts
			// this popup.
			--Net_Data.GetInstance().m_nScoutTime;
			if(Net_Data.GetInstance().m_nScoutTime <= 0)
			{
				Net_Data.GetInstance().m_nScoutTime = 0;				
				// The popup key is this GameObject's name parsed as an integer, so the name must
				// be numeric. The label below still updates in this last tick and shows 00:00.
				Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
				NewShopPage.GetInstance().Other_SCOUT();
			}
			// For example, 125 seconds shows "02:05". Values of an hour or more wrap the minutes,
			// so 3700 shows "01:40".
			m_Minutes = ( Net_Data.GetInstance().m_nScoutTime / 60)%60;
			m_Seconds = ( Net_Data.GetInstance().m_nScoutTime % 60);
			m_ScoutReflashedTime.text = string.Format("{0:00}:{1:00}", m_Minutes, m_Seconds);
		}
	}


	public void DrawScoutCard()
	{
		Data_Base.BatterInfo bat = null;
		Data_Base.PitcherInfo pit = null;

		// Redraws every report slot from the current report list.
		for(int nLen = 0 ; nLen < Net_Data.GetInstance().m_stScoutReportInfo.Count; ++nLen)
		{
			if(m_ScoutInfo[nLen] != null)
			{
				// DestroyImmediate removes the old card at once, so the new one drawn this frame
				// is the only child card in the slot.
				DestroyImmediate(m_ScoutInfo[nLen]);
				m_ScoutInfo[nLen] = null;
			}
			
			if(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nPlayerType == 0)
			{
				bat = PlayerData.GetInstance().GetBatterByIndex(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nPlayerIdx);

				m_ScoutInfo[nLen] = DrawPlayerCard.GetInstance().DrawBatterCard( bat, m_ScoutSlot[nLen].transform, null, 0, true , false, -1, false, true);
			}
			if(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nPlayerType == 1)
			{
				pit = PlayerData.GetInstance().GetPitcherByIndex(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nPlayerIdx);

				m_ScoutInfo[nLen] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_ScoutSlot[nLen].transform, null, 0, true, false, -1, false, true);
			}
			// The cover marks a report that was already scouted. Such slots cannot be selected.
			if(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nScoutCheck == 1)
				m_ScoutSlotCover[nLen].SetActive(true);
			else
				m_ScoutSlotCover[nLen].SetActive(false);

		}

		// A completed redraw ends any pause that a refresh request set.
		m_bScoutTimeZero = false;		
		// Selects the first unscouted report and stops there. The fallback below runs only when
		// every report is scouted or the list is empty.
		for(int nLen = 0 ; nLen < Net_Data.GetInstance().m_stScoutReportInfo.Count; ++nLen)
		{
			if(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nScoutCheck == 0)
			{
				ScoutCardSelectBtn(m_ScoutSlot[nLen]);
				return;
			}
		}

		// With nothing left to scout, only information panel 2 is shown and the grade badge is
		// hidden.
		m_ScoutInformation[0].SetActive(false);
		m_ScoutInformation[1].SetActive(false);
		m_ScoutInformation[2].SetActive(true);
		m_ScoutInformation[3].SetActive(false);

		m_PlayerGrade.gameObject.SetActive(false);
	}


	/// <summary>
	/// Redraws after the report list has been replaced. Every cover is cleared and masks are lifted
	/// first, then DrawScoutCard rebuilds the cards, the covers and the selection.
	/// </summary>
	public void PlayerReflashed()
	{
		for(int nLen = 0 ; nLen < Net_Data.GetInstance().m_stScoutReportInfo.Count; ++nLen)
		{
			if(m_ScoutInfo[nLen] != null)
			{
				DestroyImmediate(m_ScoutInfo[nLen]);
				m_ScoutInfo[nLen] = null;
			}
			m_ScoutSlotCover[nLen].SetActive(false);
		}
		// Uses the same n + 3 rule as Start. This only ever lifts masks and never shows one again.
		for(int nLen = 0 ; nLen < m_SlotMask.Length; ++nLen)
		{
			if(Net_Data.GetInstance().m_stScoutReportInfo.Count > nLen+3)
			{
				m_SlotMask[nLen].SetActive(false);
			}
				
		}
		DrawScoutCard();

		m_ScoutReflashedPrice.text = string.Format("{0}", Net_Data.GetInstance().m_nScoutReflashedPrice);
		m_ScoutReflashedPriceType.spriteName = CB_Util.GetInstance().Get_PriceType(Net_Data.GetInstance().m_nScoutReflashedPriceType);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF08);
	}

	/// <summary>
	/// Redraws after a slot is added. It matches DrawScoutCard except that masks are lifted before
	/// the auto-selection, so the new slot is already unmasked when it is picked.
	/// </summary>
	public void SlotAddReflashed()
	{
		Data_Base.BatterInfo bat = null;
		Data_Base.PitcherInfo pit = null;
		
		for(int nLen = 0 ; nLen < Net_Data.GetInstance().m_stScoutReportInfo.Count; ++nLen)
		{
			if(m_ScoutInfo[nLen] != null)
			{
				DestroyImmediate(m_ScoutInfo[nLen]);
				m_ScoutInfo[nLen] = null;
			}
			
			if(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nPlayerType == 0)
			{
				bat = PlayerData.GetInstance().GetBatterByIndex(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nPlayerIdx);
				if(m_ScoutInfo[nLen] == null)
					m_ScoutInfo[nLen] = DrawPlayerCard.GetInstance().DrawBatterCard( bat, m_ScoutSlot[nLen].transform, null, 0, true , false, -1, false, true);
			}
			if(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nPlayerType == 1)
			{
				pit = PlayerData.GetInstance().GetPitcherByIndex(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nPlayerIdx);
				if(m_ScoutInfo[nLen] == null)
					m_ScoutInfo[nLen] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_ScoutSlot[nLen].transform, null, 0, true, false, -1, false, true);
			}
			if(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nScoutCheck == 1)
				m_ScoutSlotCover[nLen].SetActive(true);
			else
				m_ScoutSlotCover[nLen].SetActive(false);

		}

		m_bScoutTimeZero = false;

		for(int nLen = 0 ; nLen < m_SlotMask.Length; ++nLen)
		{
			if(Net_Data.GetInstance().m_stScoutReportInfo.Count > nLen+3)
			{
				m_SlotMask[nLen].SetActive(false);
			}
				
		}
		// The auto-selection may return early, so the mask loop above has to run before it.
		for(int nLen = 0 ; nLen < Net_Data.GetInstance().m_stScoutReportInfo.Count; ++nLen)
		{
			if(Net_Data.GetInstance().m_stScoutReportInfo[nLen].nScoutCheck == 0)
			{
				ScoutCardSelectBtn(m_ScoutSlot[nLen]);
				return;
			}
		}
		m_ScoutInformation[0].SetActive(false);
		m_ScoutInformation[1].SetActive(false);
		m_ScoutInformation[2].SetActive(true);
		m_ScoutInformation[3].SetActive(false);

		m_PlayerGrade.gameObject.SetActive(false);


	}
	
	/// <summary>
	/// The button's GameObject name is the slot index. It drives both selecting an existing report
	/// and offering to buy the next slot.
	/// </summary>
	public void ScoutCardSelectBtn(GameObject _Button)
	{
		int nNumber = int.Parse (_Button.name);
		
		// An index above the report count is ignored. An index equal to the count is the first
		// slot without a report, which leads to the purchase branch below.
		if(Net_Data.GetInstance().m_stScoutReportInfo.Count < nNumber)
			return;

		if(m_bPage)
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
		m_bPage = true;
		
		// Offers a new slot only while fewer than six reports exist. The price is 100 with four
		// reports, 150 with five, and 50 otherwise. For example, tapping slot 4 with four reports
		// asks for 100.
		if(nNumber >= Net_Data.GetInstance().m_stScoutReportInfo.Count && Net_Data.GetInstance().m_stScoutReportInfo.Count < 6)
		{
			int nPrice = 50;

			if(Net_Data.GetInstance().m_stScoutReportInfo.Count == 4)
			{
				nPrice = 100;
			}else if (Net_Data.GetInstance().m_stScoutReportInfo.Count == 5)
			{
				nPrice = 150;
			}
			Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), 
				                                              BpTextResourceManager.GetInstance().GetStringWithKey("ScoutPopup_text0-1", new object[0]), 
				                                              "common2_icon_caution", string.Empty, 
				                                              ScoutSlotEvent, 
				                                              nPrice, 1);
			return;
			
		}

		// Scouted reports keep the previous selection and its details unchanged.
		if(Net_Data.GetInstance().m_stScoutReportInfo[nNumber].nScoutCheck == 1)
			return;


		m_ScoutSelect = nNumber;
		// Hides the previous slot's highlight before moving it to the new slot.
		if(m_ScoutPrevCover!=null)
			m_ScoutPrevCover.SetActive(false);
		
		// The highlight is the slot's child named "select". Enabling its TweenAlpha starts its
		// fade animation.
		m_ScoutPrevCover = ObjectTools.findChild(m_ScoutSlot[m_ScoutSelect], "select", true);
		m_ScoutPrevCover.SetActive(true);
		m_ScoutPrevCover.GetComponent<TweenAlpha>().enabled = true;
		
		if(Net_Data.GetInstance().m_stScoutReportInfo[m_ScoutSelect].nPlayerType == 0)
		{
			m_ScoutInformation[0].SetActive(true);
			m_ScoutInformation[1].SetActive(false);
			m_ScoutInformation[2].SetActive(false);
			m_ScoutInformation[3].SetActive(true);

			m_PlayerGrade.gameObject.SetActive(true);
			Data_Base.BatterInfo bat = null;
			bat = PlayerData.GetInstance().GetBatterByIndex(Net_Data.GetInstance().m_stScoutReportInfo[m_ScoutSelect].nPlayerIdx);

			
			// SetNameBG maps the grade to a badge sprite.
			SetNameBG(bat.grade);
			// 선수 이름 및 팀
			string sLeftHand = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", bat.hand1-1);
			string sRightHand = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", bat.hand2-1);
			
			m_PlayerNameAndTeam[0].text = string.Format("{0} ({1}{2})", bat.getPlayerName(), sLeftHand, sRightHand);
			// The team value is converted from the database index to the client index before the
			// short team name is looked up.
			int nTeamIndex = Database.GetInstance().GetTeamIndexDBToClient(bat.team);
			m_PlayerNameAndTeam[1].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", nTeamIndex);

			// In integer math, 120 * x / 120 equals x, so each gauge width is the raw stat. For
			// example, pow 85 gives width 85.
			m_BIStateGage[0].width = 120 * bat.pow/120;
			m_BIStateGage[1].width = 120 * bat.con/120;
			m_BIStateGage[2].width = 120 * bat.spd/120;
			m_BIStateGage[3].width = 120 * bat.thro/120;
			m_BIStateGage[4].width = 120 * bat.def/120;
			
			Util.Card_Utill.GetInstance().Get_Stete_Color(m_BIState, null, bat, null, false, string.Empty);
			// 능력치 강화---------------------
			m_PlayerEnchant.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text45", new object[0]), 
			                                     BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_ENCHANT_0", (int)bat.enchant),
			                                     Util.Card_Utill.GetInstance().SetNextGrade(bat.maxGrade, bat.grade));

			
		}
		else if(Net_Data.GetInstance().m_stScoutReportInfo[m_ScoutSelect].nPlayerType == 1)
		{
			m_ScoutInformation[0].SetActive(false);
			m_ScoutInformation[1].SetActive(true);
			m_ScoutInformation[2].SetActive(false);
			m_ScoutInformation[3].SetActive(true);
			
			m_PlayerGrade.gameObject.SetActive(true);
			Data_Base.PitcherInfo pit = null;
			pit = PlayerData.GetInstance().GetPitcherByIndex(Net_Data.GetInstance().m_stScoutReportInfo[m_ScoutSelect].nPlayerIdx);
			SetNameBG(pit.grade);
			// 선수 이름 및 팀
			string sLeftHand = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", pit.hand1-1);
			string sRightHand = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", pit.hand2-1);
			m_PlayerNameAndTeam[0].text = string.Format("{0} ({1}{2})", pit.getPlayerName(), sLeftHand, sRightHand);
			int nTeamIndex = Database.GetInstance().GetTeamIndexDBToClient(pit.team);
			m_PlayerNameAndTeam[1].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", nTeamIndex);

			// The first two pitcher gauges take stamina and control directly as widths.
			m_PIStateGage[0].width = pit.sta;
			m_PIStateGage[1].width = pit.cont;

			//선수 구를 및 능력치
			for(int nLen = 2 ; nLen < 8; ++nLen)
			{
				m_PIGageBase[nLen].SetActive(false);
			}
			
			// Pitch n feeds gauge n + 2 and is shown only when its stat is positive. For example,
			// stats [40, 0, 55] show bases 2 and 4 and leave 3 hidden.
			for(int nLen = 0 ; nLen < pit.ball.Length ; ++nLen)
			{
				if(pit.ball[nLen].stat > 0)
				{
					m_PIGageBase[nLen+2].SetActive(true);
					m_PIStateGage[nLen+2].width = pit.ball[nLen].stat;
				}
			}
			
			Util.Card_Utill.GetInstance().Get_Stete_Color(m_PIState, m_PIStateName, null, pit, false, string.Empty);

			//능력치 강화------------------------------------
			m_PlayerEnchant.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("TeamManagerment_text45", new object[0]), 
			                                              BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_ENCHANT_0", (int)pit.enchant),
			                                              Util.Card_Utill.GetInstance().SetNextGrade(pit.maxGrade, pit.grade));
		}

		// The price sprite and amount come from the selected report itself, not from the refresh
		// price.
		int nPriceType = Net_Data.GetInstance().m_stScoutReportInfo[m_ScoutSelect].nPriceType;
		
		m_ScoutIcon.spriteName = CB_Util.GetInstance().Get_PriceType(nPriceType);
		m_ScoutPrice.text = string.Format("{0}", Net_Data.GetInstance().m_stScoutReportInfo[m_ScoutSelect].nPrice);
		
	}
	/// <summary>
	/// Grades 12, 11 and 4 map to badges 6, 4 and 5, and other grades use their own number. The
	/// else-if chain applies only one mapping, so 11 ends at 4 and is not remapped to 5.
	/// </summary>
	public void SetNameBG(int grade)
	{
		if(grade ==12)
		{
			grade = 6;
		}else if(grade == 11)
		{	
			grade = 4;
		}
		else if(grade == 4)
		{
			grade = 5;
		}
		m_PlayerGrade.spriteName = string.Format("common_level_bg_{0}", grade);	
	}

	/// <summary>
	/// This is the callback for the add-slot confirmation. A value of 0 returns without acting, and
	/// any other value shows the busy indicator and requests the extra slot.
	/// </summary>
	public void ScoutSlotEvent(int value)
	{
		if(value == 0)
			return;
		Indicator.GetInstance().Active();
		Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_SCOUTREPORTADDSLOT);
	}

	public void ScoutBtn ()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		// The selected slot reaches the request only through NewShopPage.m_nScoutSelect, because
		// Web_Request takes just the command.
		NewShopPage.GetInstance().m_nScoutSelect = m_ScoutSelect;
		Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_SCOUTREPORTGETPLAYER);
	}

	public void ScoutReflashedBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
		// Asks for confirmation first. The actual refresh happens in ScoutRefashedEvnet.
		Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), 
		                                              BpTextResourceManager.GetInstance().GetStringWithKey("ScoutPopup_text3-1", new object[0]), 
		                                              "common2_icon_caution", 
		                                              string.Empty, 
		                                              ScoutRefashedEvnet, 
		                                              10, 1);
	}

	/// <summary>
	/// A value of 0 returns without acting. Otherwise the countdown is paused and
	/// m_nScoutReportType is set to 1 before the report info is requested again. The pause lasts
	/// until the next DrawScoutCard or SlotAddReflashed.
	/// </summary>
	public void ScoutRefashedEvnet(int value)
	{
		if(value == 0)
			return;
		Indicator.GetInstance().Active();
		m_bScoutTimeZero = true;
		Net_Data.GetInstance().m_nScoutReportType = 1;
		Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_SCOUTREPORTINFO);
	}
	public void CallBackClose()
	{		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		// Deletes by NewShopPage's buy-popup key, whereas the countdown in Update deletes by this
		// object's numeric name.
		Util.PopupBox.GetInstance().DeletePopup(NewShopPage.GetInstance().m_BuyPopupKey);
	}
}
