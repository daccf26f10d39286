using System.Text;

using Data_Base;
using LitJson;

namespace Network_Web
{
	/// <summary>
	/// Builders of the game-mode requests: single season, challenge, home-run derby and battle,
	/// card battle and PvP. Each sends the common fields first, then what its screen set before
	/// Web_Request.
	/// </summary>
	public partial class Net_Send
	{
		private void BeginModeRequest(EnumList.eWEBCOMM eType, StringBuilder strWeb)
		{
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(eType), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, eType, 3, 10);
		}

		/// <summary>
		/// A mode request that carries only the common fields.
		/// </summary>
		private void BeginModeRequestPublicOnly(EnumList.eWEBCOMM eType)
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WriteObjectEnd();

			BeginModeRequest(eType, strWeb);
		}

		/// <summary>
		/// A mode request that carries the common fields and the season being played.
		/// </summary>
		private void BeginSingleModeRequest(EnumList.eWEBCOMM eType)
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("single_mode_idx");
			writer.Write(PennantData.GetInstance().m_stSchedule.myLeague);
			writer.WriteObjectEnd();

			BeginModeRequest(eType, strWeb);
		}

		/// <summary>
		/// The challenge world and stage being played, written only in challenge mode.
		/// </summary>
		private void WriteChallengeStage(JsonWriter writer)
		{
			if(!Director.MenuDirector.GetInstance().m_bChallengeMode)
				return;

			writer.WritePropertyName("world_idx");
			writer.Write(Net_Data.GetInstance().m_nChallengeWorldIdx);
			writer.WritePropertyName("stage_idx");
			writer.Write(Net_Data.GetInstance().m_nChallengeCur);
		}

		/// <summary>
		/// An int the screen left in m_sendparam as text; 0 when it left nothing there.
		/// </summary>
		private int GetSendParamInt(int nIndex)
		{
			string sValue = Net_Data.GetInstance().m_sendparam[nIndex];
			int nValue;
			if(sValue == null || !int.TryParse(sValue, out nValue))
				return 0;
			return nValue;
		}

		/// <summary>
		/// The items chosen for the game (MenuDirector.m_nSingleItem, a home-run battle's m_nHomerunItem), as "a,b,c,d".
		/// </summary>
		private string GetGameItemList()
		{
			Director.MenuDirector director = Director.MenuDirector.GetInstance();
			int[] items = director.m_nGameMode == EnumList.GAMEMODE.HOMERUNBATTLE ? System.Array.ConvertAll(director.m_nHomerunItem, b => b ? 1 : 0) : director.m_nSingleItem;
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < items.Length; i++)
			{
				if(i > 0)
					sb.Append(',');
				sb.Append(items[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// The inning being played and whether full count is on: the row of the skip and
		/// auto-play price tables the server charges.
		/// </summary>
		private void WriteInGameInning(JsonWriter writer)
		{
			GameManager.MatchManager match = GameManager.MatchManager.GetInstance();
			writer.WritePropertyName("inning");
			writer.Write(Util.Utility.G_GetInt(match.matchInfo.stInfo.inning));
			writer.WritePropertyName("full_count_mode");
			writer.Write(match.matchInfo.bFullCountMode ? 1 : 0);
			writer.WritePropertyName("game_mode");
			writer.Write((int)Director.MenuDirector.GetInstance().m_nGameMode);
		}

		//-------------------------------------------------------------------------
		// Single season

		public void Web_MakePost_GAME_SINGLE_SINGLEMODEINFO()
		{
			BeginSingleModeRequest(EnumList.eWEBCOMM.GAME_SINGLE_SINGLEMODEINFO);
		}

		/// <summary>
		/// Starts a season game (or a challenge stage played as a single game): the game of the
		/// schedule, a quick (auto) game or not, the items bought for it (stamina, auto-play,
		/// continue, 0/1 each) and the random item drawn (-1 none).
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_START()
		{
			Director.MenuDirector director = Director.MenuDirector.GetInstance();

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("single_mode_idx");
			writer.Write(PennantData.GetInstance().m_stSchedule.myLeague);
			writer.WritePropertyName("game_count");
			writer.Write(Net_Data.GetInstance().m_nCurrentGameCount);
			writer.WritePropertyName("quick_flag");
			writer.Write(Net_Data.GetInstance().m_bQuickGame ? 1 : 0);
			writer.WritePropertyName("use_item");
			writer.Write(string.Format("{0},{1},{2}", director.m_bHpBtn ? 1 : 0, director.m_bAutoBtn ? 1 : 0, director.m_bContBtn ? 1 : 0));
			writer.WritePropertyName("random_item");
			writer.Write(director.m_nSingleItem[3]);
			WriteChallengeStage(writer);

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_SINGLE_START, strWeb);
		}

		/// <summary>
		/// Buys the random item of the next single game; the server draws it.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_SINGLERANDOMITEMSAVE()
		{
			BeginSingleModeRequest(EnumList.eWEBCOMM.GAME_SINGLE_SINGLERANDOMITEMSAVE);
		}

		/// <summary>
		/// The result of a regular-season game: the game of the schedule and both scores.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_PENNANTRACERESULTSAVE()
		{
			WriteSingleResult(EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACERESULTSAVE);
		}

		/// <summary>
		/// The result of a post-season game, sent as the regular-season one, its game the post season's.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_POSTSEASONRESULTSAVE()
		{
			WriteSingleResult(EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONRESULTSAVE);
		}

		private void WriteSingleResult(EnumList.eWEBCOMM eType)
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("single_mode_idx");
			writer.Write(PennantData.GetInstance().m_stSchedule.myLeague);
			writer.WritePropertyName("game_count");
			writer.Write(eType == EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONRESULTSAVE ? PennantData.GetInstance().m_stPostSeason.nGame : Util.Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game));
			writer.WritePropertyName("my_team_score");
			writer.Write(GetSendParamInt((int)Net_Data.eSendParam.Team_Score));
			writer.WritePropertyName("enemy_team_score");
			writer.Write(GetSendParamInt((int)Net_Data.eSendParam.Rival_Score));

			writer.WriteObjectEnd();

			BeginModeRequest(eType, strWeb);
		}

		/// <summary>
		/// The post-season schedule the client drew, as "a,b,c".
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_POSTSEASONSCHEDULESAVE()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("single_mode_idx");
			writer.Write(PennantData.GetInstance().m_stSchedule.myLeague);
			writer.WritePropertyName("schedule");
			writer.Write(string.Join(",", Net_Data.GetInstance().m_stSingleScheduleData.ConvertAll(n => n.ToString()).ToArray()));

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONSCHEDULESAVE, strWeb);
		}

		public void Web_MakePost_GAME_SINGLE_PLAYERRECORD()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("single_mode_idx");
			writer.Write(PennantData.GetInstance().m_stSchedule.myLeague);
			writer.WritePropertyName("year");
			writer.Write(PennantData.GetInstance().m_stSchedule.myYear);

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_SINGLE_PLAYERRECORD, strWeb);
		}

		/// <summary>
		/// Starts the season over from the first year. Sent with the item when it comes from the
		/// item menu, as GAME_SINGLE_SEASONRESET is.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_YEARRESET()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("single_mode_idx");
			writer.Write(PennantData.GetInstance().m_stSchedule.myLeague);
			if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
			{
				writer.WritePropertyName("item_idx");
				writer.Write(112);
			}

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_SINGLE_YEARRESET, strWeb);
		}

		/// <summary>
		/// Pays for auto-play of the rest of the game, at the price of the inning being played.
		/// </summary>
		public void Web_MakePost_SINGLE_INGAMEAUTO()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			WriteInGameInning(writer);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.SINGLE_INGAMEAUTO, strWeb);
		}

		/// <summary>
		/// Pays for skipping to the end of the game, at the price of the inning being played.
		/// </summary>
		public void Web_MakePost_GAME_SKIPCHECK()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			WriteInGameInning(writer);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_SKIPCHECK, strWeb);
		}

		/// <summary>
		/// The player leaves the game being played.
		/// </summary>
		public void Web_MakePost_GAME_GAMEOUT()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("game_mode");
			writer.Write((int)Director.MenuDirector.GetInstance().m_nGameMode);
			WriteChallengeStage(writer);

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_GAMEOUT, strWeb);
		}

		//-------------------------------------------------------------------------
		// Home-run derby

		/// <summary>
		/// The derby's state for the mode chosen (single or battle), or for the challenge stage.
		/// </summary>
		public void Web_MakePost_GAME_HOMERUN_GAMEINFO()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("select_mode");
			writer.Write((int)Director.MenuDirector.GetInstance().m_eSelectMode);
			WriteChallengeStage(writer);

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO, strWeb);
		}

		/// <summary>
		/// Starts a derby game with the batter HomerunPage chose: his card, the friend who lent
		/// him (-1 for the player's own) and the random item.
		/// </summary>
		public void Web_MakePost_GAME_HOMERUN_START()
		{
			Director.MenuDirector director = Director.MenuDirector.GetInstance();

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("player_idx");
			writer.Write(director.m_nHomerunPlayer == null ? -1 : director.m_nHomerunPlayer.Index);
			writer.WritePropertyName("friend_account_idx");
			writer.Write(director.m_nBatNum);
			writer.WritePropertyName("random_item");
			writer.Write(director.m_nHomerunRandomIdx);
			WriteChallengeStage(writer);

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_HOMERUN_START, strWeb);
		}

		/// <summary>
		/// The end of a derby game: the score, the gold picked up and the hit judgements.
		/// </summary>
		public void Web_MakePost_GAME_HOMERUN_END()
		{
			GameManager.HRBattleManager hr = GameManager.HRBattleManager.GetInstance();

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("score");
			writer.Write(hr.hrScore.GetNowScore());
			writer.WritePropertyName("game_get_gold");
			writer.Write(hr.hrScore.GetgetGold());
			writer.WritePropertyName("greate_count");
			writer.Write(hr.iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_GOOD1]);
			writer.WritePropertyName("perfect_count");
			writer.Write(hr.iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_PERFECT]);
			writer.WritePropertyName("combo_count");
			writer.Write(hr.iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_SWING]);
			writer.WritePropertyName("fever_count");
			writer.Write(hr.iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_FEVER]);
			writer.WritePropertyName("critical_count");
			writer.Write(hr.iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_CRITICAL]);
			writer.WritePropertyName("mission_count");
			writer.Write(hr.iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_HOMERUN]);
			WriteChallengeStage(writer);

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_HOMERUN_END, strWeb);
		}

		/// <summary>
		/// Asks for the computer-run opponent of a derby battle: the first of the random list
		/// Web_LeagueMatching found non-empty, which is taken out of the list.
		/// </summary>
		public void Web_MakePost_GAME_HOMERUN_AIINFO()
		{
			Net_Data data = Net_Data.GetInstance();
			int nOther = -1;
			if(data.m_RandomHomerunList.Count > 0)
			{
				nOther = data.m_RandomHomerunList[0].nIndex;
				data.m_RandomHomerunList.RemoveAt(0);
			}

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("other_account_idx");
			writer.Write(nOther);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_HOMERUN_AIINFO, strWeb);
		}

		public void Web_MakePost_GAME_HOMERUN_PRODUCTINFO()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.GAME_HOMERUN_PRODUCTINFO);
		}

		/// <summary>
		/// Buys the uniform HomerunShop_Uniform chose (m_nHomerunEquipBuy: index, locked 0/1).
		/// </summary>
		public void Web_MakePost_GAME_HOMERUN_EQUIPMENTBUY()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("equipment_idx");
			writer.Write(Net_Data.GetInstance().m_nHomerunEquipBuy[0]);
			writer.WritePropertyName("lock_flag");
			writer.Write(Net_Data.GetInstance().m_nHomerunEquipBuy[1]);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_HOMERUN_EQUIPMENTBUY, strWeb);
		}

		/// <summary>
		/// Puts on the uniform HomerunShop_Uniform chose.
		/// </summary>
		public void Web_MakePost_GAME_HOMERUN_EQUIP()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("equipment_idx");
			writer.Write(Net_Data.GetInstance().m_nHomerunEquipBuy[0]);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_HOMERUN_EQUIP, strWeb);
		}

		/// <summary>
		/// Raises one of the derby batter's abilities (m_nHomerunLevelType, 1 based) for the
		/// price HomerunUpPopup showed.
		/// </summary>
		public void Web_MakePost_GAME_HOMERUN_LEVELENCHANT()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("level_type");
			writer.Write(Net_Data.GetInstance().m_nHomerunLevelType);
			writer.WritePropertyName("price");
			writer.Write(Net_Data.GetInstance().m_nHomerunLevelPrice);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_HOMERUN_LEVELENCHANT, strWeb);
		}

		public void Web_MakePost_ITEM_HOMERUNITEMROULETTE()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.ITEM_HOMERUNITEMROULETTE);
		}

		public void Web_MakePost_ITEM_HOMERUNMERCENARYROULETTE()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.ITEM_HOMERUNMERCENARYROULETTE);
		}

		public void Web_MakePost_GAME_FRIENDBATTERLIST()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.GAME_FRIENDBATTERLIST);
		}

		/// <summary>
		/// The friend whose batter was chosen (MenuDirector.m_nBatNum).
		/// </summary>
		public void Web_MakePost_GAME_FRIENDBATTERDETAILINFO()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("friend_account_idx");
			writer.Write(Director.MenuDirector.GetInstance().m_nBatNum);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_FRIENDBATTERDETAILINFO, strWeb);
		}

		public void Web_MakePost_GAME_FRIENDBATTERUSELIST()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.GAME_FRIENDBATTERUSELIST);
		}

		//-------------------------------------------------------------------------
		// Card battle

		public void Web_MakePost_GAME_BATTLE_BASICINFO()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.GAME_BATTLE_BASICINFO);
		}

		/// <summary>
		/// Starts the card battle against the opponent Menu_BattleVs shows: m_sendparam holds
		/// his account and the three items (0/1).
		/// </summary>
		public void Web_MakePost_GAME_BATTLE_START()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("other_account_idx");
			writer.Write(GetSendParamInt(0));
			writer.WritePropertyName("item1");
			writer.Write(GetSendParamInt(1));
			writer.WritePropertyName("item2");
			writer.Write(GetSendParamInt(2));
			writer.WritePropertyName("item3");
			writer.Write(GetSendParamInt(3));
			writer.WritePropertyName("skill_idx");
			writer.Write(Net_Data.GetInstance().m_NetCB_nMySkill);
			WriteChallengeStage(writer);

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_BATTLE_START, strWeb);
		}

		/// <summary>
		/// The player takes over the simulated card battle.
		/// </summary>
		public void Web_MakePost_GAME_BATTLE_JOIN()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("safety_code");
			writer.Write(Net_Data.GetInstance().m_CardBattle_nSafety_code);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_BATTLE_JOIN, strWeb);
		}

		/// <summary>
		/// The end of a card battle: both scores as CB_Manager left them in m_sendparam.
		/// </summary>
		public void Web_MakePost_GAME_BATTLE_END()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("safety_code");
			writer.Write(Net_Data.GetInstance().m_CardBattle_nSafety_code);
			writer.WritePropertyName("my_team_score");
			writer.Write(GetSendParamInt(6));
			writer.WritePropertyName("enemy_team_score");
			writer.Write(GetSendParamInt(7));
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_BATTLE_END, strWeb);
		}

		/// <summary>
		/// The record of the card battle that ended, as CB_Manager left it in m_sendparam: the
		/// reward cards won (1 to 5, one 0/1 each), the scores, the players who earned game points
		/// and the points (6 to 10).
		/// </summary>
		public void Web_MakePost_GAME_BATTLE_PLAYERRECORD()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("safety_code");
			writer.Write(Net_Data.GetInstance().m_CardBattle_nSafety_code);
			writer.WritePropertyName("reward_card");
			writer.Write(string.Format("{0},{1},{2},{3},{4}", GetSendParamInt(1), GetSendParamInt(2), GetSendParamInt(3), GetSendParamInt(4), GetSendParamInt(5)));
			writer.WritePropertyName("my_team_score");
			writer.Write(GetSendParamInt(6));
			writer.WritePropertyName("enemy_team_score");
			writer.Write(GetSendParamInt(7));
			writer.WritePropertyName("batter_record_count");
			writer.Write(GetSendParamInt(8));
			writer.WritePropertyName("picher_record_count");
			writer.Write(GetSendParamInt(9));
			writer.WritePropertyName("game_get_gold");
			writer.Write(GetSendParamInt(10));
			WriteChallengeStage(writer);

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_BATTLE_PLAYERRECORD, strWeb);
		}

		public void Web_MakePost_GAME_BATTLE_HISTORY()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.GAME_BATTLE_HISTORY);
		}

		/// <summary>
		/// Levels up the skill Menu_PopupLevelup shows (type in m_sendparam[0]).
		/// </summary>
		public void Web_MakePost_GAME_BATTLE_SKILLLEVELUP()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("skill_type");
			writer.Write(GetSendParamInt(0));
			writer.WritePropertyName("skill_idx");
			writer.Write(Net_Data.GetInstance().m_NetCB_nLevelupSkillindex);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_BATTLE_SKILLLEVELUP, strWeb);
		}

		/// <summary>
		/// Equips (or takes off, when it is on) the skill Menu_BattleVsItem chose: type and index
		/// in m_sendparam 0 and 1.
		/// </summary>
		public void Web_MakePost_GAME_BATTLE_SKILLEQUIP()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("skill_type");
			writer.Write(GetSendParamInt(0));
			writer.WritePropertyName("skill_idx");
			writer.Write(GetSendParamInt(1));
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_BATTLE_SKILLEQUIP, strWeb);
		}

		/// <summary>
		/// Buys the skill Menu_BattleVsItem chose: type, index, and 1 when the player is below the
		/// skill's buying level (the cash price).
		/// </summary>
		public void Web_MakePost_GAME_BATTLE_SKILLBUY()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("skill_type");
			writer.Write(GetSendParamInt(0));
			writer.WritePropertyName("skill_idx");
			writer.Write(GetSendParamInt(1));
			writer.WritePropertyName("cash_flag");
			writer.Write(GetSendParamInt(2));
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_BATTLE_SKILLBUY, strWeb);
		}

		public void Web_MakePost_GAME_BATTLE_RANDOMITEMSAVE()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.GAME_BATTLE_RANDOMITEMSAVE);
		}

		public void Web_MakePost_GAME_BATTLE_CARDBATTLEGAMESTART()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("safety_code");
			writer.Write(Net_Data.GetInstance().m_CardBattle_nSafety_code);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_BATTLE_CARDBATTLEGAMESTART, strWeb);
		}

		/// <summary>
		/// Whether the player pays to keep his winning streak if he loses (1) or not (0).
		/// </summary>
		public void Web_MakePost_GAME_BATTLE_KEEPWINNINGSTREAK()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("keep_flag");
			writer.Write(Net_Data.GetInstance().m_NetCB_nLoseCWinAvtive);
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_BATTLE_KEEPWINNINGSTREAK, strWeb);
		}

		public void Web_MakePost_GAME_EVENTBATTLE_START()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.GAME_EVENTBATTLE_START);
		}

		public void Web_MakePost_GAME_EVENTBATTLE_REWARDSTATE()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.GAME_EVENTBATTLE_REWARDSTATE);
		}

		/// <summary>
		/// The league opponent of a card battle. A ranking entry names him (team index, or nick and
		/// SNS id for a friend, with m_send_BattleMatchingtype 1); automatic matching
		/// (m_Send_BattleOtherIndex -1, type 0) takes the first of the random list instead.
		/// </summary>
		public void Web_MakePost_RANK_BATTLELEAGUEMATCHING()
		{
			Net_Data data = Net_Data.GetInstance();
			int nOther = data.m_Send_BattleOtherIndex;
			if(nOther < 0 && data.m_send_BattleMatchingtype == 0 && data.m_RandomBattleList.Count > 0)
			{
				nOther = data.m_RandomBattleList[0].nIndex;
				data.m_nBattleMatchingIndex = nOther;
				data.m_RandomBattleList.RemoveAt(0);
			}

			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);

			writer.WritePropertyName("matching_type");
			writer.Write(data.m_send_BattleMatchingtype);
			writer.WritePropertyName("other_account_idx");
			writer.Write(nOther);
			writer.WritePropertyName("other_sns_idx");
			writer.Write(data.m_strSend_OtherSnsIdx ?? string.Empty);
			writer.WritePropertyName("other_nickname");
			writer.Write(data.m_strSend_OtherNick ?? string.Empty);
			writer.WritePropertyName("refresh_flag");
			writer.Write(data.m_Send_BattleReflash);

			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.RANK_BATTLELEAGUEMATCHING, strWeb);
		}

		/// <summary>
		/// Refills the random opponents of the mode Web_LeagueMatching matches for (m_sendparam[0]:
		/// 2 the card-battle league, else the derby).
		/// </summary>
		public void Web_MakePost_GAME_RANDOMUSERLIST()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("mode");
			writer.Write(GetSendParamInt(0));
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_RANDOMUSERLIST, strWeb);
		}

		//-------------------------------------------------------------------------
		// PvP

		/// <summary>
		/// The PvP game both players are ready for starts: its kind (the game mode set for it) and
		/// the items chosen.
		/// </summary>
		public void Web_MakePost_GAME_PVPSTART()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("game_mode");
			writer.Write((int)Director.MenuDirector.GetInstance().m_nGameMode);
			writer.WritePropertyName("use_item");
			writer.Write(GetGameItemList());
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_PVPSTART, strWeb);
		}

		/// <summary>
		/// The end of a PvP game: both scores (m_sendparam Team_Score and Rival_Score).
		/// </summary>
		public void Web_MakePost_GAME_PVPEND()
		{
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			WritePublicPacket(writer);
			writer.WritePropertyName("game_mode");
			writer.Write((int)Director.MenuDirector.GetInstance().m_nGameMode);
			writer.WritePropertyName("my_team_score");
			writer.Write(GetSendParamInt((int)Net_Data.eSendParam.Team_Score));
			writer.WritePropertyName("enemy_team_score");
			writer.Write(GetSendParamInt((int)Net_Data.eSendParam.Rival_Score));
			writer.WriteObjectEnd();

			BeginModeRequest(EnumList.eWEBCOMM.GAME_PVPEND, strWeb);
		}

		/// <summary>
		/// The player left the PvP room he had invited a friend to: the invitation is withdrawn.
		/// </summary>
		public void Web_MakePost_GAME_PVPREQUESTCANCEL()
		{
			BeginModeRequestPublicOnly(EnumList.eWEBCOMM.GAME_PVPREQUESTCANCEL);
		}
	}
}
