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
/// Reply handlers of the game-mode requests: single season, challenge, home-run derby and battle,
/// card battle and PvP. The keys each handler reads are listed on its first line. Money is always
/// the server's total after the request, so nothing is granted here that the server did not.
/// </summary>
public partial class Net_Recv
{
	private static string ModeKeyString(JSonUnityObject json, string sKey)
	{
		return json.GetValueWithKey(sKey) ?? string.Empty;
	}

	/// <summary>
	/// The ints of a flat array ([a, b, c]); an empty array when the key is absent.
	/// </summary>
	private static int[] ModeKeyIntArray(JSonUnityObject json, string sKey)
	{
		JSonUnityArray ja = json.GetArrayWithKey(sKey);
		int nCount = (ja == null) ? 0 : ja.Count;
		int[] values = new int[nCount];
		for(int i = 0; i < nCount; i++)
			values[i] = ja.GetValueWithIndexInt(i);
		return values;
	}

	// keys: bat_info [count, max, remain_time, remain_time_max, invite_reward]
	/// <summary>
	/// The bats left after a game start used some, in the LOGIN reply's form.
	/// </summary>
	private static void ModeReadBat(JSonUnity jsonUnity)
	{
		JSonUnityArray jaBat = jsonUnity.GetArrayWithKey("bat_info");
		if(jaBat == null || jaBat.Count < 5)
			return;

		MaguBallData.GetInstance().SetMaguBat(jaBat.GetValueWithIndexInt(0), jaBat.GetValueWithIndexInt(1), jaBat.GetValueWithIndexInt(3),
											jaBat.GetValueWithIndexInt(2), System.DateTime.Now, jaBat.GetValueWithIndexInt(4));
	}

	// keys: level, exp, cur_exp_max, next_exp, reward_exp [13 ints], reward_point [11 ints], rader_point [2 ints], game_reward_list [[index, value], ...], guny, cash, social_point
	/// <summary>
	/// What a finished game earned, in the arrays the result screens (Single_RewardOk,
	/// ChallengePopup, CB_UiResult) read, and the player's level and money after it.
	/// </summary>
	private static void ModeReadGameEndReward(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		UserInfo P = UserInfo.GetInstance();

		P.m_stUserInfo.nLevel		= GetKeyInt(jsonUnity, "level", P.m_stUserInfo.nLevel);
		P.m_stUserInfo.nExp			= GetKeyInt(jsonUnity, "exp", P.m_stUserInfo.nExp);
		P.m_stUserInfo.nCurExpMax	= GetKeyInt(jsonUnity, "cur_exp_max", P.m_stUserInfo.nCurExpMax);
		P.m_stUserInfo.nNextExp		= GetKeyInt(jsonUnity, "next_exp", P.m_stUserInfo.nNextExp);

		ModeCopyInts(jsonUnity.GetArrayWithKey("reward_exp"), data.m_nGameEndRewardExp);
		ModeCopyInts(jsonUnity.GetArrayWithKey("reward_point"), data.m_nGameEndRewardPoint);
		ModeCopyInts(jsonUnity.GetArrayWithKey("rader_point"), data.m_nGameEndRaderPoint);

		ModeReadGameRewardList(jsonUnity);

		ReadMoney(jsonUnity);
	}

	// keys: game_reward_list [[index, value], ...]
	/// <summary>
	/// The random rewards of a game: a card battle's roulette hands them out during the game,
	/// the result screens show them after it.
	/// </summary>
	private static void ModeReadGameRewardList(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_GameRewardList.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("game_reward_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stGAME_REWARD st = new Net_Data.stGAME_REWARD();
			st.nIndex	= row.GetValueWithIndexInt(0);
			st.value	= row.GetValueWithIndexInt(1);
			data.m_GameRewardList.Add(st);
		}
	}

	/// <summary>
	/// Copies the array's ints over the start of values; the rest is cleared.
	/// </summary>
	private static void ModeCopyInts(JSonUnityArray ja, int[] values)
	{
		System.Array.Clear(values, 0, values.Length);
		for(int i = 0; ja != null && i < ja.Count && i < values.Length; i++)
			values[i] = ja.GetValueWithIndexInt(i);
	}

	// keys: other_account_idx, other_sns_idx, other_nickname, other_profile_url, other_team_idx, other_battle_point, other_battle_win, other_lineup_info [[type, slot, card index, level, position (batters)], ...]
	/// <summary>
	/// The opponent the server chose becomes the rival team, as LOGIN_OTHERACCOUNTINFO fills it.
	/// </summary>
	private static void ModeReadRival(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		PlayerData pd = PlayerData.GetInstance();

		data.m_receive_account_idx		= GetKeyInt(jsonUnity, "other_account_idx", 0);
		data.m_nRecv_OtherSeq			= data.m_receive_account_idx;
		data.m_strRecv_KakaoID			= ModeKeyString(jsonUnity, "other_sns_idx");
		data.m_strRecv_KakaoNick		= ModeKeyString(jsonUnity, "other_nickname");
		data.m_strRecv_ProfileURL		= ModeKeyString(jsonUnity, "other_profile_url");
		data.m_strSend_OtherBattlePoint	= GetKeyInt(jsonUnity, "other_battle_point", 0);
		data.m_strSend_OtherBattlenWin	= GetKeyInt(jsonUnity, "other_battle_win", 0);

		TeamInfo rival = pd.m_RivalTeam;
		rival.Clear();
		rival.db_idx		= GetKeyInt(jsonUnity, "other_team_idx", 0);
		rival.client_idx	= Database.GetInstance().GetTeamIndexDBToClient(rival.db_idx);
		rival.teamName		= data.m_strRecv_KakaoNick;

		ReadRivalLineup(jsonUnity.GetArrayWithKey("other_lineup_info"), rival);
	}

	//-------------------------------------------------------------------------
	// Single season

	// keys: single_item_info [[name, desc, price, price_type], ...] (the ten single-game items), season_reset_active, difficult
	void Web_Parsing_GAME_SINGLE_SINGLEMODEINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nSeasonResetActive	= GetKeyInt(jsonUnity, "season_reset_active", data.m_nSeasonResetActive);
		data.m_nSingleLevel			= GetKeyInt(jsonUnity, "difficult", data.m_nSingleLevel);

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("single_item_info");
		for(int i = 0; ja != null && i < ja.Count && i < data.m_staSingleItemName.Length; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			data.m_staSingleItemName[i]			= row.GetValueWithIndex(0);
			data.m_staSingleItemDesc[i]			= row.GetValueWithIndex(1);
			data.m_staSingleItemPrice[i]		= row.GetValueWithIndexInt(2);
			data.m_staSingleItemPriceType[i]	= row.GetValueWithIndexInt(3);
		}
	}

	// keys: safety_code, bat_info, guny, cash, social_point
	/// <summary>
	/// The game may start: the bats and the items it cost are paid, and the match scene loads.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_START(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_Challenge_nSafety_code = GetKeyInt(jsonUnity, "safety_code", data.m_Challenge_nSafety_code);
		ModeReadBat(jsonUnity);
		ReadMoney(jsonUnity);

		Utility.GetInstance().Next_Scenes("baseballGame");
	}

	// keys: random_item (the item drawn, -1 none), guny, cash, social_point
	/// <summary>
	/// The random item the server drew for the next game takes the fourth item slot.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_SINGLERANDOMITEMSAVE(JSonUnity jsonUnity)
	{
		int nItem = GetKeyInt(jsonUnity, "random_item", -1);
		MenuDirector.GetInstance().m_nSingleItem[3] = nItem;
		ReadMoney(jsonUnity);

		if(Challenge_Single.GetInstance() != null)
			Challenge_Single.GetInstance().SetRandomItem(nItem);
	}

	// keys: team_league_state (1 while the season is played)
	/// <summary>
	/// The new season exists on the server at the difficulty the player chose: it starts with
	/// no game played, no post season, no goal set (-1, so its goal entry opens the goal setting) and no goal
	/// re-draw paid (its first re-draw at the first price, as the server counts them from the new season), the
	/// difficulty popup closes and the single season page opens on it.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_PENNANTRACECREATE(JSonUnity jsonUnity)
	{
		PennantData pennant = PennantData.GetInstance();
		TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = GetKeyInt(jsonUnity, "team_league_state", 1);
		TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex = -1;
		TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryCount = 0;
		MenuDirector.GetInstance().m_bPostSeason = false;
		pennant.m_stSchedule.difficulty = Net_Data.GetInstance().m_nSingleLevel;
		pennant.m_stSchedule.gameMax = pennant.m_stSchedule.m_nMaxWeeks[pennant.m_stSchedule.difficulty];
		Utility.G_SetInt(pennant.m_stSchedule.game, 0);

		PopupBox.GetInstance().DeletePopupAll();
		Indicator.GetInstance().setMainVisible(true);
		ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
	}

	// keys: level, exp, cur_exp_max, next_exp, reward_exp, reward_point, rader_point, game_reward_list, guny, cash, social_point
	/// <summary>
	/// The result of a season game (regular or post season) was kept; its rewards are read for
	/// the result screen, and a regular season game's day goes into the schedule, which moves on.
	/// A post season goes on to its next game after a win; a loss or a draw, or its series
	/// played, ends it and the season, so the season page opens a new season's pick.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_PENNANTRACERESULTSAVE(JSonUnity jsonUnity)
	{
		ModeReadGameEndReward(jsonUnity);
		if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE)
		{
			// The game's count toward the mid-season goal is kept once, with the game (its records, both scores).
			PennantData.GetInstance().Get_MiddlePurposeCount(GameManager.MatchManager.GetInstance().Match_Get_MYTeam(), true);
			MethodsManager.GetInstance().SetMyGameRecord();
		}
		else if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON)
		{
			Net_Data data = Net_Data.GetInstance();
			bool bWin = int.Parse(data.m_sendparam[(int)Net_Data.eSendParam.Team_Score]) > int.Parse(data.m_sendparam[(int)Net_Data.eSendParam.Rival_Score]);
			PennantData.GetInstance().m_stPostSeason.nGame++;
			if(!bWin || PennantData.GetInstance().m_stPostSeason.nGame >= (int)EnumList.ePOSTSEASON.MAX)
			{
				MenuDirector.GetInstance().m_bPostSeason = false;
				TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 2;
			}
		}
	}

	// keys: -
	/// <summary>
	/// The season's player records are kept on the server; nothing on the client waits for it.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_PLAYERRECORD(JSonUnity jsonUnity)
	{
	}

	// keys: guny, cash, social_point (the season reward goes to the mailbox), new_mail
	void Web_Parsing_GAME_SINGLE_SEASONREWARD(JSonUnity jsonUnity)
	{
		ReadMoney(jsonUnity);
		if(GetKeyInt(jsonUnity, "new_mail", 0) > 0)
		{
			Net_Data.GetInstance().m_bNewIcon_Mail = true;
			if(Frame_Top.GetInstance() != null)
				Frame_Top.GetInstance().MailCheck();
		}
	}

	// keys: guny, cash, social_point
	/// <summary>
	/// The season starts over: the league is back to its first state (no season, so the next
	/// visit creates one); the single season page, when it is shown, is built again on it.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_SEASONRESET(JSonUnity jsonUnity)
	{
		TeamLeagueData.GetInstance().m_stTeamLeagueData.Clear();
		TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 0;
		PennantData.GetInstance().m_arrBeforeSeasonRank = null;
		Net_Data.GetInstance().m_stMiddlePurposeInfo.nCnt = -1;
		ReadMoney(jsonUnity);

		if(ViewManager.GetInstance().m_eViewMode == eMANU.SINGLE)
			ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
	}

	// keys: year, guny, cash, social_point
	/// <summary>
	/// As a season reset, and the player's seasons count again from the year the server gives.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_YEARRESET(JSonUnity jsonUnity)
	{
		PennantData.GetInstance().m_stSchedule.myYear = GetKeyInt(jsonUnity, "year", 1);
		Web_Parsing_GAME_SINGLE_SEASONRESET(jsonUnity);
	}

	// keys: golden_glove_reward [[type, index, count, serial_idx], ...], guny, cash, social_point
	/// <summary>
	/// The golden gloves the team won and what they gave; the popup shows the rewards when
	/// there are some and the shortfall notice when there are none.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_GOLDENGLOVEREWARD(JSonUnity jsonUnity)
	{
		List<Net_Data.stGOLDEN_GLOVE> list = Net_Data.GetInstance().m_stGoldenGlove;
		list.Clear();

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("golden_glove_reward");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stGOLDEN_GLOVE st = new Net_Data.stGOLDEN_GLOVE();
			st.nType		= row.GetValueWithIndexInt(0);
			st.nIndex		= row.GetValueWithIndexInt(1);
			st.nCnt			= row.GetValueWithIndexInt(2);
			st.serial_idx	= row.GetValueWithIndexLong(3);
			list.Add(st);
		}
		ReadMoney(jsonUnity);

		GoldenGlovePopup.GetInstance().m_nRewardState = (list.Count > 0) ? 1 : 0;
		// The popup held taps off (its Start showed the indicator) until its rewards were known.
		Indicator.GetInstance().setMainVisible(false);
	}

	// keys: middle_purpose_count, middle_purpose_inning, retry_price, retry_price_type
	/// <summary>
	/// The goals reached so far this season and the innings played for them, which the goal and
	/// golden glove popup (MiddleAndGoldenPopup) reads; the popup opens, or when it is up shows,
	/// on the tab the schedule button chose (m_nSinglePopup). The prices (and their kinds) of drawing
	/// the goals again, by how many times they were, are what the goal setting shows. The golden
	/// glove ranking the popup's golden glove reads is made from the season's records so far.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_MIDDLEPURPOSEINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_stMiddlePurposeInfo.nCnt		= GetKeyInt(jsonUnity, "middle_purpose_count", 0);
		data.m_stMiddlePurposeInfo.nInning	= GetKeyInt(jsonUnity, "middle_purpose_inning", 0);
		JSonUnityArray prices = jsonUnity.GetArrayWithKey("retry_price");
		int nPrices = prices == null ? 0 : prices.Count;
		TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryPrice = new int[nPrices];
		TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryPriceType = new int[nPrices];
		ModeCopyInts(prices, TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryPrice);
		ModeCopyInts(jsonUnity.GetArrayWithKey("retry_price_type"), TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryPriceType);
		data.SetGoldenGloveRank();

		MiddleAndGoldenPopup popup = MiddleAndGoldenPopup.GetInstance();
		if(popup != null)
			popup.TabBtn(data.m_nSinglePopup);
		else
			PopupBox.GetInstance().SetMiddleAndGoldenPopup();
	}

	// keys: retry_count, guny, cash, social_point
	/// <summary>
	/// A new choice of goals was paid for: the kept draw is dropped, so the goal setting draws its three goals again.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_MIDDLEPURPOSERESELECT(JSonUnity jsonUnity)
	{
		PlayerPrefs.DeleteKey("MiddlePurposeData");
		TeamLeagueData.ST_MIDDLEPURPOSE stMiddle = TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose;
		TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryCount = GetKeyInt(jsonUnity, "retry_count", stMiddle.nRetryCount + 1);
		ReadMoney(jsonUnity);

		MiddleAndGoldenPopup popup = MiddleAndGoldenPopup.GetInstance();
		if(popup != null)
			popup.CallBack_Resset_MiddlePurpose();
	}

	// keys: -
	/// <summary>
	/// The chosen goal is kept: its draw is spent (the next goal's setting draws anew), counting starts from
	/// nothing and the goal popup closes.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_MIDDLEPURPOSESAVE(JSonUnity jsonUnity)
	{
		PlayerPrefs.DeleteKey("MiddlePurposeData");
		TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress = 0;

		MiddleAndGoldenPopup popup = MiddleAndGoldenPopup.GetInstance();
		if(popup != null)
			popup.CallBackClose();
	}

	// keys: middle_purpose_reward [[type, index, count, serial_idx], [type, index, count, serial_idx]], guny, cash, social_point
	/// <summary>
	/// The goal's two rewards (the goal's own and the gold); the goal is done, and the popup
	/// shows the reward cards.
	/// </summary>
	void Web_Parsing_GAME_SINGLE_MIDDLEPURPOSEREWARD(JSonUnity jsonUnity)
	{
		Net_Data.stMIDDLE_PURPOSE_REWARD reward = new Net_Data.stMIDDLE_PURPOSE_REWARD();
		reward.nRewardType		= new int[2];
		reward.nRewardIndex		= new int[2];
		reward.nRewardCnt		= new int[2];
		reward.nRewardSeridx	= new long[2];

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("middle_purpose_reward");
		for(int i = 0; ja != null && i < ja.Count && i < 2; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			reward.nRewardType[i]	= row.GetValueWithIndexInt(0);
			reward.nRewardIndex[i]	= row.GetValueWithIndexInt(1);
			reward.nRewardCnt[i]	= row.GetValueWithIndexInt(2);
			reward.nRewardSeridx[i]	= row.GetValueWithIndexLong(3);
		}
		Net_Data.GetInstance().m_stMiddlePurposeReward = reward;
		ReadMoney(jsonUnity);

		TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex = -1;
		TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress = -1;

		MiddleAndGoldenPopup popup = MiddleAndGoldenPopup.GetInstance();
		if(popup != null)
			popup.SetMiddleReward();
	}

	// keys: guny, cash, social_point
	/// <summary>
	/// Auto-play of the rest of the game was paid for; the game runs on by itself.
	/// </summary>
	void Web_Parsing_SINGLE_INGAMEAUTO(JSonUnity jsonUnity)
	{
		ReadMoney(jsonUnity);
		GameManager.MatchManager.GetInstance().ui_InMenuinfo.DirectAutoPlay_desc_Active(0);
	}

	// keys: guny, cash, social_point
	/// <summary>
	/// Skipping to the end was paid for; the game plays itself to the end.
	/// </summary>
	void Web_Parsing_GAME_SKIPCHECK(JSonUnity jsonUnity)
	{
		ReadMoney(jsonUnity);
		GameManager.MatchManager.GetInstance().ui_InMenuinfo.DirectEnd_desc_Active(0);
	}

	// keys: -
	/// <summary>
	/// The server counted the game as left; the screen that sent it already went back to the
	/// menu, and nothing waits for the reply.
	/// </summary>
	void Web_Parsing_GAME_GAMEOUT(JSonUnity jsonUnity)
	{
	}

	//-------------------------------------------------------------------------
	// Challenge

	// keys: world_info [[world_idx, name, sub, count, star, current_stage, game_mode, day, open_grade, chance_count, max_chance_count], ...], total_star, daily_max_count, daily_play_count, star_reward_info [[index, mission_count, reward_type, reward_value, reward_count], ...], next_star_reward_idx
	/// <summary>
	/// The worlds of the challenge mode and the star rewards. From the lobby (the menu button
	/// lock is on) or on the way back from a challenge game the challenge page opens; a request
	/// an achievement made only refreshes its count.
	/// </summary>
	void Web_Parsing_GAME_CHALLENGE_CHALLENGEMODEBASICINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();

		data.m_stChallengeWorld.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("world_info");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stCHALLENGE_WORLD st = new Net_Data.stCHALLENGE_WORLD();
			st.nWorldIndex		= row.GetValueWithIndexInt(0);
			st.nWorldName		= row.GetValueWithIndex(1);
			st.nWorldSub		= row.GetValueWithIndex(2);
			st.nWorldCount		= row.GetValueWithIndexInt(3);
			st.nWorldStar		= row.GetValueWithIndexInt(4);
			st.nCurrentStage	= row.GetValueWithIndexInt(5);
			st.nGameMode		= row.GetValueWithIndexInt(6);
			st.nDay				= row.GetValueWithIndexInt(7);
			st.nOpenGrade		= row.GetValueWithIndexInt(8);
			st.nChanceCount		= row.GetValueWithIndexInt(9);
			st.nMaxChanceCount	= row.GetValueWithIndexInt(10);
			data.m_stChallengeWorld.Add(st);
		}

		PlayerData.GetInstance().m_nTotalCountChallengeStars	= GetKeyInt(jsonUnity, "total_star", PlayerData.GetInstance().m_nTotalCountChallengeStars);
		data.m_DailyChallengeMaxCount							= GetKeyInt(jsonUnity, "daily_max_count", data.m_DailyChallengeMaxCount);
		data.m_DailyChallengePlayCount							= GetKeyInt(jsonUnity, "daily_play_count", data.m_DailyChallengePlayCount);

		data.m_stChallengeStarRewards.Clear();
		JSonUnityArray jaReward = jsonUnity.GetArrayWithKey("star_reward_info");
		for(int i = 0; jaReward != null && i < jaReward.Count; i++)
		{
			JSonUnityArray row = jaReward.GetArrayWithIndex(i);
			PlayerData.stCHALLENGE_STAR_REWARD st = new PlayerData.stCHALLENGE_STAR_REWARD();
			st._indexDB			= row.GetValueWithIndexInt(0);
			st._missionCount	= row.GetValueWithIndexInt(1);
			st._rewardType		= row.GetValueWithIndexInt(2);
			st._rewardValue		= row.GetValueWithIndexInt(3);
			st._rewardCount		= row.GetValueWithIndexInt(4);
			data.m_stChallengeStarRewards.Add(st);
		}
		data.m_nNextChallangeStarRewardIndexDB	= GetKeyInt(jsonUnity, "next_star_reward_idx", -1);
		data.m_bChallengeStarRewardFlag			= data.m_nNextChallangeStarRewardIndexDB >= 0;

		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_CHALLENGE_STAR, 0, PlayerData.GetInstance().m_nTotalCountChallengeStars);

		if(!data.m_bMenu_Btn_Flag && !MenuDirector.GetInstance().m_bChallengeReturnStage)
			return;

		data.m_bMenu_Btn_Flag = false;
		MenuDirector.GetInstance().m_bChallengeMode = true;
		ViewManager.GetInstance().ChangeView(eMANU.CHALLENGE);
		if(Challenge_Mode.GetInstance() != null)
			Challenge_Mode.GetInstance().Show_ChallengeMode();
	}

	// keys: cur_stage, stage_max, stage_info [[stage, star_count, reward1, reward2, reward3], ...]
	/// <summary>
	/// The stages of the world being entered; the friends' places in it are asked for next,
	/// and that reply shows the stage map.
	/// </summary>
	void Web_Parsing_GAME_CHALLENGE_CHALLENGEMODEDETAILINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_stChallengeModeDetailInfo.nCurStage	= GetKeyInt(jsonUnity, "cur_stage", 0);
		data.m_stChallengeModeDetailInfo.nStageMax	= GetKeyInt(jsonUnity, "stage_max", 0);

		data.m_stChallengeStage.Clear();
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("stage_info");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stCHALLENGE_STAGE st = new Net_Data.stCHALLENGE_STAGE();
			st.nStage		= row.GetValueWithIndexInt(0);
			st.nStarCount	= row.GetValueWithIndexInt(1);
			st.nReward		= new int[row.Count > 2 ? row.Count - 2 : 0];
			for(int j = 0; j < st.nReward.Length; j++)
				st.nReward[j] = row.GetValueWithIndexInt(j + 2);
			data.m_stChallengeStage.Add(st);
		}

		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST);
	}

	// keys: friend_stage_list [[stage, nickname, profile_url], ...]
	/// <summary>
	/// Where the player's friends are in the world; the stage map opens with them.
	/// </summary>
	void Web_Parsing_GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST(JSonUnity jsonUnity)
	{
		List<Net_Data.stCHALLENGE_FRIEND_LIST> list = Net_Data.GetInstance().m_ChallengeFriend;
		list.Clear();

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("friend_stage_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stCHALLENGE_FRIEND_LIST st = new Net_Data.stCHALLENGE_FRIEND_LIST();
			st.nStage	= row.GetValueWithIndexInt(0);
			st.strName	= row.GetValueWithIndex(1);
			st.strURL	= row.GetValueWithIndex(2);
			list.Add(st);
		}

		if(Challenge_Mode.GetInstance() != null)
			Challenge_Mode.GetInstance().Change_ChallengeType(CHALLENGETYPE.STAGE);
	}

	// keys: level, exp, cur_exp_max, next_exp, reward_exp, reward_point, rader_point, game_reward_list, guny, cash, social_point, star_count, total_star
	/// <summary>
	/// The stage result was kept: its rewards for the result popup, and the stars it now has.
	/// </summary>
	void Web_Parsing_GAME_CHALLENGE_CHALLENGEMODEEND(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ModeReadGameEndReward(jsonUnity);

		int nCur = data.m_nChallengeCur;
		if(nCur >= 0 && nCur < data.m_stChallengeStage.Count)
		{
			Net_Data.stCHALLENGE_STAGE st = data.m_stChallengeStage[nCur];
			st.nStarCount = GetKeyInt(jsonUnity, "star_count", st.nStarCount);
			data.m_stChallengeStage[nCur] = st;
		}
		PlayerData.GetInstance().m_nTotalCountChallengeStars = GetKeyInt(jsonUnity, "total_star", PlayerData.GetInstance().m_nTotalCountChallengeStars);
	}

	// keys: as GAME_CHALLENGE_CHALLENGEMODEEND, and daily_play_count
	/// <summary>
	/// The one-day challenge stage result, kept as a world stage's, and the plays made today.
	/// </summary>
	void Web_Parsing_GAME_CHALLENGE_CHALLENGEWORLDMODEEND(JSonUnity jsonUnity)
	{
		Web_Parsing_GAME_CHALLENGE_CHALLENGEMODEEND(jsonUnity);
		Net_Data.GetInstance().m_DailyChallengePlayCount = GetKeyInt(jsonUnity, "daily_play_count", Net_Data.GetInstance().m_DailyChallengePlayCount);
	}

	// keys: next_star_reward_idx, new_mail (the reward goes to the mailbox)
	/// <summary>
	/// The star reward was taken; the notice shows the next one.
	/// </summary>
	void Web_Parsing_CHALLENGE_STAR_REWARD(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nNextChallangeStarRewardIndexDB	= GetKeyInt(jsonUnity, "next_star_reward_idx", -1);
		data.m_bChallengeStarRewardFlag			= data.m_nNextChallangeStarRewardIndexDB >= 0;

		if(GetKeyInt(jsonUnity, "new_mail", 0) > 0)
		{
			data.m_bNewIcon_Mail = true;
			if(Frame_Top.GetInstance() != null)
				Frame_Top.GetInstance().MailCheck();
		}

		ChallengeStarRewardNotice.GetInstance().RefreshRewardInfo();
	}

	//-------------------------------------------------------------------------
	// Home-run derby

	// keys: batter_level [power, contact, ...], weather, random_item, score, battle_score, friend ("a,b,c", -1 for an unused slot), homerun_level, equipment_info [[index, type, install], ...], friend_batter_list (as GAME_FRIENDBATTERLIST)
	/// <summary>
	/// The derby's state. In challenge mode the stage's single game page opens; a derby chosen
	/// from the lobby or the mode page (result mode 2) opens the derby battle page when played
	/// online, the single derby page otherwise. A request an achievement made only refreshes its
	/// counts.
	/// </summary>
	void Web_Parsing_GAME_HOMERUN_GAMEINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		Net_Data.stHOMERUN_GAME_INFO info = new Net_Data.stHOMERUN_GAME_INFO();
		info.batterLevel	= ModeKeyIntArray(jsonUnity, "batter_level");
		info.weather		= GetKeyInt(jsonUnity, "weather", 0);
		info.randomItem		= GetKeyInt(jsonUnity, "random_item", -1);
		info.score			= GetKeyInt(jsonUnity, "score", 0);
		info.battleScore	= GetKeyInt(jsonUnity, "battle_score", 0);
		info.friend			= jsonUnity.GetValueWithKey("friend") ?? "-1";
		data.m_stHomerunGameInfo = info;
		data.m_nHomerunLevel = GetKeyInt(jsonUnity, "homerun_level", data.m_nHomerunLevel);

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("equipment_info");
		if(ja != null)
		{
			data.m_stHomerunEquipmentinfo = new Net_Data.stHOMERUN_EQUIPMENT_INFO[ja.Count];
			for(int i = 0; i < ja.Count; i++)
			{
				JSonUnityArray row = ja.GetArrayWithIndex(i);
				data.m_stHomerunEquipmentinfo[i].iIndex		= row.GetValueWithIndexInt(0);
				data.m_stHomerunEquipmentinfo[i].iType		= row.GetValueWithIndexInt(1);
				data.m_stHomerunEquipmentinfo[i].iInstall	= row.GetValueWithIndexInt(2);
			}
			data.m_UniformCount = ja.Count;
		}
		ModeReadFriendBatters(jsonUnity.GetArrayWithKey("friend_batter_list"));

		for(int i = 0; i < info.batterLevel.Length && i < 4; i++)
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_HR_STRENGTHEN1 + i, 0, info.batterLevel[i]);

		data.m_bMenu_Btn_Flag = false;
		Indicator.GetInstance().setMainVisible(false);

		MenuDirector director = MenuDirector.GetInstance();
		if(director.m_bChallengeMode)
		{
			if(Challenge_Mode.GetInstance() != null)
				Challenge_Mode.GetInstance().ShowStageSinglePage();
		}
		else if(director.m_nResultMode == 2)
		{
			// The derby pages' shops show the goods: asked for first when not there yet, their
			// reply opens the page.
			if(data.m_stHomerunItem.Count == 0)
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_PRODUCTINFO);
			else
				ModeOpenHomerunPage();
		}
	}

	private static void ModeOpenHomerunPage()
	{
		if(MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.ONLINE)
			ViewManager.GetInstance().ChangeView(eMANU.NEW_HOMERUN_BATTLE);
		else
			ViewManager.GetInstance().ChangeView(eMANU.HOMERUN);
	}

	// keys: safety_code, bat_info, guny, cash, social_point
	/// <summary>
	/// The derby game may start: its bats and items are paid, and the derby scene loads.
	/// </summary>
	void Web_Parsing_GAME_HOMERUN_START(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_Challenge_nSafety_code = GetKeyInt(jsonUnity, "safety_code", Net_Data.GetInstance().m_Challenge_nSafety_code);
		ModeReadBat(jsonUnity);
		ReadMoney(jsonUnity);

		Utility.GetInstance().Next_Scenes("Game_HomerunBattle");
	}

	// keys: level, exp, cur_exp_max, next_exp, reward_exp, reward_point, rader_point, game_reward_list, guny, cash, social_point, best_score
	/// <summary>
	/// The derby result was kept: its rewards, and the best score when this one beat it; the
	/// result screen shows.
	/// </summary>
	void Web_Parsing_GAME_HOMERUN_END(JSonUnity jsonUnity)
	{
		ModeReadGameEndReward(jsonUnity);
		Net_Data.GetInstance().m_stHomerunGameInfo.score = GetKeyInt(jsonUnity, "best_score", Net_Data.GetInstance().m_stHomerunGameInfo.score);

		GameManager.HRBattleManager hr = GameManager.HRBattleManager.GetInstance();
		HR_Single_Result result = (hr != null) ? ObjectTools.findChild<HR_Single_Result>(hr.UIPanel_hrui, "HR_Single_Result") : null;
		if(result != null)
			result.Show_Single_Result();
	}

	// keys: other_account_idx, other_sns_idx, other_nickname, other_profile_url, other_team_idx, other_battle_point, other_battle_win, other_lineup_info
	/// <summary>
	/// The computer-run opponent the mode page plays against becomes the rival team.
	/// </summary>
	void Web_Parsing_GAME_HOMERUN_AIINFO(JSonUnity jsonUnity)
	{
		ModeReadRival(jsonUnity);
		Net_Data.GetInstance().m_strSend_OtherNick = Net_Data.GetInstance().m_strRecv_KakaoNick;
	}

	// keys: item_info [[index, name, desc, price1, price_type1, price2, price_type2, value_type1, value1, value_type2, value2, buy_type, buy_count, show_value], ...], uniform_info [same rows]
	/// <summary>
	/// What the derby shop sells: items and uniforms. Asked for by a derby pick, whose page opens now.
	/// </summary>
	void Web_Parsing_GAME_HOMERUN_PRODUCTINFO(JSonUnity jsonUnity)
	{
		ModeReadHomerunItems(jsonUnity.GetArrayWithKey("item_info"), Net_Data.GetInstance().m_stHomerunItem);
		ModeReadHomerunItems(jsonUnity.GetArrayWithKey("uniform_info"), Net_Data.GetInstance().m_stHomerunUniform);
		if(MenuDirector.GetInstance().m_nResultMode == 2 && !MenuDirector.GetInstance().m_bChallengeMode)
			ModeOpenHomerunPage();
	}

	private static void ModeReadHomerunItems(JSonUnityArray ja, List<Net_Data.stHOMERUN_ITEM> list)
	{
		list.Clear();
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stHOMERUN_ITEM st = new Net_Data.stHOMERUN_ITEM();
			st.nIndex		= row.GetValueWithIndexInt(0);
			st.strName		= row.GetValueWithIndex(1);
			st.strDesc		= row.GetValueWithIndex(2);
			st.nPrice1		= row.GetValueWithIndexInt(3);
			st.nPriceType1	= row.GetValueWithIndexInt(4);
			st.nPrice2		= row.GetValueWithIndexInt(5);
			st.nPriceType2	= row.GetValueWithIndexInt(6);
			st.nValueType1	= row.GetValueWithIndexInt(7);
			st.nValue1		= row.GetValueWithIndexInt(8);
			st.nValueType2	= row.GetValueWithIndexInt(9);
			st.nValue2		= row.GetValueWithIndexInt(10);
			st.nBuyType		= row.GetValueWithIndexInt(11);
			st.nBuyCount	= row.GetValueWithIndexInt(12);
			st.nShowValue	= row.GetValueWithIndexInt(13);
			list.Add(st);
		}
	}

	/// <summary>
	/// The uniform shop of the page the player is on.
	/// </summary>
	private static HomerunShop_Uniform ModeFindUniformShop()
	{
		return Object.FindObjectOfType(typeof(HomerunShop_Uniform)) as HomerunShop_Uniform;
	}

	// keys: guny, cash, social_point
	/// <summary>
	/// The uniform was paid for; the shop marks it owned and worn.
	/// </summary>
	void Web_Parsing_GAME_HOMERUN_EQUIPMENTBUY(JSonUnity jsonUnity)
	{
		ReadMoney(jsonUnity);
		Director.MenuDirector.GetInstance().m_nHomerunUniform = Net_Data.GetInstance().m_nHomerunEquipBuy[0] - 30000;

		HomerunShop_Uniform shop = ModeFindUniformShop();
		if(shop != null)
			shop.UniformReflash(true);
	}

	// keys: -
	/// <summary>
	/// The uniform is worn; the shop shows it.
	/// </summary>
	void Web_Parsing_GAME_HOMERUN_EQUIP(JSonUnity jsonUnity)
	{
		Director.MenuDirector.GetInstance().m_nHomerunUniform = Net_Data.GetInstance().m_nHomerunEquipBuy[0] - 30000;

		HomerunShop_Uniform shop = ModeFindUniformShop();
		if(shop != null)
			shop.UniformReflash(false);
	}

	// keys: success (1/0), batter_level [power, contact, ...], fail_count, guny, cash, social_point
	/// <summary>
	/// The ability training was paid for and succeeded or failed; the popup's gauge runs and
	/// shows which.
	/// </summary>
	void Web_Parsing_GAME_HOMERUN_LEVELENCHANT(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		int nType = data.m_nHomerunLevelType - 1;

		data.m_bSuccess = GetKeyInt(jsonUnity, "success", 0) == 1;
		int[] levels = ModeKeyIntArray(jsonUnity, "batter_level");
		if(levels.Length > 0)
			data.m_stHomerunGameInfo.batterLevel = levels;
		if(nType >= 0 && nType < data.m_stHomerunGameInfo.batterLevel.Length)
		{
			data.m_nHomerunLevel = data.m_stHomerunGameInfo.batterLevel[nType];
			PlayerData.GetInstance().setHomerunModeFail(nType, GetKeyInt(jsonUnity, "fail_count", 0));
		}
		ReadMoney(jsonUnity);

		data.bNetCheck = true;
	}

	// keys: item_idx, item_count
	void Web_Parsing_ITEM_HOMERUNITEMROULETTE(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nItemIndx	= GetKeyInt(jsonUnity, "item_idx", -1);
		data.m_nItemCnt		= GetKeyInt(jsonUnity, "item_count", 0);
	}

	// keys: friend_account_idx, player_idx, player_level
	void Web_Parsing_ITEM_HOMERUNMERCENARYROULETTE(JSonUnity jsonUnity)
	{
		MenuDirector.GetInstance().m_nBatNum = GetKeyInt(jsonUnity, "friend_account_idx", -1);
		Net_Data.GetInstance().m_nItemIndx = GetKeyInt(jsonUnity, "player_idx", -1);
		Net_Data.GetInstance().m_nItemCnt = GetKeyInt(jsonUnity, "player_level", 0);
	}

	// keys: friend_batter_list [[account_idx, nickname, profile_url, type, player_idx, player_level, time, use_time, use (0/1), total], ...]
	/// <summary>
	/// The batters the player's friends lend for the derby.
	/// </summary>
	void Web_Parsing_GAME_FRIENDBATTERLIST(JSonUnity jsonUnity)
	{
		ModeReadFriendBatters(jsonUnity.GetArrayWithKey("friend_batter_list"));
	}

	private static void ModeReadFriendBatters(JSonUnityArray ja)
	{
		if(ja == null)
			return;

		List<Net_Data.stHOMERUN_FRIEND> list = Net_Data.GetInstance().m_stHomerunFriend;
		list.Clear();
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stHOMERUN_FRIEND st = new Net_Data.stHOMERUN_FRIEND();
			st.nUserIndex	= row.GetValueWithIndexInt(0);
			st.strGameName	= row.GetValueWithIndex(1);
			st.strURL		= row.GetValueWithIndex(2);
			st.nType		= row.GetValueWithIndexInt(3);
			st.nPlayerIndex	= row.GetValueWithIndexInt(4);
			st.nPlayerLevel	= row.GetValueWithIndexInt(5);
			st.nTime		= row.GetValueWithIndexInt(6);
			st.nUseTime		= row.GetValueWithIndexInt(7);
			st.bUse			= row.GetValueWithIndexInt(8) == 1;
			st.fTotal		= row.GetValueWithIndexFloat(9);
			list.Add(st);
		}
	}

	// keys: friend_account_idx, player_idx, player_level, help_reward_type, help_reward_count
	/// <summary>
	/// The friend's batter the player chose, and what helping gives that friend.
	/// </summary>
	void Web_Parsing_GAME_FRIENDBATTERDETAILINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_nHR_Help_Reward_Type	= GetKeyInt(jsonUnity, "help_reward_type", -1);
		data.m_nHR_Help_Reward_Cnt	= GetKeyInt(jsonUnity, "help_reward_count", 0);

		int nFriend = GetKeyInt(jsonUnity, "friend_account_idx", MenuDirector.GetInstance().m_nBatNum);
		for(int i = 0; i < data.m_stHomerunFriend.Count; i++)
		{
			if(data.m_stHomerunFriend[i].nUserIndex != nFriend)
				continue;

			Net_Data.stHOMERUN_FRIEND st = data.m_stHomerunFriend[i];
			st.nPlayerIndex	= GetKeyInt(jsonUnity, "player_idx", st.nPlayerIndex);
			st.nPlayerLevel	= GetKeyInt(jsonUnity, "player_level", st.nPlayerLevel);
			data.m_stHomerunFriend[i] = st;
		}
	}

	// keys: friend ("a,b,c", -1 for an unused slot), friend_use_list [account_idx, ...], friend_batter_list (as GAME_FRIENDBATTERLIST), help_reward_type (-1 none), help_reward_count
	/// <summary>
	/// The friends' batters and those used today, and what lending gives; the derby battle page
	/// opens its friend list with them.
	/// </summary>
	void Web_Parsing_GAME_FRIENDBATTERUSELIST(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_stHomerunFriendUse = ModeKeyIntArray(jsonUnity, "friend_use_list");
		data.m_stHomerunGameInfo.friend = jsonUnity.GetValueWithKey("friend") ?? data.m_stHomerunGameInfo.friend;
		ModeReadFriendBatters(jsonUnity.GetArrayWithKey("friend_batter_list"));
		data.m_nHR_Help_Reward_Type	= GetKeyInt(jsonUnity, "help_reward_type", -1);
		data.m_nHR_Help_Reward_Cnt	= GetKeyInt(jsonUnity, "help_reward_count", 0);

		if(HomerunBattleModePage.GetInstance() != null)
			HomerunBattleModePage.GetInstance().HRMode_FRBatter_InitNew();
	}

	//-------------------------------------------------------------------------
	// Card battle

	// keys: skill_info [[skill_idx, use (0/1)], ...], normal_item_info [[name, price, price_type], ...], random_item_info [same rows], lose_cwin_price, lose_cwin_price_type, reflesh_gold, get_gold
	/// <summary>
	/// The card battle's skills the player owns and wears, and what the items cost.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_BASICINFO(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		CB_DataBase db = CB_DataBase.GetInstance();

		data.m_NetCB_nMySkill		= -1;
		data.m_NetCB_nMySkillType	= -1;
		JSonUnityArray ja = jsonUnity.GetArrayWithKey("skill_info");
		for(int i = 0; ja != null && db.array_useskilleffect != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			int nSkill = row.GetValueWithIndexInt(0);
			if(nSkill < 0 || nSkill >= db.array_useskilleffect.Length)
				continue;

			ST_SKILLEFFECT st = db.array_useskilleffect[nSkill];
			st.isSkillbuy = true;
			st.isSkilluse = row.GetValueWithIndexInt(1) == 1;
			if(st.skilltype >= 0 && st.skilltype < db.list_typeskilleffect.Count)
				db.list_typeskilleffect[st.skilltype] = st;
			if(st.isSkilluse)
			{
				data.m_NetCB_nMySkill		= st.index;
				data.m_NetCB_nMySkillType	= st.skilltype;
			}
		}
		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.BUY_CB_SKILL, 0, (ja == null) ? 0 : ja.Count);

		ModeReadCBItems(jsonUnity.GetArrayWithKey("normal_item_info"), data.m_CBNorItemList);
		ModeReadCBItems(jsonUnity.GetArrayWithKey("random_item_info"), data.m_CBRandomItemList);

		data.m_NetCB_nLoseCWinPrice		= GetKeyLong(jsonUnity, "lose_cwin_price", data.m_NetCB_nLoseCWinPrice);
		data.m_NetCB_nLoseCWinPriceType	= GetKeyInt(jsonUnity, "lose_cwin_price_type", data.m_NetCB_nLoseCWinPriceType);
		data.m_NetCB_nRefleshGold		= GetKeyInt(jsonUnity, "reflesh_gold", data.m_NetCB_nRefleshGold);
		data.m_NetCB_nGetGold			= GetKeyInt(jsonUnity, "get_gold", data.m_NetCB_nGetGold);
		if(m_bBattleInfoForRanking)
		{
			m_bBattleInfoForRanking = false;
			Menu_RankingCheck.GetInstance().Change_RankingCheck(RANKINGCHECK_STATE.FINISH);
		}
	}

	private static void ModeReadCBItems(JSonUnityArray ja, List<Net_Data.stCB_ITEM> list)
	{
		if(ja == null)
			return;

		list.Clear();
		for(int i = 0; i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.stCB_ITEM st = new Net_Data.stCB_ITEM();
			st.itemname			= row.GetValueWithIndex(0);
			st.itemprice		= row.GetValueWithIndexInt(1);
			st.itempricetype	= row.GetValueWithIndexInt(2);
			list.Add(st);
		}
	}

	// keys: safety_code, cwin, other_skill_idx, game_reward_list, bat_info, guny, cash, social_point
	/// <summary>
	/// The card battle may start: bats and items are paid, the game's roulette rewards are read, and the battle scene loads.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_START(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_CardBattle_nSafety_code	= GetKeyInt(jsonUnity, "safety_code", data.m_CardBattle_nSafety_code);
		data.m_NetCB_nMyContinueWin		= GetKeyInt(jsonUnity, "cwin", data.m_NetCB_nMyContinueWin);
		data.m_NetCB_nOtherSkill		= GetKeyInt(jsonUnity, "other_skill_idx", -1);
		ModeReadGameRewardList(jsonUnity);
		ModeReadBat(jsonUnity);
		ReadMoney(jsonUnity);

		if(Menu_Battle.GetInstance() != null)
			Menu_Battle.GetInstance().CompleteNet_GAME_BATTLE_START();
	}

	// keys: next_gold (the gold the joined part of the game plays for), guny, cash, social_point
	/// <summary>
	/// The player takes over the simulated game.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_JOIN(JSonUnity jsonUnity)
	{
		ReadMoney(jsonUnity);
		CB_Manager.GetInstance().CallBack_JoinGame(GetKeyInt(jsonUnity, "next_gold", 200));
	}

	// keys: level, exp, cur_exp_max, next_exp, reward_exp, reward_point, rader_point, game_reward_list, guny, cash, social_point, cwin, battle_point
	/// <summary>
	/// The card battle's result was kept: its rewards for the result screen, the winning
	/// streak and the battle points after it.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_END(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ModeReadGameEndReward(jsonUnity);
		data.m_NetCB_nMyContinueWin	= GetKeyInt(jsonUnity, "cwin", data.m_NetCB_nMyContinueWin);
		data.m_NetCB_nMyBattlePoint	= GetKeyInt(jsonUnity, "battle_point", data.m_NetCB_nMyBattlePoint);
	}

	// keys: as GAME_BATTLE_END
	void Web_Parsing_GAME_BATTLE_PLAYERRECORD(JSonUnity jsonUnity)
	{
		Web_Parsing_GAME_BATTLE_END(jsonUnity);
		// The card battle's end waits for this reply to show its result.
		CB_Manager.GetInstance().Change_SimulState(SIMUL_SCENE_TYPE.GAME_RESULT_VIEW);
	}

	// keys: atk_history [[index, result, change_gold, battle_time, other_name, other_team_idx, team, profile_url, team_lineup], ...], dfs_history [same rows]
	/// <summary>
	/// The card battles the player made and suffered; the ranking page opens its history tab.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_HISTORY(JSonUnity jsonUnity)
	{
		ModeReadBattleHistory(jsonUnity.GetArrayWithKey("atk_history"), Net_Data.GetInstance().m_stRecv_atkhistory);
		ModeReadBattleHistory(jsonUnity.GetArrayWithKey("dfs_history"), Net_Data.GetInstance().m_stRecv_dfshistory);

		if(RankingPage.GetInstance() != null)
		{
			RankingPage.GetInstance().InitRank_History1();
			RankingPage.GetInstance().InitRank_History2();
			RankingPage.GetInstance().SetChangeTab(3);
		}
	}

	private static void ModeReadBattleHistory(JSonUnityArray ja, List<Net_Data.ST_CARD_BATTLE_HISTORY> list)
	{
		list.Clear();
		for(int i = 0; ja != null && i < ja.Count; i++)
		{
			JSonUnityArray row = ja.GetArrayWithIndex(i);
			Net_Data.ST_CARD_BATTLE_HISTORY st = new Net_Data.ST_CARD_BATTLE_HISTORY();
			st.nIndex		= row.GetValueWithIndexInt(0);
			st.result		= row.GetValueWithIndexInt(1);
			st.changegold	= row.GetValueWithIndexInt(2);
			st.battletime	= row.GetValueWithIndex(3);
			st.otherName	= row.GetValueWithIndex(4);
			st.otherTeamIdx	= row.GetValueWithIndexInt(5);
			st.team			= row.GetValueWithIndexInt(6);
			st.profileurl	= row.GetValueWithIndex(7);
			st.TeamLineup	= row.GetValueWithIndexInt(8);
			list.Add(st);
		}
	}

	/// <summary>
	/// The skills panel of the card battle's versus room.
	/// </summary>
	private static Menu_BattleVsItem ModeBattleVsItem()
	{
		Menu_Battle battle = Menu_Battle.GetInstance();
		if(battle == null || battle.m_vs_panel == null || battle.m_vs_panel.m_vsroom == null)
			return null;
		return battle.m_vs_panel.m_vsroom.m_vsitem;
	}

	// keys: result (1 levelled up, 0 failed), skill_idx (the skill's code after it), guny, cash, social_point
	/// <summary>
	/// The skill's level-up was paid for; the popup runs its gauge and shows the result.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_SKILLLEVELUP(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		data.m_NetCB_nLevelupResult			= GetKeyInt(jsonUnity, "result", 0);
		data.m_NetCB_nLevelupSkillindex		= GetKeyInt(jsonUnity, "skill_idx", data.m_NetCB_nLevelupSkillindex);
		ReadMoney(jsonUnity);

		Menu_BattleVsItem vsItem = ModeBattleVsItem();
		if(vsItem != null)
			vsItem.CompleteNet_LevelupSkill();
	}

	// keys: -
	/// <summary>
	/// The skill is worn (or taken off); the panel shows it.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_SKILLEQUIP(JSonUnity jsonUnity)
	{
		Menu_BattleVsItem vsItem = ModeBattleVsItem();
		if(vsItem != null)
			vsItem.CompleteNet_skillEquip();
	}

	// keys: guny, cash, social_point
	/// <summary>
	/// The skill was paid for; the panel shows it owned (and wears it when none is worn).
	/// </summary>
	void Web_Parsing_GAME_BATTLE_SKILLBUY(JSonUnity jsonUnity)
	{
		ReadMoney(jsonUnity);
		AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.BUY_CB_SKILL, 1, 0);

		Menu_BattleVsItem vsItem = ModeBattleVsItem();
		if(vsItem != null)
			vsItem.CompleteNet_BuySkill();
	}

	// keys: random_item (1 to 4), guny, cash, social_point
	/// <summary>
	/// The random item was paid for and drawn; the panel shows it.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_RANDOMITEMSAVE(JSonUnity jsonUnity)
	{
		MenuDirector.GetInstance().m_nUseitem_state[3] = GetKeyInt(jsonUnity, "random_item", 0);
		ReadMoney(jsonUnity);

		Menu_BattleVsItem vsItem = ModeBattleVsItem();
		if(vsItem != null)
			vsItem.Set_RandomItem(true);
	}

	// keys: safety_code
	/// <summary>
	/// The card battle game may start; the battle scene loads.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_CARDBATTLEGAMESTART(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_CardBattle_nSafety_code = GetKeyInt(jsonUnity, "safety_code", Net_Data.GetInstance().m_CardBattle_nSafety_code);
		if(Menu_Battle.GetInstance() != null)
			Menu_Battle.GetInstance().CompleteNet_GAME_BATTLE_START();
	}

	// keys: keep_flag, guny, cash, social_point
	/// <summary>
	/// The choice about the winning streak is kept (and paid, when kept); the card battle the
	/// versus room was starting goes on.
	/// </summary>
	void Web_Parsing_GAME_BATTLE_KEEPWINNINGSTREAK(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_NetCB_nLoseCWinAvtive = GetKeyInt(jsonUnity, "keep_flag", Net_Data.GetInstance().m_NetCB_nLoseCWinAvtive);
		ReadMoney(jsonUnity);

		if(Menu_Battle.GetInstance() != null)
			Menu_Battle.GetInstance().m_vs_panel.m_bStart = true;
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_START);
	}

	// keys: safety_code, bat_info, other_account_idx, other_sns_idx, other_nickname, other_profile_url, other_team_idx, other_battle_point, other_battle_win, other_lineup_info
	/// <summary>
	/// The event battle's opponent and start; the battle scene loads.
	/// </summary>
	void Web_Parsing_GAME_EVENTBATTLE_START(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_CardBattle_nSafety_code = GetKeyInt(jsonUnity, "safety_code", Net_Data.GetInstance().m_CardBattle_nSafety_code);
		ModeReadRival(jsonUnity);
		ModeReadBat(jsonUnity);

		if(Menu_Battle.GetInstance() != null)
			Menu_Battle.GetInstance().CompleteNet_GAME_BATTLE_START();
	}

	// keys: reward_state [state of each event battle reward, ...]
	void Web_Parsing_GAME_EVENTBATTLE_REWARDSTATE(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		int[] states = ModeKeyIntArray(jsonUnity, "reward_state");
		data.m_GameRewardList.Clear();
		for(int i = 0; i < states.Length; i++)
		{
			Net_Data.stGAME_REWARD st = new Net_Data.stGAME_REWARD();
			st.nIndex	= i;
			st.value	= states[i];
			data.m_GameRewardList.Add(st);
		}
	}

	// keys: other_account_idx, other_sns_idx, other_nickname, other_profile_url, other_team_idx, other_battle_point, other_battle_win, other_lineup_info
	/// <summary>
	/// The league opponent becomes the rival team. In the battle menu his equipment is asked
	/// for next, and that reply opens the versus panel; from a ranking entry the battle menu
	/// opens as a versus match against him.
	/// </summary>
	void Web_Parsing_RANK_BATTLELEAGUEMATCHING(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ModeReadRival(jsonUnity);
		data.m_strSend_OtherNick = data.m_strRecv_KakaoNick;

		if(ViewManager.GetInstance().m_eViewMode == eMANU.BATTLE && Menu_Battle.GetInstance() != null)
		{
			m_nOtherPage = 1;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST);
			return;
		}

		data.m_bBattleVS = true;
		ViewManager.GetInstance().ChangeView(eMANU.BATTLE);
	}

	// keys: random_user_list [[account_idx, nickname, team_idx, grade, score, lineup_point], ...]
	/// <summary>
	/// Fresh random opponents for the mode being matched (m_sendparam[0]: 2 the card-battle
	/// league, else the derby); the matching tries again with them.
	/// </summary>
	void Web_Parsing_GAME_RANDOMUSERLIST(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		List<Net_Data.stLEAGUE_FRIEND_LIST> list = (data.m_sendparam[0] == "2") ? data.m_RandomBattleList : data.m_RandomHomerunList;
		list.Clear();

		JSonUnityArray ja = jsonUnity.GetArrayWithKey("random_user_list");
		for(int i = 0; ja != null && i < ja.Count; i++)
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

		Net_Mgr.GetInstance().Web_LeagueMatching();
	}

	//-------------------------------------------------------------------------
	// PvP

	// keys: safety_code, guny, cash, social_point
	/// <summary>
	/// The PvP game starts; the derby scene loads for a derby battle, the match scene for a
	/// season battle.
	/// </summary>
	void Web_Parsing_GAME_PVPSTART(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_Challenge_nSafety_code = GetKeyInt(jsonUnity, "safety_code", Net_Data.GetInstance().m_Challenge_nSafety_code);
		ReadMoney(jsonUnity);

		if(MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.HOMERUNBATTLE)
			Utility.GetInstance().Next_Scenes("Game_HomerunBattle");
		else
			Utility.GetInstance().Next_Scenes("baseballGame");
	}

	// keys: level, exp, cur_exp_max, next_exp, reward_exp, reward_point, rader_point, game_reward_list, guny, cash, social_point, league_win, league_draw, league_lose, homerun_win, homerun_lose
	/// <summary>
	/// The PvP result was kept: its rewards and the player's PvP record after it.
	/// </summary>
	void Web_Parsing_GAME_PVPEND(JSonUnity jsonUnity)
	{
		Net_Data data = Net_Data.GetInstance();
		ModeReadGameEndReward(jsonUnity);
		data.stPvPGameInfo.nLeague_Win		= GetKeyInt(jsonUnity, "league_win", data.stPvPGameInfo.nLeague_Win);
		data.stPvPGameInfo.nLeague_Draw		= GetKeyInt(jsonUnity, "league_draw", data.stPvPGameInfo.nLeague_Draw);
		data.stPvPGameInfo.nLeague_Lose		= GetKeyInt(jsonUnity, "league_lose", data.stPvPGameInfo.nLeague_Lose);
		data.stPvPGameInfo.nHomerun_Win		= GetKeyInt(jsonUnity, "homerun_win", data.stPvPGameInfo.nHomerun_Win);
		data.stPvPGameInfo.nHomerun_Lose	= GetKeyInt(jsonUnity, "homerun_lose", data.stPvPGameInfo.nHomerun_Lose);
	}

	// keys: -
	/// <summary>
	/// The invitation went to the friend by push; the player is told so as when it goes by the
	/// platform's message (Mode_InvitePopup.CallBackKaKaoInvite).
	/// </summary>
	void Web_Parsing_GAME_PVPREQUESTPUSH(JSonUnity jsonUnity)
	{
		Net_Data.GetInstance().m_nHelpAndBoastSend = (int)eNotiPopup_Type.PVP_INVITE;
		Utility.GetInstance().KakaoCallbackDelegate(SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Success, 0, "success_msg");
	}

	// keys: -
	/// <summary>
	/// The PvP battle request was taken; the reply carries nothing the client keeps (no screen
	/// sends this request).
	/// </summary>
	void Web_Parsing_PVP_BATTLE_REQUEST(JSonUnity jsonUnity)
	{
	}
}
}
