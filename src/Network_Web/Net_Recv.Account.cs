using System.Text;
using System.Collections.Generic;

using UnityEngine;
using BpJsonUnity;
using Data_Base;
using Director;
using UIManager;
using Util;

namespace Network_Web
{
/// <summary>
/// Reply handlers of the boot and account requests (login, team creation, options, tutorial,
/// lobby entry), the LOGIN reply's parsers, and the error paths the reply dispatcher calls. The
/// keys each handler reads are listed on its first line.
/// </summary>
public partial class Net_Recv
{
	/// <summary>
	/// The integer under sKey, or nDefault when the reply has no such key.
	/// </summary>
	private static int GetKeyInt(JSonUnityObject json, string sKey, int nDefault)
	{
		string sValue = json.GetValueWithKey(sKey);
		if(sValue == null || sValue == string.Empty)
			return nDefault;
		return int.Parse(sValue);
	}

	private static long GetKeyLong(JSonUnityObject json, string sKey, long nDefault)
	{
		string sValue = json.GetValueWithKey(sKey);
		if(sValue == null || sValue == string.Empty)
			return nDefault;
		return long.Parse(sValue);
	}

	/// <summary>
	/// The server's own totals of the player's money, where the reply carries them.
	/// </summary>
	private static void ReadMoney(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		P.m_stUserInfo.nGuny		= GetKeyLong(jsonUnity, "guny", P.m_stUserInfo.nGuny);
		P.m_stUserInfo.nCash		= GetKeyLong(jsonUnity, "cash", P.m_stUserInfo.nCash);
		P.m_stUserInfo.nSocialPoint	= GetKeyInt(jsonUnity, "social_point", P.m_stUserInfo.nSocialPoint);

		if(Frame_Top.GetInstance() != null)
			Frame_Top.GetInstance().CallBackAllReflash();
	}

	/// <summary>
	/// The owned cards: rows of serial, card index, type (PLAYER_TYPE), state, level, lock (0/1),
	/// and in the login's rows the grade its grade-ups gave (0: the card's own; the grade a next grade-up
	/// reaches is one above it, at most the card's top grade, as after a grade-up), the potentials on (the
	/// mask of bits 1, 2, 4) and the leaderships on ([0|1, 0|1, 0|1]), which the line-up's cards take.
	/// The list is rebuilt from the rows.
	/// </summary>
	private static void ReadHavePlayers(JSonUnityArray ja)
	{
		if(ja == null)
			return;

		PlayerData pd = PlayerData.GetInstance();
		pd.m_stHavePlayer.Clear();
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			pd.DB_Insert_HavePlayer(row.GetValueWithIndexLong(0), row.GetValueWithIndexInt(1), row.GetValueWithIndexInt(2),
									row.GetValueWithIndexInt(3), row.GetValueWithIndexInt(4), row.GetValueWithIndexInt(5) == 1);
			if(row.Count > 6)
			{
				int n = pd.m_stHavePlayer.count - 1;
				if(row.GetValueWithIndexInt(6) > 0)
					pd.m_stHavePlayer.m_HPInfo[n].grade = row.GetValueWithIndexInt(6);
				pd.m_stHavePlayer.m_HPInfo[n].nextGrade = Mathf.Min(pd.m_stHavePlayer.m_HPInfo[n].grade + 1, pd.m_stHavePlayer.m_HPInfo[n].MaxGrade);
				pd.m_stHavePlayer.m_HPInfo[n].potential_select = row.GetValueWithIndexInt(7);
				for(int k = 0; k < 3; k++)
					pd.m_stHavePlayer.m_HPInfo[n].leadership_enable[k] = row.GetArrayWithIndex(8).GetValueWithIndexInt(k) != 0;
			}
		}
	}

	/// <summary>
	/// Places the player's own cards in the team: rows of type (0 batter, 1 pitcher, 2 coach, 3 cheer), slot and
	/// the owned card's serial.
	/// </summary>
	private static void ReadMyLineUp(JSonUnityArray ja, TeamInfo team)
	{
		if(ja == null)
			return;

		PlayerData pd = PlayerData.GetInstance();
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			int nType	= row.GetValueWithIndexInt(0);
			int nSlot	= row.GetValueWithIndexInt(1);
			long nSerial	= row.GetValueWithIndexLong(2);

			if(nType == (int)EnumList.PLAYER_TYPE.BATTER && nSlot >= 0 && nSlot < team.m_tblBI.Length)
			{
				HavePlayerInfo have = pd.DB_Get_HavePlayerData_FindToSerialIndex(nSerial, nType);
				team.SetBatter(nSlot, have.idx < 0 ? null : pd.GetBatterByIndex(have.idx, have));
				if(team.m_tblBI[nSlot] != null)	team.m_tblBI[nSlot].currentPosition = row.GetValueWithIndexInt(3);
			}
			else if(nType == (int)EnumList.PLAYER_TYPE.PITCHER && nSlot >= 0 && nSlot < team.m_tblPI.Length)
			{
				HavePlayerInfo have = pd.DB_Get_HavePlayerData_FindToSerialIndex(nSerial, nType);
				team.SetPitcher(nSlot, have.idx < 0 ? null : pd.GetPitcherByIndex(have.idx, have));
			}
			else if(nType == (int)EnumList.PLAYER_TYPE.COACH && nSlot >= 0 && nSlot < team.m_tblSI.Length)
			{
				HavePlayerInfo have = pd.DB_Get_HavePlayerData_FindToSerialIndex(nSerial, nType);
				StaffInfo staff = have.idx < 0 ? null : pd.GetStaffByIndex(have.idx, have);
				if(staff != null) { staff.setTeamInfo(team); team.m_tblSI[nSlot] = staff; }
			}
			else if(nType == (int)EnumList.PLAYER_TYPE.CHEER && nSlot >= 0 && nSlot < team.m_tblCI.Length)
			{
				HavePlayerInfo have = pd.DB_Get_HavePlayerData_FindToSerialIndex(nSerial, nType);
				CheerInfo cheer = have.idx < 0 ? null : pd.GetCheerByIndex(have.idx, have);
				if(cheer != null) { cheer.setTeamInfo(team); team.m_tblCI[nSlot] = cheer; }
			}
		}
	}

	private static string GetServerKey()
	{
		if(Game_Setting.Get_Server() == SERVER_TYPE.TEST)		return "TEST";
		else if(Game_Setting.Get_Server() == SERVER_TYPE.QA)	return "QA";
		return "REAL";
	}

	//-------------------------------------------------------------------------
	// Purchases and platform rewards

	// keys: new_mail
	/// <summary>
	/// The platform's rewards are now in the mail box. Called with null when the check failed
	/// during login: nothing was delivered, and the login goes on. A check the week reward sent
	/// (no coupon's) goes on to its result popup.
	/// </summary>
	void Web_Parsing_RAVEN_VERIFYRM(JSonUnity jsonUnity)
	{
		if(jsonUnity != null && !MenuDirector.GetInstance().m_bCoupon)
			Menu_WeekReward.GetInstance().CallBack_Raven_verifyrmRM();
		MenuDirector.GetInstance().m_bCoupon = false;
		if(jsonUnity == null)
			return;

		if(GetKeyInt(jsonUnity, "new_mail", 0) > 0)
		{
			Net_Data.GetInstance().m_bNewIcon_Mail = true;
			if(Frame_Top.GetInstance() != null)
				Frame_Top.GetInstance().MailCheck();
		}
	}

	// keys: tid
	void Web_Parsing_RAVEN_REGIST(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_strInAppTid = jsonUnity.GetValueWithKey("tid") ?? string.Empty;
	}

	// keys: value, guny, cash, social_point
	/// <summary>
	/// The game server's answer to the store receipt, handed over by the store after a purchase
	/// succeeded there. The money is the server's total after the receipt was verified; a
	/// refused receipt grants nothing.
	/// </summary>
	public void Web_Parsing_RAVEN_VERIFY(JSonUnity jsonUnity)
	{
		Indicator.GetInstance().setMainVisible(false);
		Net_Data.GetInstance().m_bCash_Btn_Flag = false;

		string sValue = jsonUnity.GetValueWithKey("value");
		if(sValue == null || sValue != "0")
		{
			PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
													BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text14"), PopupCtrl.GetInstance().SetButtonRelease);
			return;
		}

		ReadMoney(jsonUnity);
		Net_Data.GetInstance().m_strExchangeKey = string.Empty;
		Net_Data.GetInstance().m_strInAppTid = string.Empty;
		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_CURRENT_MAGUBALL, 0, (int)UserInfo.GetInstance().m_stUserInfo.nCash);
	}

	// keys: -
	void Web_Parsing_RAVEN_CONSUME(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_strInAppTid = string.Empty;
	}

	//-------------------------------------------------------------------------
	// Login

	// keys: -
	/// <summary>
	/// The guest id is known to the server: the login goes on with the version check.
	/// </summary>
	void Web_Parsing_LOGIN_CHECKID(JSonUnity jsonUnity)
	{
		Login_Title.GetInstance().FinishKakaoLogin();
	}

	// keys: update, message, leave_state
	/// <summary>
	/// A client too old for the server sends the player to the store. An account being deleted
	/// first has its platform link dropped, whose answer offers to cancel the deletion. Otherwise
	/// the account data is loaded.
	/// </summary>
	void Web_Parsing_LOGIN_CHECKVER(JSonUnity jsonUnity)
	{
		if(GetKeyInt(jsonUnity, "update", 0) == 1)
		{
			PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Download_text1"),
													jsonUnity.GetValueWithKey("message") ?? string.Empty, CallBack_MarketOpen);
			return;
		}

		if(GetKeyInt(jsonUnity, "leave_state", 0) == 1)
		{
			Net_Data.GetInstance().m_nGameLoginState = (int)EnumList.REQUEST_COMMAND.REQ_LEAVE_CANCEL_POPUP;
			if(Game_Setting.Get_Local() == "tw")
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_DisconnectChannel_forFB();
			else
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_Unregister_forKakao();
			return;
		}

		Net_Data.GetInstance().m_nGameLoginState = 0;
		Login_Title.GetInstance().FinishDownloadContents();
	}

	void CallBack_MarketOpen(int value)
	{
		Application.OpenURL(Game_Setting.Get_DownLoadUrl());
		Utility.GetInstance().AppQuit();
	}

	// keys: cert_token
	void Web_Parsing_LOGIN_LOGIN_GETCERTTOKEN(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_strCertToken = jsonUnity.GetValueWithKey("cert_token") ?? string.Empty;
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN);
	}

	// keys (LOGIN): account_info [account_idx, db_num, nickname, team_idx (-1 none), level, exp, cur_exp_max, next_exp, grade], tutorial ('1' for each tutorial step done, as the tutorial's save sends it)
	/// <summary>
	/// Who the player is. A team index of -1 (no team yet) leaves nTeamIndex and nTeamIdx at -1. The
	/// tutorial steps the account has done are done again (none saved yet leaves them as they are).
	/// </summary>
	void parseAccountInfo(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("account_info");

		P.m_stUserInfo.nUserSeq		= ja.GetValueWithIndexInt(0);
		P.m_stUserInfo.nUserDBNum	= ja.GetValueWithIndexInt(1);
		P.m_stUserInfo.strNickName	= ja.GetValueWithIndex(2);
		P.m_stUserInfo.nTeamIndex	= ja.GetValueWithIndexInt(3);
		P.m_stUserInfo.nTeamIdx		= (P.m_stUserInfo.nTeamIndex == -1) ? -1 : Database.GetInstance().GetTeamIndexDBToClient(P.m_stUserInfo.nTeamIndex);
		P.m_stUserInfo.nLevel		= ja.GetValueWithIndexInt(4);
		P.m_stUserInfo.nExp			= ja.GetValueWithIndexInt(5);
		P.m_stUserInfo.nCurExpMax	= ja.GetValueWithIndexInt(6);
		P.m_stUserInfo.nNextExp		= ja.GetValueWithIndexInt(7);
		P.m_stUserInfo.strGrade		= ja.GetValueWithIndex(8);

		string strTutorial = jsonUnity.GetValueWithKey("tutorial") ?? string.Empty;
		bool[] bTutorial = Database.GetInstance().m_stTutorial.bTutorialData;
		for(int i = 0; i < strTutorial.Length && i < bTutorial.Length; i++)
			bTutorial[i] = strTutorial[i] == '1';
	}

	// keys (LOGIN): notice_info [[index, carrier_id, mode, url], ...]
	void parseNoticeInfo(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("notice_info");
		int nCount = (ja == null) ? 0 : ja.Count;

		data.m_stRecv_NoticeList.nMax = nCount;
		data.m_stRecv_NoticeList.stNotice = new Database.ST_NOTICE[nCount];
		for(int i = 0; i < nCount; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			data.m_stRecv_NoticeList.stNotice[i].Clear();
			data.m_stRecv_NoticeList.stNotice[i].nIndex		= row.GetValueWithIndexInt(0);
			data.m_stRecv_NoticeList.stNotice[i].nCarrierID	= row.GetValueWithIndexInt(1);
			data.m_stRecv_NoticeList.stNotice[i].nMode		= row.GetValueWithIndexInt(2);
			data.m_stRecv_NoticeList.stNotice[i].strURL		= row.GetValueWithIndex(3);
		}
	}

	// keys (LOGIN): game_account_info [guny, cash, social_point, slot, bat_slot, social_slot, equip_slot, today_check, honor_level, honor_exp, withdraw_state], bat_info [count, max, remain_time, remain_time_max, invite_reward], ui_concept [os, weather, ui, effect, uniform, show_team, new_equip, new_achieve, new_equip2, new_return_user]
	void parseGameAccountInfo(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("game_account_info");

		P.m_stUserInfo.nGuny			= ja.GetValueWithIndexLong(0);
		P.m_stUserInfo.nCash			= ja.GetValueWithIndexLong(1);
		P.m_stUserInfo.nSocialPoint		= ja.GetValueWithIndexInt(2);
		P.m_stUserInfo.nSlot			= ja.GetValueWithIndexInt(3);
		P.m_stUserInfo.nBatSlot			= ja.GetValueWithIndexInt(4);
		P.m_stUserInfo.nSocialSlot		= ja.GetValueWithIndexInt(5);
		P.m_stUserInfo.nEquipSlot		= ja.GetValueWithIndexInt(6);
		Net_Data.GetInstance().nTodayCheck	= ja.GetValueWithIndexInt(7);
		P.m_stUserInfo.nHonorLevel		= ja.GetValueWithIndexInt(8);
		P.m_stUserInfo.nHonorExp		= ja.GetValueWithIndexInt(9);
		P.m_stUserInfo.nWithdrawState	= ja.GetValueWithIndexInt(10);

		JSonUnityArray jaBat = jsonUnity.GetArrayWithKey("bat_info");
		if(jaBat != null && jaBat.Count > 0)
		{
			MaguBallData.GetInstance().SetMaguBat(jaBat.GetValueWithIndexInt(0), jaBat.GetValueWithIndexInt(1), jaBat.GetValueWithIndexInt(3),
												jaBat.GetValueWithIndexInt(2), System.DateTime.Now, jaBat.GetValueWithIndexInt(4));
		}

		JSonUnityArray jaUi = jsonUnity.GetArrayWithKey("ui_concept");
		P.m_stUiConcept.Clear();
		if(jaUi != null && jaUi.Count >= 10)
		{
			P.m_stUiConcept.os				= jaUi.GetValueWithIndexInt(0);
			P.m_stUiConcept.weather			= jaUi.GetValueWithIndexInt(1);
			P.m_stUiConcept.ui				= jaUi.GetValueWithIndexInt(2);
			P.m_stUiConcept.effect			= jaUi.GetValueWithIndexInt(3);
			P.m_stUiConcept.uniform			= jaUi.GetValueWithIndexInt(4);
			P.m_stUiConcept.show_team		= jaUi.GetValueWithIndexInt(5);
			P.m_stUiConcept.new_equip		= jaUi.GetValueWithIndexInt(6);
			P.m_stUiConcept.new_achieve		= jaUi.GetValueWithIndexInt(7);
			P.m_stUiConcept.new_equip2		= jaUi.GetValueWithIndexInt(8);
			P.m_stUiConcept.new_return_user	= jaUi.GetValueWithIndexInt(9);
		}
	}

	// keys (LOGIN): daily_mission_info [mission index, ...], weekly_mission_info [...], monthly_mission_info [...]
	void parseDailyMissionInfo(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();

		System.Array.Clear(data.m_nMissionIndex, 0, data.m_nMissionIndex.Length);
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("daily_mission_info");
		if(ja != null)
		{
			for(int i = 0; i < ja.Count && i < data.m_nMissionIndex.Length; i++)
				data.m_nMissionIndex[i] = ja.GetValueWithIndexInt(i);
		}

		data.m_nWeeklyMissionIndex.Clear();
		JSonUnityArray jaWeek = jsonUnity.GetArrayWithKey("weekly_mission_info");
		if(jaWeek != null)
		{
			for(int i = 0; i < jaWeek.Count; i++)
				data.m_nWeeklyMissionIndex.Add(jaWeek.GetValueWithIndexInt(i));
		}

		data.m_nMonthlyMissionIndex.Clear();
		JSonUnityArray jaMonth = jsonUnity.GetArrayWithKey("monthly_mission_info");
		if(jaMonth != null)
		{
			for(int i = 0; i < jaMonth.Count; i++)
				data.m_nMonthlyMissionIndex.Add(jaMonth.GetValueWithIndexInt(i));
		}
	}

	// keys (LOGIN): have_player_info [[serial, index, type, state, level, lock], ...], lineup_info [[type, slot, serial, position (batters: 1 DH, 2 catcher … 9 right field, 0 bench)], ...], pitcher_starting_slot
	/// <summary>
	/// The owned cards and the team's lineup.
	/// </summary>
	void parseGameData(JSonUnity jsonUnity)
	{
		ReadHavePlayers(jsonUnity.GetArrayWithKey("have_player_info"));

		TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();
		ReadMyLineUp(jsonUnity.GetArrayWithKey("lineup_info"), team);
		team.PitcherStartingSlot = GetKeyInt(jsonUnity, "pitcher_starting_slot", team.PitcherStartingSlot);
	}

	// keys (LOGIN): item_info [[slot_kind (0 equip, 1 use, 2 mix), serial, item index, count, type], ...]
	void parseGameItem(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("item_info");

		ClearItems(P.m_stUserInfo.stEquipItem);
		ClearItems(P.m_stUserInfo.stUseItem);
		ClearItems(P.m_stUserInfo.stMixItem);
		if(ja == null)
			return;

		int nEquip = 0, nUse = 0, nMix = 0;
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			ST_ITEM item = new ST_ITEM();
			item.Clear();
			item.nSerialIdx	= row.GetValueWithIndexLong(1);
			item.nIdx		= row.GetValueWithIndexInt(2);
			item.nCount		= row.GetValueWithIndexInt(3);
			item.nType		= row.GetValueWithIndexInt(4);

			switch(row.GetValueWithIndexInt(0))
			{
			case 0:
				if(nEquip < P.m_stUserInfo.stEquipItem.Length)	{ item.nSlot = nEquip; P.m_stUserInfo.stEquipItem[nEquip++] = item; }
				break;
			case 1:
				if(nUse < P.m_stUserInfo.stUseItem.Length)		{ item.nSlot = nUse; P.m_stUserInfo.stUseItem[nUse++] = item; }
				break;
			case 2:
				if(nMix < P.m_stUserInfo.stMixItem.Length)		{ item.nSlot = nMix; P.m_stUserInfo.stMixItem[nMix++] = item; }
				break;
			}
		}
	}

	private static void ClearItems(ST_ITEM[] items)
	{
		for(int i = 0; i < items.Length; i++)
			items[i].Clear();
	}

	// keys (LOGIN): achieve_info [current_level, current_value]
	void parseAchievInfo(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("achieve_info");
		if(ja == null || ja.Count < 2)
			return;

		ushort nLevel = (ushort)ja.GetValueWithIndexInt(0);
		AchieveManager.instance.currentLevel = nLevel;
		AchieveManager.instance.LoadAchieves();
		AchieveManager.instance.SerServerInfo(nLevel, ja.GetValueWithIndexInt(1));
	}

	// keys (LOGIN): player_book_info [batter marks, pitcher marks] ('1' for each card index ever owned)
	void parseAcheivBookInfo(JSonUnity jsonUnity)
	{
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("player_book_info");
		if(ja == null || ja.Count < 2)
			return;

		CopyBookMarks(ja.GetValueWithIndex(0), PlayerData.GetInstance().m_nCheckBat);
		CopyBookMarks(ja.GetValueWithIndex(1), PlayerData.GetInstance().m_nCheckPit);
	}

	private static void CopyBookMarks(string strMarks, char[] marks)
	{
		for(int i = 0; i < marks.Length; i++)
			marks[i] = (strMarks != null && i < strMarks.Length) ? strMarks[i] : '0';
	}

	void Goto_ITEM_VIPREWARDLIST()
	{
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_VIPREWARDLIST);
	}

	// keys: vip_reward_info [[grade, next_exp, rtype, type, value, desc, desc2], ...]
	/// <summary>
	/// The VIP table: kept, cached under the keys the LOGIN reply reads back (with this login's
	/// version), then the login goes on as with a valid cache.
	/// </summary>
	void Web_Parsing_ITEM_VIPREWARDLIST(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("vip_reward_info");
		int nMax = (ja == null) ? 0 : ja.Count;

		P.m_stUserInfo.stUseVip.nGrade.Clear();
		P.m_stUserInfo.stUseVip.nNextExp.Clear();
		P.m_stUserInfo.stUseVip.nRType.Clear();
		P.m_stUserInfo.stUseVip.nType.Clear();
		P.m_stUserInfo.stUseVip.nValue.Clear();
		P.m_stUserInfo.stUseVip.strDesc.Clear();
		P.m_stUserInfo.stUseVip.strDesc2.Clear();

		for(int i = 0; i < nMax; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			P.m_stUserInfo.stUseVip.nGrade.Add(row.GetValueWithIndexInt(0));
			P.m_stUserInfo.stUseVip.nNextExp.Add(row.GetValueWithIndexInt(1));
			P.m_stUserInfo.stUseVip.nRType.Add(row.GetValueWithIndexInt(2));
			P.m_stUserInfo.stUseVip.nType.Add(row.GetValueWithIndexInt(3));
			P.m_stUserInfo.stUseVip.nValue.Add(row.GetValueWithIndexInt(4));
			P.m_stUserInfo.stUseVip.strDesc.Add(row.GetValueWithIndex(5));
			P.m_stUserInfo.stUseVip.strDesc2.Add(row.GetValueWithIndex(6));
		}
		P.m_stUserInfo.stUseVip.nMax = nMax;

		PlayerPrefs.SetInt("VIP_Data_Version", P.m_stUserInfo.stUseVip.nVersion);
		PlayerPrefs.SetString("VIP_Data_Grade", string.Join(",", P.m_stUserInfo.stUseVip.nGrade.ConvertAll(x => x.ToString()).ToArray()));
		PlayerPrefs.SetString("VIP_Data_NextExp", string.Join(",", P.m_stUserInfo.stUseVip.nNextExp.ConvertAll(x => x.ToString()).ToArray()));
		PlayerPrefs.SetString("VIP_Data_RType", string.Join(",", P.m_stUserInfo.stUseVip.nRType.ConvertAll(x => x.ToString()).ToArray()));
		PlayerPrefs.SetString("VIP_Data_Tpye", string.Join(",", P.m_stUserInfo.stUseVip.nType.ConvertAll(x => x.ToString()).ToArray()));
		PlayerPrefs.SetString("VIP_Data_Value", string.Join(",", P.m_stUserInfo.stUseVip.nValue.ConvertAll(x => x.ToString()).ToArray()));
		PlayerPrefs.SetString("VIP_Data_Desc", System.Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join(",", P.m_stUserInfo.stUseVip.strDesc.ToArray()))));
		PlayerPrefs.SetString("VIP_Data_Desc2", System.Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join(",", P.m_stUserInfo.stUseVip.strDesc2.ToArray()))));
		PlayerPrefs.Save();

		if(nMax > 0 && P.m_stUserInfo.stUseVip.nMyGrade >= nMax)
		{
			P.m_stUserInfo.stUseVip.nMyGrade	= nMax;
			P.m_stUserInfo.stUseVip.nMyExp		= P.m_stUserInfo.stUseVip.nNextExp[nMax - 1];
		}

		VipMgr.GetInstance().Checking_Buff();

		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO);
	}

	// keys: team_idx, lineup_info [[type, slot, serial, position (batters: 1 DH, 2 catcher … 9 right field, 0 bench)], ...], pitcher_starting_slot
	/// <summary>
	/// The last step of loading the account: the team's lineup. On the login scene the title is
	/// shown (a tap enters the game); after a team was created in the menu scene, the lobby opens.
	/// </summary>
	void Web_Parsing_LOGIN_ACCOUNTTEAMINFO(JSonUnity jsonUnity)
	{
		TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();
		team.db_idx = GetKeyInt(jsonUnity, "team_idx", UserInfo.GetInstance().m_stUserInfo.nTeamIndex);
		team.client_idx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		ReadMyLineUp(jsonUnity.GetArrayWithKey("lineup_info"), team);
		team.PitcherStartingSlot = GetKeyInt(jsonUnity, "pitcher_starting_slot", team.PitcherStartingSlot);
		// The gear the account owns, in the new gear system the gear page lists.
		if(UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_ACCOUNTGEARINFO);
		// The single games' item table (names, prices) the season versus page and the challenge stage sell from.
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_SINGLEMODEINFO);

		if(Application.loadedLevelName == "Menu_Login")
		{
			// The tap on the title enters Menu_Main on the lobby.
			MenuDirector.GetInstance().m_nResultMode = 0;
			Login_Title.GetInstance().ChangeBG();
		}
		else
		{
			// After team creation Menu_Main loads anew on the lobby, as CreateTeamPage did.
			MenuDirector.GetInstance().m_nResultMode = 0;
			Application.LoadLevel("Menu_Main");
		}
	}

	// keys: ai_player_info [[account_idx, nickname, team_idx, grade, score, lineup_point], ...]
	/// <summary>
	/// Computer-run opponents, kept as the random league opponents matching draws from.
	/// </summary>
	void Web_Parsing_LOGIN_AIPLAYERINFO(JSonUnity jsonUnity)
	{
		List<Net_Data.stLEAGUE_FRIEND_LIST> list = Net_Data.GetInstance().m_RandomBattleList;
		list.Clear();

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("ai_player_info");
		if(ja == null)
			return;

		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stLEAGUE_FRIEND_LIST st = new Net_Data.stLEAGUE_FRIEND_LIST();
			st.nIndex		= row.GetValueWithIndexInt(0);
			st.strName		= row.GetValueWithIndex(1);
			st.nTeam		= row.GetValueWithIndexInt(2);
			st.nGrade		= row.GetValueWithIndexInt(3);
			st.nScore		= row.GetValueWithIndexInt(4);
			st.nLineupPoint	= row.GetValueWithIndexInt(5);
			st.strURL		= string.Empty;
			st.sKakaoid		= string.Empty;
			list.Add(st);
		}
	}

	// keys: message
	/// <summary>
	/// The server's notice for guest play; accepting it goes on with the guest login.
	/// </summary>
	void Web_Parsing_LOGIN_GUESTMESSAGE(JSonUnity jsonUnity)
	{
		Login_KakaoBtn pBtn = Object.FindObjectOfType(typeof(Login_KakaoBtn)) as Login_KakaoBtn;
		PopupCtrl.SelectIconDelegate pEvent = null;
		if(pBtn != null)
			pEvent = pBtn.GuestLoginPopupEvent;

		PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.OK, string.Empty,
													Utility.GetInstance().ChangeStringColorFormat(jsonUnity.GetValueWithKey("message") ?? string.Empty), pEvent);
	}

	// keys: -
	/// <summary>
	/// The nickname is free. The nickname-change popup moves to its confirm page; team creation
	/// moves to its confirm step.
	/// </summary>
	void Web_Parsing_LOGIN_NICKNAMECHECK(JSonUnity jsonUnity)
	{
		NicNameChange pChange = NicNameChange.GetInstance();
		if(pChange != null)
		{
			pChange.m_Page[0].SetActive(false);
			pChange.m_Page[1].SetActive(true);
			pChange.SetNickName();
			return;
		}

		CreateTeamPage pPage = Object.FindObjectOfType(typeof(CreateTeamPage)) as CreateTeamPage;
		if(pPage != null)
		{
			pPage.NicNamePass();
			return;
		}

		// The team-select flow closed its nickname popup when it sent the check; its confirm
		// popup (CreateTeamInfoCheck) sends GAME_TEAMCREATE.
		Indicator.GetInstance().setMainVisible(false);
		PopupBox.GetInstance().SetCreateTeamInfoCheckPopup();
	}

	// keys: team_idx, have_player_info [[serial, index, type, state, level, lock], ...], lineup_info [[type, slot, serial], ...]
	/// <summary>
	/// The team exists: the player's nickname, team and starting cards are set, then the
	/// creation pages go on to the starting members.
	/// </summary>
	void Web_Parsing_GAME_TEAMCREATE(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		Net_Data.GetInstance().m_bCreateTeamCheck = false;

		P.m_stUserInfo.strNickName	= Net_Data.GetInstance().m_strBufNickName;
		// The chat logged in before the player had a nickname: it logs in anew with it, as the
		// options' logout does. The lines of the first login go with it: the new login enters the
		// room again and tells so.
		if(CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.CHAT))
		{
			Chat_Manager.GetInstance().GetListData().Clear();
			CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.CHAT);
			CNetworkManager.GetInstance().ReconnectToChatServer();
		}
		P.m_stUserInfo.nTeamIndex	= GetKeyInt(jsonUnity, "team_idx", P.m_stUserInfo.nTeamIndex);
		P.m_stUserInfo.nTeamIdx		= Database.GetInstance().GetTeamIndexDBToClient(P.m_stUserInfo.nTeamIndex);

		ReadHavePlayers(jsonUnity.GetArrayWithKey("have_player_info"));
		ReadMyLineUp(jsonUnity.GetArrayWithKey("lineup_info"), PlayerData.GetInstance().GetMyLeagueTeam());

		Indicator.GetInstance().setMainVisible(false);

		CreateTeamPage pPage = Object.FindObjectOfType(typeof(CreateTeamPage)) as CreateTeamPage;
		if(pPage != null)
		{
			pPage.m_myInfoCheck.SetActive(false);
			pPage.StatingInfo();
			return;
		}

		CreateTeamPageNew pNew = CreateTeamPageNew.GetInstance();
		pNew.m_iPageNum = CreateTeamPageNew.PageState.MainStartingMember;
		pNew.CallBackNextButton();
	}

	// keys: -
	/// <summary>
	/// Closes the options page the save came from.
	/// </summary>
	void Web_Parsing_LOGIN_OPTIONSTATECHANGE(JSonUnity jsonUnity)
	{
		OptionPage_New pOption = OptionPage_New.GetInstance();
		if(pOption != null)
			pOption.DeleteOption();
	}

	// keys: message (1 the player takes platform messages)
	void Web_Parsing_LOGIN_KAKAOMSGSETTING(JSonUnity jsonUnity)
	{
		bool bMessage = GetKeyInt(jsonUnity, "message", Database.GetInstance().m_stOption.bMessage ? 1 : 0) != 0;
		Database.GetInstance().m_stOption.bMessage = bMessage;
		UserInfo.GetInstance().m_stUserInfo.bMessageBlock = !bMessage;
		Database.GetInstance().DB_Save_Option();
	}

	// keys: account_idx, sns_idx, nickname, profile_url, team_idx, battle_point, battle_win, lineup_info [[type, slot, card index, level, position (batters)], ...]
	/// <summary>
	/// The other player the screen asked about becomes the rival team; his equipment is asked for
	/// next, and that reply takes the screen (m_nOtherPage) on.
	/// </summary>
	void Web_Parsing_LOGIN_OTHERACCOUNTINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		PlayerData pd = PlayerData.GetInstance();

		data.m_receive_account_idx		= GetKeyInt(jsonUnity, "account_idx", 0);
		data.m_nRecv_OtherSeq			= data.m_receive_account_idx;
		data.m_strRecv_KakaoID			= jsonUnity.GetValueWithKey("sns_idx") ?? string.Empty;
		data.m_strRecv_KakaoNick		= jsonUnity.GetValueWithKey("nickname") ?? string.Empty;
		data.m_strRecv_ProfileURL		= jsonUnity.GetValueWithKey("profile_url") ?? string.Empty;
		data.m_strSend_OtherBattlePoint	= GetKeyInt(jsonUnity, "battle_point", 0);
		data.m_strSend_OtherBattlenWin	= GetKeyInt(jsonUnity, "battle_win", 0);

		TeamInfo rival = pd.m_RivalTeam;
		rival.Clear();
		rival.db_idx		= GetKeyInt(jsonUnity, "team_idx", 0);
		rival.client_idx	= Database.GetInstance().GetTeamIndexDBToClient(rival.db_idx);

		ReadRivalLineup(jsonUnity.GetArrayWithKey("lineup_info"), rival);

		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST);
	}

	/// <summary>
	/// Another player's line-up rows [type (0 batter, 1 pitcher, 2 coach, 3 cheer), slot, card index, level,
	/// position (batters)] into the rival team: the cards of the tables at their levels, in their slots.
	/// </summary>
	private static void ReadRivalLineup(JSonUnityArray ja, TeamInfo rival)
	{
		PlayerData pd = PlayerData.GetInstance();
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			int nType	= row.GetValueWithIndexInt(0);
			int nSlot	= row.GetValueWithIndexInt(1);
			int nIndex	= row.GetValueWithIndexInt(2);
			int nLevel	= row.GetValueWithIndexInt(3);

			if(nType == (int)EnumList.PLAYER_TYPE.BATTER && nSlot >= 0 && nSlot < rival.m_tblBI.Length)
			{
				BatterInfo pBat = pd.GetBatterByIndex(nIndex);
				if(pBat != null)
				{
					Utility.G_SetInt(pBat.g_level, nLevel);
					pBat.currentPosition = row.GetValueWithIndexInt(4);
				}
				rival.SetBatter(nSlot, pBat);
			}
			else if(nType == (int)EnumList.PLAYER_TYPE.PITCHER && nSlot >= 0 && nSlot < rival.m_tblPI.Length)
			{
				PitcherInfo pPit = pd.GetPitcherByIndex(nIndex);
				if(pPit != null)	Utility.G_SetInt(pPit.g_level, nLevel);
				rival.SetPitcher(nSlot, pPit);
			}
			else if(nType == (int)EnumList.PLAYER_TYPE.COACH && nSlot >= 0 && nSlot < rival.m_tblSI.Length)
			{
				StaffInfo staff = pd.GetStaffByIndex(nIndex);
				if(staff != null) { staff.level = nLevel; staff.setTeamInfo(rival); rival.m_tblSI[nSlot] = staff; }
			}
			else if(nType == (int)EnumList.PLAYER_TYPE.CHEER && nSlot >= 0 && nSlot < rival.m_tblCI.Length)
			{
				CheerInfo cheer = pd.GetCheerByIndex(nIndex);
				if(cheer != null) { cheer.setTeamInfo(rival); rival.m_tblCI[nSlot] = cheer; }
			}
		}
	}

	// keys: event_popup_info [[index, e_type, resources, a_type, button_type, direct_type, active_type, buy_active_type, buy_type, buy_tab, buy_index, flag, time], ...]
	/// <summary>
	/// The event popups again, as the LOGIN reply gives them: a popup seen today or bought keeps
	/// its flag.
	/// </summary>
	void Web_Parsing_LOGIN_EVENTPOUPINFO(JSonUnity jsonUnity)
	{
		List<Net_Data.stEVENT_DATA> list = Net_Data.GetInstance().m_stEventPopup;
		list.Clear();

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("event_popup_info");
		if(ja == null)
			return;

		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stEVENT_DATA temp = new Net_Data.stEVENT_DATA();
			temp.Clear();
			temp.index			= row.GetValueWithIndexInt(0);
			temp.eType			= row.GetValueWithIndexInt(1);
			temp.resources		= row.GetValueWithIndexInt(2);
			temp.aType			= row.GetValueWithIndexInt(3);
			temp.buttonType		= row.GetValueWithIndexInt(4);
			temp.directType		= row.GetValueWithIndexInt(5);
			temp.ActiveType		= row.GetValueWithIndexInt(6);
			temp.buyActiveType	= row.GetValueWithIndexInt(7);
			temp.buyType		= row.GetValueWithIndexInt(8);
			temp.buyTab			= row.GetValueWithIndexInt(9);
			temp.buyIndex		= row.GetValueWithIndexInt(10);
			temp.bFlag			= row.GetValueWithIndexInt(11) == 1;
			temp.time			= row.GetValueWithIndexInt(12);

			if(PlayerPrefs.GetInt(string.Format("EventPopup_Buy_{0}", temp.index), 0) == 1)
				temp.bFlag = true;
			if(Net_Data.GetInstance().nTodayCheck == 0 && PlayerPrefs.GetInt(string.Format("EventPopup_Index_{0}", temp.index), 0) == 1)
				temp.bFlag = true;

			list.Add(temp);
		}
	}

	//-------------------------------------------------------------------------
	// Game account

	// keys: battle_grade, battle_score, hr_single_grade, hr_single_score, hr_pvp_grade, hr_pvp_score, hr_pvp_cwin, chall_star
	void Web_Parsing_GAME_GETUSERGAMEMODEINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.stGetUseGameModeInfo.battle_grade		= GetKeyInt(jsonUnity, "battle_grade", 0);
		data.stGetUseGameModeInfo.battle_score		= GetKeyInt(jsonUnity, "battle_score", 0);
		data.stGetUseGameModeInfo.hr_single_grade	= GetKeyInt(jsonUnity, "hr_single_grade", 0);
		data.stGetUseGameModeInfo.hr_single_score	= GetKeyInt(jsonUnity, "hr_single_score", 0);
		data.stGetUseGameModeInfo.hr_pvp_grade		= GetKeyInt(jsonUnity, "hr_pvp_grade", 0);
		data.stGetUseGameModeInfo.hr_pvp_score		= GetKeyInt(jsonUnity, "hr_pvp_score", 0);
		data.stGetUseGameModeInfo.hr_pvp_cwin		= GetKeyInt(jsonUnity, "hr_pvp_cwin", 0);
		data.stGetUseGameModeInfo.chall_star		= GetKeyInt(jsonUnity, "chall_star", 0);
	}

	// keys: daily_max_count, daily_play_count, daily_remain_time, daily_reward_info [[type, value, count], ...]
	/// <summary>
	/// The one-day challenge: plays allowed and made today, seconds left, and its rewards.
	/// </summary>
	void Web_Parsing_GAME_DAILYINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_DailyChallengeMaxCount		= GetKeyInt(jsonUnity, "daily_max_count", 0);
		data.m_DailyChallengePlayCount		= GetKeyInt(jsonUnity, "daily_play_count", 0);
		data.m_fRemainDailyChallengeTime	= GetKeyInt(jsonUnity, "daily_remain_time", 0);

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("daily_reward_info");
		int nCount = (ja == null) ? 0 : ja.Count;
		data.OneDayChallenge_RewardType		= new int[nCount];
		data.OneDayChallenge_RewardValue	= new int[nCount];
		data.OneDayChallenge_RewardCount	= new int[nCount];
		for(int i = 0; i < nCount; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			data.OneDayChallenge_RewardType[i]	= row.GetValueWithIndexInt(0);
			data.OneDayChallenge_RewardValue[i]	= row.GetValueWithIndexInt(1);
			data.OneDayChallenge_RewardCount[i]	= row.GetValueWithIndexInt(2);
		}
	}

	// keys: bat_count, bat_max, remain_time, remain_time_max, invite_reward
	/// <summary>
	/// The bats (play energy) as the server counts them; the top frame shows them.
	/// </summary>
	void Web_Parsing_GAME_ENERGYCHECK(JSonUnity jsonUnity)
	{
		MaguBallData pBat = MaguBallData.GetInstance();
		pBat.SetMaguBat(GetKeyInt(jsonUnity, "bat_count", pBat.m_stMaguBat.nCount),
						GetKeyInt(jsonUnity, "bat_max", pBat.m_stMaguBat.nMax),
						GetKeyInt(jsonUnity, "remain_time_max", pBat.m_stMaguBat.fRemainingTimeMax),
						GetKeyInt(jsonUnity, "remain_time", 0),
						System.DateTime.Now,
						GetKeyInt(jsonUnity, "invite_reward", pBat.m_stMaguBat.nIviteRewardCount));

		if(Frame_Top.GetInstance() != null)
			Frame_Top.GetInstance().CallBackBatReflash();
	}

	// keys: new_mail, new_friend_request
	void Web_Parsing_GAME_LOBBYCHECK(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_bNewIcon_Mail		= GetKeyInt(jsonUnity, "new_mail", 0) > 0;
		data.m_bNewIcon_FriendReq	= GetKeyInt(jsonUnity, "new_friend_request", 0) > 0;

		if(Frame_Top.GetInstance() != null)
			Frame_Top.GetInstance().MailCheck();
	}

	// keys: game_info [single, battle, semi_homerun, challenge_homerun, challenge, single_win], hr_wear_count
	void Web_Parsing_GAME_INFO(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("game_info");
		if(ja != null && ja.Count >= 6)
		{
			P.m_stUserInfo.nSingleCount		= ja.GetValueWithIndexInt(0);
			P.m_stUserInfo.nBattleCount		= ja.GetValueWithIndexInt(1);
			P.m_stUserInfo.nHomerunCount	= ja.GetValueWithIndexInt(2) + ja.GetValueWithIndexInt(3);
			P.m_stUserInfo.nChallengeCount	= ja.GetValueWithIndexInt(4);
			P.m_stUserInfo.nSingleWin		= ja.GetValueWithIndexInt(5);
			Database.GetInstance().m_stGamePlayCount.nPlayCardBattle = P.m_stUserInfo.nBattleCount;
		}

		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.BUY_HR_WEAR, 0, GetKeyInt(jsonUnity, "hr_wear_count", 0));
	}

	// keys: period_state, period_cash, period_time
	void Web_Parsing_GAME_GETPERIODCASH(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		P.m_nMonthEventState	= GetKeyInt(jsonUnity, "period_state", P.m_nMonthEventState);
		P.m_nMonthEventMaguball	= GetKeyInt(jsonUnity, "period_cash", P.m_nMonthEventMaguball);
		if(P.m_nMonthEventState >= 1)
			P.m_nMonthEventTime	= GetKeyInt(jsonUnity, "period_time", P.m_nMonthEventTime);
	}

	// keys: -
	/// <summary>
	/// The account is deleted: local data goes and the game restarts at the title, as after a
	/// logout.
	/// </summary>
	void Web_Parsing_GAME_LEAVE(JSonUnity jsonUnity)
	{
		TeamLeagueData.GetInstance().m_stTeamLeagueData.Clear();
		PlayerPrefs.DeleteAll();

		string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text17");
		PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.OK, string.Empty, strText, PopupCtrl.GetInstance().CallBackKakaoLogout);
	}

	// keys: -
	/// <summary>
	/// The deletion is called off: the login goes on.
	/// </summary>
	void Web_Parsing_GAME_LEAVECANCEL(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_nGameLoginState = 0;
		UserInfo.GetInstance().m_stUserInfo.nWithdrawState = 0;
		if(Application.loadedLevelName == "Menu_Login")
			Login_Title.GetInstance().FinishDownloadContents();
	}

	//-------------------------------------------------------------------------
	// Tutorial

	// keys: -
	/// <summary>
	/// The end of team creation (save type -1) closes its tutorial step and loads the new account
	/// in full, which ends in the lobby.
	/// </summary>
	void Web_Parsing_GAME_TUTORIALSAVE(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		if(data.m_nTutorialSaveType == -1)
		{
			TutorialPopUp pTuto = Object.FindObjectOfType(typeof(TutorialPopUp)) as TutorialPopUp;
			if(pTuto != null)
				Object.Destroy(pTuto.gameObject);

			m_bCreateTeam = false;
			Indicator.GetInstance().setMainVisible(true);
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN);
		}
		data.m_nTutorialSaveType = 0;
	}

	// keys: guny, cash, social_point, new_mail
	void Web_Parsing_GAME_TUTORIALREWARD(JSonUnity jsonUnity)
	{
		UserInfo.GetInstance().m_stUserInfo.nRecvTutorialReward = 1;
		ReadMoney(jsonUnity);

		if(GetKeyInt(jsonUnity, "new_mail", 0) > 0)
		{
			Net_Data.GetInstance().m_bNewIcon_Mail = true;
			if(Frame_Top.GetInstance() != null)
				Frame_Top.GetInstance().MailCheck();
		}
	}

	// keys: -
	void Web_Parsing_GAME_TUTORIALSKIP(JSonUnity jsonUnity)
	{
		bool[] bData = Database.GetInstance().m_stTutorial.bTutorialData;
		for(int i = 0; i < bData.Length; i++)
			bData[i] = true;
		MenuDirector.GetInstance().m_bTutorial = false;
		// The tutorial is over: its popup goes (a skip in the menus leaves it over the lobby), and no step is
		// current (challenge mode would take the lobby's first step as still running and jump to world 1).
		Util.TutorialMgr.GetInstance().ClosePop();
		Util.TutorialMgr.GetInstance().m_eType = EnumList.eTUTORIAL.NONE;
	}

	// keys: difficult
	void Web_Parsing_GAME_SETDIFFICULTY(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_nSingleLevel = GetKeyInt(jsonUnity, "difficult", Net_Data.GetInstance().m_nSingleLevel);
	}

	// keys: chat_ver, chat_tip_info [text, ...]
	/// <summary>
	/// The chat tips, kept and cached (Base64 of the '|'-joined texts) under the keys the LOGIN
	/// reply checks, so the next login can reuse them.
	/// </summary>
	void Web_Parsing_GAME_CHATTINGMSGINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_stChatMsgData.Clear();

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("chat_tip_info");
		string[] arrText = new string[(ja == null) ? 0 : ja.Count];
		for(int i = 0; i < arrText.Length; i++)
		{
			arrText[i] = ja.GetValueWithIndex(i);
			data.m_stChatMsgData.Add(new Net_Data.ST_CHAT_MSG_DATA(i, arrText[i]));
		}

		int nVer = GetKeyInt(jsonUnity, "chat_ver", data.m_stChatMsgInfo.nServerVer);
		data.m_stChatMsgInfo.nServerVer	= nVer;
		data.m_stChatMsgInfo.nLocalVer	= nVer;

		string strKey = string.Format("{0}_{1}", GetServerKey(), Game_Setting.Get_Local());
		PlayerPrefs.SetInt("ChatTip_Ver_" + strKey, nVer);
		PlayerPrefs.SetInt("ChatTip_MAX_" + strKey, arrText.Length);
		PlayerPrefs.SetString("ChatTip_Text_" + strKey, System.Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join("|", arrText))));
		PlayerPrefs.Save();
	}

	// keys: -
	void Web_Parsing_GAME_clientErrorLog(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_sendparam[(int)ePARAM_INDEX.COMMON_11] = null;
		Net_Data.GetInstance().m_sendparam[(int)ePARAM_INDEX.COMMON_12] = null;
	}

	// keys: have_count
	/// <summary>
	/// The server's count of the player's cards; a count that differs from the client's is
	/// logged.
	/// </summary>
	void Web_Parsing_GAME_PLAYERCOUNTCHECK(JSonUnity jsonUnity)
	{
		int nServer = GetKeyInt(jsonUnity, "have_count", 0);
		Net_Data.GetInstance().m_Checking_HaveCount = nServer;
		if(nServer != PlayerData.GetInstance().m_stHavePlayer.count)
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERCOUNTERRORLOG);
	}

	// keys: -
	void Web_Parsing_GAME_PLAYERCOUNTERRORLOG(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_Checking_HaveCount = 0;
	}

	//-------------------------------------------------------------------------
	// Social account

	// keys: has_point, social_point
	void Web_Parsing_FACEBOOK_GETPOINT(JSonUnity jsonUnity)
	{
		PlayerData pd = PlayerData.GetInstance();
		pd.m_stFacebookUserData.nHasPoint = GetKeyInt(jsonUnity, "has_point", pd.m_stFacebookUserData.nHasPoint);
		ReadMoney(jsonUnity);
		RefreshFacebookReward(false);
	}

	// keys: invited_count
	void Web_Parsing_FACEBOOK_INVITE(JSonUnity jsonUnity)
	{
		PlayerData pd = PlayerData.GetInstance();
		pd.m_stFacebookUserData.nInvitedCount = GetKeyInt(jsonUnity, "invited_count", pd.m_stFacebookUserData.nInvitedCount);
		RefreshFacebookReward(true);
	}

	// keys: has_point, max_point, invited_count, goal_info [[goal text, reward point], ...], fb_friend_info [[account_idx, nickname, sns_idx], ...]
	void Web_Parsing_FACEBOOK_INFO(JSonUnity jsonUnity)
	{
		PlayerData pd = PlayerData.GetInstance();
		pd.m_stFacebookUserData.Clear();
		pd.m_stFacebookUserData.nHasPoint		= GetKeyInt(jsonUnity, "has_point", 0);
		pd.m_stFacebookUserData.nMaxPoint		= GetKeyInt(jsonUnity, "max_point", 0);
		pd.m_stFacebookUserData.nInvitedCount	= GetKeyInt(jsonUnity, "invited_count", 0);

		JSonUnityArray jaGoal = jsonUnity.GetArrayWithKey("goal_info");
		if(jaGoal != null)
		{
			pd.m_stFacebookUserData.strGoal				= new string[jaGoal.Count];
			pd.m_stFacebookUserData.nGoalRewardPoint	= new int[jaGoal.Count];
			for(int i = 0; i < jaGoal.Count; i++)
			{
				JSonUnityArray row = jaGoal.GetArrayWithIndex(i);
				pd.m_stFacebookUserData.strGoal[i]			= row.GetValueWithIndex(0);
				pd.m_stFacebookUserData.nGoalRewardPoint[i]	= row.GetValueWithIndexInt(1);
			}
		}

		List<Net_FriendManagement.ST_FRIEND_DATA> list = Net_FriendManagement.GetInstance().m_stFacebookInfo.m_listFBFriend;
		list.Clear();
		JSonUnityArray jaFriend = jsonUnity.GetArrayWithKey("fb_friend_info");
		if(jaFriend != null)
		{
			for(int i = 0; i < jaFriend.Count; i++)
			{
				JSonUnityArray row = jaFriend.GetArrayWithIndex(i);
				Net_FriendManagement.ST_FRIEND_DATA st = new Net_FriendManagement.ST_FRIEND_DATA();
				st.nUserIndex	= row.GetValueWithIndexInt(0);
				st.strUserName	= row.GetValueWithIndex(1);
				st.strKakaoID	= row.GetValueWithIndex(2);
				list.Add(st);
			}
		}

		RefreshFacebookReward(true);
	}

	// keys: has_point, guny, cash, social_point
	/// <summary>
	/// An item bought with the points earned by inviting; the server's totals are shown.
	/// </summary>
	void Web_Parsing_FACEBOOK_ITEMBUY(JSonUnity jsonUnity)
	{
		PlayerData pd = PlayerData.GetInstance();
		pd.m_stFacebookUserData.nHasPoint = GetKeyInt(jsonUnity, "has_point", pd.m_stFacebookUserData.nHasPoint);
		ReadMoney(jsonUnity);
		RefreshFacebookReward(false);
	}

	private static void RefreshFacebookReward(bool bMakeData)
	{
		if(GameObject.Find("0.FriendManagePage") != null)
			FriendManagementDriven.GetInstance().InitFacebookRewardInfo(bMakeData);
	}

	// keys: -
	/// <summary>
	/// The guest account is now the social account's: the guest id is dropped and the game
	/// restarts at the title to load it.
	/// </summary>
	void Web_Parsing_FACEBOOK_ACCOUNT_CHANGE(JSonUnity jsonUnity)
	{
		MenuDirector.GetInstance().m_bGuest = false;
		PlayerPrefs.DeleteKey("Guest_Login");
		PlayerPrefs.Save();
		Net_Data.GetInstance().nDoNotShowIntro = 0;
		Utility.GetInstance().Next_Scenes("Menu_Download");
	}

	// keys: nickname, cash
	/// <summary>
	/// The nickname card was used: the new name (on the top bar and an open team info popup) and
	/// the cash left are shown and the popup closes.
	/// </summary>
	void Web_Parsing_ITEM_NICKNAMECHANGE(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		P.m_stUserInfo.strNickName = jsonUnity.GetValueWithKey("nickname") ?? Net_Data.GetInstance().m_strBufNickName;
		ReadMoney(jsonUnity);
		if(Frame_Top.GetInstance() != null)
			Frame_Top.GetInstance().m_strName.text = P.m_stUserInfo.strNickName;
		if(TeamInfoPopup.m_myPlayerName != null)
			TeamInfoPopup.m_myPlayerName.text = P.m_stUserInfo.strNickName;

		NicNameChange pChange = NicNameChange.GetInstance();
		if(pChange != null)
		{
			pChange.m_Page[1].SetActive(false);
			pChange.CallBackNicNameClose(null);
		}
	}

	// keys: team_idx, cash
	/// <summary>
	/// The team card was used: the player now plays for the new team, and the menu scene is
	/// loaded again to show it.
	/// </summary>
	void Web_Parsing_ITEM_TEAMCHANGE(JSonUnity jsonUnity)
	{
		UserInfo P = UserInfo.GetInstance();
		P.m_stUserInfo.nTeamIndex	= GetKeyInt(jsonUnity, "team_idx", Database.GetInstance().GetTeamIndexClientToDB(Net_Data.GetInstance().m_nBufTeam));
		P.m_stUserInfo.nTeamIdx		= Database.GetInstance().GetTeamIndexDBToClient(P.m_stUserInfo.nTeamIndex);
		P.m_stUserInfo.nBuffTeamIdx	= P.m_stUserInfo.nTeamIdx;
		ReadMoney(jsonUnity);

		MenuDirector.GetInstance().m_nResultMode = 0;
		Utility.GetInstance().Next_MenuMain();
	}

	//-------------------------------------------------------------------------
	// Error paths of the reply dispatcher

	/// <summary>
	/// The popup variant the dispatcher picks for a refused request: 0 the message only, 1 the
	/// message and the menu buttons released, 2 a network failure that returns to the title,
	/// 3 a refusal that ends the game, 5 a notice.
	/// </summary>
	void ErrorMessage_popup(int nType, string strMessage)
	{
		string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
		switch(nType)
		{
		case 1:
			PopupBox.GetInstance().SetPopupBox_Error(strTitle, strMessage, PopupCtrl.GetInstance().SetButtonRelease);
			break;
		case 2:
			PopupBox.GetInstance().SetPopupBox_Error(strTitle, strMessage, ErrorEvent);
			break;
		case 3:
			PopupBox.GetInstance().SetPopupBox_Error(strTitle, strMessage, ErrorEventQuit);
			break;
		case 5:
			PopupBox.GetInstance().SetPopupBox_TypeA(strTitle, strMessage, "common2_ok_icon");
			break;
		default:
			PopupBox.GetInstance().SetPopupBox_Error(strTitle, strMessage, null);
			break;
		}
	}

	/// <summary>
	/// Back to the title scene, where the login starts over.
	/// </summary>
	void ErrorEvent(int value)
	{
		PopupBox.GetInstance().DeletePopupAll();
		MenuDirector.GetInstance().m_nResultMode = 0;
		MenuDirector.GetInstance().m_bChallengeMode = false;
		Net_Data.GetInstance().nDoNotShowIntro = 0;
		Utility.GetInstance().Next_Scenes("Menu_Download");
	}

	void ErrorEventQuit(int value)
	{
		Utility.GetInstance().AppQuit();
	}

	/// <summary>
	/// Code 913: the session is no longer valid (every popup was closed first); the game ends.
	/// </summary>
	void ErrorEvent3(int value)
	{
		Utility.GetInstance().AppQuit();
	}

	/// <summary>
	/// Code 286 on a tutorial save: the steps were marked done and saved again; the tutorial ends
	/// and the lobby opens.
	/// </summary>
	void ErrorEvent4(int value)
	{
		MenuDirector.GetInstance().m_bTutorial = false;
		ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
	}

	/// <summary>
	/// A home-run or challenge result the server would not take: back to the menu.
	/// </summary>
	void ErrorEvent7(int value)
	{
		MenuDirector.GetInstance().m_nResultMode = 0;
		Utility.GetInstance().Next_MenuMain();
	}

	/// <summary>
	/// Sends again the request kept in the first resend slot.
	/// </summary>
	void ErrorEventReSend(int value)
	{
		EnumList.eWEBCOMM eType = m_eErrorRecvType;
		if(eType != EnumList.eWEBCOMM.WEBCOMM_NONE)
			Net_Mgr.GetInstance().Web_Request(eType);
	}

	void ErrorEventReSend2(int value)
	{
		EnumList.eWEBCOMM eType = m_eErrorRecvType2;
		if(eType != EnumList.eWEBCOMM.WEBCOMM_NONE)
			Net_Mgr.GetInstance().Web_Request(eType);
	}

	void ErrorEvent_BattleLeagueMatching(int value)
	{
		Net_Mgr.GetInstance().Web_LeagueMatching();
	}

	/// <summary>
	/// Code 287 on a challenge single start: the challenge is left for the lobby.
	/// </summary>
	void ErrorChallenge(int value)
	{
		if(MenuDirector.GetInstance().m_bChallengeMode)
			Challenge_Single.GetInstance().m_SingleStart = false;
		else if(SingleModePage.GetInstance() != null)
			SingleModePage.GetInstance().m_SingleStart = false;

		MenuDirector.GetInstance().m_bChallengeMode = false;
		ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
	}

	/// <summary>
	/// A social point the server would not send to the selected friend: that friend is shown as
	/// already sent. False when no friend was selected.
	/// </summary>
	bool Fail_SocialSend()
	{
		Net_FriendManagement fm = Net_FriendManagement.GetInstance();
		int nSelect = Net_Data.GetInstance().m_nSocialSelect;
		Net_Data.GetInstance().m_nSocialSelect = (int)EnumList.INIT_NUM.INIT_MINUS_1;

		if(nSelect < 0 || nSelect >= fm.m_listGameFriendData.Count)
			return false;

		Net_FriendManagement.ST_FRIEND_DATA st = fm.m_listGameFriendData[nSelect];
		st.bSocialPoint = false;
		fm.m_listGameFriendData[nSelect] = st;

		int nSub = fm.m_listKakaoFriendData.FindIndex(x => x.nUserIndex == st.nUserIndex);
		if(nSub != -1)
		{
			Net_FriendManagement.ST_FRIEND_DATA st2 = fm.m_listKakaoFriendData[nSub];
			st2.bSocialPoint = false;
			fm.m_listKakaoFriendData[nSub] = st2;
		}

		if(GameObject.Find("0.FriendManagePage") != null)
			FriendManagementDriven.GetInstance().InitFriendTab();
		return true;
	}

	/// <summary>
	/// Remembers on this device that a friend request went to m_nFriendRequestUserIndex (PlayerPrefs
	/// "FriendList", read back at login). When the server already had the request (bSent false),
	/// the player leaves the recommendations on screen.
	/// </summary>
	void FriendRequestListSave(bool bSent)
	{
		Net_Data data = Net_Data.GetInstance();
		if(data.m_stClientFriendReqList == null)
			data.m_stClientFriendReqList = new List<Net_Data.ST_GAME_REQ_FRIEND>();

		int nIdx = data.m_nFriendRequestUserIndex;
		if(!data.m_stClientFriendReqList.Exists(x => x.idx == nIdx))
		{
			Net_Data.ST_GAME_REQ_FRIEND st = new Net_Data.ST_GAME_REQ_FRIEND();
			st.idx = nIdx;
			data.m_stClientFriendReqList.Add(st);
			data.m_strFriendReqList = (data.m_strFriendReqList == null || data.m_strFriendReqList == string.Empty) ? nIdx.ToString() : data.m_strFriendReqList + "/" + nIdx;
			PlayerPrefs.SetString("FriendList", data.m_strFriendReqList);
			PlayerPrefs.Save();
		}

		if(bSent == false && GameObject.Find("0.FriendManagePage") != null)
		{
			List<Net_FriendManagement.ST_REQ_FRIEND_DATA> recomm = Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecommFriend;
			int nFind = recomm.FindIndex(x => x.nUserIndex == nIdx);
			if(nFind != -1)
				recomm.RemoveAt(nFind);
			FriendManagementDriven.GetInstance().InitReqFriendInfo();
		}
	}

	/// <summary>
	/// Adds (bAdd) or takes off a worn item's abilities on the team's equipment totals: each
	/// ability's value, plus nEnchant per enchant level (0 to 2).
	/// </summary>
	void EquipmentUse(int nLevel, int[] nAbilityType, int[] nAbilityValue, int nEnchant, bool bAdd)
	{
		EquipmenetData equip = PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip();
		int nSign = bAdd ? 1 : -1;
		for(int i = 0; i < nAbilityType.Length && i < nAbilityValue.Length; i++)
		{
			int nValue = nSign * (nAbilityValue[i] + ((nEnchant > 0) ? nEnchant * nLevel : 0));
			switch((EnumList.eEQUIP_WEAR)nAbilityType[i])
			{
			case EnumList.eEQUIP_WEAR.POW:		equip.pow += nValue;		break;
			case EnumList.eEQUIP_WEAR.CON:		equip.con += nValue;		break;
			case EnumList.eEQUIP_WEAR.SPD:		equip.spd += nValue;		break;
			case EnumList.eEQUIP_WEAR.THRO:		equip.thro += nValue;		break;
			case EnumList.eEQUIP_WEAR.DEF:		equip.def += nValue;		break;
			case EnumList.eEQUIP_WEAR.CONT:		equip.cont += nValue;		break;
			case EnumList.eEQUIP_WEAR.FAST:		equip.fast += nValue;		break;
			case EnumList.eEQUIP_WEAR.CHANGEUP:	equip.changeup += nValue;	break;
			case EnumList.eEQUIP_WEAR.HITTER:	equip.hitper += nValue;		break;
			case EnumList.eEQUIP_WEAR.MOVEMENT:	equip.movement += nValue;	break;
			}
		}
	}

	/// <summary>
	/// Event cards in the order the table gives (sort), then by target card.
	/// </summary>
	static int EventCardData_Sort(PlayerData.stEVENT_CARD_DATA a, PlayerData.stEVENT_CARD_DATA b)
	{
		if(a.sort != b.sort)
			return a.sort.CompareTo(b.sort);
		return a.targetIndex.CompareTo(b.targetIndex);
	}
}
}
