/*
 * Swaps the cards chosen by the auto line-up into the team and redraws the team-management screen
 * after line-up and level changes. AutoLineUpReflash walks four slot tables in turn (batters,
 * pitchers, staff, then the single cheer slot). It moves each chosen owned card into its team slot
 * and, where the slot was occupied, returns the displaced card to the owned data. It then rebuilds
 * the have lists, sorting, counters and deck text. SetPlayerLevel writes an enchant result held in
 * Card_Utill back into the team table or the owned records, depending on where the card lives.
 * Both methods switch all three tab pages on while they work and restore each page's earlier state
 * at the end.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Linq;

using Data_Base;
using Util;

public partial class TeamManagerment : MonoBehaviour
{
	/// <summary>
	/// Each row of a slot table holds the target team slot in column 0 and, in column 1, the key
	/// passed to GetHavePlayerSlotIndex. Team tables and owned lists are edited section by section.
	/// setHaveList(false) and setSortPlayer run only after all four sections, so they see every
	/// swap.
	/// </summary>
	public void AutoLineUpReflash()
	{
		int i = 0, j = 0;
		BatterInfo backUp_BInfo = null, Cange_BInfo = null; 
		// Set_GraphActive runs before the page flags are read, so the saved states are the ones
		// left after it.
		this.Set_GraphActive(m_nSelectTab);


		// Each page's visible state is saved here and restored at the end; in between, every page
		// is switched on while the cards under them are edited.
		bool batter 	= m_pTabPage[0].activeSelf;
		bool pitcher 	= m_pTabPage[1].activeSelf;
		bool staff 		= m_pTabPage[2].activeSelf;

		m_pTabPage[0].SetActive(true);
		m_pTabPage[1].SetActive(true);
		m_pTabPage[2].SetActive(true);

		//
		// 타자
		//
		for(i=0;i<15;i++)
		{
			// A negative target slot means this row changes nothing.
			if(m_AutoSlot1[i,0] >= 0)
			{
				// nSlotidx locates the incoming card in the batter have list (type 0). The same
				// entry later receives the outgoing batter, so the two cards trade places.
				int nSlotidx = TeamData.GetInstance().GetHavePlayerSlotIndex(m_AutoSlot1[i,1], 0);
				Cange_BInfo = PlayerData.GetInstance().GetBatterByIndex ( TeamData.GetInstance().m_HaveList[0][nSlotidx].nIndex , TeamData.GetInstance().m_HaveList[0][nSlotidx].pHave );
				// The current occupant is kept before it is overwritten, because its data fills
				// the have-list entry and its serial drives the card-object swap.
				backUp_BInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]];

				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]] = Cange_BInfo;
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]].setTeamInfo ( PlayerData.GetInstance().GetMyLeagueTeam() );
				// The newcomer takes the fielding position of the slot it fills, not a position of
				// its own.
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]].currentPosition = backUp_BInfo.currentPosition;

				if(m_nSelectTab == 0)
				{
					// Slots 0 to 8 get a label numbered slot+1 with the current position name;
					// slots 9 and above get the fixed text12.
					if(m_AutoSlot1[i, 0] < 9)
					{
						// text1 is chosen when currentPosition is neither 1 nor the card's
						// position1, and text2 otherwise. For example, slot 2 with currentPosition
						// 5 and position1 7 gives text1 with 3 and POSITION_STRING.str[5].
						if( PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]].currentPosition != 1 
							&& PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]].currentPosition != PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]].position1 )
						{	// 수비 수치 & 수비 포지션 텍스트
							m_pCardLabel[0, (int)m_AutoSlot1[i, 0]].text = m_BpText.GetStringWithKey ("TeamManagerment_text1", new object[]{ m_AutoSlot1[i, 0] + 1, EnumList.POSITION_STRING.str[PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]].currentPosition] }) ;
						}
						else
						{	// 타격 수치 & 타격 포지션 텍스트
							m_pCardLabel[0, (int)m_AutoSlot1[i, 0]].text = m_BpText.GetStringWithKey ("TeamManagerment_text2", new object[]{  m_AutoSlot1[i, 0] + 1, EnumList.POSITION_STRING.str[PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]].currentPosition] })  ;
						}
					}
					else
					{	
						m_pCardLabel[0, (int)m_AutoSlot1[i, 0]].text = m_BpText.GetStringWithKey ("TeamManagerment_text12") ;
					}
				}

				// The refresh loop after this section fetches each slot's card by the serial now
				// in the team table.
				DrawPlayerCard.GetInstance().ChangeMyTeamObject(backUp_BInfo.serial_idx, Cange_BInfo);

				// A new have-list entry describes the outgoing batter. Its top-level fields come
				// from the outgoing BatterInfo, while pHave is taken from the entry being replaced
				// and then overwritten field by field.
				TeamData.stTeamHaveList pData;
				pData = new TeamData.stTeamHaveList();

				pData.nType				= 0;
				pData.serial_idx		= backUp_BInfo.serial_idx;
				pData.nIndex			= backUp_BInfo.Index;
				pData.nGrade			= backUp_BInfo.grade;
				pData.nTeam				= backUp_BInfo.team;
				pData.nPosition			= backUp_BInfo.position1;

				pData.nYear				= backUp_BInfo.year;
				pData.nRating			= backUp_BInfo.rating;
				pData.nWeather			= backUp_BInfo.weather;
				pData.nMaxLevel			= backUp_BInfo.maxLevel;

				pData.maxGrade			= backUp_BInfo.maxGrade;
				pData.nextGrade			= backUp_BInfo.nextGrade;
				pData.nExp				= backUp_BInfo.exp;
				pData.addPersent		= backUp_BInfo.addPersent;

				pData.pHave				= TeamData.GetInstance().m_HaveList[0][nSlotidx].pHave;
				pData.pHave.serial_idx	= backUp_BInfo.serial_idx;
				pData.pHave.type		= 0;
				pData.pHave.idx			= backUp_BInfo.Index;
				pData.pHave.state		= backUp_BInfo.state;
				// The level is read through Utility.G_GetInt, the accessor whose counterpart
				// G_SetInt SetPlayerLevel uses to write g_level.
				pData.pHave.level		= Utility.G_GetInt ( backUp_BInfo.g_level );
				pData.pHave.potential_select = backUp_BInfo.potential_select;
				pData.pHave.scout		= backUp_BInfo.scout;
				pData.pHave.position2_enable = backUp_BInfo.position2_enable;
				pData.pHave.maxLevel	= backUp_BInfo.maxLevel;

				pData.pHave.MaxGrade	= backUp_BInfo.maxGrade;
				pData.pHave.nextGrade	= backUp_BInfo.nextGrade;
				pData.pHave.exp			= backUp_BInfo.exp;
				pData.pHave.addPersent	= backUp_BInfo.addPersent;

				// Every equipment slot is copied, empty ones too, so the reused pHave keeps none of
				// its old entries.
				for(j=0; j<6; j++)
				{	
					pData.pHave.equip_Index[j] = backUp_BInfo.m_equipData_new.nIndex [j];
					pData.pHave.equip_serial[j] = backUp_BInfo.m_equipData_new.serial[j];
				}

				// The incoming card's entry is replaced by the outgoing one at the same index, so
				// no other list position shifts.
				TeamData.GetInstance().m_HaveList[0][nSlotidx] = pData;	

				// The newcomer's serial is now in the team table, so this search finds its
				// owned-player record and overwrites it with the pHave just built. Only the first
				// match is replaced, and nothing is written when no record matches.
				for(j=0; j<PlayerData.GetInstance().m_stHavePlayer.count; j++)
				{
					if(PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[j].serial_idx == PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[(int)m_AutoSlot1[i, 0]].serial_idx)
					{
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[j] = TeamData.GetInstance().m_HaveList[0][nSlotidx].pHave;
						break;
					}
				}
			}
		}

		// All 15 card references are reloaded, changed or not, by the serial now in each team
		// slot.
		for(i=0; i<15; i++)
		{
			BatterInfo pInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i];
			m_Batter[i] = DrawPlayerCard.GetInstance().GetMyTeamObject(pInfo.serial_idx);
		}
		//
		// 타자
		//




		//
		// 투수
		//
		PitcherInfo backUp_PInfo = null, Cange_PInfo = null; 
		// Pitchers follow the batter steps with 10 rows, have list 1 and type 1.
		for(i=0;i<10;i++)
		{
			if(m_AutoSlot2[i, 0] >= 0)
			{
				int nSlotidx = TeamData.GetInstance().GetHavePlayerSlotIndex(m_AutoSlot2[i, 1], 1);
				Cange_PInfo = PlayerData.GetInstance().GetPitcherByIndex ( TeamData.GetInstance().m_HaveList[1][nSlotidx].nIndex , TeamData.GetInstance().m_HaveList[1][nSlotidx].pHave );
				backUp_PInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[(int)m_AutoSlot2[i, 0]];

				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[(int)m_AutoSlot2[i, 0]] = Cange_PInfo;
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[(int)m_AutoSlot2[i, 0]].setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());

				// Stamina is read from the incoming card's have entry before that entry is rebuilt
				// for the outgoing pitcher below.
				PitcherInfo dstPitcher = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[(int)m_AutoSlot2[i, 0]];
				TeamData.stTeamHaveList srcHave = TeamData.GetInstance().m_HaveList[1][nSlotidx];
				dstPitcher.current_stamina = srcHave.pHave.current_stamina;

				if(m_nSelectTab == 1)
				{
					// Slots 0 to 4 get a label numbered slot+1: text4 when position1 is 10,
					// otherwise text5. For example, slot 3 with position1 10 shows text4 with 4.
					if( m_AutoSlot2[i, 0] < 5)
					{
						if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[(int)m_AutoSlot2[i, 0]].position1 == 10 )
						{	// 투수 라벨 텍스트
							m_pCardLabel[1, (int)m_AutoSlot2[i, 0]].text = m_BpText.GetStringWithKey ("TeamManagerment_text4", new object[]{ m_AutoSlot2[i, 0] + 1 }) ;
						}
						else
						{	// 마무리 라벨 텍스트
							m_pCardLabel[1, (int)m_AutoSlot2[i, 0]].text = m_BpText.GetStringWithKey ("TeamManagerment_text5", new object[]{ m_AutoSlot2[i, 0] + 1 }) ;
						}
					}
					else if(m_AutoSlot2[i, 0] == 9)
					{	
						if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[(int)m_AutoSlot2[i, 0]].position1 == 12 )
						{	// 롱 릴리버 라벨 텍스트
							m_pCardLabel[1, (int)m_AutoSlot2[i, 0]].text = m_BpText.GetStringWithKey ("TeamManagerment_text6") ;
						}
						else
						{	// 미들 릴리버 라벨 텍스트
							m_pCardLabel[1, (int)m_AutoSlot2[i, 0]].text = m_BpText.GetStringWithKey ("TeamManagerment_text7")  ;
						}
					}
					else
					{
						if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[(int)m_AutoSlot2[i, 0]].position1 == 11 )
						{	// 셋업 릴리버 라벨 텍스트
							m_pCardLabel[1, (int)m_AutoSlot2[i, 0]].text = m_BpText.GetStringWithKey ("TeamManagerment_text8") ;
						}
						else
						{	// 셰도우 릴리버 라벨 텍스트
							m_pCardLabel[1, (int)m_AutoSlot2[i, 0]].text = m_BpText.GetStringWithKey ("TeamManagerment_text9")  ;
						}
					}
				}

				DrawPlayerCard.GetInstance().ChangeMyTeamObject(backUp_PInfo.serial_idx, Cange_PInfo);

				TeamData.stTeamHaveList pData;
				pData = new TeamData.stTeamHaveList();

				// As with batters, the entry gets the outgoing pitcher's data in the incoming
				// card's reused pHave.
				pData.nType				= 1;
				pData.serial_idx		= backUp_PInfo.serial_idx;
				pData.nIndex			= backUp_PInfo.Index;
				pData.nGrade			= backUp_PInfo.grade;
				pData.nTeam				= backUp_PInfo.team;
				pData.nPosition			= backUp_PInfo.position1;
				pData.nYear				= backUp_PInfo.year;
				pData.nRating			= backUp_PInfo.rating;
				pData.nWeather			= backUp_PInfo.weather;
				pData.nMaxLevel			= backUp_PInfo.maxLevel;

				pData.maxGrade			= backUp_PInfo.maxGrade;
				pData.nextGrade			= backUp_PInfo.nextGrade;
				pData.nExp				= backUp_PInfo.exp;
				pData.addPersent		= backUp_PInfo.addPersent;

				pData.pHave				= TeamData.GetInstance().m_HaveList[1][nSlotidx].pHave;
				pData.pHave.serial_idx	= backUp_PInfo.serial_idx;
				pData.pHave.type		= 1;
				pData.pHave.idx			= backUp_PInfo.Index;
				pData.pHave.state		= backUp_PInfo.state;
				pData.pHave.level		= Utility.G_GetInt ( backUp_PInfo.g_level );
				pData.pHave.potential_select = backUp_PInfo.potential_select;
				pData.pHave.scout		= backUp_PInfo.scout;
				pData.pHave.position2_enable = backUp_PInfo.position2_enable;
				pData.pHave.maxLevel	= backUp_PInfo.maxLevel;

				pData.pHave.MaxGrade	= backUp_PInfo.maxGrade;
				pData.pHave.nextGrade	= backUp_PInfo.nextGrade;
				pData.pHave.exp			= backUp_PInfo.exp;
				pData.pHave.addPersent	= backUp_PInfo.addPersent;

				// All six equipment slots are copied, empty ones included, as in the batter
				// section.
				for(j=0; j<6; j++)
				{	
					pData.pHave.equip_Index[j] = backUp_PInfo.m_equipData_new.nIndex [j];
					pData.pHave.equip_serial[j] = backUp_PInfo.m_equipData_new.serial[j];
				}

				// The outgoing pitcher takes the incoming card's place in have list 1 at the same
				// index.
				TeamData.GetInstance().m_HaveList[1][nSlotidx] = pData;	

				// This finds the newcomer's owned record by its serial and overwrites only the
				// first match.
				for(j=0; j<PlayerData.GetInstance().m_stHavePlayer.count; j++)
				{
					if(PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[j].serial_idx == PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[(int)m_AutoSlot2[i, 0]].serial_idx)
					{
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[j] = TeamData.GetInstance().m_HaveList[1][nSlotidx].pHave;
						break;
					}
				}
			}
		}

		// All 10 pitcher references are reloaded by the serial in each team slot.
		for(i=0; i<10; i++)
		{
			PitcherInfo pInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i];
			 m_Pitcher[i] = DrawPlayerCard.GetInstance().GetMyTeamObject(pInfo.serial_idx);
		}
		//
		// 투수
		//





		//
		// 코치
		//
		StaffInfo backUp_SInfo = null, Cange_SInfo = null; 
		// Staff use have list 2 and database type 2. Unlike players, an empty target slot (serial
		// 0) is filled without any card going back to the owned records.
		for(i=0;i<6;i++)
		{
			if(m_AutoSlot3[i, 0] >= 0)
			{
				int nSlotidx = TeamData.GetInstance().GetHavePlayerSlotIndex(m_AutoSlot3[i, 1], 2);
				Cange_SInfo = PlayerData.GetInstance().GetStaffByIndex ( TeamData.GetInstance().m_HaveList[2][nSlotidx].nIndex , TeamData.GetInstance().m_HaveList[2][nSlotidx].pHave );


				if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[(int)m_AutoSlot3[i, 0]].serial_idx == 0)
				{
					PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[(int)m_AutoSlot3[i, 0]] = Cange_SInfo;
					// The placed staff leaves the owned records, and its card is drawn into that
					// slot's m_pCardBG instead of being swapped by serial.
					PlayerData.GetInstance().DB_Delete_HavePlayer ( Cange_SInfo.serial_idx , 2 );
					DrawPlayerCard.GetInstance().ChangeMyTeamObject(Cange_SInfo, m_pCardBG[2, (int)m_AutoSlot3[i, 0]] );
				}
				else
				{
					backUp_SInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[(int)m_AutoSlot3[i, 0]];

					// The outgoing staff is inserted back into the owned records with its state
					// and level.
					PlayerData.GetInstance().DB_Insert_HavePlayer(backUp_SInfo.serial_idx,
																  backUp_SInfo.Index,
															      2,	    
																  backUp_SInfo.state,
																  backUp_SInfo.level,
																  false);				//이미 유저가 가지고 있는 스테프에 리더십을 셋팅하기때문에

					// This targets the record at count-1, so it depends on the insert just above
					// having appended its record at the end.
					PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[PlayerData.GetInstance().m_stHavePlayer.count-1].leadership_enable = backUp_SInfo.leadership_enable;
	
					DrawPlayerCard.GetInstance().ChangeMyTeamObject(backUp_SInfo.serial_idx, Cange_SInfo);

					// The incoming staff then takes the slot and is removed from the owned
					// records.
					PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[(int)m_AutoSlot3[i, 0]] = Cange_SInfo;
					PlayerData.GetInstance().DB_Delete_HavePlayer ( Cange_SInfo.serial_idx , 2 );
				}
			}
		}

		// Only occupied staff slots (serial above 0) get a card reference; empty slots keep
		// whatever m_Staff already held.
		for(i=0;i<6;i++)
		{
			StaffInfo Info = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i];

			if(Info.serial_idx > 0)
			{
				m_Staff[i] = DrawPlayerCard.GetInstance().GetMyTeamObject(Info.serial_idx);
			}
		}
		//
		// 코치
		//




		//
		// 마스코트
		//
		CheerInfo cheer_Info		= null;
		CheerInfo cheer_backUp_Info	= null; 

		// The cheer slot has a single row. Its key is looked up in have list 2, the staff list,
		// while the database calls use type 3.
		if(m_AutoSlot4[0, 0] >= 0)
		{
			int nSlotidx = TeamData.GetInstance().GetHavePlayerSlotIndex(m_AutoSlot4[0, 1], 2);
			cheer_Info = PlayerData.GetInstance().GetCheerByIndex ( TeamData.GetInstance().m_HaveList[2][nSlotidx].nIndex , TeamData.GetInstance().m_HaveList[2][nSlotidx].pHave );

			if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0].serial_idx == 0)
			{
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0] = cheer_Info;
				PlayerData.GetInstance().DB_Delete_HavePlayer ( cheer_Info.serial_idx , 3 ) ;
				DrawPlayerCard.GetInstance().ChangeMyTeamObject(cheer_Info, m_pCardBG[2, 6] );		// CheerInfo 의 6은 Cheer position  
			}
			else
			{
				cheer_backUp_Info = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
				DrawPlayerCard.GetInstance().ChangeMyTeamObject(cheer_backUp_Info.serial_idx, cheer_Info);
				// The displaced cheer goes back to the owned records with its level fixed at 1.
				PlayerData.GetInstance().DB_Insert_HavePlayer(cheer_backUp_Info.serial_idx,
															  cheer_backUp_Info.Index,
															  3,	    
															  cheer_backUp_Info.state,
															  1,
															  false);
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0] = cheer_Info;
				PlayerData.GetInstance().DB_Delete_HavePlayer ( cheer_Info.serial_idx , 3 ) ;
			}
		}

		// The slot is re-read from the team table so m_Cheer reflects it whether or not it
		// changed.
		cheer_Info = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];

		if(cheer_Info.serial_idx > 0)
		{
			m_Cheer = DrawPlayerCard.GetInstance().GetMyTeamObject(cheer_Info.serial_idx);
		}



		// Both selection entries are cleared, since the slots they named may now hold other cards.
		m_SelectData[0].Clear();
		m_SelectData[1].Clear();

		// The have lists are rebuilt and re-sorted from the edited data before the counters and
		// deck text are updated.
		TeamData.GetInstance().setHaveList(false);
		setSortPlayer();
		this.pointCardLevelDrawUpdate();
		// The pages return to the states saved at the start.
		m_pTabPage[0].SetActive(batter);
		m_pTabPage[1].SetActive(pitcher);
		m_pTabPage[2].SetActive(staff);
		this.SetHaveCnt();
		this.SetDeckTextReflashed();
	}

	/// <summary>
	/// Shows in parentheses the size of the current tab's have list and of all three lists; for
	/// example, 12 cards gives "(12)". A list's new-card icon is hidden when that list is empty but
	/// is never switched on here.
	/// </summary>
	public void SetHaveCnt()
	{
		m_pHaveNum.text = string.Format ("({0})" , TeamData.GetInstance().m_HaveList[m_nSelectTab].Count) ;

		m_pTotalNum[0].text = string.Format ("({0})" , TeamData.GetInstance().m_HaveList[0].Count);
		m_pTotalNum[1].text = string.Format ("({0})" , TeamData.GetInstance().m_HaveList[1].Count);
		m_pTotalNum[2].text = string.Format ("({0})" , TeamData.GetInstance().m_HaveList[2].Count);

		if(TeamData.GetInstance().m_HaveList[0].Count <= 0)
		{
			m_CardNewIcon[0].SetActive(false);
		}
		if(TeamData.GetInstance().m_HaveList[1].Count <= 0)
		{
			m_CardNewIcon[1].SetActive(false);
		}
		if(TeamData.GetInstance().m_HaveList[2].Count <= 0)
		{
			m_CardNewIcon[2].SetActive(false);
		}
	}

	/// <summary>
	/// Closes the auto-deck popup without applying anything.
	/// </summary>
	public void CallBackAutoClose()
	{
		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_21);
		m_pAutoDeckPopup.SetActive(false);
	}

	/// <summary>
	/// The popup is hidden before SetAutoLineUp runs.
	/// </summary>
	public void CallBackAutoOk()
	{
		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF_2_20);
		m_pAutoDeckPopup.SetActive(false);
		SetAutoLineUp();
	}

	/// <summary>
	/// Sets a card's selection cover: fAlpha is its opacity, isDouble picks the second select
	/// sprite over the first, and scriptEnable turns its alpha and scale tweens on or off. The
	/// cover needs both TweenAlpha and TweenScale components.
	/// </summary>
	private void setVisibleCover(UISprite _selectCover, float fAlpha, bool isDouble, bool scriptEnable)
	{
		TweenAlpha	alphaScript = _selectCover.GetComponent<TweenAlpha>();
		TweenScale	scaleScript = _selectCover.GetComponent<TweenScale>();

		_selectCover.alpha	= fAlpha;
		_selectCover.spriteName = isDouble? "common_card_select_2" : "common_card_select_1";

		alphaScript.enabled = scriptEnable;
		scaleScript.enabled = scriptEnable;
	}
	/// <summary>
	/// Marks the card at slot index when either selection entry names that slot on the current tab.
	/// </summary>
	private void checkSelectMark(GameObject card, int index)
	{
		for(int i=0; i<2; ++i)
		{
			stSELECT_DATA data = m_SelectData[i];
			if(data.nType == this.m_nSelectTab && data.nSlot == index)
			{
				UISprite _selectCover = ObjectTools.findChild<UISprite>(card, "select");
				// isDouble is the inverse of bDouble. A double-click selection therefore shows the
				// second sprite with its tweens stopped, and a single selection shows the first
				// sprite with its tweens running.
				bool isDouble = data.bDouble ? false : true;
				this.setVisibleCover(_selectCover, 1f, !isDouble, isDouble);
			}
		}
	}

	/// <summary>
	/// Marks the staff card behind the first selection that can be found. For selections of cards
	/// not owned it searches the team staff table; for owned ones it searches the staff
	/// have-scroll.
	/// </summary>
	private void checkCoachCardSelectMark()
	{
		bool checkFinish = false;
		for(int i=0; i<2; ++i)
		{
			int selectIndex = m_SelectData[i].pCoa.Index;
			// A zero Index ends the whole method, so a blank first entry also skips the second.
			if(selectIndex == 0)
				return;

			if(m_SelectData[i].bHave == false)	// not have.
			{
				int n = m_Staff.Length;
				TeamInfo	_myTeamInfo = PlayerData.GetInstance().GetMyLeagueTeam();
				// The loop bound is m_Staff.Length, and m_tblSI is read at the same indexes.
				for(int j=0; j<n; ++j)
				{
					StaffInfo	_info = _myTeamInfo.m_tblSI[j];
					// Matching is by Index, not serial, so the first card with that Index is the
					// one marked.
					if(_info.Index == selectIndex)
					{
						UISprite _selectCover = ObjectTools.findChild<UISprite>(m_Staff[j], "select");
						this.setVisibleCover(_selectCover, 1f, false, true);
						checkFinish = true;
						break;
					}
				}
			}
			else	// have.
			{
				stHAVE_SCROLL_DATA	_scrollData = m_HaveScrollData[2];
				StaffInfo[] coaList = _scrollData.pCoaList;
				int n = coaList.Length;
				for(int j=0; j<n; ++j)
				{
					StaffInfo info = coaList[j];
					if(info.Index == selectIndex)
					{
						// pCardList is indexed in step with pCoaList, so position j gives the card
						// for the matched staff.
						GameObject		getCard		= _scrollData.pCardList[j];
						UISprite		_selectCover= ObjectTools.findChild<UISprite>(getCard, "select");
						this.setVisibleCover(_selectCover, 1f, false, true);
						checkFinish = true;
						break;
					}
				}
			}
			// Once one card is marked, the second selection is not checked.
			if(checkFinish)
				break;
		}
	}

	/// <summary>
	/// Applies a level result to the card in Card_Utill's enchant data. nType 0 means a batter and
	/// any other value a pitcher. bHave false means the card sits in the team table, and true means
	/// it is an owned card. The new values are also passed to Card_Utill.Reflashed_PlayerData.
	/// </summary>
	public void SetPlayerLevel(int pLevel, int pMaxLevel, int poten_select , int scout , long exp )
	{
		int i;

		int Zoom = 0;
		long m_Serial_idx = 0;

		int nSame = 0;

		bool bHave = Card_Utill.GetInstance().m_stEnchantData.bHave;

		bool bBatter = m_pTabPage[0].activeSelf;
		bool bPitcher = m_pTabPage[1].activeSelf;
		bool bStaff = m_pTabPage[2].activeSelf;

		m_pTabPage[0].SetActive(true);
		m_pTabPage[1].SetActive(true);
		m_pTabPage[2].SetActive(true);



		if(Card_Utill.GetInstance().m_stEnchantData.nType == 0)
		{
			m_Serial_idx = Card_Utill.GetInstance().m_stEnchantData.batter.serial_idx;
			if(Card_Utill.GetInstance().m_stEnchantData.bHave == false)
			{
				for(i=0; i<15; i++)
				{
					// Team cards are found by serial; the level goes through Utility.G_SetInt
					// rather than a plain assignment.
					if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].serial_idx == m_Serial_idx)
					{
						Utility.G_SetInt ( PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].g_level , pLevel);
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].potential_select	= poten_select;
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].maxLevel = pMaxLevel;
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].scout		= scout;
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].exp		= exp;
						Card_Utill.GetInstance().Reflashed_PlayerData(0, pLevel, pMaxLevel, exp , poten_select , scout);

						nSame = 0;
						if(Card_Utill.GetInstance().m_stEnchantData.bDoubleClick)
						{
							nSame = 2;
						}
						else
						{
							nSame = 1;
						}

						Zoom = i;
						break;
					}
				}

				// All 15 batter cards are redrawn, not only the changed one. A missing reference
				// is recovered from the child of m_Panel[0] named by its slot number, and a slot
				// whose child cannot be found is skipped.
				for(i=0; i<15; i++)
				{
					BatterInfo pInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i];

					if(m_Batter[i] == null)
					{
						m_Batter[i] = ObjectTools.findChild ( m_Panel[0].gameObject, i.ToString() );
					}

					if(m_Batter[i] != null)
					{
						m_Batter[i] = DrawPlayerCard.GetInstance().DrawBatterCard(pInfo, null, m_Batter[i], 0, true);
						this.checkSelectMark(m_Batter[i], i);
					}
				}
			}
			else
			{
				// An owned card is updated in two places: its owned-player record here and its
				// have-list entry below.
				for(i=0; i<PlayerData.GetInstance().m_stHavePlayer.count; i++)
				{
					if(PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx == m_Serial_idx)
					{
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].level = pLevel;
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].potential_select = poten_select;
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].maxLevel = pMaxLevel;
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].scout = scout;
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].exp = exp;
						Card_Utill.GetInstance().Reflashed_PlayerData(0, pLevel, pMaxLevel, exp, poten_select , scout );
						break;
					}
				}

				// The have-list entry is copied out, updated and put back at the same index with
				// RemoveAt and Insert, so its place in the list is kept.
				for(i=0; i<TeamData.GetInstance().m_HaveList[0].Count; i++)
				{
					if(TeamData.GetInstance().m_HaveList[0][i].serial_idx == m_Serial_idx)
					{
						TeamData.stTeamHaveList pData = TeamData.GetInstance().m_HaveList[0][i];
						pData.nLevel				= pLevel;
						pData.pHave.level			= pLevel;
						pData.pHave.maxLevel		= pMaxLevel;
						pData.pHave.potential_select = poten_select;
						pData.pHave.scout			= scout;
						pData.pHave.exp				= exp;

						TeamData.GetInstance().m_HaveList[0].RemoveAt(i);
						TeamData.GetInstance().m_HaveList[0].Insert(i, pData);
						break;
					}
				}
			}
		}
		else
		{
			m_Serial_idx = Card_Utill.GetInstance().m_stEnchantData.pitcher.serial_idx;
			if(Card_Utill.GetInstance().m_stEnchantData.bHave == false)
			{
				// Pitchers repeat the batter steps over 10 team slots with type 1.
				for(i=0; i<10; i++)
				{
					if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].serial_idx == m_Serial_idx)
					{
						Utility.G_SetInt ( PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].g_level , pLevel);
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].potential_select = poten_select;
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].maxLevel = pMaxLevel;
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].scout = scout;
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].exp = exp;
						Card_Utill.GetInstance().Reflashed_PlayerData(1, pLevel, pMaxLevel, exp, poten_select , scout);
						nSame = 0;


						if(Card_Utill.GetInstance().m_stEnchantData.bDoubleClick)
						{
							nSame = 2;
						}
						else
						{
							nSame = 1;
						}

						Zoom = i;
						break;
					}
				}
				for(i=0; i<10; i++)
				{
					PitcherInfo pInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i];

					if(m_Pitcher[i] == null)
					{
						// Pitcher cards are looked up under m_Panel[2], not m_Panel[1].
						m_Pitcher[i] = ObjectTools.findChild ( m_Panel[2].gameObject, i.ToString() );
					}

					if(m_Pitcher[i] != null)
					{
						m_Pitcher[i] = DrawPlayerCard.GetInstance().DrawPitcherCard(pInfo, null, m_Pitcher[i], 0, true);
						this.checkSelectMark(m_Pitcher[i], i);
					}
				}
			}
			else
			{
				for(i=0; i<PlayerData.GetInstance().m_stHavePlayer.count; i++)
				{
					if(PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx == m_Serial_idx)
					{
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].level = pLevel;
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].maxLevel = pMaxLevel;
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].potential_select = poten_select;
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].scout = scout;
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].exp = exp;
						Card_Utill.GetInstance().Reflashed_PlayerData(1, pLevel, pMaxLevel, exp , poten_select , scout );
						break;
					}
				}

				// The have-list entry for an owned pitcher is replaced at the same index, keeping
				// the list order.
				for(i=0; i<TeamData.GetInstance().m_HaveList[1].Count; i++)
				{

	                        if (TeamData.GetInstance().m_HaveList[1][i].serial_idx == m_Serial_idx)
	                        {
		                        TeamData.stTeamHaveList pData = TeamData.GetInstance().m_HaveList[1][i];
		                        pData.nLevel = pLevel;
		                        pData.pHave.level = pLevel;
		                        pData.pHave.maxLevel = pMaxLevel;
		                        pData.pHave.potential_select = poten_select;
		                        pData.pHave.scout = scout;
				        pData.pHave.exp = exp;

		                        TeamData.GetInstance().m_HaveList[1].RemoveAt(i);
		                        TeamData.GetInstance().m_HaveList[1].Insert(i, pData);
		                        break;
	                        }
				}
			}
		}


		// m_bStart is false only while InitHaveScroll rebuilds the owned scroll, which happens
		// only for owned cards. It is true afterwards in both cases.
		m_bStart = false;
		if(bHave)
		{
			this.InitHaveScroll();
		}
		m_bStart = true;

		this.SetHaveCnt();

		this.SetDeckTextReflashed();

		// Each page returns to the state saved before all pages were switched on.
		m_pTabPage[0].SetActive(bBatter);
		m_pTabPage[1].SetActive(bPitcher);
		m_pTabPage[2].SetActive(bStaff);
	}
}
