/*
 * Handles lineup edits on a team management screen: swapping two lineup slots, putting a card from
 * the owned ("have") lists into a lineup slot, sorting those lists, and drawing the level graphs.
 * changeLineupToLineup and changeLineupToHave change the league team's tables in PlayerData and
 * keep the card GameObject arrays (m_Batter, m_Pitcher, m_Staff, m_Cheer) lined up with them. When
 * a card is displaced, they write it back into TeamData's have list and PlayerData's have-player
 * records. The two-entry selection m_SelectData is shared state: the click handlers read it to
 * choose between a swap and a replacement, and both change methods clear it when they finish.
 * setSortPlayer re-applies the sort chosen in SelectSortType after each change.
 * pointCardLevelDrawInit builds the point-and-line graphs for the three card groups.
 */
using Data_Base;
using Network_Web;
using System;
using UnityEngine;
using Util;

public partial class TeamManagerment : MonoBehaviour
{
	/// <summary>
	/// Swaps two lineup slots of the same group. _type 0 works on the BatterInfo table m_tblBI and
	/// m_Batter, and _type 1 on the PitcherInfo table m_tblPI and m_Pitcher. Any other _type
	/// changes no table and only runs the shared refresh at the end. Each data swap is paired with
	/// a swap of the matching card object, so index i in the table and index i in the object array
	/// keep describing the same player.
	/// </summary>
	public void changeLineupToLineup(int _type, int _Lslot1, int _Lslot2)
	{
		this.Set_GraphActive(this.m_nSelectTab);
		this.clearSelectCard(_type);
		// A non-zero type reaches the pitcher swap only when it equals 1.
		if (_type != 0)
		{
			if (_type == 1)
			{
				// Both the table entries and the card objects are swapped through a temporary, in
				// the same slot order.
				PitcherInfo pitcherInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1];
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1] = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot2];
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot2] = pitcherInfo;
				GameObject pitcherObject = this.m_Pitcher[_Lslot1];
				this.m_Pitcher[_Lslot1] = this.m_Pitcher[_Lslot2];
				this.m_Pitcher[_Lslot2] = pitcherObject;
			}
		}
		else
		{
			// With the m_nLineUpPos flag set, only the two currentPosition values are exchanged
			// and each BatterInfo stays in its slot. The m_Batter objects are still swapped below
			// unless m_bPosChange is set.
			if (Net_Data.GetInstance().m_nLineUpPos)
			{
				int currentPosition = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1].currentPosition;
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1].currentPosition = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot2].currentPosition;
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot2].currentPosition = currentPosition;
			}
			else
			{
				// When one slot is 9 or above, that slot's batter first takes the other slot's
				// currentPosition, and then the entries are swapped. Example: _Lslot1=10 and
				// _Lslot2=3, where slot 3 has position 6. Slot 10's batter gets position 6 and
				// moves into slot 3, so the player entering the lower slot takes over its
				// position. If both slots are 9 or above, only the _Lslot1 branch runs.
				if (_Lslot1 >= 9 || _Lslot2 >= 9)
				{
					if (_Lslot1 >= 9)
					{
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1].currentPosition = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot2].currentPosition;
					}
					else
					{
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot2].currentPosition = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1].currentPosition;
					}
				}
				BatterInfo batterInfo = null;
				batterInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1];
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1] = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot2];
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot2] = batterInfo;
			}
			// m_bPosChange is set to true by clickButton_SPosChange and to false by
			// clickButton_PosChange. When it is true, the batter card objects stay where they are.
			if (!this.m_bPosChange)
			{
				GameObject batterObject = this.m_Batter[_Lslot1];
				this.m_Batter[_Lslot1] = this.m_Batter[_Lslot2];
				this.m_Batter[_Lslot2] = batterObject;
			}
		}
		// All three tab pages are switched on around cardScrollReflash and then put back to their
		// previous activeSelf values. The refresh therefore runs with every page active, while the
		// visible tab state ends up unchanged.
		bool tabPage0Active = this.m_pTabPage[0].activeSelf;
		bool tabPage1Active = this.m_pTabPage[1].activeSelf;
		bool tabPage2Active = this.m_pTabPage[2].activeSelf;
		this.m_pTabPage[0].SetActive(true);
		this.m_pTabPage[1].SetActive(true);
		this.m_pTabPage[2].SetActive(true);
		this.cardScrollReflash();
		this.m_pTabPage[0].SetActive(tabPage0Active);
		this.m_pTabPage[1].SetActive(tabPage1Active);
		this.m_pTabPage[2].SetActive(tabPage2Active);
		// Both selection entries are reset so the next click starts a new pair.
		this.m_SelectData[0].Clear();
		this.m_SelectData[1].Clear();
		this.pointCardLevelDrawUpdate();
	}

	/// <summary>
	/// Replaces the card in lineup slot _Lslot1 with the card chosen from the have list and puts
	/// the displaced card back into that have-list slot. For types 0 and 1, _Hslot2 arrives offset
	/// by 100. For any other type (staff and cheer), _Hslot2 == -1 means the slot's card is removed
	/// with no replacement.
	/// </summary>
	public void changeLineupToHave(int _type, int _Lslot1, int _Hslot2)
	{
		int i = 0;
		this.Set_GraphActive(this.m_nSelectTab);
		this.clearSelectCard(_type);
		// Finds which selection entry came from the have list. If both are flagged, index 1 wins.
		// If neither is flagged, it stays 0.
		int haveSelectIndex = 0;
		for (i = 0; i < 2; i++)
		{
			if (this.m_SelectData[i].bHave)
			{
				haveSelectIndex = i;
			}
		}
		if (_type == 0)
		{
			// Removes the 100 offset, so 103 becomes index 3 of m_HaveList[0].
			_Hslot2 -= 100;
			BatterInfo batterInfo = null;
			batterInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1];
			// The chosen BatterInfo goes into the lineup table, and setTeamInfo links it to the
			// league team.
			PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1] = this.m_SelectData[haveSelectIndex].pBat;
			PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1].setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
			// Slots below 9 keep the displaced batter's currentPosition. Slots 9 and up use the
			// new card's own position1.
			if (_Lslot1 < 9)
			{
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1].currentPosition = batterInfo.currentPosition;
			}
			else
			{
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1].currentPosition = this.m_SelectData[haveSelectIndex].pBat.position1;
			}
			// The card object registered under the old serial is switched to the new batter.
			// m_Batter is then reloaded by looking up the new serial.
			DrawPlayerCard.GetInstance().ChangeMyTeamObject(batterInfo.serial_idx, this.m_SelectData[haveSelectIndex].pBat);
			this.m_Batter[_Lslot1] = DrawPlayerCard.GetInstance().GetMyTeamObject(this.m_SelectData[haveSelectIndex].pBat.serial_idx);
			// Builds the have-list entry for the displaced batter, which takes the have-list slot
			// the chosen card came from. stTeamHaveList is a value type: its fields are assigned
			// straight after default(...). The entry is therefore filled as a local and written
			// back into the list afterward.
			TeamData.stTeamHaveList stTeamHaveList = default(TeamData.stTeamHaveList);
			stTeamHaveList.nType = 0;
			stTeamHaveList.serial_idx = batterInfo.serial_idx;
			stTeamHaveList.nIndex = batterInfo.Index;
			stTeamHaveList.nTeam = batterInfo.team;
			stTeamHaveList.nPosition = batterInfo.position1;
			stTeamHaveList.nYear = batterInfo.year;
			stTeamHaveList.nRating = batterInfo.rating;
			stTeamHaveList.nWeather = batterInfo.weather;
			stTeamHaveList.nLevel = Utility.G_GetInt(batterInfo.g_level);
			stTeamHaveList.nMaxLevel = batterInfo.maxLevel;
			stTeamHaveList.nExp = batterInfo.exp;
			stTeamHaveList.nGrade = batterInfo.grade;
			stTeamHaveList.maxGrade = batterInfo.maxGrade;
			stTeamHaveList.nextGrade = batterInfo.nextGrade;
			stTeamHaveList.addPersent = batterInfo.addPersent;
			// pHave starts from the record already at _Hslot2, and its fields are overwritten with
			// the displaced batter's values.
			stTeamHaveList.pHave = TeamData.GetInstance().m_HaveList[0][_Hslot2].pHave;
			stTeamHaveList.pHave.serial_idx = batterInfo.serial_idx;
			stTeamHaveList.pHave.type = 0;
			stTeamHaveList.pHave.idx = batterInfo.Index;
			stTeamHaveList.pHave.state = batterInfo.state;
			stTeamHaveList.pHave.level = Utility.G_GetInt(batterInfo.g_level);
			stTeamHaveList.pHave.potential_select = batterInfo.potential_select;
			stTeamHaveList.pHave.scout = batterInfo.scout;
			stTeamHaveList.pHave.position2_enable = batterInfo.position2_enable;
			stTeamHaveList.pHave.maxLevel = batterInfo.maxLevel;
			stTeamHaveList.pHave.MaxGrade = batterInfo.maxGrade;
			stTeamHaveList.pHave.nextGrade = batterInfo.nextGrade;
			stTeamHaveList.pHave.exp = batterInfo.exp;
			stTeamHaveList.pHave.addPersent = batterInfo.addPersent;
			stTeamHaveList.pHave.bLockCard = batterInfo.bLockCard;
			// All six equipment slots are zeroed first. Index and serial are copied only where the
			// displaced batter's nIndex is above 0, so any unused slot ends up as 0/0.
			for (i = 0; i < 6; i++)
			{
				stTeamHaveList.pHave.equip_Index[i] = 0;
				stTeamHaveList.pHave.equip_serial[i] = 0L;
				if (batterInfo.m_equipData_new.nIndex[i] > 0)
				{
					stTeamHaveList.pHave.equip_Index[i] = batterInfo.m_equipData_new.nIndex[i];
					stTeamHaveList.pHave.equip_serial[i] = batterInfo.m_equipData_new.serial[i];
				}
			}
			// Writes the filled entry back into the list, since the local is a copy.
			TeamData.GetInstance().m_HaveList[0][_Hslot2] = stTeamHaveList;
			// Searches PlayerData's have-player records for the serial now in the lineup slot,
			// which is the newly placed card. The first match is replaced with the displaced
			// card's record. If nothing matches, no record changes.
			for (i = 0; i < PlayerData.GetInstance().m_stHavePlayer.count; i++)
			{
				if (PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx == PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_Lslot1].serial_idx)
				{
					PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i] = TeamData.GetInstance().m_HaveList[0][_Hslot2].pHave;
					break;
				}
			}
			// After the have data is rebuilt, the selection is cleared, the lists are re-sorted,
			// and the batter scroll is rebuilt. m_bStart is held false during InitHaveBatter and
			// set back to true afterward.
			TeamData.GetInstance().setHaveList(false);
			this.m_SelectData[0].Clear();
			this.m_SelectData[1].Clear();
			this.setSortPlayer();
			this.m_bStart = false;
			this.InitHaveBatter();
			this.m_bStart = true;
		}
		else
		{
			if (_type == 1)
			{
				// Same 100 offset as the batter path.
				_Hslot2 -= 100;
				PitcherInfo pitcherInfo = null;
				pitcherInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1];
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1] = this.m_SelectData[haveSelectIndex].pPit;
				PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1].setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
				// The four stamina values are read from the chosen pitcher's have-list record
				// before that record is overwritten below. The pitcher therefore enters the lineup
				// with its stored stamina.
				for (i = 0; i < 4; i++)
				{
					PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1].current_stamina[i] = TeamData.GetInstance().m_HaveList[1][_Hslot2].pHave.current_stamina[i];
				}
				DrawPlayerCard.GetInstance().ChangeMyTeamObject(pitcherInfo.serial_idx, this.m_SelectData[haveSelectIndex].pPit);
				this.m_Pitcher[_Lslot1] = DrawPlayerCard.GetInstance().GetMyTeamObject(this.m_SelectData[haveSelectIndex].pPit.serial_idx);
				// Pitcher version of the have-list entry for the displaced card. It is filled the
				// same way as the batter entry, with the type set to 1.
				TeamData.stTeamHaveList stPitcherHaveList = default(TeamData.stTeamHaveList);
				stPitcherHaveList.nType = 1;
				stPitcherHaveList.serial_idx = pitcherInfo.serial_idx;
				stPitcherHaveList.nIndex = pitcherInfo.Index;
				stPitcherHaveList.nGrade = pitcherInfo.grade;
				stPitcherHaveList.nTeam = pitcherInfo.team;
				stPitcherHaveList.nPosition = pitcherInfo.position1;
				stPitcherHaveList.nYear = pitcherInfo.year;
				stPitcherHaveList.nRating = pitcherInfo.rating;
				stPitcherHaveList.nWeather = pitcherInfo.weather;
				stPitcherHaveList.nLevel = Utility.G_GetInt(pitcherInfo.g_level);
				stPitcherHaveList.nMaxLevel = pitcherInfo.maxLevel;
				stPitcherHaveList.maxGrade = pitcherInfo.maxGrade;
				stPitcherHaveList.nextGrade = pitcherInfo.nextGrade;
				stPitcherHaveList.nExp = pitcherInfo.exp;
				stPitcherHaveList.addPersent = pitcherInfo.addPersent;
				stPitcherHaveList.pHave = TeamData.GetInstance().m_HaveList[1][_Hslot2].pHave;
				stPitcherHaveList.pHave.serial_idx = pitcherInfo.serial_idx;
				stPitcherHaveList.pHave.type = 1;
				stPitcherHaveList.pHave.idx = pitcherInfo.Index;
				stPitcherHaveList.pHave.state = pitcherInfo.state;
				stPitcherHaveList.pHave.level = Utility.G_GetInt(pitcherInfo.g_level);
				stPitcherHaveList.pHave.potential_select = pitcherInfo.potential_select;
				stPitcherHaveList.pHave.scout = pitcherInfo.scout;
				stPitcherHaveList.pHave.position2_enable = pitcherInfo.position2_enable;
				stPitcherHaveList.pHave.maxLevel = pitcherInfo.maxLevel;
				stPitcherHaveList.pHave.MaxGrade = pitcherInfo.maxGrade;
				stPitcherHaveList.pHave.nextGrade = pitcherInfo.nextGrade;
				stPitcherHaveList.pHave.exp = pitcherInfo.exp;
				stPitcherHaveList.pHave.addPersent = pitcherInfo.addPersent;
				stPitcherHaveList.pHave.bLockCard = pitcherInfo.bLockCard;
				// Same six-slot equipment copy as for batters. Slots with nIndex 0 or below are
				// left empty.
				for (i = 0; i < 6; i++)
				{
					stPitcherHaveList.pHave.equip_Index[i] = 0;
					stPitcherHaveList.pHave.equip_serial[i] = 0L;
					if (pitcherInfo.m_equipData_new.nIndex[i] > 0)
					{
						stPitcherHaveList.pHave.equip_Index[i] = pitcherInfo.m_equipData_new.nIndex[i];
						stPitcherHaveList.pHave.equip_serial[i] = pitcherInfo.m_equipData_new.serial[i];
					}
				}
				TeamData.GetInstance().m_HaveList[1][_Hslot2] = stPitcherHaveList;
				// As with batters, the have-player record matching the new lineup pitcher's serial
				// is replaced by the displaced pitcher's record.
				for (i = 0; i < PlayerData.GetInstance().m_stHavePlayer.count; i++)
				{
					if (PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx == PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[_Lslot1].serial_idx)
					{
						PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i] = TeamData.GetInstance().m_HaveList[1][_Hslot2].pHave;
						break;
					}
				}
				TeamData.GetInstance().setHaveList(false);
				this.m_SelectData[0].Clear();
				this.m_SelectData[1].Clear();
				this.setSortPlayer();
				this.m_bStart = false;
				this.InitHavePitcher();
				this.m_bStart = true;
			}
			else
			{
				// Removal path. _Lslot1 below 6 refers to a staff slot in m_tblSI. Any other value
				// refers to the single cheer slot m_tblCI[0].
				if (_Hslot2 == -1)
				{
					if (_Lslot1 < 6)
					{
						StaffInfo staffInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1];
						DrawPlayerCard.GetInstance().RemoveMyTeamList(staffInfo.serial_idx);
						// DB_Insert_HavePlayer puts the coach back into the have records. The loop
						// then writes three leadership_enable flags into m_HPInfo[count - 1],
						// which relies on the insert having appended the record at the end.
						PlayerData.GetInstance().DB_Insert_HavePlayer(staffInfo.serial_idx, staffInfo.Index, (int)EnumList.PLAYER_TYPE.COACH, staffInfo.state, staffInfo.level, staffInfo.bLockCard);
						for (i = 0; i < 3; i++)
						{
							PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[PlayerData.GetInstance().m_stHavePlayer.count - 1].leadership_enable[i] = staffInfo.leadership_enable[i];
						}
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1].Clear();
					}
					else
					{
						CheerInfo cheerInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
						DrawPlayerCard.GetInstance().RemoveMyTeamList(cheerInfo.serial_idx);
						// Cheer cards are always inserted with level 1, whatever their stored
						// value.
						PlayerData.GetInstance().DB_Insert_HavePlayer(cheerInfo.serial_idx, cheerInfo.Index, (int)EnumList.PLAYER_TYPE.CHEER, cheerInfo.state, 1, cheerInfo.bLockCard);
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0].Clear();
					}
					TeamData.GetInstance().setHaveList(false);
				}
				else
				{
					// bCheckStaff, indexed by the have slot minus 100, decides whether the chosen
					// card is handled as a coach or as the cheer card.
					if (this.m_HaveScrollData[2].bCheckStaff[_Hslot2 - 100])
					{
						// A serial_idx of 0 marks an empty staff slot. The card is placed there
						// and removed from the have records. Its object is created against the
						// tab-2 card background for that slot.
						if (PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1].serial_idx == 0L)
						{
							PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1] = this.m_SelectData[haveSelectIndex].pCoa;
							PlayerData.GetInstance().DB_Delete_HavePlayer(this.m_SelectData[haveSelectIndex].pCoa.serial_idx, (int)EnumList.PLAYER_TYPE.COACH);
							DrawPlayerCard.GetInstance().ChangeMyTeamObject(this.m_SelectData[haveSelectIndex].pCoa, this.m_pCardBG[2, _Lslot1]);
							this.m_Staff[_Lslot1] = DrawPlayerCard.GetInstance().GetMyTeamObject(this.m_SelectData[haveSelectIndex].pCoa.serial_idx);
						}
						else
						{
							// Occupied slot: the old coach's object is switched to the new one and
							// the table entry is replaced. The new coach leaves the have records,
							// and the old coach is inserted with its leadership flags copied onto
							// the appended record.
							StaffInfo oldStaffInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1];
							DrawPlayerCard.GetInstance().ChangeMyTeamObject(oldStaffInfo.serial_idx, this.m_SelectData[haveSelectIndex].pCoa);
							this.m_Staff[_Lslot1] = DrawPlayerCard.GetInstance().GetMyTeamObject(this.m_SelectData[haveSelectIndex].pCoa.serial_idx);
							PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[_Lslot1] = this.m_SelectData[haveSelectIndex].pCoa;
							PlayerData.GetInstance().DB_Delete_HavePlayer(this.m_SelectData[haveSelectIndex].pCoa.serial_idx, (int)EnumList.PLAYER_TYPE.COACH);
							PlayerData.GetInstance().DB_Insert_HavePlayer(oldStaffInfo.serial_idx, oldStaffInfo.Index, (int)EnumList.PLAYER_TYPE.COACH, oldStaffInfo.state, oldStaffInfo.level, oldStaffInfo.bLockCard);
							for (i = 0; i < 3; i++)
							{
								PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[PlayerData.GetInstance().m_stHavePlayer.count - 1].leadership_enable[i] = oldStaffInfo.leadership_enable[i];
							}
						}
					}
					else if (PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0].serial_idx == 0L)
					{
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0] = this.m_SelectData[haveSelectIndex].pChe;
						PlayerData.GetInstance().DB_Delete_HavePlayer(this.m_SelectData[haveSelectIndex].pChe.serial_idx, (int)EnumList.PLAYER_TYPE.CHEER);
						// The cheer card uses background index 6, the position after the six staff
						// slots.
						DrawPlayerCard.GetInstance().ChangeMyTeamObject(this.m_SelectData[haveSelectIndex].pChe, this.m_pCardBG[2, 6]);
						this.m_Cheer = DrawPlayerCard.GetInstance().GetMyTeamObject(this.m_SelectData[haveSelectIndex].pChe.serial_idx);
					}
					else
					{
						CheerInfo oldCheerInfo = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
						DrawPlayerCard.GetInstance().ChangeMyTeamObject(oldCheerInfo.serial_idx, this.m_SelectData[haveSelectIndex].pChe);
						this.m_Cheer = DrawPlayerCard.GetInstance().GetMyTeamObject(this.m_SelectData[haveSelectIndex].pChe.serial_idx);
						PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0] = this.m_SelectData[haveSelectIndex].pChe;
						PlayerData.GetInstance().DB_Delete_HavePlayer(this.m_SelectData[haveSelectIndex].pChe.serial_idx, (int)EnumList.PLAYER_TYPE.CHEER);
						// The displaced cheer card goes back into the have records, again with
						// level 1.
						PlayerData.GetInstance().DB_Insert_HavePlayer(oldCheerInfo.serial_idx, oldCheerInfo.Index, (int)EnumList.PLAYER_TYPE.CHEER, oldCheerInfo.state, 1, oldCheerInfo.bLockCard);
					}
					TeamData.GetInstance().setHaveList(false);
				}
				this.m_SelectData[0].Clear();
				this.m_SelectData[1].Clear();
				this.setSortPlayer();
				this.m_bStart = false;
				this.InitHaveStaff();
				this.m_bStart = true;
			}
		}
		// Shared final refresh for every branch. Unlike changeLineupToLineup, the tab pages are
		// not forced active around cardScrollReflash here.
		this.cardScrollReflash();
		this.pointCardLevelDrawUpdate();
		this.checkChangePlayerNum();
	}

	/// <summary>
	/// Plays the sort sound effect.
	/// </summary>
	public void SortSound()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);
	}

	/// <summary>
	/// Reads the chosen sort label from the popup list. The sound plays only when m_bPage is
	/// already set and m_TabSound is not. Because m_bPage is set true right after, the first call
	/// is silent.
	/// </summary>
	public void SelectSortType()
	{
		if (this.m_bPage && !this.m_TabSound)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		}
		this.m_bPage = true;
		// Compares the popup value with the six localized labels. The matched index becomes both
		// the sort type and select_Pos, and the previous sort type is kept for the toggle test in
		// setSortFunc. If no label matches, neither value changes.
		string[] sortLabels = this.m_BpText.GetStringArrayWithKey("TeamManagerment_text47_1", 6);
		for (int i = 0; i < 6; i++)
		{
			if (sortLabels[i] == this.m_UIPopupList.value)
			{
				this.m_nBeforeSortType = this.m_nSelectSortType;
				this.select_Pos = (this.m_nSelectSortType = i);
				break;
			}
		}
		// All three lists are first sorted by grade before setSortPlayer applies the chosen order.
		TeamData.GetInstance().m_HaveList[0].Sort(new Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
		TeamData.GetInstance().m_HaveList[1].Sort(new Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
		TeamData.GetInstance().m_HaveList[2].Sort(new Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1_Mat));
		this.setSortPlayer();
	}

	/// <summary>
	/// Picking the same sort type twice in a row sorts with the reverse comparer and sets the type
	/// to -1. Example: choosing type 2 three times gives ascending, then reverse (type becomes -1),
	/// then ascending again, because the stored previous type is now -1. While the type is -1,
	/// setSortPlayer matches no case and leaves the lists unsorted.
	/// </summary>
	private void setSortFunc(Comparison<TeamData.stTeamHaveList> comparer, Comparison<TeamData.stTeamHaveList> reverse)
	{
		if (this.m_nBeforeSortType == this.m_nSelectSortType)
		{
			TeamData.GetInstance().m_HaveList[0].Sort(reverse);
			TeamData.GetInstance().m_HaveList[1].Sort(reverse);
			TeamData.GetInstance().m_HaveList[2].Sort(reverse);
			this.m_nSelectSortType = -1;
		}
		else
		{
			TeamData.GetInstance().m_HaveList[0].Sort(comparer);
			TeamData.GetInstance().m_HaveList[1].Sort(comparer);
			TeamData.GetInstance().m_HaveList[2].Sort(comparer);
		}
	}

	/// <summary>
	/// Types 0 and 1 always sort by grade, with no toggle. The third list uses the _Mat comparers
	/// for these two types. Types 2 to 5 go through setSortFunc with an ascending/reverse pair.
	/// </summary>
	private void setSortPlayer()
	{
		switch (this.m_nSelectSortType)
		{
			case 0:
				TeamData.GetInstance().m_HaveList[0].Sort(new Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
				TeamData.GetInstance().m_HaveList[1].Sort(new Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1));
				TeamData.GetInstance().m_HaveList[2].Sort(new Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade1_Mat));
				break;
			case 1:
				TeamData.GetInstance().m_HaveList[0].Sort(new Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade2));
				TeamData.GetInstance().m_HaveList[1].Sort(new Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade2));
				TeamData.GetInstance().m_HaveList[2].Sort(new Comparison<TeamData.stTeamHaveList>(TeamData.sortGrade2_Mat));
				break;
			case 2:
				this.setSortFunc(new Comparison<TeamData.stTeamHaveList>(TeamData.sortTeam), new Comparison<TeamData.stTeamHaveList>(TeamData.sortTeamReverse));
				break;
			case 3:
				this.setSortFunc(new Comparison<TeamData.stTeamHaveList>(TeamData.sortPosition), new Comparison<TeamData.stTeamHaveList>(TeamData.sortPositionReverse));
				break;
			case 4:
				this.setSortFunc(new Comparison<TeamData.stTeamHaveList>(TeamData.sortYear), new Comparison<TeamData.stTeamHaveList>(TeamData.sortYearReverse));
				break;
			case 5:
				this.setSortFunc(new Comparison<TeamData.stTeamHaveList>(TeamData.sortLevel), new Comparison<TeamData.stTeamHaveList>(TeamData.sortLevelReverse));
				break;
		}
		// The first call only sets m_bTeamPage and skips the rebuild. Every later call rebuilds
		// the have scroll, with m_bStart held false while it runs.
		if (!this.m_bTeamPage)
		{
			this.m_bTeamPage = true;
			return;
		}
		this.m_bStart = false;
		this.InitHaveScroll();
		this.m_bStart = true;
	}

	/// <summary>
	/// Only the lists at indexes 0 and 1 are sorted by starting position. With all tab pages
	/// briefly active, the scroll is refreshed and the horizontal scroll bar of that list is moved
	/// back to 0. The pages' previous states are then restored.
	/// </summary>
	private void setSortStartingPos(int _type)
	{
		if (_type < 2)
		{
			TeamData.GetInstance().m_HaveList[_type].Sort(new Comparison<TeamData.stTeamHaveList>(this.sortStartingPos));
			bool tabPage0Active = this.m_pTabPage[0].activeSelf;
			bool tabPage1Active = this.m_pTabPage[1].activeSelf;
			bool tabPage2Active = this.m_pTabPage[2].activeSelf;
			this.m_pTabPage[0].SetActive(true);
			this.m_pTabPage[1].SetActive(true);
			this.m_pTabPage[2].SetActive(true);
			this.cardScrollReflash();
			this.m_Draggable[_type].horizontalScrollBar.value = 0f;
			this.m_pTabPage[0].SetActive(tabPage0Active);
			this.m_pTabPage[1].SetActive(tabPage1Active);
			this.m_pTabPage[2].SetActive(tabPage2Active);
		}
	}

	/// <summary>
	/// Ordering: grade descending, rating descending, weather ascending, then index ascending. If
	/// select_Pos is 1, nPosition is ignored. Otherwise, when positions differ, the entry whose
	/// nPosition equals select_Pos comes first. Example: select_Pos 3, A has position 3 and grade
	/// 2, B has position 5 and grade 5, so A sorts first (-1). Entries equal on every key return 0.
	/// </summary>
	public int sortStartingPos(TeamData.stTeamHaveList st1, TeamData.stTeamHaveList st2)
	{
		if (this.select_Pos == 1)
		{
			if (st1.nGrade > st2.nGrade)
			{
				return -1;
			}
			if (st1.nGrade < st2.nGrade)
			{
				return 1;
			}
			if (st1.nRating > st2.nRating)
			{
				return -1;
			}
			if (st1.nRating < st2.nRating)
			{
				return 1;
			}
			if (st1.nWeather < st2.nWeather)
			{
				return -1;
			}
			if (st1.nWeather > st2.nWeather)
			{
				return 1;
			}
			if (st1.nIndex < st2.nIndex)
			{
				return -1;
			}
			if (st1.nIndex > st2.nIndex)
			{
				return 1;
			}
		}
		else
		{
			if (st1.nPosition == st2.nPosition)
			{
				if (st1.nGrade > st2.nGrade)
				{
					return -1;
				}
				if (st1.nGrade < st2.nGrade)
				{
					return 1;
				}
				if (st1.nRating > st2.nRating)
				{
					return -1;
				}
				if (st1.nRating < st2.nRating)
				{
					return 1;
				}
				if (st1.nWeather < st2.nWeather)
				{
					return -1;
				}
				if (st1.nWeather > st2.nWeather)
				{
					return 1;
				}
				if (st1.nIndex < st2.nIndex)
				{
					return -1;
				}
				if (st1.nIndex > st2.nIndex)
				{
					return 1;
				}
			}
			else
			{
				// Only when neither entry has the selected position do the positions fall through
				// to the grade chain.
				if (st1.nPosition == this.select_Pos)
				{
					return -1;
				}
				if (st2.nPosition == this.select_Pos)
				{
					return 1;
				}
				if (st1.nGrade > st2.nGrade)
				{
					return -1;
				}
				if (st1.nGrade < st2.nGrade)
				{
					return 1;
				}
				if (st1.nRating > st2.nRating)
				{
					return -1;
				}
				if (st1.nRating < st2.nRating)
				{
					return 1;
				}
				if (st1.nWeather < st2.nWeather)
				{
					return -1;
				}
				if (st1.nWeather > st2.nWeather)
				{
					return 1;
				}
				if (st1.nIndex < st2.nIndex)
				{
					return -1;
				}
				if (st1.nIndex > st2.nIndex)
				{
					return 1;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Opens the deck popup for the team's current deck data and plays the click sound.
	/// </summary>
	public void CallBackInformationBtn()
	{
		PopupBox.GetInstance().SetSetDeckPopupBox(PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck(), false, null);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
	}

	/// <summary>
	/// Only the value 1 sends the stamina-refresh web request. Any other value does nothing.
	/// </summary>
	private void HillingEvent(int _value)
	{
		if (_value == 1)
		{
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_STAMINAREFRESH);
		}
	}

	/// <summary>
	/// Needs both selections. An nSlot of -1 means that entry is empty, so the method returns
	/// early. Two have-list cards cannot be exchanged, so that case shows an error popup instead.
	/// </summary>
	public void clickButton_PosChange()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_25);
		if (this.m_SelectData[0].nSlot == -1 || this.m_SelectData[1].nSlot == -1)
		{
			return;
		}
		if (this.m_SelectData[0].bHave && this.m_SelectData[1].bHave)
		{
			PopupBox.GetInstance().SetPopupBox_TypeA(this.m_BpText.GetStringWithKey("ui_itemTab_text8", new object[0]), this.m_BpText.GetStringWithKey("TeamManagerment_text48", new object[0]), "common2_icon_nono", string.Empty);
			return;
		}
		this.m_bPosChange = false;
		// When exactly one selection comes from the have list, setLineupToServer2 always gets the
		// lineup slot first and the have slot second, whatever order the cards were picked in.
		if (!this.m_SelectData[0].bHave && this.m_SelectData[1].bHave)
		{
			this.setLineupToServer2(this.m_nSelectTab, this.m_SelectData[0].nSlot, this.m_SelectData[1].nSlot);
			return;
		}
		if (this.m_SelectData[0].bHave && !this.m_SelectData[1].bHave)
		{
			this.setLineupToServer2(this.m_nSelectTab, this.m_SelectData[1].nSlot, this.m_SelectData[0].nSlot);
			return;
		}
		if (!this.m_SelectData[0].bHave && !this.m_SelectData[1].bHave && !(this.m_SelectData[0].nSlot == -1 || this.m_SelectData[1].nSlot == -1))
		{
			// Two lineup slots are passed to setLineupToServer1 with false.
			this.setLineupToServer1(this.m_nSelectTab, this.m_SelectData[0].nSlot, this.m_SelectData[1].nSlot, false);
		}
	}

	/// <summary>
	/// Position-only change between two lineup slots. Slots 10 and up, or any have-list card, make
	/// this do nothing. It sets m_bPosChange, which changeLineupToLineup reads when deciding
	/// whether to swap the m_Batter objects.
	/// </summary>
	public void clickButton_SPosChange()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_25);
		if (this.m_SelectData[0].nSlot == -1 || this.m_SelectData[1].nSlot == -1)
		{
			return;
		}
		if (!this.m_SelectData[0].bHave && !this.m_SelectData[1].bHave)
		{
			if (this.m_SelectData[0].nSlot >= 10 || this.m_SelectData[1].nSlot >= 10)
			{
				return;
			}
			this.m_bPosChange = true;
			this.setLineupToServer1(this.m_nSelectTab, this.m_SelectData[0].nSlot, this.m_SelectData[1].nSlot, true);
		}
	}

	/// <summary>
	/// Updates the info panel for the first selected pitcher. The bar width comes from
	/// current_stamina[1] scaled against 120, and the label shows get_sta() truncated to an int.
	/// </summary>
	public void HillingReflashed()
	{
		Utility.GetInstance().GetChiledObject("sta1", this.m_pInforPrefab).GetComponent<UISprite>().width = Card_Utill.GetInstance().GetCardState((int)this.m_SelectData[0].pPit.current_stamina[1], 120);
		Utility.GetInstance().GetChiledObject("basic1", this.m_pInforPrefab).GetComponent<UILabel>().text = ((int)this.m_SelectData[0].pPit.get_sta()).ToString();
	}

	/// <summary>
	/// Creates graph points and connecting line sprites for three rows: 9 batters, 10 pitchers and
	/// 6 staff. The m_Point and m_LineObj arrays are allocated only once, as three rows of 10.
	/// </summary>
	private void pointCardLevelDrawInit()
	{
		Transform pointTransform = null;
		// GameObject.Find returns only active objects, so the object named graph_batter must be
		// active when this runs.
		Transform graphParent = GameObject.Find("graph_batter").transform;
		if (this.m_Point == null)
		{
			this.m_Point = new GameObject[3][];
			this.m_LineObj = new UISprite[3][];
			for (int i = 0; i < this.m_Point.GetLength(0); i++)
			{
				this.m_Point[i] = new GameObject[10];
				this.m_LineObj[i] = new UISprite[10];
			}
		}
		float pointY = 0f;
		float[] batterPosX = new float[9];
		float[] pitcherPosX = new float[10];
		float[] staffPosX = new float[6];
		// Set_Pos fills the x positions for each row. Each point's y is -50 + 13 * CheckSideGraph,
		// so a result of 2 gives -24.
		this.Set_Pos(batterPosX, pitcherPosX, staffPosX);
		for (int j = 0; j < 9; j++)
		{
			pointY = -50f + 13f * Card_Utill.GetInstance().CheckSideGraph(0, j, PlayerData.GetInstance().GetMyLeagueTeam());
			// Each point is created at this object's transform, moved under the graph parent, and
			// given a scale of one before its local position is set.
			this.m_Point[0][j] = UnityEngine.Object.Instantiate(this.m_pPointPrefabs, base.transform.position, base.transform.rotation);
			this.m_Point[0][j].transform.parent = graphParent;
			this.m_Point[0][j].transform.localScale = Vector3.one;
			this.m_Point[0][j].transform.localPosition = new Vector3(batterPosX[j], pointY, 0f);
			this.pointColorSet(this.m_Point[0][j], PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[j].grade);
			// n points are joined by n-1 lines, so line sprites are created only for indexes below
			// the last point.
			if (j < 8)
			{
				this.m_LineObj[0][j] = UnityEngine.Object.Instantiate(this.m_pLinePrefabs, base.transform.position, base.transform.rotation).GetComponent<UISprite>();
				this.m_LineObj[0][j].transform.parent = graphParent;
				this.m_LineObj[0][j].transform.localScale = Vector3.one;
			}
		}
		CB_Util.GetInstance().View_PointLine(this.m_Point[0], this.m_LineObj[0], 9);
		graphParent = GameObject.Find("graph_pitcher").transform;
		for (int k = 0; k < 10; k++)
		{
			pointY = -50f + 13f * Card_Utill.GetInstance().CheckSideGraph(1, k, PlayerData.GetInstance().GetMyLeagueTeam());
			this.m_Point[1][k] = UnityEngine.Object.Instantiate(this.m_pPointPrefabs, base.transform.position, base.transform.rotation);
			pointTransform = this.m_Point[1][k].transform;
			pointTransform.parent = graphParent;
			pointTransform.localScale = Vector3.one;
			pointTransform.localPosition = new Vector3(pitcherPosX[k], pointY, 0f);
			this.pointColorSet(this.m_Point[1][k], PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[k].grade);
			if (k < 9)
			{
				this.m_LineObj[1][k] = UnityEngine.Object.Instantiate(this.m_pLinePrefabs, base.transform.position, base.transform.rotation).GetComponent<UISprite>();
				this.m_LineObj[1][k].transform.parent = graphParent;
				this.m_LineObj[1][k].transform.localScale = Vector3.one;
			}
		}
		CB_Util.GetInstance().View_PointLine(this.m_Point[1], this.m_LineObj[1], 10);
		graphParent = GameObject.Find("graph_staff").transform;
		for (int l = 0; l < 6; l++)
		{
			pointY = -50f + 13f * Card_Utill.GetInstance().CheckSideGraph(2, l, PlayerData.GetInstance().GetMyLeagueTeam());
			// Only staff slots with a nonzero serial get a point and a line. Empty slots leave
			// their array entries unchanged.
			if (PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[l].serial_idx != 0L)
			{
				this.m_Point[2][l] = UnityEngine.Object.Instantiate(this.m_pPointPrefabs, base.transform.position, base.transform.rotation);
				pointTransform = this.m_Point[2][l].transform;
				pointTransform.parent = graphParent;
				pointTransform.localScale = Vector3.one;
				pointTransform.localPosition = new Vector3(staffPosX[l], pointY, 0f);
				this.pointColorSet(this.m_Point[2][l], PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[l].grade);
				if (l < 5)
				{
					this.m_LineObj[2][l] = UnityEngine.Object.Instantiate(this.m_pLinePrefabs, base.transform.position, base.transform.rotation).GetComponent<UISprite>();
					this.m_LineObj[2][l].transform.parent = graphParent;
					this.m_LineObj[2][l].transform.localScale = Vector3.one;
				}
			}
		}
		CB_Util.GetInstance().View_PointLine(this.m_Point[2], this.m_LineObj[2], 9);
	}
}
