/*
 * Fills the card enchant popup's grade-up panel and potential panel from the card held in
 * m_Card_Utill.m_stEnchantData. SetGradeCard labels the current and next grade and draws up to
 * four material slots. SetPoten draws the main card in slot 3 and branches on the card kind:
 * batter, pitcher, staff, and cheer as the final fallback. For players it hands the potential
 * slots to Set_selectPoten, which decodes the selection mask and then calls DrawPoten to pick
 * which of the four potential buttons is visible. Grade codes follow the same order everywhere
 * here: 1, 2, 3, 12, 11, 4.
 */
using System;
using UnityEngine;
using Util;
using Data_Base;
using Network_Web;

public partial class CardEnchantPopup : MonoBehaviour
{
	/// <summary>
	/// Shows the current grade, the next grade and the material slots for a grade-up. Labels 4 and
	/// 5 and icons 0 and 1 hold current and next grade, and slots 0 to 3 hold the material cards.
	/// Passing bCheck as false hides all four material slots.
	/// </summary>
	public void SetGradeCard(int type, int sid, int myGrade, int myNextGrade, long serial, int maxLevel, bool bCheck=true)
	{
		int i;
		int idx = 0;
		// Maps the grade code to a sprite index, for example 12 → common2_card_3. A code not
		// listed keeps index 0 and leaves label 4 unchanged.
		switch(myGrade)
		{
		case 1:
			m_Grade_Text[4].text = m_BpText.GetStringWithKey("CardEnchantPopup_text15");
			idx = 0;
			break;
		case 2:
			m_Grade_Text[4].text = m_BpText.GetStringWithKey("CardEnchantPopup_text16");
			idx = 1;
			break;
		case 3:
			m_Grade_Text[4].text = m_BpText.GetStringWithKey("CardEnchantPopup_text17");
			idx = 2;
			break;
		case 12:
			m_Grade_Text[4].text = m_BpText.GetStringWithKey("CardEnchantPopup_text18");
			idx = 3;
			break;
		case 11:
			m_Grade_Text[4].text = m_BpText.GetStringWithKey("CardEnchantPopup_text19");
			idx = 4;
			break;
		case 4:
			m_Grade_Text[4].text = m_BpText.GetStringWithKey("CardEnchantPopup_text20");
			idx = 5;
			break;
		}
		// The material count for this grade decides how many of the four slots below get a card;
		// the slots past it are hidden.
		m_nGradeMatCnt = m_Card_Utill.Get_MatCnt(myGrade);
		
		m_Grade_Icon[0].spriteName = string.Format("common2_card_{0}", idx);
		// Icon 2 is hidden here and turned on again only when the card cannot be upgraded further.
		m_Grade_Icon[2].gameObject.SetActive(false);
		
		bool bNonEnchant = false;
		// A next grade of 0, or one equal to the current grade, means there is no further grade.
		// The next-grade side then repeats the current label and uses the select sprite.
		if(myNextGrade == 0 || myNextGrade == myGrade)
		{
			bNonEnchant = true;
			m_Grade_Text[5].text = m_Grade_Text[4].text;
			m_Grade_Icon[1].spriteName = string.Format("common2_card_select");
			m_Grade_Icon[2].gameObject.SetActive(true);
		}
		else
		{
			// Uses the same code-to-sprite mapping as above, shifted one step. Grade 1 has no case
			// because it can never be a next grade.
			switch(myNextGrade)
			{
			case 2:
				m_Grade_Text[5].text = m_BpText.GetStringWithKey("CardEnchantPopup_text16");
				m_Grade_Icon[1].spriteName = string.Format("common2_card_{0}", 1);
				break;
			case 3:
				m_Grade_Text[5].text = m_BpText.GetStringWithKey("CardEnchantPopup_text17");
				m_Grade_Icon[1].spriteName = string.Format("common2_card_{0}", 2);
				break;
			case 12:
				m_Grade_Text[5].text = m_BpText.GetStringWithKey("CardEnchantPopup_text18");
				m_Grade_Icon[1].spriteName = string.Format("common2_card_{0}", 3);
				break;
			case 11:
				m_Grade_Text[5].text = m_BpText.GetStringWithKey("CardEnchantPopup_text19");
				m_Grade_Icon[1].spriteName = string.Format("common2_card_{0}", 4);
				break;
			case 4:
				m_Grade_Text[5].text = m_BpText.GetStringWithKey("CardEnchantPopup_text20");
				m_Grade_Icon[1].spriteName = string.Format("common2_card_{0}", 5);
				break;
			}
		}
		
		if(bCheck)
		{
			if(bNonEnchant == false)
			{	
				// Every active slot gets the same max-level caption. Slots past m_nGradeMatCnt are
				// hidden afterwards.
				for(i=0; i<4; i++)
				{
					m_Grade_Text[i].gameObject.SetActive(true);
					m_Grade_Text[i].text = m_BpText.GetStringWithKey("CardUpgradePopup_text21", new object[] {maxLevel});
					if(i < m_nGradeMatCnt)
					{
						if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
						{
							// The entry looked up by gradeUpIdx has its fields overwritten from
							// the enchant card, with the level set to maxLevel. Each material slot
							// therefore shows the enchant card as it would look at max level.
							BatterInfo gradeUpElement = m_Card_Utill.m_stEnchantData.batter;
							BatterInfo element = m_PlayerData.GetBatterByIndex(gradeUpElement.gradeUpIdx);
							element.grade = gradeUpElement.grade;
							Utility.G_SetInt(element.g_level, gradeUpElement.maxLevel);
							element.team = gradeUpElement.team;
							element.allstar = gradeUpElement.allstar;
							element.position1 = gradeUpElement.position1;
							element.Index = gradeUpElement.Index;
							element.serial_idx = gradeUpElement.serial_idx;
							element.player = gradeUpElement.player;
							element.weather = gradeUpElement.weather;
							element.rating = gradeUpElement.rating;
							element.scout = gradeUpElement.scout;
							element.uniform = gradeUpElement.uniform;
							element.year = gradeUpElement.year;
							element.enchant = gradeUpElement.enchant;
							
							// On the first draw a new card object is created and its aim and
							// addaim markers are hidden. Later calls pass the existing object back
							// in to be redrawn and do not touch the markers.
							if(m_GradeMatCard[i] == null)
							{
								m_GradeMatCard[i] = m_DrawPlayerCard.DrawBatterCard(element, m_Grade_Text[i].transform, null, 0, true, false, -1, false, true);
								
								m_GradeMatCard[i].transform.localScale = Vector3.one;
								m_GradeMatCard[i].transform.localPosition = Vector3.zero;
								
								ObjectTools.findChild(m_GradeMatCard[i], "aim", true).SetActive(false);
								ObjectTools.findChild(m_GradeMatCard[i], "addaim", true).SetActive(false);
							}
							else
							{
								m_GradeMatCard[i] = m_DrawPlayerCard.DrawBatterCard(element, m_Grade_Text[i].transform, m_GradeMatCard[i], 0, true, false, -1, false, true);
								
								m_GradeMatCard[i].transform.localScale = Vector3.one;
								m_GradeMatCard[i].transform.localPosition = Vector3.zero;
							}
						}
						else
						{
							// Same as the batter branch above, but uses pitcher data and
							// DrawPitcherCard.
							PitcherInfo gradeUpElement = m_Card_Utill.m_stEnchantData.pitcher;
							PitcherInfo element = m_PlayerData.GetPitcherByIndex(gradeUpElement.gradeUpIdx);
							element.grade = gradeUpElement.grade;
							Utility.G_SetInt(element.g_level, gradeUpElement.maxLevel);
							element.team = gradeUpElement.team;
							element.allstar = gradeUpElement.allstar;
							element.position1 = gradeUpElement.position1;
							element.Index = gradeUpElement.Index;
							element.serial_idx = gradeUpElement.serial_idx;
							element.player = gradeUpElement.player;
							element.weather = gradeUpElement.weather;
							element.rating = gradeUpElement.rating;
							element.scout = gradeUpElement.scout;
							element.uniform = gradeUpElement.uniform;
							element.year = gradeUpElement.year;
							element.enchant = gradeUpElement.enchant;
							
							if(m_GradeMatCard[i] == null)
							{
								m_GradeMatCard[i] = m_DrawPlayerCard.DrawPitcherCard(element, m_Grade_Text[i].transform, null, 0, true, false, -1, false, true);
								
								m_GradeMatCard[i].transform.localScale = Vector3.one;
								m_GradeMatCard[i].transform.localPosition = Vector3.zero;
								
								ObjectTools.findChild(m_GradeMatCard[i], "aim", true).SetActive(false);
								ObjectTools.findChild(m_GradeMatCard[i], "addaim", true).SetActive(false);
							}
							else
							{
								m_GradeMatCard[i] = m_DrawPlayerCard.DrawPitcherCard(element, m_Grade_Text[i].transform, m_GradeMatCard[i], 0, true, false, -1, false, true);
								
								m_GradeMatCard[i].transform.localScale = Vector3.one;
								m_GradeMatCard[i].transform.localPosition = Vector3.zero;
							}
						}
					}
					else
					{
						m_Grade_Text[i].gameObject.SetActive(false);
					}
					// Both level labels are written for all four slots, including hidden ones.
					// Index i+4 holds the grade text for slot i.
					m_Grade_LevelGrade[i].text = string.Format("Lv.{0:0}", maxLevel);
					m_Grade_LevelGrade[i+4].text = m_Utility.Get_GradeText4(myGrade);
				}
			}
			else
			{
				// If the card cannot be upgraded, no material slot is shown.
				for(i=0; i<4; i++)
				{
					m_Grade_Text[i].gameObject.SetActive(false);
				}				
			}
		}
		else 
		{
			for(i=0; i<4; i++)
			{
				m_Grade_Text[i].gameObject.SetActive(false);
			}				
		}
	}
	
	/// <summary>
	/// Turns a grade code into a score from 5 down to 0 in the grade order 1, 2, 3, 12, 11, 4; for
	/// example 12 → 2. A code not listed is returned as it came in.
	/// </summary>
	private int Get_cardBaseScore(int grade)
	{
		switch(grade)
		{
		case 1:
			grade = 5;
			break;
		case 2:
			grade = 4;
			break;
		case 3:
			grade = 3;
			break;
		case 12:
			grade = 2;
			break;
		case 11:
			grade = 1;
			break;
		case 4:
			grade = 0;
			break;
		}
		
		return grade;
	}
	
	/// <summary>
	/// Reverses the grade index by taking it from 6 and looks up base score 3 for that value. The
	/// label is written with thousands separators.
	/// </summary>
	public void Get_Grade_Price(int grade)
	{
		grade = 6 - m_Card_Utill.Get_Grade_idx(grade);
		m_LvGradePrice.text = Utility.ChangeStringCommaFormat(m_Card_Utill.GetBaseScord(3, grade).ToString());
	}
	
	/// <summary>
	/// Fills the potential page for the current enchant card. The branch is chosen first by nType
	/// (batter or pitcher), then by whether staff is set, and otherwise cheer data is used.
	/// </summary>
	public void SetPoten()
	{		
		// Called first, before any stat is read below. m_bPotenPage marks that the potential page
		// is the one now showing.
		m_PlayerData.GetMyLeagueTeam().setPotential();
		m_bPotenPage = true;
		
		if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
		{
			BatterInfo batter = m_Card_Utill.m_stEnchantData.batter;
				
			// Main card slot 3 is created on the first call and redrawn in place after that. The
			// same pattern is used for every card kind below.
			if(m_MainCard[3] == null)
			{
				m_MainCard[3] = m_DrawPlayerCard.DrawBatterCard(batter, m_MainCard_BG[3].transform, null, 0, true, false, -1, false, true);
			}
			else
			{
				m_MainCard[3] = m_DrawPlayerCard.DrawBatterCard(batter, m_MainCard_BG[3].transform, m_MainCard[3], 0, true, false, -1, false, true);
			}
			//스텟
			
			int nLevel = Utility.G_GetInt(batter.g_level);
			
			// These base values already include level and potential. When bHave is set, the
			// potential bonus is added once more on top.
			int power = (int)batter.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.POWER);
			int contact = (int)batter.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.CONTACT);
			int speed = (int)batter.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.SPEED);
			int field = (int)batter.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.FIELDING);
			int throwing = (int)batter.get_LevelAndPoten(EnumList.POTENTIAL_TYPE.THROWING);
			
			if(m_Card_Utill.m_stEnchantData.bHave == true)
			{
				power += (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.POWER);
				contact += (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.CONTACT);
				speed += (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.SPEED);
				field += (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.FIELDING);
				throwing += (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.THROWING);
			}
			
			m_Card_Utill.Get_myState_Color(m_pState, m_pStateName, batter, null, true, false);
			
			// Each gauge width is scaled by GetCardState against 120.
			m_pStateGage[0].width = m_Card_Utill.GetCardState(power, 120);
			m_pStateGage[1].width = m_Card_Utill.GetCardState(contact, 120);
			m_pStateGage[2].width = m_Card_Utill.GetCardState(speed, 120);
			m_pStateGage[3].width = m_Card_Utill.GetCardState(field, 120);
			m_pStateGage[4].width = m_Card_Utill.GetCardState(throwing, 120);
					
			int potenSelect = batter.potential_select;
			int[] poten = batter.potential;
			
			Set_selectPoten(potenSelect, poten, nLevel);
			
			// The potential bonus is shown on its own next to each stat. Green "+(n)" is used when
			// it is positive, red "(n)" when negative, and the label stays empty when it is zero.
			int pow_add = (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.POWER);
			int cotact_add = (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.CONTACT);
			int speed_add = (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.SPEED);
			int field_add = (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.FIELDING);
			int shoulder_add = (int)batter.get_Poten(EnumList.POTENTIAL_TYPE.THROWING);
			
			// All five labels are cleared first so that a zero bonus leaves no text left over from
			// an earlier card.
			m_pStateAdd[0].text = string.Empty;
			m_pStateAdd[1].text = string.Empty;
			m_pStateAdd[2].text = string.Empty;
			m_pStateAdd[3].text = string.Empty;
			m_pStateAdd[4].text = string.Empty;
				
			if(pow_add > 0)
				m_pStateAdd[0].text = string.Format("[00ff00]+({0})",pow_add);
			else if(pow_add < 0)
				m_pStateAdd[0].text = string.Format("[ff0000]({0})",pow_add);
			
			if(cotact_add > 0)
				m_pStateAdd[1].text = string.Format("[00ff00]+({0})",cotact_add);
			else if(cotact_add < 0)
				m_pStateAdd[1].text = string.Format("[ff0000]({0})",cotact_add);
		
			if(speed_add > 0)
				m_pStateAdd[2].text = string.Format("[00ff00]+({0})",speed_add);
			else if(speed_add < 0)
				m_pStateAdd[2].text = string.Format("[ff0000]({0})",speed_add);
			
			if(field_add > 0)
				m_pStateAdd[3].text = string.Format("[00ff00]+({0})",field_add);
			else if(field_add < 0)
				m_pStateAdd[3].text = string.Format("[ff0000]({0})",field_add);
			
			if(shoulder_add > 0)
				m_pStateAdd[4].text = string.Format("[00ff00]+({0})",shoulder_add);
			else if(shoulder_add < 0)
				m_pStateAdd[4].text = string.Format("[ff0000]({0})",shoulder_add);
		}
		else if(m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
		{
			PitcherInfo pitcher = m_Card_Utill.m_stEnchantData.pitcher;
		
			if(m_MainCard[3] == null)
			{
				m_MainCard[3] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_MainCard_BG[3].transform, null, 0, true, false, -1, false, true);
			}
			else
			{
				m_MainCard[3] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_MainCard_BG[3].transform, m_MainCard[3], 0, true, false, -1, false, true);
			}
			//스텟
			m_pState[0].text = pitcher.sta.ToString();
			m_pState[1].text = pitcher.cont.ToString();
			
			// Gauges 0 and 1 hold stamina and control; gauges 2 to 7 hold the six pitch slots.
			m_pStateGage[0].width = m_Card_Utill.GetCardState(pitcher.sta, 120);
			m_pStateGage[1].width = m_Card_Utill.GetCardState(pitcher.cont, 120);
			
			m_Card_Utill.Get_myState_Color(m_pState, m_pStateName, null, pitcher, true, false);
			
			int nLevel = Utility.G_GetInt(pitcher.g_level);
			
			// A pitch slot whose idx is 0 is skipped, so its gauge keeps whatever width it had
			// before.
			for(int i=0; i<6; i++)
			{
				int ballIdx = pitcher.ball[i].idx;
				
				if(ballIdx != 0)
				{
					m_pStateGage[i+2].width = m_Card_Utill.GetCardState(pitcher.ball[i].stat, 120);
				}
			}
			
			int potenSelect = pitcher.potential_select;
			int[] poten = pitcher.potential;
			
			Set_selectPoten(potenSelect, poten, nLevel);
			
			int col_add = (int)pitcher.get_Poten(EnumList.POTENTIAL_TYPE.CONTROL);
			// Pitch type 0 reads the BREAKING potential; any other type reads OFFSPEED.
			int ball1_add = (int)pitcher.get_Poten(pitcher.ball[0].type == 0 ? EnumList.POTENTIAL_TYPE.BREAKING : EnumList.POTENTIAL_TYPE.OFFSPEED);
			int ball2_add = (int)pitcher.get_Poten(pitcher.ball[1].type == 0 ? EnumList.POTENTIAL_TYPE.BREAKING : EnumList.POTENTIAL_TYPE.OFFSPEED);
			int ball3_add = (int)pitcher.get_Poten(pitcher.ball[2].type == 0 ? EnumList.POTENTIAL_TYPE.BREAKING : EnumList.POTENTIAL_TYPE.OFFSPEED);
			int ball4_add = (int)pitcher.get_Poten(pitcher.ball[3].type == 0 ? EnumList.POTENTIAL_TYPE.BREAKING : EnumList.POTENTIAL_TYPE.OFFSPEED);
			int ball5_add = (int)pitcher.get_Poten(pitcher.ball[4].type == 0 ? EnumList.POTENTIAL_TYPE.BREAKING : EnumList.POTENTIAL_TYPE.OFFSPEED);
			int ball6_add = (int)pitcher.get_Poten(pitcher.ball[5].type == 0 ? EnumList.POTENTIAL_TYPE.BREAKING : EnumList.POTENTIAL_TYPE.OFFSPEED);
			
			int[] adds = new int[8];
			adds[1] = col_add;
			adds[2] = ball1_add;
			adds[3] = ball2_add;
			adds[4] = ball3_add;
			adds[5] = ball4_add;
			adds[6] = ball5_add;
			adds[7] = ball6_add;
			
			// Label 0 is cleared and never filled, so stamina shows no bonus. Control uses label 1
			// and the six pitches use labels 2 to 7.
			m_pStateAdd[0].text = string.Empty;
			m_pStateAdd[1].text = string.Empty;
			m_pStateAdd[2].text = string.Empty;
			m_pStateAdd[3].text = string.Empty;
			m_pStateAdd[4].text = string.Empty;
			m_pStateAdd[5].text = string.Empty;
			m_pStateAdd[6].text = string.Empty;
			m_pStateAdd[7].text = string.Empty;
				
			if(col_add > 0)
				m_pStateAdd[1].text = string.Format("[00FF00]+({0})", col_add);
			else if(col_add < 0)
				m_pStateAdd[1].text = string.Format("[ff0000]({0})", col_add);
			
			if(ball1_add > 0)
				m_pStateAdd[2].text = string.Format("[00FF00]+({0})", ball1_add);
			else if(ball1_add < 0)
				m_pStateAdd[2].text = string.Format("[ff0000]({0})", ball1_add);
			
			if(ball2_add > 0)
				m_pStateAdd[3].text = string.Format("[00FF00]+({0})", ball2_add);
			else if(ball2_add < 0)
				m_pStateAdd[3].text = string.Format("[ff0000]({0})", ball2_add);
			
			if(ball3_add > 0)
				m_pStateAdd[4].text = string.Format("[00FF00]+({0})", ball3_add);
			else if(ball3_add < 0)
				m_pStateAdd[4].text = string.Format("[ff0000]({0})", ball3_add);
			
			if(ball4_add > 0)
				m_pStateAdd[5].text = string.Format("[00FF00]+({0})", ball4_add);
			else if(ball4_add < 0)
				m_pStateAdd[5].text = string.Format("[ff0000]({0})", ball4_add);
			
			if(ball5_add > 0)
				m_pStateAdd[6].text = string.Format("[00FF00]+({0})", ball5_add);
			else if(ball5_add < 0)
				m_pStateAdd[6].text = string.Format("[ff0000]({0})", ball5_add);
			
			if(ball6_add > 0)
				m_pStateAdd[7].text = string.Format("[00FF00]+({0})", ball6_add);
			else if(ball6_add < 0)
				m_pStateAdd[7].text = string.Format("[ff0000]({0})", ball6_add);
		}
		else if(m_Card_Utill.m_stEnchantData.staff != null)
		{
			// Staff branch: the staff page flag is set, and inbox panels 1 and 3 are shown while 0
			// and 2 are hidden.
			m_Net_Data.m_bStaffPage = 1;
			
			m_CheerInbox[0].SetActive(false);
			m_CheerInbox[1].SetActive(true);
			m_CheerInbox[2].SetActive(false);
			m_CheerInbox[3].SetActive(true);
			
			StaffInfo staffinfo = m_Card_Utill.m_stEnchantData.staff;
			if(m_MainCard[3] == null)
			{
				m_MainCard[3] = m_DrawPlayerCard.DrawCoachCard(staffinfo, m_MainCard_BG[3].transform, null, 0, true, false);
			}
			else
			{
				m_MainCard[3] = m_DrawPlayerCard.DrawCoachCard(staffinfo, m_MainCard_BG[3].transform, m_MainCard[3], 0, true, false);
			}
			
			// Two-digit year followed by the name, for example year 2015 gives "15" in front of
			// the name.
			m_StaffName[0].text		= string.Format("{0:D2}{1}", staffinfo.year%100, staffinfo.player.name);
			m_StaffName[1].text		= m_BpText.GetStringWithKey("CardEnchantPopup_text32", new object[] {staffinfo.level});
			// Staff positions start at 13, so position minus 13 is the index into STAFF_POS_M.
			m_StaffName[2].text		= m_BpText.GetStringIndexWithKey("STAFF_POS_M", m_Card_Utill.m_stEnchantData.staff.position - 13);
			
			m_StaffInfo[0].text		= m_BpText.GetStringIndexWithKey("STAFF_POS_M", staffinfo.position-13);
			// The description is a format string; the name built above is inserted into it before
			// colour formatting.
			m_StaffInfo[1].text		= m_Utility.ChangeStringColorFormat(string.Format(staffinfo.desc, m_StaffName[0].text));
			
			// Position offsets 0, 1 and 6 use the plain TEAM_STATE_0 text. Any other offset uses
			// the indexed entry at position minus 14, for example position 16 → index 2.
			if(staffinfo.position-13 < 2 || staffinfo.position-13 == 6)
			{
				m_StaffRecord[0].text   = m_BpText.GetStringWithKey("TEAM_STATE_0");
			}
			else
			{
				m_StaffRecord[0].text   = m_BpText.GetStringIndexWithKey("TEAM_STATE_0", staffinfo.position-14);
			}

			m_StaffRecord[1].text   = m_BpText.GetStringWithKey("CardEnchantPopup_text33");
			m_StaffRecord[2].text   = m_BpText.GetStringWithKey("CardEnchantPopup_text34");
			// Win percentage is shown with three decimals, for example 0.5 → "0.500". The next
			// label shows the game total, win + draw + lose.
			m_StaffRecord[3].text   = staffinfo.winpercentage.ToString("N3");
			m_StaffRecord[4].text   = string.Format("{0}", staffinfo.win+staffinfo.draw+staffinfo.lose);
			m_StaffRecord[5].text	= m_BpText.GetStringWithKey("CardEnchantPopup_text35", new object[] {staffinfo.win, staffinfo.draw, staffinfo.lose});
			
			int i, nStrIndex = 0, idx = 0;
			// Each of the three leadership slots shows its potential name and description. idx
			// counts how many slots are not the empty-slot text.
			for(i = 0;i < 3; i++)
			{
				m_PotenName[i].text = m_PlayerData.m_stPotenial[staffinfo.leadership[i]].name;
				m_PotenState[i].text = m_PlayerData.m_stPotenial[staffinfo.leadership[i]].desc;
				
				if(m_PotenName[i].text != m_BpText.GetStringWithKey("PLAYER_ENCHANT_0"))
				{
					// For a filled slot, only the part of the description from the first "("
					// onward is kept.
					nStrIndex = m_PotenState[i].text.IndexOf("(");
					m_PotenState[i].text = m_PotenState[i].text.Substring(nStrIndex);
					
					idx++;
				}
				else
				{
					m_PotenIcon[i].color = Color.gray;
				}
				
				// An enabled slot gets its check mark and green text. A disabled one has its icon
				// grayed, the same as an empty slot.
				if(staffinfo.leadership_enable[i] == true)
				{
					m_PotenCheck[i].SetActive(true);
					m_PotenState[i].text = string.Format("[00FF00]{0}", m_PotenState[i].text);
				}
				else
				{
					m_PotenCheck[i].SetActive(false);
					m_PotenIcon[i].color = Color.gray;
				}
			}
			
			// All four buttons are reset first. Button 2 is then shown only if level + 1 is at
			// least the filled-slot count, for example level 1 with two filled slots gives 2 >= 2,
			// so it is shown.
			m_PotenButton[0].SetActive(false);
			m_PotenButton[1].SetActive(false);
			m_PotenButton[2].SetActive(false);
			m_PotenButton[3].SetActive(false);
			if(staffinfo.level+1 >= idx)// 아직 잠금상태인 슬롯이 있나를 체크함
				m_PotenButton[2].SetActive(true);// 아이콘 장착 버튼 
			
			
			m_PotenButton[0].SetActive(true);//슬롯안에 확률적으로 아이콘 장착 하는 버튼
			
			m_PotenTitle.text					= m_BpText.GetStringWithKey("CardEnchantPopup_text36");
			m_PotenButtonText[0].text			= m_BpText.GetStringWithKey("CardEnchantPopup_text37");
			m_PotenButtonText[2].text			= m_BpText.GetStringWithKey("CardEnchantPopup_text37");
			
			m_PotenDesc[0].text					= m_BpText.GetStringWithKey("CardEnchantPopup_text38");
			m_PotenDesc[1].gameObject.SetActive(false);
		}
		else
		{
			// Cheer branch, used whenever the card is none of the three kinds above. Inbox panels
			// 1 and 2 are shown and 0 and 3 are hidden.
			m_CheerInbox[0].SetActive(false);
			m_CheerInbox[1].SetActive(true);
			m_CheerInbox[2].SetActive(true);
			m_CheerInbox[3].SetActive(false);
			
			CheerInfo cheerInfo = m_Card_Utill.m_stEnchantData.cheer;
			if(m_MainCard[3] == null)
			{
				m_MainCard[3] = m_DrawPlayerCard.DrawCheerCard(cheerInfo, m_MainCard_BG[3].transform, null, 0, true, false);
			}
			else
			{
				m_MainCard[3] = m_DrawPlayerCard.DrawCheerCard(cheerInfo, m_MainCard_BG[3].transform, m_MainCard[3], 0, true, false);
			}
			
			m_StaffName[0].text		= string.Format("{0:D2}{1}", cheerInfo.year%100, cheerInfo.player.name);
			
			// Cheer cards show no level, so the level label and its parent are hidden.
			m_StaffName[1].transform.parent.gameObject.SetActive(false);
			m_StaffName[1].gameObject.SetActive(false);
			
			m_StaffInfo[0].text		= m_BpText.GetStringIndexWithKey("STAFF_POS_M", cheerInfo.position-13);
			m_StaffInfo[1].text		= m_Utility.ChangeStringColorFormat(string.Format(cheerInfo.desc, m_StaffName[0].text));
			
			m_StaffName[2].text		= m_BpText.GetStringIndexWithKey("STAFF_POS_M", cheerInfo.position-13);
			
			
			m_StaffRecord[0].text   = m_BpText.GetStringWithKey("TEAM_STATE_0");
			m_StaffRecord[1].text   = m_BpText.GetStringWithKey("CardEnchantPopup_text33");
			m_StaffRecord[2].text   = m_BpText.GetStringWithKey("CardEnchantPopup_text34");
			m_StaffRecord[3].text   = cheerInfo.winpercentage.ToString("N3");
			m_StaffRecord[4].text   = string.Format("{0}", cheerInfo.win+cheerInfo.draw+cheerInfo.lose);
			m_StaffRecord[5].text	= m_BpText.GetStringWithKey("CardEnchantPopup_text35", new object[] {cheerInfo.win, cheerInfo.draw, cheerInfo.lose});
			
			int idx = 0;
			// Four stat rows are reset to the empty-slot text with value "-" and turned off. Row i
			// holds the name and row i+4 holds the value.
			for(int i=0; i<4; i++)
			{
				m_CheerState[i].text = m_BpText.GetStringWithKey("PLAYER_ENCHANT_0");
				m_CheerState[i+4].text = string.Format("-");
				m_CheerActive[i].SetActive(false);
			}
			
			// Each positive stat fills the next free row in a fixed order: con, spd, thro, def,
			// sta, cont, then pitch bonuses. Stats that are zero or less take no row.
			if(cheerInfo.con > 0)
			{
				m_CheerState[idx].text = m_BpText.GetStringWithKey("PITCHER_STATE_NAME_1");
				m_CheerState[idx+4].text = string.Format("[00ff00]+{0}", cheerInfo.con);
				m_CheerActive[idx].SetActive(true);
				idx++;
			}
			
			if(cheerInfo.spd > 0)
			{
				m_CheerState[idx].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_2");
				m_CheerState[idx+4].text = string.Format("[00ff00]+{0}", cheerInfo.spd);
				m_CheerActive[idx].SetActive(true);
				idx++;
			}
			
			if(cheerInfo.thro > 0)
			{
				m_CheerState[idx].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_4");
				m_CheerState[idx+4].text = string.Format("[00ff00]+{0}", cheerInfo.thro);
				m_CheerActive[idx].SetActive(true);
				idx++;
			}
			
			if(cheerInfo.def > 0)
			{
				m_CheerState[idx].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_3");
				m_CheerState[idx+4].text = string.Format("[00ff00]+{0}", cheerInfo.def);
				m_CheerActive[idx].SetActive(true);
				idx++;
			}

			if(cheerInfo.sta > 0)
			{
				m_CheerState[idx].text = m_BpText.GetStringWithKey("PITCHER_STATE_NAME_0");
				m_CheerState[idx+4].text = string.Format("[00ff00]+{0}", cheerInfo.sta);
				m_CheerActive[idx].SetActive(true);
				idx++;
			}
			
			if(cheerInfo.cont > 0)
			{
				m_CheerState[idx].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_1");
				m_CheerState[idx+4].text = string.Format("[00ff00]+{0}", cheerInfo.cont);
				m_CheerActive[idx].SetActive(true);
				idx++;
			}
			
			//구종추가
			for(int i=0; i<6; i++)
			{
				// A pitch entry with a positive stat adds a row named from the pitch looked up by
				// its index and stat.
				if( cheerInfo.ballstat[i] > 0)
				{
					m_CheerState[idx].text = m_PlayerData.GetBallTypeByIndex((short)cheerInfo.ballidx[i], (short)cheerInfo.ballstat[i]).kor_name;
					m_CheerState[idx+4].text = string.Format("[00ff00]+{0}", cheerInfo.ballstat[i]);
					m_CheerActive[idx].SetActive(true);
					idx++;
				}
			}
		}
	}
	
	/// <summary>
	/// Decodes the selection mask and fills the potential slots, then sets the buttons through
	/// DrawPoten. nCnt counts the filled slots and nCnt2 counts the filled slots that are selected.
	/// </summary>
	private void Set_selectPoten(int nPotential_Select, int[] nPotential, int nlevel)
	{
		bool[] bCheck = new bool[3] {false, false, false};
		
		// The mask is bit 0 for slot 0, bit 1 for slot 1 and bit 2 for slot 2, for example 5
		// selects slots 0 and 2. Values outside 1 to 7 select nothing.
		switch(nPotential_Select)
		{
			case 1:
				bCheck[0] = true;
				break;
			case 2:
				bCheck[1] = true;
				break;
			case 3:
				bCheck[0] = true;
				bCheck[1] = true;
				break;
			case 4:
				bCheck[2] = true;
				break;
			case 5:
				bCheck[0] = true;
				bCheck[2] = true;
				break;
			case 6:
				bCheck[1] = true;
				bCheck[2] = true;
				break;
			case 7:
				bCheck[0] = true;
				bCheck[1] = true;
				bCheck[2] = true;
				break;
		}
		
		int nCnt = 0, nCnt2 = 0;
		
		int i;
		
		int nType = 0;
		// A value above 0 is a potential id that indexes m_stPotenial. A value of 0 or less is
		// drawn as an empty, grayed slot.
		for(i=0; i<nPotential.Length; i++)
		{	
			if(nPotential[i] > 0)
			{
				nCnt++;
				m_PotenName[i].text = m_PlayerData.m_stPotenial[nPotential[i]].name;
				m_PotenState[i].text = m_PlayerData.m_stPotenial[nPotential[i]].desc;
				m_PotenCheck[i].SetActive(true);
				
				nType = m_PlayerData.m_stPotenial[nPotential[i]].icon;
				// Icon ids are padded to two digits, for example icon 3 → "potential_03".
				m_PotenIcon[i].spriteName = string.Format("potential_{0:00}", nType);
				
				int nStrIndex = m_PotenState[i].text.IndexOf("(");
		
				// Only a description that contains "(" is trimmed and checked against the mask. A
				// slot without one keeps its full text and its check mark, and is not counted in
				// nCnt2.
				if(nStrIndex != -1)
				{
					if(bCheck[i])
					{
						nCnt2++;
						m_PotenCheck[i].SetActive(true);
						m_PotenState[i].text = string.Format("[00FF00]{0}", m_PotenState[i].text.Substring(nStrIndex));
					}
					else
					{
						m_PotenCheck[i].SetActive(false);
						m_PotenState[i].text = m_PotenState[i].text.Substring(nStrIndex);
						m_PotenIcon[i].color = Color.gray;
					}
				}
			}
			else
			{
				m_PotenName[i].text = m_BpText.GetStringWithKey("PLAYER_ENCHANT_0");
				m_PotenState[i].text = m_BpText.GetStringWithKey("PLAYER_ENCHANT_0");
				m_PotenCheck[i].SetActive(false);
				m_PotenIcon[i].color = Color.gray;
			}
		}
		
		DrawPoten(nCnt, nCnt2, nlevel);
	}
	
	/// <summary>
	/// Shows exactly one of potential buttons 0 to 2 and always hides button 3. With no filled
	/// slot, button 2 is shown.
	/// </summary>
	void DrawPoten(int cnt, int cnt2, int nlevel)
	{
		int nSlotLv = 0;
		
		if(cnt <= 0)
		{
			m_PotenButton[0].SetActive(false);
			m_PotenButton[1].SetActive(false);
			m_PotenButton[2].SetActive(true);
			m_PotenButton[3].SetActive(false);
		}
		else
		{
			// Level sets how many selected slots are allowed: up to 19 → 0, 20–24 → 1, 25 → 2.
			// Levels above 25 skip every branch and keep 0.
			if(nlevel <= 19)
				nSlotLv = 0;
			else if(nlevel <= 24)
				nSlotLv = 1;
			else if(nlevel <= 25)
			{
				nSlotLv = 2;

				// At level 25, three selected slots means every slot is taken, so only button 2 is
				// shown and the usual comparison is skipped.
				if(cnt2 >= 3)
				{
					m_PotenButton[0].SetActive(false);
					m_PotenButton[1].SetActive(false);
					m_PotenButton[2].SetActive(true);
					m_PotenButton[3].SetActive(false);
					return ;
				}
			}
					
			// More selected slots than the level allows shows button 1; otherwise button 0 is
			// shown. For example, level 22 with two selected slots gives 2 > 1, so button 1 is
			// shown.
			if(cnt2 > nSlotLv)
			{
				m_PotenButton[0].SetActive(false);
				m_PotenButton[1].SetActive(true);
				m_PotenButton[2].SetActive(false);
				m_PotenButton[3].SetActive(false);
			}
			else
			{
				m_PotenButton[0].SetActive(true);
				m_PotenButton[1].SetActive(false);
				m_PotenButton[2].SetActive(false);
				m_PotenButton[3].SetActive(false);
			}	
		}
	}
	
	/// <summary>
	/// Adds up the value of the pitcher's potential at _idx for each of its two type entries that
	/// matches _type. Values of 200 or more count as negative by taking away 256, for example 250 →
	/// -6, while 150 stays 150.
	/// </summary>
	int GetPotenType(int _idx, int _type)
	{
		int i;
		int nStat = 0;
		
		PitcherInfo select = m_Card_Utill.m_stEnchantData.pitcher;
		
		for(i=0; i<2; i++)
		{
			if(m_PlayerData.m_stPotenial[select.potential[_idx]].type[i] == _type)
			{
				if(m_PlayerData.m_stPotenial[select.potential[_idx]].value[i] < 200)
				{
					nStat += m_PlayerData.m_stPotenial[select.potential[_idx]].value[i];
				}
				else
				{
					nStat += m_PlayerData.m_stPotenial[select.potential[_idx]].value[i]-256;
				}
			}
		}
		return nStat;
	}	
}
