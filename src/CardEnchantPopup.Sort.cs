/*
 * Shows a card enchant popup's sorting and equipment views: it fills pitcher record labels,
 * re-sorts the owned-card lists when a sort option is picked, checks how many material slots are
 * filled, and builds the equipment scroll list. A sort pick runs SelectSortType, then
 * setSortPlayer, then (after the first time) cardScrollReflash, and the slot backgrounds are
 * renamed to match the new list order. The shared flag m_bPage is false until setSortPlayer first
 * finishes; while it is false, sounds stay silent and the scroll rebuild is skipped. The equipment
 * code first tallies owned items per part with SetPlayerEquipCount, and both SetPlayerEquipList
 * and InitHaveItemList read those tallies. The equipment list is ordered by the instance comparer
 * Sort, which reads m_nSortType_equip and m_nSelectSort_equip and can reset m_nSelectSort_equip.
 */
using System;
using UnityEngine;
using Data_Base;
using Util;
using UIManager;
using LitJson;

public partial class CardEnchantPopup : MonoBehaviour {
	/// <summary>
	/// Writes 16 records for record set 2 into labels 0–15, then the same 16 records for set 0 into
	/// labels 16–31. The record order in each block (ERA, GAME, O, W, L, HLD, SV, K, CG, CB, WHIP,
	/// BB, HBP, HR, H, R) must match the label layout.
	/// </summary>
	private void SetSinglePitcherInfo() {
		PitcherInfo pitcher = m_Card_Utill.m_stEnchantData.pitcher;
		// "{0:N2}" gives two decimals, so an ERA of 3.5 shows as "3.50"; WHIP uses plain "{0}", so
		// its digits depend on the value's own ToString.
		m_Record_Value[0].text = string.Format("{0:N2}", pitcher.Get_RecordERA(2));
		m_Record_Value[1].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.GAME, 2));
		// The O record goes through InningString for display instead of being printed as a raw
		// number.
		m_Record_Value[2].text = string.Format("{0}", m_Utility.InningString(pitcher.Get_Record(EnumList.PIT_RECORD.O, 2)));
		m_Record_Value[3].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.W, 2));
		m_Record_Value[4].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.L, 2));
		m_Record_Value[5].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.HLD, 2));
		m_Record_Value[6].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.SV, 2));
		m_Record_Value[7].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.K, 2));
		m_Record_Value[8].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.CG, 2));
		m_Record_Value[9].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.CB, 2));
		m_Record_Value[10].text = string.Format("{0}", pitcher.Get_RecordWHIP(2));
		m_Record_Value[11].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.BB, 2));
		m_Record_Value[12].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.HBP, 2));
		m_Record_Value[13].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.HR, 2));
		m_Record_Value[14].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.H, 2));
		m_Record_Value[15].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.R, 2));

		m_Record_Value[16].text = string.Format("{0:N2}", pitcher.Get_RecordERA(0));
		m_Record_Value[17].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.GAME, 0));
		m_Record_Value[18].text = string.Format("{0}", m_Utility.InningString(pitcher.Get_Record(EnumList.PIT_RECORD.O, 0)));
		m_Record_Value[19].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.W, 0));
		m_Record_Value[20].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.L, 0));
		m_Record_Value[21].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.HLD, 0));
		m_Record_Value[22].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.SV, 0));
		m_Record_Value[23].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.K, 0));
		m_Record_Value[24].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.CG, 0));
		m_Record_Value[25].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.CB, 0));
		m_Record_Value[26].text = string.Format("{0}", pitcher.Get_RecordWHIP(0));
		m_Record_Value[27].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.BB, 0));
		m_Record_Value[28].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.HBP, 0));
		m_Record_Value[29].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.HR, 0));
		m_Record_Value[30].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.H, 0));
		m_Record_Value[31].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.R, 0));
	}

	/// <summary>
	/// Uses the same 16-record order for record set 3 and continues into labels 32–47, so
	/// m_Record_Value needs at least 48 entries.
	/// </summary>
	private void SetBattlePitcherInfo() {
		PitcherInfo pitcher = m_Card_Utill.m_stEnchantData.pitcher;
		m_Record_Value[32].text = string.Format("{0:N2}", pitcher.Get_RecordERA(3));
		m_Record_Value[33].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.GAME, 3));
		m_Record_Value[34].text = string.Format("{0}", m_Utility.InningString(pitcher.Get_Record(EnumList.PIT_RECORD.O, 3)));
		m_Record_Value[35].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.W, 3));
		m_Record_Value[36].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.L, 3));
		m_Record_Value[37].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.HLD, 3));
		m_Record_Value[38].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.SV, 3));
		m_Record_Value[39].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.K, 3));
		m_Record_Value[40].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.CG, 3));
		m_Record_Value[41].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.CB, 3));
		m_Record_Value[42].text = string.Format("{0}", pitcher.Get_RecordWHIP(3));
		m_Record_Value[43].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.BB, 3));
		m_Record_Value[44].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.HBP, 3));
		m_Record_Value[45].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.HR, 3));
		m_Record_Value[46].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.H, 3));
		m_Record_Value[47].text = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.R, 3));
	}

	/// <summary>
	/// Plays no sound while m_bPage is still false, so the first sort, which runs before
	/// setSortPlayer sets the flag, stays silent.
	/// </summary>
	public void SortSound() {
		if(m_bPage) {
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
		}
	}

	public void SelectSortType() {
		if(m_bPage) {
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		}
		// Turns the indicator on here; setSortPlayer turns it off at its end.
		m_Indicator.Active();

		// Finds which of the first six tempStr entries equals the popup's current text and keeps
		// that position as mSelectSortType. If none of the six matches, the previous sort type
		// stays and that sort runs again.
		int count = 0;
		for(count = 0; count < 6; count++) {
			if(m_nTabSelect == (int)CM_TAB.LEVEL) {
				if(tempStr[count] == m_PopupList.value) {
					m_PopupList.value = tempStr[count];
					mSelectSortType = count;
					break;
				}
			}
			else {
				if(tempStr[count] == m_PopupList.value) {
					m_PopupList.value = tempStr[count];
					mSelectSortType = count;
					break;
				}
			}
		}

		// Sorting must come before the renaming below, because each name is set to a card's
		// position in the freshly sorted list.
		setSortPlayer();

		int idx = 0;
		int nIdx = 0;
		int nType = 0;
		BatterInfo stBat;
		PitcherInfo stPit;

		// For each card in the sorted list, finds the slot whose serial matches it and renames
		// that slot's background to the card's new index. For example, a slotted card that moved
		// to position 7 gets a background named "7".
		if(m_nTabSelect == (int)CM_TAB.LEVEL) {
			for(count = 0; count < m_TeamData.m_HaveList3.Count; count++) {
				nIdx = m_TeamData.m_HaveList3[count].nIndex;
				nType = m_TeamData.m_HaveList3[count].nType;

				// nType picks the lookup: 0 uses GetBatterByIndex, 1 uses GetPitcherByIndex, and 2
				// uses the staff or cheer lookups below. Any other value renames nothing.
				if(nType == 0) {
					stBat = m_PlayerData.GetBatterByIndex(nIdx,m_TeamData.m_HaveList3[count].pHave);;
					// Stops at the first matching slot. The loop runs to m_LvCard_BG.Length, so
					// the slot array must have at least that many entries.
					for(idx = 0; idx < m_LvCard_BG.Length; idx++) {
						if(stBat.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
							m_LvCard_BG[idx].name = count.ToString();
							break;
						}
					}
				}
				else if(nType == 1) {
					stPit = m_PlayerData.GetPitcherByIndex(nIdx,m_TeamData.m_HaveList3[count].pHave);
					for(idx = 0; idx < m_LvCard_BG.Length; idx++) {
						if(stPit.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
							m_LvCard_BG[idx].name = count.ToString();
							break;
						}
					}
				}
			
				if(nType == 2) {
					// Inside type 2, an index below 800000 is looked up as staff and one at 800000
					// or above as cheer; for example, 799999 is staff and 800000 is cheer.
					if(nIdx < 800000) {
						StaffInfo stStaff = m_PlayerData.GetStaffByIndex(nIdx,m_TeamData.m_HaveList3[count].pHave);
						for(idx = 0; idx < m_LvCard_BG.Length; idx++) {
							if(stStaff.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
								m_LvCard_BG[idx].name = count.ToString();
								break;
							}
						}
					}
					else {
						CheerInfo stCheer = m_PlayerData.GetCheerByIndex(nIdx, m_TeamData.m_HaveList3[count].pHave);
						for(idx = 0; idx < m_LvCard_BG.Length; idx++) {
							if(stCheer.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
								m_LvCard_BG[idx].name = count.ToString();
								break;
							}
						}
					}
				}
			}
		}
		else if(m_nTabSelect == (int)CM_TAB.GRADE) {
			// The GRADE tab walks m_HaveList4 and renames m_NewGradeCard_BG; any tab other than
			// the three handled here renames nothing.
			for(count = 0; count < m_TeamData.m_HaveList4.Count; count++) {
				nIdx = m_TeamData.m_HaveList4[count].nIndex;
				nType = m_TeamData.m_HaveList4[count].nType;

				if(nType == 0) {
					stBat = m_PlayerData.GetBatterByIndex(nIdx,m_TeamData.m_HaveList4[count].pHave);
					for(idx = 0; idx < m_NewGradeCard_BG.Length; idx++) {
						if(stBat.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
							m_NewGradeCard_BG[idx].name = count.ToString();
							break;
						}
					}
				}
				else if(nType == 1) {
					stPit = m_PlayerData.GetPitcherByIndex(nIdx,m_TeamData.m_HaveList4[count].pHave);
					for(idx = 0; idx < m_NewGradeCard_BG.Length; idx++) {
						if(stPit.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
							m_NewGradeCard_BG[idx].name = count.ToString();
							break;
						}
					}
				}
			
				if(nType == 2) {
					if(nIdx < 800000) {
						StaffInfo stStaff = m_PlayerData.GetStaffByIndex(nIdx,m_TeamData.m_HaveList4[count].pHave);
						for(idx = 0; idx < m_NewGradeCard_BG.Length; idx++) {
							if(stStaff.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
								m_NewGradeCard_BG[idx].name = count.ToString();
								break;
							}
						}
					}
					else {
						CheerInfo stCheer = m_PlayerData.GetCheerByIndex(nIdx, m_TeamData.m_HaveList4[count].pHave);
						for(idx = 0; idx < m_NewGradeCard_BG.Length; idx++) {
							if(stCheer.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
								m_NewGradeCard_BG[idx].name = count.ToString();
								break;
							}
						}
					}
				}
			}		
		}
		else if(m_nTabSelect == (int)CM_TAB.GRADE2) {
			// GRADE2 also walks m_HaveList4 but renames m_GradeCard_BG instead.
			for(count = 0; count < m_TeamData.m_HaveList4.Count; count++) {
				nIdx = m_TeamData.m_HaveList4[count].nIndex;
				nType = m_TeamData.m_HaveList4[count].nType;

				if(nType == 0) {
					stBat = m_PlayerData.GetBatterByIndex(nIdx,m_TeamData.m_HaveList4[count].pHave);
					for(idx = 0; idx < m_GradeCard_BG.Length; idx++) {
						if(stBat.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
							m_GradeCard_BG[idx].name = count.ToString();
							break;
						}
					}
				}
				else if(nType == 1) {
					stPit = m_PlayerData.GetPitcherByIndex(nIdx,m_TeamData.m_HaveList4[count].pHave);
					for(idx = 0; idx < m_GradeCard_BG.Length; idx++) {
						if(stPit.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
							m_GradeCard_BG[idx].name = count.ToString();
							break;
						}
					}
				}
			
				if(nType == 2) {
					if(nIdx < 800000) {
						StaffInfo stStaff = m_PlayerData.GetStaffByIndex(nIdx,m_TeamData.m_HaveList4[count].pHave);
						for(idx = 0; idx < m_GradeCard_BG.Length; idx++) {
							if(stStaff.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
								m_GradeCard_BG[idx].name = count.ToString();
								break;
							}
						}
					}
					else {
						CheerInfo stCheer = m_PlayerData.GetCheerByIndex(nIdx, m_TeamData.m_HaveList4[count].pHave);
						for(idx = 0; idx < m_GradeCard_BG.Length; idx++) {
							if(stCheer.serial_idx == m_Card_Utill.m_stEnchantData.slot[idx]) {
								m_GradeCard_BG[idx].name = count.ToString();
								break;
							}
						}
					}
				}
			}		
		}
	}

	/// <summary>
	/// Sorts m_HaveList3, m_HaveList4 and m_HaveList5 with the same comparer, chosen by
	/// mSelectSortType 0 to 5; any other value leaves them unsorted. List.Sort is not stable, so
	/// cards that compare equal can swap places between sorts.
	/// </summary>
	public void setSortPlayer() {
		switch(mSelectSortType)
		{
			case 0 :
				m_TeamData.m_HaveList3.Sort(TeamData.sortGrade1_Mat);
				m_TeamData.m_HaveList4.Sort(TeamData.sortGrade1_Mat);
				m_TeamData.m_HaveList5.Sort(TeamData.sortGrade1_Mat);
				break;
			case 1 :
				m_TeamData.m_HaveList3.Sort(TeamData.sortGrade2_Mat);
				m_TeamData.m_HaveList4.Sort(TeamData.sortGrade2_Mat);
				m_TeamData.m_HaveList5.Sort(TeamData.sortGrade2_Mat);
				break;
			case 2 :
				m_TeamData.m_HaveList3.Sort(TeamData.sortTeam);
				m_TeamData.m_HaveList4.Sort(TeamData.sortTeam);
				m_TeamData.m_HaveList5.Sort(TeamData.sortTeam);
				break;
			case 3 :
				m_TeamData.m_HaveList3.Sort(TeamData.sortPosition);
				m_TeamData.m_HaveList4.Sort(TeamData.sortPosition);
				m_TeamData.m_HaveList5.Sort(TeamData.sortPosition);
				break;
			case 4 :
				m_TeamData.m_HaveList3.Sort(TeamData.sortYear);
				m_TeamData.m_HaveList4.Sort(TeamData.sortYear);
				m_TeamData.m_HaveList5.Sort(TeamData.sortYear);
				break;
			case 5 :
				m_TeamData.m_HaveList3.Sort(TeamData.sortLevel);
				m_TeamData.m_HaveList4.Sort(TeamData.sortLevel);
				m_TeamData.m_HaveList5.Sort(TeamData.sortLevel);
				break;
		}
		// The first call only sorts, because m_bPage is still false; from then on, every sort also
		// rebuilds the visible scroll.
		if(m_bPage == true)	cardScrollReflash();

		m_bPage = true;
		m_Indicator.Disabled();
	}

	/// <summary>
	/// Activates all three tab panels before rebuilding the selected tab's scroll and its values,
	/// then hides them and shows only m_TabPanel[m_nTabSelect]. This relies on the tab values 0 to
	/// 2 indexing that array. When the enchant nType is 2, the rebuild is skipped and the panels
	/// stay as just activated.
	/// </summary>
	private void cardScrollReflash() {
		for(int count = 0; count < 3; count++)	m_TabPanel[count].SetActive(true);
		if(m_Card_Utill.m_stEnchantData.nType != 2) {
			if(m_nTabSelect == (int)CM_TAB.LEVEL) {
				InitLevelUpScroll(false);
				SetExp();
			}
			else if(m_nTabSelect == (int)CM_TAB.GRADE) {
				InitNewGradeScroll(false);
				SetNewGrade();
			}
			else if(m_nTabSelect == (int)CM_TAB.GRADE2) {
				InitGradeScroll(false);
				SetGrade();
			}

			for(int count = 0; count < 3; count++)	m_TabPanel[count].SetActive(false);
			m_TabPanel[m_nTabSelect].SetActive(true);
		}
		m_Indicator.Disabled();
	}

	public void CallBackReturnBtn() {
		// Hands back navigation to the shared top frame.
		Frame_Top.GetInstance().returnButton();
	}

	/// <summary>
	/// Plays the click sound and always passes 1, so DirectEvent always goes through to the shop.
	/// </summary>
	public void clickButton_Direct() {
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		DirectEvent(1);
	}

	/// <summary>
	/// A value of 0 does nothing. Otherwise it clears the enchant selection, flags the shop page
	/// with m_nShopStart[1] reset to 0, switches the view to SHOP, and removes this popup's two
	/// entries, m_nKey and m_nKey + 1.
	/// </summary>
	void DirectEvent(int value) {
		if(value == 0)	return;

		m_Indicator.Active();
		m_Card_Utill.m_stEnchantData.Clear();
		m_MenuDirector.m_bShopPage = true;
		m_MenuDirector.m_nShopStart[1] = 0;
		m_ViewManager.ChangeView(eMANU.SHOP);
		PopupBox.GetInstance().DeletePopup(m_nKey);
		PopupBox.GetInstance().DeletePopup(m_nKey + 1);
	}

	public bool WarningBox_TypeA(int nMaxLevel) {
		// Always returns false, whatever nMaxLevel is.
		return false;
	}

	/// <summary>
	/// Counts the filled m_LvCard slots and returns true at 10 or more, a fixed limit that doesn't
	/// depend on the array length. For example, 10 filled out of 12 gives true.
	/// </summary>
	public bool WarningBox_TypeB() {
		int counter = 0;
		int loopCount = 0;
		for(loopCount = 0; loopCount < m_LvCard.Length; ++loopCount) {
			if(m_LvCard[loopCount] != null)
				counter++;
		}
		if(counter >= 10)	return true;

		return false;
	}

	/// <summary>
	/// Returns true when every m_NewGradeCard slot is filled: 4 of 4 gives true and 3 of 4 gives
	/// false. An empty array gives 0 &gt;= 0, so it also returns true.
	/// </summary>
	public bool WarningBox_TypeC() {
		int counter = 0;
		int loopCount;
		for(loopCount = 0; loopCount < m_NewGradeCard.Length; ++loopCount) {
			if(m_NewGradeCard[loopCount] != null)
				counter++;
		}
		if(counter >= m_NewGradeCard.Length)	return true;

		return false;
	}

	/// <summary>
	/// Returns true when no slot is filled, or when fewer are filled than Get_MatCnt needs for the
	/// target's grade. The grade is the batter's when nType is BAT and the pitcher's otherwise. For
	/// example, if Get_MatCnt gives 3, then 2 filled returns true and 3 filled returns false.
	/// </summary>
	public bool WarningBox_TypeD() {
		int counter = 0;
		int loopCount;
		for(loopCount = 0; loopCount < m_NewGradeCard.Length; ++loopCount) {
			if(m_NewGradeCard[loopCount] != null)
				counter++;
		}
		if(counter <= 0)		return true;
		if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT) {
			if(counter < m_Card_Utill.Get_MatCnt(m_Card_Utill.m_stEnchantData.batter.grade))	return true;
		}
		else {
			if(counter < m_Card_Utill.Get_MatCnt(m_Card_Utill.m_stEnchantData.pitcher.grade))	return true;
		}

		return false;
	}

	/// <summary>
	/// Same full-slot check as WarningBox_TypeC, applied to m_GradeCard.
	/// </summary>
	public bool WarningBox_TypeE() {
		int counter = 0;
		int loopCount;
		for(loopCount = 0; loopCount < m_GradeCard.Length; ++loopCount) {
			if(m_GradeCard[loopCount] != null)
				counter++;
		}
		if(counter >= m_GradeCard.Length)		return true;

		return false;
	}

	/// <summary>
	/// Same too-few-materials check as WarningBox_TypeD, applied to m_GradeCard.
	/// </summary>
	public bool WarningBox_TypeF() {
		int counter = 0;
		int loopCount;
		for(loopCount = 0; loopCount < m_GradeCard.Length; ++loopCount) {
			if(m_GradeCard[loopCount] != null)
				counter++;
		}
		
		if(counter <= 0)		return true;
		
		if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT) {
			if(counter < m_Card_Utill.Get_MatCnt(m_Card_Utill.m_stEnchantData.batter.grade))	return true;
		}
		else {
			if(counter < m_Card_Utill.Get_MatCnt(m_Card_Utill.m_stEnchantData.pitcher.grade))	return true;
		}

		return false;
	}

	/// <summary>
	/// Refills the equipment sort popup with four labels: the first three come from the keyed array
	/// and the fourth is replaced by the Equip_Sort text. The keyed array must therefore have at
	/// least four entries. It then hides m_Popup and runs the equipment setup, with SetFilter(0)
	/// last.
	/// </summary>
	public void InitEquipData() {
		if(m_UIPopupList_equip != null) {
			m_UIPopupList_equip.Clear();
			string[] Equipsorting = m_BpText.GetStringArrayWithKey("TeamManagerment_text47_1",4);
			Equipsorting[3] = m_BpText.GetStringWithKey("Equip_Sort");
			for(int i = 0; i < 4; i++) {
				m_UIPopupList_equip.AddItem(Equipsorting[i]);
			}
			m_UIPopupList_equip.value = Equipsorting[0];
		}
		m_Popup.SetActive(false);
		
		InitHaveItem();
		SetModel();
		SetPlayerEquipList(); // 모델 선택에 따른 장비 비활성화
		SetPlayerState();
		SetFilter(0);
	}

	// 보유 장비 갯수 초기화
	public void InitHaveItem() {
		// Shows owned items over capacity; for example, 23 items with nEquipSlot 40 shows "23/40".
		int count = m_UserInfo.m_stTotalEquipHaveList_new.Count;
		m_ItemSlotMax.text = string.Format("{0}/{1}",count,m_UserInfo.m_stUserInfo.nEquipSlot);
	}

	// 현재 보유중인 장비 리스트 설정
	public void InitHaveItemList() {
		int i = 0;
		
		// Refreshes the per-part tallies first, because the single-part row count below is derived
		// from them.
		SetPlayerEquipCount(); // 해당 장비 갯수 확인

		bool bBatterMode = m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT ? true : false;
		
		// Each row holds two cards, so the row count is the item count divided by two, rounded up:
		// 7 items give 3 + 1 = 4 rows.
		int nCount = m_UserInfo.m_stTotalEquipHaveList_new.Count/2 + m_UserInfo.m_stTotalEquipHaveList_new.Count%2;
		bool bEquipUse = false;
		// A non-negative m_nSortType_equip narrows the list to one part. The row count comes from
		// that part's tally, and the matching batter or pitcher list is sorted with Sort, which
		// puts that part first. If the main player already wears that part (index above 0), nCount
		// becomes 0, so only the worn item appears.
		if(m_nSortType_equip >= 0) {
			if(bBatterMode) {
				if(m_MainBat.m_equipData_new.nIndex[m_nSortType_equip] > 0) {
					bEquipUse = true;
				}

				nCount = m_nBatPartsCount[m_nSortType_equip]/2 + m_nBatPartsCount[m_nSortType_equip]%2;
				m_UserInfo.m_stBatEquipHaveList_new.Sort(this.Sort);
			}
			else {
				if(m_MainPit.m_equipData_new.nIndex[m_nSortType_equip] > 0)	bEquipUse = true;
				nCount = m_nPitPartsCount[m_nSortType_equip]/2 + m_nPitPartsCount[m_nSortType_equip]%2;
				m_UserInfo.m_stPitEquipHaveList_new.Sort(this.Sort);
			}
			
			if(bEquipUse)	nCount = 0;
		}

		int nNullIdx = 0;
		// Pads the list to at least five rows: nCount 2 adds 3 empty rows, and nCount 0 adds 5.
		if(nCount < 5) {
			nNullIdx = 5 - nCount;
		}

		m_nWearSelect = -1;
		m_ItemTitle.gameObject.SetActive(false);
		m_ItemDesc.gameObject.SetActive(false);
		m_ItemDesc2.gameObject.SetActive(true);
		// A non-empty list shows Description1. An empty list shows Description2 when the first
		// m_EquipSelect is inactive; otherwise it shows the title and description instead.
		if(nCount > 0)					m_ItemDesc2.text = m_BpText.GetStringWithKey("Equip_Description1");
		else if(!m_EquipSelect[0].activeSelf)	m_ItemDesc2.text = m_BpText.GetStringWithKey("Equip_Description2");
		else {
			m_ItemTitle.gameObject.SetActive(true);
			m_ItemDesc.gameObject.SetActive(true);
			m_ItemDesc2.gameObject.SetActive(false);
		}

		
		int nSlot = 0;
		int idx = 0;
		int equip_Idx = 0;

		GameObject scr = null;
		// Loads the row prefab from the asset bundle only once; later calls reuse the loaded
		// template.
		if(m_ItemScroll.TemplatePrefab == null) {
			m_ItemScroll.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/EquipItemList");
		}
		
		// Runs once per row and fills its two cards from item indices index*2 and index*2+1, so
		// row 3 shows items 6 and 7. Real items pass false and their nIndex. Positions past the
		// count pass true and 0, except position 0 when the part is worn, which shows the worn
		// item's index.
		m_ItemScroll.Init(nCount + nNullIdx, delegate(UIListItem item, int index) {
			scr = item.Target;
			scr.transform.name = index.ToString();
			scr.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			for(i = 0; i < 2; i++) {
				idx = (index * 2) + i;
				// nSlot cycles from 0 to 11 across all callbacks, so m_HaveCard_item needs at
				// least 12 entries. Which card holds which slot depends on the order of calls, not
				// on the row index.
				m_HaveCard_item[nSlot] = ObjectTools.findChild<EquipCard>(scr,string.Format("Equip_Card{0}",i));
				m_HaveCard_item[nSlot].transform.localScale = Vector3.one;
				
				if(m_nSortType_equip >= 0) {
					if(idx < (bBatterMode ? m_nBatPartsCount[m_nSortType_equip] : m_nPitPartsCount[m_nSortType_equip]) && nCount > 0) {
						equip_Idx = bBatterMode ? m_UserInfo.m_stBatEquipHaveList_new[idx].nIndex : m_UserInfo.m_stPitEquipHaveList_new[idx].nIndex;
						m_HaveCard_item[nSlot].InitWearCard_new(base.gameObject, idx, m_nWearSelect, false, equip_Idx);
					}
					else {
						if(bEquipUse && idx == 0) {
							m_HaveCard_item[nSlot].InitWearCard_new(base.gameObject, idx, m_nWearSelect, true, bBatterMode ? m_MainBat.m_equipData_new.nIndex[m_nSortType_equip] : m_MainPit.m_equipData_new.nIndex[m_nSortType_equip]);
						}
						else
							m_HaveCard_item[nSlot].InitWearCard_new(base.gameObject, idx, m_nWearSelect, true, 0);
					}
				}
				else {
					if(idx < m_UserInfo.m_stTotalEquipHaveList_new.Count) {
						equip_Idx = m_UserInfo.m_stTotalEquipHaveList_new[idx].nIndex;
						m_HaveCard_item[nSlot].InitWearCard_new(base.gameObject, idx, m_nWearSelect, false, equip_Idx);
					}
					else
						m_HaveCard_item[nSlot].InitWearCard_new(base.gameObject, idx, m_nWearSelect, true, 0);
				}

				idx = (index * 2) + 1;
				nSlot++;
				if(nSlot > 11)	nSlot = 0;
			}
		}, 0.85f);

	}

	/// <summary>
	/// Compares two owned equipment entries for List.Sort. A return of 1 puts pNote1 after pNote2,
	/// so a larger nCompare2 pushes pNote1 back. Mode 0 sorts by grade, highest first; mode 1
	/// reverses that to lowest first; modes 2 and 3 sort by team and by part, highest first. Any
	/// other mode leaves both keys at 0.
	/// </summary>
	int Sort(Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote1, Data_Base.UserInfo.ST_EQUIP_HAVE_LIST pNote2) {
		int nCompare2 = 0;
		int nCompare1 = 0;

		if(m_nSelectSort_equip == 0)
		{
			nCompare1 = pNote1.nGearGrade;
			nCompare2 = pNote2.nGearGrade;
		}
		else if(m_nSelectSort_equip == 1)
		{
			nCompare1 = pNote2.nGearGrade;
			nCompare2 = pNote1.nGearGrade;
		}
		else if(m_nSelectSort_equip == 2)
		{
			nCompare1 = pNote1.nGearTeam;
			nCompare2 = pNote2.nGearTeam;
			// If this mode matches m_nBeforeSort_equip, the field is set to -1 during the first
			// such comparison. Every later comparison in the same sort then sees a mode with no
			// branch and treats keys within a part as equal.
			if(m_nBeforeSort_equip == m_nSelectSort_equip)
				m_nSelectSort_equip = -1;
		}
		else if(m_nSelectSort_equip == 3)
		{
			nCompare1 = pNote1.nGearPart;
			nCompare2 = pNote2.nGearPart;
			if(m_nBeforeSort_equip == m_nSelectSort_equip)
				m_nSelectSort_equip = -1;
		}

		// Only items of the same part are ordered by the chosen keys. For example, in mode 0,
		// grades 5 and 3 give nCompare2 3 < 5, so the result is -1 and grade 5 comes first.
		if(pNote1.nGearPart == pNote2.nGearPart) {
			if(nCompare2 > nCompare1)					return 1;
			else if(nCompare2 < nCompare1)				return -1;
			else if(nCompare2 == nCompare1)				return 0;
		}
		else {
			// For items of different parts, the one whose part equals m_nSortType_equip moves
			// ahead, and two items both outside that part compare equal.
			if(pNote2.nGearPart == m_nSortType_equip)	return 1;
			else if(pNote1.nGearPart == m_nSortType_equip)		return -1;
			else										return 0;
		}
		return 0;
	}

	// 선택한 모델에 따른 장비 셋팅
	public void SetPlayerEquipList() {
		int idx = 0;
		
		SetPlayerEquipCount();
		
		bool bBatterMode = m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT ? true : false;

		// Hides all five backgrounds and badges first, so switching between batter and pitcher
		// leaves none of the other mode's backgrounds or badges showing.
		for(idx = 0; idx < 5; idx++ ) {
			m_playerEquipBG[idx].gameObject.SetActive(false);
			m_playerEquipCountBG[idx].SetActive(false);
		}
	
		if(bBatterMode) {
			m_playerEquipBG[0].gameObject.SetActive(true);
			m_playerEquipBG[1].gameObject.SetActive(true);
			m_playerEquipBG[3].gameObject.SetActive(true);
			m_playerEquipBG[4].gameObject.SetActive(true);

			for(idx = 0; idx < 5; idx++) {
				if(m_nBatPartsCount[idx] > 0) {
					m_playerEquipCount[idx].text = string.Format("x{0}",m_nBatPartsCount[idx]);
					if(idx != 2)	m_playerEquipCountBG[idx].SetActive(true);
				}
			}
		}
		else {
			m_playerEquipBG[0].gameObject.SetActive(true);
			m_playerEquipBG[1].gameObject.SetActive(true);
			m_playerEquipBG[2].gameObject.SetActive(true);

			for(idx = 0; idx < 3; idx++) {
				if(m_nPitPartsCount[idx] > 0) {
					m_playerEquipCount[idx].text = string.Format("x{0}",m_nPitPartsCount[idx]);
					m_playerEquipCountBG[idx].SetActive(true);
				}
			}
		}
	}

	// 영입 선수 리스트 장비 갯수 확인
	public void SetPlayerEquipCount() {
		// Zeroes both tally arrays, then adds one per owned item at its nGearPart, so nGearPart
		// must be a valid index into them. For example, batter parts [0, 0, 3] give the counts {2,
		// 0, 0, 1, 0}.
		int idx = 0;

		for(idx = 0; idx < 5; idx++) {
			m_nBatPartsCount[idx] = 0;
			m_nPitPartsCount[idx] = 0;
		}
		
		for(idx = 0; idx < m_UserInfo.m_stBatEquipHaveList_new.Count; idx++) {
			m_nBatPartsCount[m_UserInfo.m_stBatEquipHaveList_new[idx].nGearPart]++;
		}
		
		for(idx = 0; idx < m_UserInfo.m_stPitEquipHaveList_new.Count; idx++) {
			m_nPitPartsCount[m_UserInfo.m_stPitEquipHaveList_new[idx].nGearPart]++;
		}
	}

	public void SetModel() {
		// Casts the enchant nType straight to PLAYER_TYPE, so the two sets of numeric values must
		// line up.
		Create_Character((EnumList.PLAYER_TYPE)m_Card_Utill.m_stEnchantData.nType);
	}
}
