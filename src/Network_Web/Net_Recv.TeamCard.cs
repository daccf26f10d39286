using UnityEngine;
using System.Collections.Generic;

using BpJsonUnity;
using Util;
using Data_Base;
using UIManager;

namespace Network_Web
{
public partial class Net_Recv
{
	/// <summary>
	/// Gold and cash as the server counts them after a request that paid or spent them. A key the
	/// reply leaves out keeps the client's value.
	/// </summary>
	void SetTeamCardMoney(JSonUnity jsonUnity)
	{
		string strGuny = jsonUnity.GetValueWithKey("guny");
		if(strGuny != null)
			UserInfo.GetInstance().DB_Set_UserInfo_Guny(int.Parse(strGuny));
		string strCash = jsonUnity.GetValueWithKey("cash");
		if(strCash != null)
			UserInfo.GetInstance().DB_Set_UserInfo_Cash(int.Parse(strCash));
		if((strGuny != null || strCash != null) && Frame_Top.GetInstance() != null)
			Frame_Top.GetInstance().CallBackAllReflash();
	}

	/// <summary>
	/// The use item a request consumed ("item_serial") and how many of it are left ("item_count";
	/// 0 removes it).
	/// </summary>
	void SetTeamCardUseItem(JSonUnity jsonUnity)
	{
		string strSerial = jsonUnity.GetValueWithKey("item_serial");
		if(strSerial != null)
			UserInfo.GetInstance().DB_Set_UserInfo_UseItem(long.Parse(strSerial), int.Parse(jsonUnity.GetValueWithKey("item_count")));
	}

	/// <summary>
	/// Runs the given change on every copy the client holds of one card: the user's line-up, the
	/// enchant popup's card and the info popup's card. Returns the card's owned-list slot, or -1 when
	/// it is not in the owned list. nType is the PLAYER_TYPE (0 batter, 1 pitcher, 2 staff).
	/// </summary>
	int ApplyToTeamCard(long serial, int nType, System.Action<BatterInfo> fnBat, System.Action<PitcherInfo> fnPit, System.Action<StaffInfo> fnStaff)
	{
		int i;
		TeamInfo cMyTeam = PlayerData.GetInstance().GetMyLeagueTeam();
		Card_Utill.ST_ENCHANT_DATA stEnchant = Card_Utill.GetInstance().m_stEnchantData;
		List<object> done = new List<object>();
		if(nType == 0 && fnBat != null)
		{
			List<BatterInfo> list = new List<BatterInfo>();
			if(cMyTeam != null && cMyTeam.m_tblBI != null) list.AddRange(cMyTeam.m_tblBI);
			list.Add(stEnchant.batter);
			list.Add(TeamData.GetInstance().m_InfoData.batter);
			for(i = 0; i < list.Count; i++)
			{
				if(list[i] != null && list[i].serial_idx == serial && !done.Contains(list[i]))
				{
					fnBat(list[i]);
					done.Add(list[i]);
				}
			}
		}
		else if(nType == 1 && fnPit != null)
		{
			List<PitcherInfo> list = new List<PitcherInfo>();
			if(cMyTeam != null && cMyTeam.m_tblPI != null) list.AddRange(cMyTeam.m_tblPI);
			list.Add(stEnchant.pitcher);
			list.Add(TeamData.GetInstance().m_InfoData.pitcher);
			for(i = 0; i < list.Count; i++)
			{
				if(list[i] != null && list[i].serial_idx == serial && !done.Contains(list[i]))
				{
					fnPit(list[i]);
					done.Add(list[i]);
				}
			}
		}
		else if(nType == 2 && fnStaff != null)
		{
			List<StaffInfo> list = new List<StaffInfo>();
			if(cMyTeam != null && cMyTeam.m_tblSI != null) list.AddRange(cMyTeam.m_tblSI);
			list.Add(stEnchant.staff);
			list.Add(TeamData.GetInstance().m_InfoData.staff);
			for(i = 0; i < list.Count; i++)
			{
				if(list[i] != null && list[i].serial_idx == serial && !done.Contains(list[i]))
				{
					fnStaff(list[i]);
					done.Add(list[i]);
				}
			}
		}
		return PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(serial, nType);
	}

	/// <summary>
	/// The enchant popup's card serial by its type, as Net_Send sent it.
	/// </summary>
	long GetTeamCardEnchantSerial()
	{
		Card_Utill.ST_ENCHANT_DATA stEnchant = Card_Utill.GetInstance().m_stEnchantData;
		if(stEnchant.nType == 0 && stEnchant.batter != null) return stEnchant.batter.serial_idx;
		if(stEnchant.nType == 1 && stEnchant.pitcher != null) return stEnchant.pitcher.serial_idx;
		if(stEnchant.nType == 2 && stEnchant.staff != null) return stEnchant.staff.serial_idx;
		if(stEnchant.nType == 3 && stEnchant.cheer != null) return stEnchant.cheer.serial_idx;
		return stEnchant.serial_idx;
	}

	void Web_Parsing_GAME_LINEUPCHANGE(JSonUnity jsonUnity)
	{
		// reply: (no keys) - the change the team screen prepared is applied once the server took it
		Net_Data data = Net_Data.GetInstance();
		if(ViewManager.GetInstance().m_eViewMode == eMANU.TEAM)
		{
			TeamManagerment team = TeamManagerment.GetInstance();
			// An owned-list card comes as its slot + 100, and -1 takes a card out with no
			// replacement; both are line-up <-> owned swaps. Two line-up slots swap in place.
			if(data.m_nLineUpChangeSlot2 >= 100 || data.m_nLineUpChangeSlot2 == -1)
				team.changeLineupToHave(data.m_nLineUpType, data.m_nLineUpChangeSlot1, data.m_nLineUpChangeSlot2);
			else
				team.changeLineupToLineup(data.m_nLineUpType, data.m_nLineUpChangeSlot1, data.m_nLineUpChangeSlot2);
			team.setChangeFlag();
		}
		else
		{
			data.m_bCard_Change_Flag = false;
		}
	}

	void Web_Parsing_GAME_RECOMMENDLINEUPCHANGE(JSonUnity jsonUnity)
	{
		// reply: batter_line_up [[account_player_idx, slot, position], ...] (the order the server keeps)
		Net_Data data = Net_Data.GetInstance();
		if(data.m_nLineUpScene == 1)
		{
			// The deck popup built the order itself in the copy table; it is taken over now.
			data.m_nLineUpScene = 0;
			data.m_bCard_Change_Flag = false;
			Menu_PopupDeck.GetInstance().setLineUpReflash();
			return;
		}

		// Any other scene (the team tutorial) takes the order the server chose for the line-up.
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("batter_line_up");
		TeamInfo cMyTeam = PlayerData.GetInstance().GetMyLeagueTeam();
		if(ja != null && cMyTeam != null)
		{
			BatterInfo[] tblOld = (BatterInfo[])cMyTeam.m_tblBI.Clone();
			for(int i = 0; i < ja.Count; i++)
			{
				JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
				long serial = jaForm.GetValueWithIndexLong(0);
				int nSlot = jaForm.GetValueWithIndexInt(1);
				if(nSlot < 0 || nSlot >= cMyTeam.m_tblBI.Length)
					continue;
				for(int j = 0; j < tblOld.Length; j++)
				{
					if(tblOld[j] != null && tblOld[j].serial_idx == serial)
					{
						cMyTeam.m_tblBI[nSlot] = tblOld[j];
						cMyTeam.m_tblBI[nSlot].currentPosition = jaForm.GetValueWithIndexInt(2);
						break;
					}
				}
			}
		}
		data.m_bCard_Change_Flag = false;
		if(ViewManager.GetInstance().m_eViewMode == eMANU.TEAM)
		{
			TeamManagerment.GetInstance().reflashPlayerCard();
			if(Director.MenuDirector.GetInstance().m_bTutorial)
				TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_TEAM_4);
		}
	}

	void Web_Parsing_GAME_PITCHERUPDATE(JSonUnity jsonUnity)
	{
		// reply: pitcher_starting_slot
		string strSlot = jsonUnity.GetValueWithKey("pitcher_starting_slot");
		if(strSlot != null)
			PlayerData.GetInstance().GetMyLeagueTeam().PitcherStartingSlot = int.Parse(strSlot);
	}

	void Web_Parsing_GAME_UPDATEPITCHERSTAMINA(JSonUnity jsonUnity)
	{
		// reply: pitcher_stamina [[account_player_idx, stamina], ...] (the values the server stored)
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("pitcher_stamina");
		if(ja == null)
			return;
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			float fStamina = jaForm.GetValueWithIndexInt(1);
			ApplyToTeamCard(jaForm.GetValueWithIndexLong(0), 1, null, delegate(PitcherInfo pit) {
				pit.Set_Pitcher_stamina(EnumList.STACHANGE_TYPE.CUSTOM, fStamina, 0);
			}, null);
		}
	}

	void Web_Parsing_ITEM_STAMINAREFRESH(JSonUnity jsonUnity)
	{
		// reply: guny, cash, item_serial, item_count
		SetTeamCardMoney(jsonUnity);
		SetTeamCardUseItem(jsonUnity);
		// The refreshed pitcher is the enchant data's card (see the builder); it is back to full.
		long serial = Card_Utill.GetInstance().m_stEnchantData.serial_idx;
		int nSlot = ApplyToTeamCard(serial, 1, null, delegate(PitcherInfo pit) {
			pit.Set_Pitcher_stamina(EnumList.STACHANGE_TYPE.FULL, 0f, 0);
		}, null);
		if(nSlot >= 0 && PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].current_stamina != null)
		{
			PitcherInfo pit = PlayerData.GetInstance().GetPitcherByIndex(PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].idx, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot]);
			if(pit != null)
				PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].current_stamina[1] = pit.Get_TotalStamina(-1);
		}
		if(ViewManager.GetInstance().m_eViewMode == eMANU.TEAM)
		{
			TeamManagerment.GetInstance().HillingReflashed();
			TeamManagerment.GetInstance().FrameTopReflashed();
		}
	}

	/// <summary>
	/// The common end of the upgrade-popup requests (mercenary, potential, leadership): the result
	/// flag the popup's bar shows, then the start of the bar.
	/// </summary>
	void SetTeamCardUpgradeResult(JSonUnity jsonUnity)
	{
		SetTeamCardMoney(jsonUnity);
		SetTeamCardUseItem(jsonUnity);
		string strFail = jsonUnity.GetValueWithKey("fail_count");
		if(strFail != null)
			PlayerData.GetInstance().ChangeTeamFail = int.Parse(strFail);
		Net_Data.GetInstance().m_bSuccess = (jsonUnity.GetValueWithKey("success") == "1");
		Net_Data.GetInstance().bNetCheck = true;
	}

	void Web_Parsing_GAME_MERCENARYINIT(JSonUnity jsonUnity)
	{
		// reply: success, scout, fail_count, guny, cash, item_serial, item_count
		SetTeamCardUpgradeResult(jsonUnity);
		SetTeamCardScout(jsonUnity);
	}

	void Web_Parsing_GAME_MERCENARYEMPLOY(JSonUnity jsonUnity)
	{
		// reply: success, scout, fail_count, guny, cash, item_serial, item_count
		SetTeamCardUpgradeResult(jsonUnity);
		SetTeamCardScout(jsonUnity);
	}

	/// <summary>
	/// The enchant card's scout team ("scout", 0 = none) after a mercenary request.
	/// </summary>
	void SetTeamCardScout(JSonUnity jsonUnity)
	{
		string strScout = jsonUnity.GetValueWithKey("scout");
		if(strScout == null || !Net_Data.GetInstance().m_bSuccess)
			return;
		int nScout = int.Parse(strScout);
		int nType = Card_Utill.GetInstance().m_stEnchantData.nType;
		int nSlot = ApplyToTeamCard(GetTeamCardEnchantSerial(), nType,
			delegate(BatterInfo bat) { bat.scout = nScout; },
			delegate(PitcherInfo pit) { pit.scout = nScout; }, null);
		if(nSlot >= 0)
			PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].scout = nScout;
	}

	void Web_Parsing_GAME_POTENTIALENABLE(JSonUnity jsonUnity)
	{
		// reply: success, potential_select, guny, cash, item_serial, item_count
		SetTeamCardUpgradeResult(jsonUnity);
		SetTeamCardPotential(jsonUnity);
	}

	void Web_Parsing_GAME_POTENTIALINIT(JSonUnity jsonUnity)
	{
		// reply: success, potential_select, guny, cash, item_serial, item_count
		SetTeamCardUpgradeResult(jsonUnity);
		SetTeamCardPotential(jsonUnity);
	}

	/// <summary>
	/// The enchant card's potential mask ("potential_select", bits 0..2 for the three slots).
	/// </summary>
	void SetTeamCardPotential(JSonUnity jsonUnity)
	{
		string strSelect = jsonUnity.GetValueWithKey("potential_select");
		if(strSelect == null || !Net_Data.GetInstance().m_bSuccess)
			return;
		int nSelect = int.Parse(strSelect);
		int nType = Card_Utill.GetInstance().m_stEnchantData.nType;
		int nSlot = ApplyToTeamCard(GetTeamCardEnchantSerial(), nType,
			delegate(BatterInfo bat) { bat.potential_select = nSelect; },
			delegate(PitcherInfo pit) { pit.potential_select = nSelect; }, null);
		if(nSlot >= 0)
			PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].potential_select = nSelect;
		PlayerData.GetInstance().GetMyLeagueTeam().setPotential();
	}

	void Web_Parsing_GAME_LEADERSHIPENABLE(JSonUnity jsonUnity)
	{
		// reply: success, account_player_idx, leadership_enable [0|1, 0|1, 0|1], guny, cash, item_serial, item_count
		SetTeamCardUpgradeResult(jsonUnity);
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("leadership_enable");
		string strSerial = jsonUnity.GetValueWithKey("account_player_idx");
		if(ja == null || strSerial == null || !Net_Data.GetInstance().m_bSuccess)
			return;
		bool[] bEnable = new bool[3];
		for(int i = 0; i < 3 && i < ja.Count; i++)
			bEnable[i] = ja.GetValueWithIndexInt(i) != 0;
		int nSlot = ApplyToTeamCard(long.Parse(strSerial), 2, null, null, delegate(StaffInfo staff) {
			for(int k = 0; k < 3; k++) staff.leadership_enable[k] = bEnable[k];
		});
		if(nSlot >= 0)
		{
			for(int k = 0; k < 3; k++)
				PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].leadership_enable[k] = bEnable[k];
		}
	}

	void Web_Parsing_GAME_FAILCOUNTLEVELUP(JSonUnity jsonUnity)
	{
		// reply: fail_count (types 1 and 3), fail_list [n, ...] (type 4, one per battle skill)
		Indicator.GetInstance().setMainVisible(false);
		Net_Data data = Net_Data.GetInstance();
		string strFail = jsonUnity.GetValueWithKey("fail_count");
		switch(data.reqFailSkilltype)
		{
			case 1:		// card team change (mercenary)
				if(strFail != null)
					PlayerData.GetInstance().ChangeTeamFail = int.Parse(strFail);
				break;
			case 3:		// stadium level up: the button waited for the count, so it goes on now
				if(strFail != null)
				{
					PlayerData.GetInstance().StadiumUpgradeFail = int.Parse(strFail);
					if(ViewManager.GetInstance().m_eViewMode == eMANU.FRIENDMANAGE)
						FriendManagementDriven.GetInstance().StadiumUpBtn();
				}
				break;
			case 4:		// battle mode skills
				{
					JSonUnityArray ja = jsonUnity.GetArrayWithKey("fail_list");
					if(ja != null)
					{
						for(int i = 0; i < ja.Count && i < (int)EnumList.BUFF_INDEX.MAX; i++)
							PlayerData.GetInstance().setBattleModeFail(i, ja.GetValueWithIndexInt(i));
						PlayerData.GetInstance().recvBattleUpgradeFail = true;
					}
				}
				break;
		}
	}

	void Web_Parsing_GAME_CARDGRADEUPRETRY(JSonUnity jsonUnity)
	{
		// reply: player_idx (the card the retry gave), guny, cash
		SetTeamCardMoney(jsonUnity);
		int nIndex = int.Parse(jsonUnity.GetValueWithKey("player_idx"));
		// The retry's card goes into the next retry slot; slot 0 holds the first result.
		Card_Utill.GetInstance().m_stEnchantData.nRetryCnt++;
		if(UpGradeEffectPopup.pInstance != null)
			UpGradeEffectPopup.pInstance.Set_Retry(nIndex);
		else if(GradeUpRetryPopup.pInstance != null)
			GradeUpRetryPopup.pInstance.Set_Retry(nIndex);
	}

	void Web_Parsing_GAME_CARDGRADEUPEXCHANGE(JSonUnity jsonUnity)
	{
		// reply: account_player_idx, player_idx (the card kept), delete_account_player_idx (the card given up, 0 = none)
		long serial = long.Parse(jsonUnity.GetValueWithKey("account_player_idx"));
		int nIndex = int.Parse(jsonUnity.GetValueWithKey("player_idx"));
		long deleteSerial = long.Parse(jsonUnity.GetValueWithKey("delete_account_player_idx"));
		// Batter indexes are above 200000, as everywhere the retry cards are read.
		int nType = (nIndex > 200000) ? 0 : 1;
		if(deleteSerial > 0 && deleteSerial != serial)
		{
			PlayerData.GetInstance().DB_Delete_HavePlayer(deleteSerial, nType);
			PlayerData.GetInstance().DB_Insert_HavePlayer(serial, nIndex, nType, 0, 1);
			TeamData.GetInstance().setHaveList(false);
		}
		if(UpGradeEffectPopup.pInstance != null)
			UpGradeEffectPopup.pInstance.CloseEvnet();
		else if(GradeUpRetryPopup.pInstance != null)
			GradeUpRetryPopup.pInstance.CloseEvnet();
	}

	/// <summary>
	/// The common end of an enchant-popup upgrade (level, grade or mix): the card's new level,
	/// experience and grade, with the grade a next grade-up reaches (one above it, at most the card's
	/// top grade, as Card_Utill.SetNextGrade names it; the card table's next grade is its shipped grade's),
	/// the material cards it used up, and the popup redrawn.
	/// </summary>
	void SetTeamCardEnchantResult(JSonUnity jsonUnity)
	{
		int i;
		SetTeamCardMoney(jsonUnity);
		int nType = Card_Utill.GetInstance().m_stEnchantData.nType;
		long serial = long.Parse(jsonUnity.GetValueWithKey("account_player_idx"));
		int nLevel = int.Parse(jsonUnity.GetValueWithKey("level"));
		long lExp = long.Parse(jsonUnity.GetValueWithKey("exp"));
		int nGrade = int.Parse(jsonUnity.GetValueWithKey("grade"));
		int nSlot = ApplyToTeamCard(serial, nType,
			delegate(BatterInfo bat) { Utility.G_SetInt(bat.g_level, nLevel); bat.exp = lExp; bat.grade = nGrade; bat.nextGrade = Mathf.Min(nGrade + 1, bat.maxGrade); },
			delegate(PitcherInfo pit) { Utility.G_SetInt(pit.g_level, nLevel); pit.exp = lExp; pit.grade = nGrade; pit.nextGrade = Mathf.Min(nGrade + 1, pit.maxGrade); },
			delegate(StaffInfo staff) { staff.level = nLevel; staff.grade = nGrade; });
		if(nSlot >= 0)
		{
			PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].level = nLevel;
			PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].exp = lExp;
			PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].grade = nGrade;
			PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].nextGrade = Mathf.Min(nGrade + 1, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[nSlot].MaxGrade);
		}

		// The materials are cards of the same kind as the upgraded one.
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("delete_list");
		for(i = 0; ja != null && i < ja.Count; i++)
			PlayerData.GetInstance().DB_Delete_HavePlayer(ja.GetValueWithIndexLong(i), nType);
		// and leave the material slots (their serials and cards).
		Card_Utill.ST_ENCHANT_DATA st = Card_Utill.GetInstance().m_stEnchantData;
		for(i = 0; st.slot != null && i < st.slot.Length; i++)
		{
			st.slot[i] = -1;
			st.matBat[i] = null;
			st.matPit[i] = null;
			st.matSttaf[i] = null;
			st.matCheer[i] = null;
		}
		TeamData.GetInstance().setHaveList(false);

		if(CardEnchantPopup.pInstance != null)
			CardEnchantPopup.pInstance.Reflashed();
	}

	void Web_Parsing_GAME_CARDENCHANT(JSonUnity jsonUnity)
	{
		// reply: account_player_idx, level, exp, grade, delete_list [account_player_idx, ...], guny, cash
		SetTeamCardEnchantResult(jsonUnity);
		// The level tab is redrawn on the new level, as the level-up effect's close redraws it.
		if(CardEnchantPopup.pInstance != null)
			CardEnchantPopup.pInstance.LevelUpReflashed();
	}

	void Web_Parsing_GAME_CARDGRADEUP(JSonUnity jsonUnity)
	{
		// reply: account_player_idx, level, exp, grade, delete_list [account_player_idx, ...], guny, cash
		SetTeamCardEnchantResult(jsonUnity);
		// The grade-up or evolution tab is redrawn on the new grade, its used materials out of their slots.
		if(CardEnchantPopup.pInstance != null)
			CardEnchantPopup.pInstance.GradeReflashed();
	}

	void Web_Parsing_GAME_MIXUPGRADE(JSonUnity jsonUnity)
	{
		// reply: account_player_idx, level, exp, grade, delete_list [account_player_idx, ...], guny, cash
		SetTeamCardEnchantResult(jsonUnity);
	}

	/// <summary>
	/// New cards a request gave ("player_list" rows [account_player_idx, player_idx, type, level]),
	/// put at the end of the owned list. Returns how many.
	/// </summary>
	int InsertTeamCardList(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("player_list");
		if(ja == null)
			return 0;
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			PlayerData.GetInstance().DB_Insert_HavePlayer(jaForm.GetValueWithIndexLong(0), jaForm.GetValueWithIndexInt(1), jaForm.GetValueWithIndexInt(2), 0, jaForm.GetValueWithIndexInt(3));
			AchieveManager.instance.SetAchieve_GetPlayer((EnumList.PLAYER_TYPE)jaForm.GetValueWithIndexInt(2), jaForm.GetValueWithIndexInt(1));
		}
		return ja.Count;
	}

	/// <summary>
	/// Use items whose count a request changed ("item_list" rows [item_serial, item_count]).
	/// </summary>
	void SetTeamCardUseItemList(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("item_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			UserInfo.GetInstance().DB_Set_UserInfo_UseItem(jaForm.GetValueWithIndexLong(0), jaForm.GetValueWithIndexInt(1));
		}
	}

	void Web_Parsing_GAME_PLAYERCOMPOSE(JSonUnity jsonUnity)
	{
		// reply: player_list [[account_player_idx, player_idx, type, level], ...], item_list [[item_serial, item_count], ...], guny, cash
		Net_Data data = Net_Data.GetInstance();
		// The mix page's material cards are used up.
		for(int i = 0; data.m_stMixCardInfo != null && i < data.m_stMixCardInfo.Length; i++)
		{
			if(data.m_stMixCardInfo[i].card != null)
			{
				PlayerData.GetInstance().DB_Delete_HavePlayer(data.m_stMixCardInfo[i].serial_idx, data.m_stMixCardInfo[i].type);
				// and leave their mix slots
				UnityEngine.Object.Destroy(data.m_stMixCardInfo[i].card);
				data.m_stMixCardInfo[i].Clear();
			}
		}
		data.m_stRecv_cardBuy.nCntRecvCard = InsertTeamCardList(jsonUnity);
		SetTeamCardMoney(jsonUnity);
		SetTeamCardUseItemList(jsonUnity);
		TeamData.GetInstance().setHaveList(false);
		data.m_bMenu_Btn_Flag = false;
		// bNetCheck makes the mix page rebuild all three owned lists.
		data.bNetCheck = true;
		if(ViewManager.GetInstance().m_eViewMode == eMANU.CARDMIX)
		{
			CardMixPage.GetInstance().cardScrollReflash();
			CardMixPage.GetInstance().ItemBuyReflashed();
			// The page's counts after a combine.
			CardMixPage.GetInstance().CallBackMixVisible();
		}
	}

	/// <summary>
	/// The formulas the player holds: "formula_buy_info" rows [player_idx, inventory_item_idx].
	/// </summary>
	void SetFormulaBuyInfo(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("formula_buy_info");
		if(ja == null)
			return;
		Net_Data.FormulaBuyInfo[] info = new Net_Data.FormulaBuyInfo[ja.Count];
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			info[i].playerIndex = jaForm.GetValueWithIndexInt(0);
			info[i].inventoryIndex = jaForm.GetValueWithIndexInt(1);
		}
		Net_Data.GetInstance().myFormulaBuyInfo = info;
	}

	/// <summary>
	/// How many formulas may still be bought and the seconds until that count resets.
	/// </summary>
	void SetFormulaRemain(JSonUnity jsonUnity)
	{
		string strCount = jsonUnity.GetValueWithKey("remain_count");
		if(strCount != null)
			Net_Data.GetInstance().formulaRemainCount = int.Parse(strCount);
		string strTime = jsonUnity.GetValueWithKey("remain_time");
		if(strTime != null)
			Net_Data.GetInstance().formulaBuyRemainTime = int.Parse(strTime);
	}

	void Web_Parsing_GAME_COMPOSEFORMULAITMEUSE(JSonUnity jsonUnity)
	{
		// reply: player_list [[account_player_idx, player_idx, type, level]], formula_buy_info [[player_idx, inventory_item_idx], ...]
		Net_Data data = Net_Data.GetInstance();
		// The five ingredient cards are used up (type -1 = no card in that place).
		for(int i = 0; data.m_stMixItemData.data != null && i < data.m_stMixItemData.data.Length; i++)
		{
			if(data.m_stMixItemData.data[i].type != -1)
				PlayerData.GetInstance().DB_Delete_HavePlayer(data.m_stMixItemData.data[i].serial, data.m_stMixItemData.data[i].type);
		}
		InsertTeamCardList(jsonUnity);
		// The formula item is spent, so the held formulas come back without it.
		SetFormulaBuyInfo(jsonUnity);
		TeamData.GetInstance().setHaveList(false);
		if(ViewManager.GetInstance().m_eViewMode == eMANU.MIXFOMULA)
			ScoutMixEffect.GetInstance().StartAnim();
	}

	void Web_Parsing_GAME_COMPOSEFORMULAPLAYERREGISTER(JSonUnity jsonUnity)
	{
		// reply: formula_buy_info [[player_idx, inventory_item_idx], ...]
		SetFormulaBuyInfo(jsonUnity);
	}

	void Web_Parsing_ITEM_COMPOSE_FORMULA_INFO(JSonUnity jsonUnity)
	{
		// reply: formula_info [grade, price_type, price, ...], formula_buy_info [[player_idx, inventory_item_idx], ...], formula_sale_info [[player_idx, discount_percent, discount_charge], ...], remain_count, remain_time, reset_full_time, reset_cost, reset_cost_type
		int i;
		Net_Data data = Net_Data.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("formula_info");
		data.formulaInfo = new int[(ja != null) ? ja.Count : 0];
		for(i = 0; i < data.formulaInfo.Length; i++)
			data.formulaInfo[i] = ja.GetValueWithIndexInt(i);

		SetFormulaBuyInfo(jsonUnity);

		JSonUnityArray jaSale = jsonUnity.GetArrayWithKey("formula_sale_info");
		data.saleFormulaInfo = new Net_Data.FormulaSaleInfo[(jaSale != null) ? jaSale.Count : 0];
		for(i = 0; i < data.saleFormulaInfo.Length; i++)
		{
			JSonUnityArray jaForm = jaSale.GetArrayWithIndex(i);
			data.saleFormulaInfo[i].playerIndex = jaForm.GetValueWithIndexInt(0);
			data.saleFormulaInfo[i].discountPercent = jaForm.GetValueWithIndexInt(1);
			data.saleFormulaInfo[i].discountCharge = jaForm.GetValueWithIndexInt(2);
		}

		SetFormulaRemain(jsonUnity);
		data.formulaResetFullTime = int.Parse(jsonUnity.GetValueWithKey("reset_full_time"));
		data.formulaResetCost = int.Parse(jsonUnity.GetValueWithKey("reset_cost"));
		data.formulaResetCostType = int.Parse(jsonUnity.GetValueWithKey("reset_cost_type"));

		// Every caller showed the indicator and asked for the info to open the formula screen.
		Indicator.GetInstance().setMainVisible(false);
		ViewManager.GetInstance().ChangeView(eMANU.MIXFOMULA);
	}

	void Web_Parsing_ITEM_COMPOSE_FORMULA_BUY(JSonUnity jsonUnity)
	{
		// reply: player_idx, inventory_item_idx, remain_count, remain_time, guny, cash
		Indicator.GetInstance().setMainVisible(false);
		Net_Data data = Net_Data.GetInstance();
		SetTeamCardMoney(jsonUnity);
		SetFormulaRemain(jsonUnity);

		int nPlayerIndex = int.Parse(jsonUnity.GetValueWithKey("player_idx"));
		int nCount = (data.myFormulaBuyInfo != null) ? data.myFormulaBuyInfo.Length : 0;
		Net_Data.FormulaBuyInfo[] info = new Net_Data.FormulaBuyInfo[nCount + 1];
		for(int i = 0; i < nCount; i++)
			info[i] = data.myFormulaBuyInfo[i];
		info[nCount].playerIndex = nPlayerIndex;
		info[nCount].inventoryIndex = int.Parse(jsonUnity.GetValueWithKey("inventory_item_idx"));
		data.myFormulaBuyInfo = info;

		if(ViewManager.GetInstance().m_eViewMode == eMANU.MIXFOMULA)
		{
			ScoutMixEffect.GetInstance().AddFormulaHaveCount();
			ScoutMixEffect.GetInstance().RefreshBuyFormula(nPlayerIndex);
		}
	}

	void Web_Parsing_ITEM_COMPOSE_FORMULA_RESET(JSonUnity jsonUnity)
	{
		// reply: remain_count, remain_time, guny, cash
		Indicator.GetInstance().setMainVisible(false);
		SetTeamCardMoney(jsonUnity);
		SetFormulaRemain(jsonUnity);
		Frame_Top.GetInstance().CallBackAllReflash(false);
	}

	void Web_Parsing_GAME_LOCKCARD(JSonUnity jsonUnity)
	{
		// reply: account_player_idx, lock (0|1)
		long serial = long.Parse(jsonUnity.GetValueWithKey("account_player_idx"));
		bool bLock = jsonUnity.GetValueWithKey("lock") == "1";
		if(ViewManager.GetInstance().m_eViewMode == eMANU.TEAM)
		{
			TeamManagerment.GetInstance().ReflashLock(serial, bLock);
		}
		else if(ViewManager.GetInstance().m_eViewMode == eMANU.MIXFOMULA)
		{
			// The formula screen flips the owned card's flag itself.
			ScoutMixEffect.GetInstance().ReflashLock();
		}
		else
		{
			for(int i = 0; i < PlayerData.GetInstance().m_stHavePlayer.count; i++)
			{
				if(PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].serial_idx == serial)
					PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].bLockCard = bLock;
			}
		}
	}

	void Web_Parsing_ITEM_CARDDELETE(JSonUnity jsonUnity)
	{
		// reply: card_type, account_player_idx, guny
		int nType = int.Parse(jsonUnity.GetValueWithKey("card_type"));
		long serial = long.Parse(jsonUnity.GetValueWithKey("account_player_idx"));
		SetTeamCardMoney(jsonUnity);
		PlayerData.GetInstance().DB_Delete_HavePlayer(serial, nType);
		TeamData.GetInstance().setHaveList(false);
		if(CardEnchantPopup.pInstance != null)
			CardEnchantPopup.pInstance.CallBackReturnBtn();
		if(ViewManager.GetInstance().m_eViewMode == eMANU.TEAM)
		{
			TeamManagerment.GetInstance().reflashPlayerCard();
			TeamManagerment.GetInstance().FrameTopReflashed();
		}
	}

	void Web_Parsing_GAME_PLAYERLIST(JSonUnity jsonUnity)
	{
		// reply: today_scout, scout_time, scout_active, goods_player_list / goods_event_player_list (the scout tabs' goods), stress_info
		Net_Data data = Net_Data.GetInstance();
		data.m_nTodayScout = int.Parse(jsonUnity.GetValueWithKey("today_scout"));
		data.m_nScoutTime = int.Parse(jsonUnity.GetValueWithKey("scout_time"));
		data.m_nScoutActive = int.Parse(jsonUnity.GetValueWithKey("scout_active"));
		ShopReadGoodsPlayers(jsonUnity);

		// The scout tab of the shop shows the list; from any other screen the shop opens on it.
		if(ViewManager.GetInstance().m_eViewMode == eMANU.SHOP)
		{
			NewShopPage.GetInstance().m_bNetCheck[(int)NewShopPage.M_TAB.SCOUT] = true;
			NewShopPage.GetInstance().MiddlePanel_Scout();
			// Today's player held (the lobby's offer, an earlier visit) is drawn from what is kept: the tab
			// asks for it (its reply draws it) only once its time has run out.
			if(data.m_stTodayPlayerInfo.nTime > 0)
				NewShopPage.GetInstance().DrawTodayPlayer();
		}
		else
		{
			Director.MenuDirector.GetInstance().m_nShopStart[(int)NewShopPage.T_TAB.CARD] = (int)NewShopPage.M_TAB.SCOUT;
			ViewManager.GetInstance().ChangeView(eMANU.SHOP);
		}
	}

	/// <summary>
	/// True when the gear change came from the enchant popup (open), false when it came from the
	/// equipment page; the builders read the choice from the same screen.
	/// </summary>
	bool IsGearFromEnchantPopup()
	{
		return CardEnchantPopup.pInstance != null;
	}

	/// <summary>
	/// A gear item the player now owns, put in the total list and in its batter or pitcher list
	/// with the table's kind, part, grade and first team. Returns its item index.
	/// </summary>
	int AddTeamGear(long serial, int nIndex, int nLevel)
	{
		UserInfo.ST_EQUIP_HAVE_LIST equip_Item = new UserInfo.ST_EQUIP_HAVE_LIST();
		equip_Item.Clear();
		equip_Item.nSerial = serial;
		equip_Item.nIndex = nIndex;
		equip_Item.nLevel = nLevel;
		PlayerData.stEquip_table table;
		if(PlayerData.GetInstance().m_dicEquipTable.TryGetValue(nIndex, out table))
		{
			equip_Item.nGearType = table.type;
			equip_Item.nGearPart = table.parts;
			equip_Item.nGearGrade = table.grade;
			equip_Item.nGearTeam = (table.team != null && table.team.Length > 0) ? table.team[0] : -1;
			AchieveManager.instance.CollectEquipment(table.grade);
		}
		// Gear type 0 is batter gear.
		if(equip_Item.nGearType == 0)
			UserInfo.GetInstance().m_stBatEquipHaveList_new.Add(equip_Item);
		else
			UserInfo.GetInstance().m_stPitEquipHaveList_new.Add(equip_Item);
		UserInfo.GetInstance().m_stTotalEquipHaveList_new.Add(equip_Item);
		return nIndex;
	}

	/// <summary>
	/// Gear a request gave ("equip_list" rows [account_equipment_idx, equipment_idx, level]).
	/// Returns the item index of the last one, or -1 when there is none.
	/// </summary>
	int AddTeamGearList(JSonUnity jsonUnity)
	{
		int nLast = -1;
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("equip_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			nLast = AddTeamGear(jaForm.GetValueWithIndexLong(0), jaForm.GetValueWithIndexInt(1), jaForm.GetValueWithIndexInt(2));
		}
		return nLast;
	}

	void Web_Parsing_ITEM_ACCOUNTGEARINFO(JSonUnity jsonUnity)
	{
		// reply: equip_list [[account_equipment_idx, equipment_idx, level], ...] (every gear item owned and not worn)
		UserInfo.GetInstance().m_stTotalEquipHaveList_new.Clear();
		UserInfo.GetInstance().m_stBatEquipHaveList_new.Clear();
		UserInfo.GetInstance().m_stPitEquipHaveList_new.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("equip_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			UserInfo.ST_EQUIP_HAVE_LIST equip_Item = new UserInfo.ST_EQUIP_HAVE_LIST();
			equip_Item.Clear();
			equip_Item.nSerial = jaForm.GetValueWithIndexLong(0);
			equip_Item.nIndex = jaForm.GetValueWithIndexInt(1);
			equip_Item.nLevel = jaForm.GetValueWithIndexInt(2);
			PlayerData.stEquip_table table;
			if(PlayerData.GetInstance().m_dicEquipTable.TryGetValue(equip_Item.nIndex, out table))
			{
				equip_Item.nGearType = table.type;
				equip_Item.nGearPart = table.parts;
				equip_Item.nGearGrade = table.grade;
				equip_Item.nGearTeam = (table.team != null && table.team.Length > 0) ? table.team[0] : -1;
			}
			if(equip_Item.nGearType == 0)
				UserInfo.GetInstance().m_stBatEquipHaveList_new.Add(equip_Item);
			else
				UserInfo.GetInstance().m_stPitEquipHaveList_new.Add(equip_Item);
			UserInfo.GetInstance().m_stTotalEquipHaveList_new.Add(equip_Item);
		}
	}

	void Web_Parsing_ITEM_ACCOUNTGEAREQUIP(JSonUnity jsonUnity)
	{
		// reply: (no keys) - the screen applies the gear it chose
		if(IsGearFromEnchantPopup())
			CardEnchantPopup.pInstance.ReflashWear();
		else
			EquipPage_new.GetInstance().ReflashWear();
	}

	void Web_Parsing_ITEM_ACCOUNTGEARUNEQUIP(JSonUnity jsonUnity)
	{
		// reply: (no keys) - the screen takes the gear it chose off
		if(IsGearFromEnchantPopup())
			CardEnchantPopup.pInstance.ReflashWearCancle();
		else
			EquipPage_new.GetInstance().ReflashWearCancle();
	}

	void Web_Parsing_ITEM_GEARGAMBLESELL(JSonUnity jsonUnity)
	{
		// reply: guny (after the sale)
		SetTeamCardMoney(jsonUnity);
		if(IsGearFromEnchantPopup())
			CardEnchantPopup.pInstance.ReflashSell();
		else
			EquipPage_new.GetInstance().ReflashSell();
	}

	void Web_Parsing_ITEM_GEARGRADEUP(JSonUnity jsonUnity)
	{
		// reply: equip_list [[account_equipment_idx, equipment_idx, level]] (the new gear), guny, cash
		SetTeamCardMoney(jsonUnity);
		int nIndex = AddTeamGearList(jsonUnity);
		EquipPage_new.GetInstance().ReflashGradeUp(nIndex);
	}

	void Web_Parsing_ITEM_GEAREVOLUTION(JSonUnity jsonUnity)
	{
		// reply: equip_list [[account_equipment_idx, equipment_idx, level]] (the new gear), guny, cash
		SetTeamCardMoney(jsonUnity);
		int nIndex = AddTeamGearList(jsonUnity);
		EquipPage_new.GetInstance().ReflashEvolution(nIndex);
	}

	void Web_Parsing_ITEM_GEARTRADE(JSonUnity jsonUnity)
	{
		// reply: equip_list [[account_equipment_idx, equipment_idx, level]] (the gear received), guny, cash
		SetTeamCardMoney(jsonUnity);
		int nIndex = AddTeamGearList(jsonUnity);
		EquipPage_new.GetInstance().ReflashChange(nIndex);
	}

	/// <summary>
	/// The end of a gear box (bought or opened): the gear it gave, the money and items it cost, the
	/// screen that asked redrawn, and the gear effect showing the gear (up to 10, by item index),
	/// as bought in the shop or opened in the inventory.
	/// </summary>
	void SetGearBoxResult(JSonUnity jsonUnity)
	{
		SetTeamCardMoney(jsonUnity);
		SetTeamCardUseItem(jsonUnity);
		AddTeamGearList(jsonUnity);
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
		if(ViewManager.GetInstance().m_eViewMode == eMANU.ITEM)
			HaveItemPage.GetInstance().Reflashed(false);

		int[] nGot = new int[10];
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("equip_list");
		for(int i = 0; i < nGot.Length; i++)
			nGot[i] = (ja != null && i < ja.Count) ? ja.GetArrayWithIndex(i).GetValueWithIndexInt(1) : -1;
		PopupBox.GetInstance().SetEquipBuyPopup(nGot, nGot, ViewManager.GetInstance().m_eViewMode != eMANU.ITEM);
	}

	void Web_Parsing_ITEM_GEARGAMBLEBUY(JSonUnity jsonUnity)
	{
		// reply: equip_list [[account_equipment_idx, equipment_idx, level], ...], guny, cash
		ShopBought();
		SetGearBoxResult(jsonUnity);
	}

	void Web_Parsing_ITEM_GEARGAMBLEUSE(JSonUnity jsonUnity)
	{
		// reply: equip_list [[account_equipment_idx, equipment_idx, level], ...], item_serial, item_count
		SetGearBoxResult(jsonUnity);
	}

	void Web_Parsing_ITEM_CUSTOMGEARGAMBLEUSE(JSonUnity jsonUnity)
	{
		// reply: equip_list [[account_equipment_idx, equipment_idx, level], ...], item_serial, item_count
		SetGearBoxResult(jsonUnity);
	}

	/// <summary>
	/// An owned skin-equipment row ([serial, equipment_idx, parts, level, wear]) with the fields the
	/// equipment table gives it, as the LOGIN reply builds them.
	/// </summary>
	Net_Data.ST_EQUIP_HAVE_LIST ReadEquipHave(JSonUnityArray jaForm)
	{
		Net_Data.ST_EQUIP_HAVE_LIST tt_EquipHave = new Net_Data.ST_EQUIP_HAVE_LIST();
		tt_EquipHave.SecureVer_init();
		tt_EquipHave.nSerial = jaForm.GetValueWithIndexInt(0);
		tt_EquipHave.nIndex = jaForm.GetValueWithIndexInt(1);
		tt_EquipHave.nParts = jaForm.GetValueWithIndexInt(2);
		tt_EquipHave.nLevel = jaForm.GetValueWithIndexInt(3);
		tt_EquipHave.nWear = jaForm.GetValueWithIndexInt(4);
		for(int i = 0; i < PlayerData.GetInstance().m_stAllEquipList.Count; i++)
		{
			if(PlayerData.GetInstance().m_stAllEquipList[i].nIndex == tt_EquipHave.nIndex)
			{
				tt_EquipHave.nResource = PlayerData.GetInstance().m_stAllEquipList[i].nResource;
				tt_EquipHave.nGrade = PlayerData.GetInstance().m_stAllEquipList[i].nGrade;
				tt_EquipHave.nDataIndex = i;
				tt_EquipHave.strName = PlayerData.GetInstance().m_stAllEquipList[i].strName;
				tt_EquipHave.nAddAbility = PlayerData.GetInstance().m_stAllEquipList[i].nAddAbility;
				tt_EquipHave.nAddAbilityType = PlayerData.GetInstance().m_stAllEquipList[i].nAddAbilityType;
				tt_EquipHave.nAddGrade = PlayerData.GetInstance().m_stAllEquipList[i].nAddGrade;
				break;
			}
		}
		return tt_EquipHave;
	}

	void Web_Parsing_ITEM_EQUIPMENTLIST(JSonUnity jsonUnity)
	{
		// reply: shop_equip_list [[equipment_idx, name, desc, icon, grade, price_type, event, sale_pur, [price, ...], [count, ...], [event_price, ...]], ...]
		List<Net_Data.stSHOP_EQUIP_DATA> list = Net_Data.GetInstance().m_stShopEquipData;
		list.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("shop_equip_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			Net_Data.stSHOP_EQUIP_DATA stShop = new Net_Data.stSHOP_EQUIP_DATA();
			stShop.nIndex = jaForm.GetValueWithIndexInt(0);
			stShop.strName = jaForm.GetValueWithIndex(1);
			stShop.strDesc = jaForm.GetValueWithIndex(2);
			stShop.nIcon = jaForm.GetValueWithIndexInt(3);
			stShop.nGrade = jaForm.GetValueWithIndexInt(4);
			stShop.nPriceType = jaForm.GetValueWithIndexInt(5);
			stShop.nEvent = jaForm.GetValueWithIndexInt(6);
			stShop.nSalePur = jaForm.GetValueWithIndexInt(7);
			stShop.nPrice = ReadIntList(jaForm.GetArrayWithIndex(8));
			stShop.nCount = ReadIntList(jaForm.GetArrayWithIndex(9));
			stShop.nEventPrice = ReadIntList(jaForm.GetArrayWithIndex(10));
			list.Add(stShop);
		}

		// The shop's equipment tab waited for the list; it draws it now.
		if(ViewManager.GetInstance().m_eViewMode == eMANU.SHOP)
		{
			NewShopPage.GetInstance().m_bNetCheck[2] = true;
			NewShopPage.GetInstance().MiddlePanel_Equip();
		}
	}

	/// <summary>
	/// A JSON array of numbers as an int array.
	/// </summary>
	int[] ReadIntList(JSonUnityArray ja)
	{
		int[] values = new int[(ja != null) ? ja.Count : 0];
		for(int i = 0; i < values.Length; i++)
			values[i] = ja.GetValueWithIndexInt(i);
		return values;
	}

	void Web_Parsing_ITEM_EQUIPMENTBUY(JSonUnity jsonUnity)
	{
		// reply: equip_have_list [[serial, equipment_idx, parts, level, wear], ...] (the equipment bought), guny, cash
		SetTeamCardMoney(jsonUnity);
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("equip_have_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			Net_Data.GetInstance().m_stEquipHaveList.Add(ReadEquipHave(ja.GetArrayWithIndex(i)));
			Net_Data.GetInstance().m_nHaveEquipCnt++;
		}
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
	}

	void Web_Parsing_ITEM_EQUIPMENTUSE(JSonUnity jsonUnity)
	{
		// reply: (no keys) - the builder already flipped the item's wear flag; its abilities follow now
		int nSelect = Net_Data.GetInstance().m_nBuyWearEquipIndex;
		if(nSelect < 0 || nSelect >= Net_Data.GetInstance().m_stEquipHaveList.Count)
			return;
		Net_Data.ST_EQUIP_HAVE_LIST tt_EquipHave = Net_Data.GetInstance().m_stEquipHaveList[nSelect];
		int nData = tt_EquipHave.nDataIndex;
		if(nData < 0 || nData >= PlayerData.GetInstance().m_stAllEquipList.Count || PlayerData.GetInstance().m_stAllEquipList[nData].nIndex != tt_EquipHave.nIndex)
			return;
		ST_EQUIP_LIST stEquip = PlayerData.GetInstance().m_stAllEquipList[nData];
		bool bWear = tt_EquipHave.nWear == 1;
		EquipmentUse(tt_EquipHave.nLevel, stEquip.nAbilityType, stEquip.nAbilityValue, stEquip.nEnchant, bWear);
		// Part slots are 1-based; the resource id carries the part as parts * 1000000.
		if(tt_EquipHave.nParts >= 1 && tt_EquipHave.nParts <= 6)
		{
			EquipmenetData equip = PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip();
			equip.nParts[tt_EquipHave.nParts - 1] = bWear ? tt_EquipHave.nResource - (tt_EquipHave.nParts * 1000000) : 0;
			equip.nIndex[tt_EquipHave.nParts - 1] = bWear ? tt_EquipHave.nIndex : 0;
		}
	}

	void Web_Parsing_ITEM_EQUIP(JSonUnity jsonUnity)
	{
		// reply: equip_have_list [[serial, equipment_idx, parts, level, wear], ...] (the skin equipment owned)
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("equip_have_list");
		if(ja == null)
			return;
		Net_Data.GetInstance().m_stEquipHaveList.Clear();
		for(int i = 0; i < ja.Count; i++)
			Net_Data.GetInstance().m_stEquipHaveList.Add(ReadEquipHave(ja.GetArrayWithIndex(i)));
		Net_Data.GetInstance().m_nHaveEquipCnt = ja.Count;
	}

	void Web_Parsing_GAME_OTHERACCOUNTEQUIPMENTLIST(JSonUnity jsonUnity)
	{
		// reply: equip_list [[account_player_idx, parts, equipment_idx], ...] (the gear worn by the other player's line-up; parts is the slot 0..5)
		TeamInfo rival = PlayerData.GetInstance().m_RivalTeam;
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("equip_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			long serial = jaForm.GetValueWithIndexLong(0);
			int nPart = jaForm.GetValueWithIndexInt(1);
			int nIndex = jaForm.GetValueWithIndexInt(2);
			if(nPart < 0 || nPart >= 6)
				continue;
			for(int k = 0; k < rival.m_tblBI.Length; k++)
			{
				if(rival.m_tblBI[k] != null && rival.m_tblBI[k].serial_idx == serial)
					rival.m_tblBI[k].m_equipData_new.nIndex[nPart] = nIndex;
			}
			for(int k = 0; k < rival.m_tblPI.Length; k++)
			{
				if(rival.m_tblPI[k] != null && rival.m_tblPI[k].serial_idx == serial)
					rival.m_tblPI[k].m_equipData_new.nIndex[nPart] = nIndex;
			}
		}

		// The other player's data is complete; the screen that asked (m_nOtherPage) goes on.
		// Page 1 is the battle menu's opponent; pages 3 and 4 are the battle-mode pages, which
		// already show the opponent that joined: the season page's panel, shown when he came in,
		// counts his team power again from his line-up that has come now. From the ranking page
		// (2, its versus button; 6 and -1, a ranked player's or friend's line-up) the battle menu
		// opens on the versus panel against him, whose back button returns to the ranking.
		if(m_nOtherPage == 1)
			Menu_Battle.GetInstance().CompleteNet_VsInfo();
		else if(m_nOtherPage == 3 && SeasonBattleModePage.GetInstance() != null && SeasonBattleModePage.GetInstance().m_eMatchState == SB_MATCH_STATE.MATCH_SUCCESS)
			SeasonBattleModePage.GetInstance().Init_OtherData(false);
		else if(Director.MenuDirector.GetInstance().m_bRankPage && (m_nOtherPage == 2 || m_nOtherPage == 6 || m_nOtherPage == -1))
		{
			Net_Data.GetInstance().m_bBattleVS = true;
			ViewManager.GetInstance().ChangeView(eMANU.BATTLE);
		}
		// The club's member info (7) and a join request's line-up (8) stay on the club house: the
		// busy indicator their buttons showed ends.
		else if(m_nOtherPage == 7 || m_nOtherPage == 8)
			Indicator.GetInstance().setMainVisible(false);
	}

	void Web_Parsing_GAME_PLAYERBOOKSAVE(JSonUnity jsonUnity)
	{
		// reply: player_book_info [batter marks, pitcher marks] (the marks the server keeps)
		parseAcheivBookInfo(jsonUnity);
	}

	void Web_Parsing_GAME_PLAYERBOOKREWARD(JSonUnity jsonUnity)
	{
		// reply: book_type, book_idx, guny, cash (the reward itself goes to the mailbox)
		SetTeamCardMoney(jsonUnity);
		if(int.Parse(jsonUnity.GetValueWithKey("book_type")) == 0)
		{
			int nBookIdx = int.Parse(jsonUnity.GetValueWithKey("book_idx"));
			if(!PlayerData.GetInstance().m_listBookReward.Contains(nBookIdx))
				PlayerData.GetInstance().m_listBookReward.Add(nBookIdx);
		}
		if(ViewManager.GetInstance().m_eViewMode == eMANU.BOOKPAGE)
			BookPage.GetInstance().ReflashRewardBtn();
	}

	void Web_Parsing_GAME_PLAYERBOOKREWARDLIST(JSonUnity jsonUnity)
	{
		// reply: book_reward_list [book_idx, ...] (team books whose reward was taken, year * 1000 + team)
		Indicator.GetInstance().setMainVisible(false);
		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
		PlayerData.GetInstance().m_listBookReward.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("book_reward_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
			PlayerData.GetInstance().m_listBookReward.Add(ja.GetValueWithIndexInt(i));

		// Sequence 1 is the book page, which every caller opens with this list.
		if(Net_Data.GetInstance().m_nAchieveListNextSequence == 1)
			ViewManager.GetInstance().ChangeView(eMANU.BOOKPAGE);
	}

	void Web_Parsing_GAME_EVENTPLAYERBOOKLIST(JSonUnity jsonUnity)
	{
		// reply: event_book_list [[server_idx, name, desc, desc_sub, team, sort, [type, ...], [card_num, ...], reward_type, reward_value, reward_count], ...], complete_count
		List<Net_Data.ST_EVENTBOOKLIST> list = Net_Data.GetInstance().m_stEventBookList;
		list.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("event_book_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray jaForm = ja.GetArrayWithIndex(i);
			Net_Data.ST_EVENTBOOKLIST stBook = new Net_Data.ST_EVENTBOOKLIST();
			stBook.severIdx = jaForm.GetValueWithIndexInt(0);
			stBook.name = jaForm.GetValueWithIndex(1);
			stBook.desc = jaForm.GetValueWithIndex(2);
			stBook.desc_sub = jaForm.GetValueWithIndex(3);
			stBook.team = jaForm.GetValueWithIndexInt(4);
			stBook.sort = jaForm.GetValueWithIndexInt(5);
			stBook.type = ReadIntList(jaForm.GetArrayWithIndex(6));
			stBook.card_num = ReadIntList(jaForm.GetArrayWithIndex(7));
			stBook.reward_type = jaForm.GetValueWithIndexInt(8);
			stBook.reward_value = jaForm.GetValueWithIndexInt(9);
			stBook.reward_count = jaForm.GetValueWithIndexInt(10);
			list.Add(stBook);
		}

		// The achievement that asked counts the completed event books.
		string strComplete = jsonUnity.GetValueWithKey("complete_count");
		if(strComplete != null)
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.COLLECT_PLAYEREVENT, 0, int.Parse(strComplete));
	}

	void Web_Parsing_GAME_BATTERINFO(JSonUnity jsonUnity)
	{
		// reply: batter_level [power, contact] (the home-run batter's training levels)
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("batter_level");
		if(ja != null)
			Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel = ReadIntList(ja);
	}

	void Web_Parsing_GAME_HITTERUPDATE(JSonUnity jsonUnity)
	{
		// reply: batter_level [power, contact] (the home-run batter's training levels after the hitters were added)
		Web_Parsing_GAME_BATTERINFO(jsonUnity);
	}

	void Web_Parsing_GAME_INSERTSPECIFICPLAYER(JSonUnity jsonUnity)
	{
		// reply: player_list [[account_player_idx, player_idx, type, level], ...]
		InsertTeamCardList(jsonUnity);
		TeamData.GetInstance().setHaveList(false);
	}
}
}
