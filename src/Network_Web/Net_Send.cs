/*
 * Builds the JSON bodies for the single-season (pennant race), golden glove, middle-purpose and
 * challenge-mode web requests, and posts each one through WWWNetworkManager. Every builder follows
 * the same path. It opens a JSON object, writes the shared header fields through
 * WritePublicPacket, adds its own fields from singletons such as PennantData, Net_Data and
 * HRBattleManager, and hands the text to BeginRequest with Net_Recv's callback. The pennant-race
 * creator and the challenge-end builders also change shared game state while they build the body.
 * Those changes include rankings, player records, the pitcher rotation, effect flags and
 * achievement progress, and all of them happen before the request is sent.
 */
using System;
using System.Text;

using Data_Base;
using LitJson;

namespace Network_Web
{
	public partial class Net_Send
	{
		/// <summary>
		/// Writes the fields that every request in this class starts with. Callers must have opened
		/// the JSON object first, because these fields are written into it as properties.
		/// </summary>
		private void WritePublicPacket(JsonWriter writer)
		{
			Network.CPacketProcessWeb.GetInstance().WritePublicPacket(writer);
		}
		
		/// <summary>
		/// Creates a new pennant-race season on the server. It first makes the previous-season
		/// ranking a permutation with no shared ranks and joins it into a comma-separated string.
		/// It then clears the user team's batting and pitching records, reloads the schedule table,
		/// and posts the difficulty, game count, ranking, league state and a locale-specific
		/// schedule index.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_PENNANTRACECREATE()
		{
			int i = 0;
			int j = 0;
			string beforseasonRank = string.Empty;
			int nConut = 0;

			// One counter per rank. Every BeforeSeasonRanking value must lie in 0..9, because the
			// array has ten slots.
			int[] rank = new int[10];

			Array.Clear(rank, 0, 10);

			// Counts how many teams hold each previous-season rank.
			for(i = 0; i < PennantData.GetInstance().m_stSchedule.m_nMaxTeam; i++)
			{
				rank[PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking[i]] ++;
			}

			// Resolves tied ranks one team at a time. Example with three teams ranked [0,0,2]: the
			// counts are [2,0,1]. At i=0 the lowest free rank is 1, so the first team holding rank
			// 0 becomes rank 1. That gives [1,0,2] with counts [1,1,1], and the rescan finds no
			// more ties.
			for(i = 0; i< PennantData.GetInstance().m_stSchedule.m_nMaxTeam; i++)
			{
				if(rank[i] > 1)
				{
					int index = 0;

					// Finds the lowest rank that no team currently holds. The duplicate team is
					// moved to that rank.
					for(index = 0; index < PennantData.GetInstance().m_stSchedule.m_nMaxTeam; index++)
					{
						if(rank[index] == 0)
							break;
					}

					// Moves only the first team found with the tied rank i. Any further ties are
					// handled on later passes.
					for(int k = 0; k < PennantData.GetInstance().m_stSchedule.m_nMaxTeam; k++)
					{
						if(i == PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking[k])
						{
							PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking[k] = index;
							break;
						}
					}

					rank[index] ++;
					rank[i] --;

					// Setting i to -1 makes the loop's increment restart the scan at rank 0.
					// Earlier ranks are checked again after each move.
					i = -1;
				}

				// The counter grows on every pass, tie or not. The whole resolution therefore
				// stops after about a hundred passes even if ties remain.
				nConut ++;
				if(nConut > 100)
					break;
			}

			// Joins the resolved ranking in team order. The [1,0,2] example becomes "1,0,2", which
			// is sent later as before_season_rank.
			for(i = 0; i < PennantData.GetInstance().m_stSchedule.m_nMaxTeam; i++)
			{
				if(i == 0)
				{
					beforseasonRank = string.Format("{0}", PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking[i]);
				}
				else
				{
					beforseasonRank = string.Format("{0},{1}", beforseasonRank, PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking[i]);			
				}
			}

			//MyTeamPlayerClear
			Data_Base.TeamInfo cMyTeam = Data_Base.PlayerData.GetInstance().m_LeagueTeam[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx];
			// Clears 16 consecutive batting record slots for every batter on the user's team,
			// starting at BATTING_PA.
			for(i = 0; i < cMyTeam.m_tblBI.Length; i++)
			{
				for(j = 0; j < 16; j++)
				{
					cMyTeam.m_tblBI[i].m_Record[j + (int)EnumList.ePLAYER_RECORD.BATTING_PA] = 0;
				}
			}

			// Clears 17 consecutive pitching record slots for every pitcher, starting at
			// PITCH_WIN.
			for(i = 0; i < cMyTeam.m_tblPI.Length; i++)
			{
				for(j = 0; j < 17; j++)
				{
					cMyTeam.m_tblPI[i].m_Record[j + (int)EnumList.ePLAYER_RECORD.PITCH_WIN] = 0;
				}
			}

			// The state is 1 only while the body is built, so team_league_state goes out as 1. It
			// is set back to 0 once the object is closed.
			Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 1;

			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();


			WritePublicPacket(writer);
			// The name is written here, but its value is only written after the schedule work
			// below. None of those lines write JSON, so the pair stays intact. Keep it that way if
			// code is added in between.
			writer.WritePropertyName("max_game_count");            

			// Saves a copy of the resolved ranking only the first time. Later calls reuse that
			// saved copy rather than the ranking just computed.
			if(PennantData.GetInstance().m_arrBeforeSeasonRank == null)
			{
				PennantData.GetInstance().m_arrBeforeSeasonRank = new int[PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking.Length];

				Array.Copy(PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking, PennantData.GetInstance().m_arrBeforeSeasonRank, PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking.Length);
			}

			// LoadTable(-1) runs between saving the ranking and the length check below. The check
			// decides whether the saved ranking is put back.
			PennantData.GetInstance().m_stSchedule.LoadTable(-1);

			PennantData.GetInstance().m_stSchedule.myTeam = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;

			// If the lengths match, the saved array itself is assigned rather than a copy. Later
			// writes to BeforeSeasonRanking therefore also change m_arrBeforeSeasonRank.
			if(PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking.Length == PennantData.GetInstance().m_arrBeforeSeasonRank.Length)
			{
				PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking = PennantData.GetInstance().m_arrBeforeSeasonRank;
			}
			else
			{
				// If the team count differs, the league team array is rebuilt at m_nMaxTeam
				// entries. Only the user's team is carried over, at its own index.
				Data_Base.TeamInfo cMy = new Data_Base.TeamInfo();

				cMy =  Data_Base.PlayerData.GetInstance().m_LeagueTeam[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx];

				Data_Base.PlayerData.GetInstance().m_LeagueTeam = new Data_Base.TeamInfo[PennantData.GetInstance().m_stSchedule.m_nMaxTeam];

				Data_Base.PlayerData.GetInstance().m_LeagueTeam[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx] = cMy;	
			}

			// The single-mode level serves two purposes. It indexes the per-level game counts
			// here, and it is also sent as "difficult".
			int gameMax = Net_Data.GetInstance().m_nSingleLevel;

			int nGameMax = PennantData.GetInstance().m_stSchedule.m_nMaxGoldendGloveWeeks[gameMax];
			writer.Write(nGameMax);

			writer.WritePropertyName("difficult");
			writer.Write(Net_Data.GetInstance().m_nSingleLevel);

			writer.WritePropertyName("before_season_rank");
			writer.Write(beforseasonRank);
			writer.WritePropertyName("team_league_state");
			writer.Write(TeamLeagueData.GetInstance().m_stTeamLeagueData.nState);

			int nSchedule_idx = 0;
			
			// The schedule index is chosen by locale. kr, tw and jp use entries 0, 1 and 2, and
			// any other locale uses entry 3, so m_listSingleVersions needs at least four entries.
			if(Game_Setting.Get_Local() == "kr")
			{
				nSchedule_idx = SingleTeamData.GetInstance().m_listSingleVersions[0];		
			}
			
			else if(Game_Setting.Get_Local() == "tw")
			{
				nSchedule_idx = SingleTeamData.GetInstance().m_listSingleVersions[1];
			}
			
			else if(Game_Setting.Get_Local() == "jp")
			{
				nSchedule_idx = SingleTeamData.GetInstance().m_listSingleVersions[2];
			}
			
			else
			{
				nSchedule_idx = SingleTeamData.GetInstance().m_listSingleVersions[3];
			}
			
			
			writer.WritePropertyName("schedule_idx");
			writer.Write(nSchedule_idx);
			
			writer.WriteObjectEnd();
			TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 0;
			// The same eWEBCOMM value picks the URL and is passed along with the request. The
			// response comes back through Net_Recv's shared WWWCallbackDelegate.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACECREATE), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACECREATE, 3, 10);
		}
		
		/// <summary>
		/// Asks the server for the season reward, using the user's own team's previous-season rank.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_SEASONREWARD()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
			writer.WritePropertyName("single_mode_idx");
			writer.Write(Data_Base.PennantData.GetInstance().m_stSchedule.myLeague);

			writer.WritePropertyName("season_rank");
			// Stored ranks start at 0 and the server gets a 1-based rank. A stored rank of 0 is
			// sent as season_rank 1.
			writer.Write(Data_Base.PennantData.GetInstance().m_stSchedule.BeforeSeasonRanking[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx] + 1);

			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_SINGLE_SEASONREWARD), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_SINGLE_SEASONREWARD, 3, 10);
		}
		
		/// <summary>
		/// Sends only the common header fields.
		/// </summary>
		public void Web_MakePost_GAME_ENERGYCHECK()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
			
			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_ENERGYCHECK), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_ENERGYCHECK, 3, 10);
		}
		
		/// <summary>
		/// Requests a season reset for the current league.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_SEASONRESET()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
			writer.WritePropertyName("single_mode_idx");
			writer.Write(Data_Base.PennantData.GetInstance().m_stSchedule.myLeague);

			// item_idx is added only when the current view mode is ITEM. Otherwise the body
			// carries only the header and single_mode_idx.
			if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
			{
				writer.WritePropertyName("item_idx");
				writer.Write(97);
			}
			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET, 3, 10);
		}
		
		/// <summary>
		/// Claims golden glove rewards for every category in which the user's team holds first
		/// place. It also records those categories in Net_Data as a comma-separated list and a
		/// count.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_GOLDENGLOVEREWARD()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
			writer.WritePropertyName("single_mode_idx");
			writer.Write(Data_Base.PennantData.GetInstance().m_stSchedule.myLeague);

			// The list and count are reset first, so each call reflects only this scan and does
			// not add to an earlier one.
			Net_Data.GetInstance().m_strGolden = string.Empty;
			Net_Data.GetInstance().m_nGoldenCnt = 0;

			// Ten categories are scanned, so m_stGoldenGloveRank must have at least ten entries.
			// Each category whose rank[0] team is the user's team is claimed. For example, if the
			// user wins categories 0 and 3, m_strGolden becomes "1,4", m_nGoldenCnt becomes 2, and
			// the keys golden_type1 and golden_type4 are written.
			for(int i = 0; i < 10; i ++)
			{
				if(Net_Data.GetInstance().m_stGoldenGloveRank[i].rank[0].nTeam == UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
				{
					Net_Data.GetInstance().m_nGoldenCnt ++;

					if(Net_Data.GetInstance().m_strGolden == string.Empty)
					{
						Net_Data.GetInstance().m_strGolden = string.Format("{0}", i + 1);
					}
					else
					{
						Net_Data.GetInstance().m_strGolden = string.Format("{0},{1}", Net_Data.GetInstance().m_strGolden, i + 1);
					}


					// The key and value both carry the 1-based category number. If no category
					// matches, the body has only the header and single_mode_idx.
					writer.WritePropertyName(string.Format("golden_type{0}", i + 1));
					writer.Write(i + 1);
				}


			}


			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_SINGLE_GOLDENGLOVEREWARD), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_SINGLE_GOLDENGLOVEREWARD, 3, 10);
		}
		
		/// <summary>
		/// Reports the middle-purpose setting for the current league.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_MIDDLEPURPOSEINFO()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
			writer.WritePropertyName("setting_flag");
			
			int value = Director.MenuDirector.GetInstance().m_nMiddlePurpose;
			// Any value at or above GIVEUP is sent as SUCCESS, so the server never receives GIVEUP
			// or anything past it.
			if(value >= (int)EnumList.eMIDDLEPURPOSE.GIVEUP)
				value = (int)EnumList.eMIDDLEPURPOSE.SUCCESS;
			
			writer.Write(value);
			
			
			writer.WritePropertyName("single_mode_idx");
			writer.Write(Data_Base.PennantData.GetInstance().m_stSchedule.myLeague);
			
			
			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEINFO), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEINFO, 3, 10);
		}
		
		/// <summary>
		/// Claims the middle-purpose reward for the current league.
		/// </summary>
		public void Web_MakePost_GAME_SINGLE_MIDDLEPURPOSEREWARD()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
			
			writer.WritePropertyName("single_mode_idx");
			writer.Write(Data_Base.PennantData.GetInstance().m_stSchedule.myLeague);
			
			
			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEREWARD), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEREWARD, 3, 10);
		}
		
		//CHALLENGE MODE
		public void Web_MakePost_GAME_CHALLENGE_CHALLENGEMODEBASICINFO()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
		
			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO, 3, 10);
		}
		/// <summary>
		/// Requests details for the challenge world held in m_nChallengeWorldIdx.
		/// </summary>
		public void Web_MakePost_GAME_CHALLENGE_CHALLENGEMODEDETAILINFO()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
			
			writer.WritePropertyName("world_idx");
			writer.Write(Net_Data.GetInstance().m_nChallengeWorldIdx);
			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEDETAILINFO), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEDETAILINFO, 3, 10);
		}
		
		/// <summary>
		/// Requests the challenge list of app friends for the current world.
		/// </summary>
		public void Web_MakePost_GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);

			
			// A signed-in user sends a comma-separated list of friend IDs, skipping friends that
			// are blocked or lack DeviceSupport. The list is an empty string if none qualify. A
			// guest sends the number 0 instead of a string.
			if(!Director.MenuDirector.GetInstance().m_bGuest)
			{
				string tempSns_idx        = string.Empty;

				for(int i = 0; i < SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.NumAppFriends; i++)
				{
					if(!(SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList[i].Block) && (SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList[i].DeviceSupport))
					{
						if(tempSns_idx == string.Empty)
						{

							tempSns_idx = string.Format("{0}", SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList[i].ID);
						}
						else
						{

							tempSns_idx = string.Format("{0},{1}", tempSns_idx, SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList[i].ID);
						}
					}
				}
				writer.WritePropertyName("sns_idx");
				writer.Write(tempSns_idx);
			}
			else
			{
				writer.WritePropertyName("sns_idx");
				writer.Write(0);
			}
			writer.WritePropertyName("world_idx");
			writer.Write(Net_Data.GetInstance().m_nChallengeWorldIdx);
			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST, 3, 10);
		}
		
		/// <summary>
		/// Reports the end of a challenge stage. It sends the safety code, the clear and star
		/// flags, and result fields that depend on the game type. It then updates star and open
		/// effect flags and achievement progress from the stars earned.
		/// </summary>
		public void Web_MakePost_GAME_CHALLENGE_CHALLENGEMODEEND()
		{
            // The previous world's entry is read below. If m_nChallengeWorldIdx is 0 or less, the
            // method returns without sending anything.
            int beforeStageNum = Net_Data.GetInstance().m_nChallengeWorldIdx - 1;
            if (beforeStageNum < 0) return;

			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
			
			writer.WritePropertyName("safety_code");
			writer.Write(Net_Data.GetInstance().m_Challenge_nSafety_code);
			
			writer.WritePropertyName("first_flag");
			writer.Write(Net_Data.GetInstance().m_nChallengeFirst);
			writer.WritePropertyName("clear_stage");

            // clear_stage is sent as 0 while the previous world has no stars. Otherwise it is the
            // current stage.
            if (Net_Data.GetInstance().m_stChallengeWorld[beforeStageNum].nWorldStar <= 0)
            {
                writer.Write(0);
            }
            else
            {
                writer.Write(Net_Data.GetInstance().m_nChallengeCur);
            }

			writer.WritePropertyName("first_star_flag");			
			writer.Write( (Net_Data.GetInstance().m_bChallengeComp[0]) ? 1 : 0 );
			writer.WritePropertyName("second_star_flag");
			writer.Write( (Net_Data.GetInstance().m_bChallengeComp[1]) ? 1 : 0 );
			writer.WritePropertyName("last_star_flag");
			writer.Write( (Net_Data.GetInstance().m_bChallengeComp[2]) ? 1 : 0 );

			// Normalizes the game type before it is used. A type of 0 becomes Sim_1_9 and anything
			// above 4 becomes Sim_3_1. The new value is written back into m_sendparam[0], so every
			// later parse here, and any other reader, sees it.
			if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == 0)
				Net_Data.GetInstance().m_sendparam[0] = ((int)EnumList.eGAME_TYPE.Sim_1_9).ToString();
			
			else if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) > 4)
				Net_Data.GetInstance().m_sendparam[0] = ((int)EnumList.eGAME_TYPE.Sim_3_1).ToString();
			
			writer.WritePropertyName("game_type");
			writer.Write(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]));

			writer.WritePropertyName("world_idx");
			writer.Write(Net_Data.GetInstance().m_nChallengeWorldIdx);
			
			// In Sim_1_9 the inning, full count mode and scores are taken as stored strings from
			// m_sendparam 1, 2, 4 and 5. They are written as JSON strings, while the Sim_3_1
			// branch converts its values to integers.
			if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == (int)EnumList.eGAME_TYPE.Sim_1_9)
			{
				writer.WritePropertyName("inning");
				writer.Write(Net_Data.GetInstance().m_sendparam[1]);
				
				writer.WritePropertyName("full_count_mode");
				writer.Write(Net_Data.GetInstance().m_sendparam[2]);
				
				writer.WritePropertyName("my_team_score");
				writer.Write(Net_Data.GetInstance().m_sendparam[4]);			
				
				writer.WritePropertyName("enemy_team_score");			
				writer.Write(Net_Data.GetInstance().m_sendparam[5]);
				
				if(!Director.MenuDirector.GetInstance().m_bTutorial)
				{
					// Outside the tutorial, the starting pitcher rotates through slots 0..4. For
					// example, slot 4 becomes 5 and wraps to 0. The new slot is stored on the team
					// before it is sent, and a pitcher stamina update request is started at the
					// same point.
					int pitcherSlot = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().PitcherStartingSlot + 1;
					if(pitcherSlot >= 5)
						pitcherSlot = 0;
					
					Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().PitcherStartingSlot = pitcherSlot;
					
					writer.WritePropertyName("next_pitcher_starting_slot");
					writer.Write(pitcherSlot);
					
					Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_UPDATEPITCHERSTAMINA);
				}
				else
				{
					// In the tutorial the rotation is left unchanged and slot 0 is reported.
					writer.WritePropertyName("next_pitcher_starting_slot");
					writer.Write(0);
				}
			}
			else if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == (int)EnumList.eGAME_TYPE.Sim_3_1)
			{			
				writer.WritePropertyName("my_team_score");
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[6]));			
				
				writer.WritePropertyName("enemy_team_score");			
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[7]));
				
				writer.WritePropertyName("batter_record_count");
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[8]));
				writer.WritePropertyName("picher_record_count");
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[9]));
				
				writer.WritePropertyName("game_get_gold");
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[10]));
			}

			else if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == (int)EnumList.eGAME_TYPE.SINGLEBATTING || System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == (int)EnumList.eGAME_TYPE.SELECTBATTING)
			{
				
				// In network games the home and away battle scores are sent as my and enemy score.
				// Otherwise the enemy score is a fixed 100.
				if(Director.MenuDirector.GetInstance().m_networkGame != EnumList.NETWORKGAME.NONE)
				{
					writer.WritePropertyName("my_team_score");
					writer.Write(GameManager.HRBattleManager.GetInstance().Get_BattleScore(EnumList.eUSER_TEAM.HOME));			

					
					writer.WritePropertyName("enemy_team_score");			
					writer.Write(GameManager.HRBattleManager.GetInstance().Get_BattleScore(EnumList.eUSER_TEAM.AWAY));	
				}
				else
				{
					writer.WritePropertyName("my_team_score");
					writer.Write(GameManager.HRBattleManager.GetInstance().hrScore.GetNowScore());			
					
					writer.WritePropertyName("enemy_team_score");			
					writer.Write(100);
				}
			
				writer.WritePropertyName("game_get_gold");
				writer.Write(GameManager.HRBattleManager.GetInstance().hrScore.GetgetGold());
				
				// Each count is read from iJudgmentCount, indexed by its eHITRESULT value.
				writer.WritePropertyName("greate_count"); //JudgArray[8]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_GOOD1]);
				writer.WritePropertyName("perfect_count"); //JudgArray[6]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_PERFECT]);
				writer.WritePropertyName("combo_count"); //JudgArray[5]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_SWING]);
				writer.WritePropertyName("fever_count"); //JudgArray[0]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_FEVER]);
				writer.WritePropertyName("critical_count");  //JudgArray[1]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_CRITICAL]);
				writer.WritePropertyName("bonus_good"); //JudgArray[2]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_BONUS_GOOD1]);
				writer.WritePropertyName("bouns_great"); //JudgArray[3]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_BONUS_GREAT]);
				writer.WritePropertyName("bonus_perfect"); //JudgArray[4]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_BONUS_PERFECT]);
				writer.WritePropertyName("three_way_hit_count"); //JudgArray[9]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_3HIT]);
				writer.WritePropertyName("mission_count"); //JudgArray[7]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_HOMERUN]);
			}

			// Game types that match none of the branches above send only the common fields before
			// the object is closed.
			writer.WriteObjectEnd();

			// Both effect flags are cleared on every call. They are only set again below when the
			// first star was earned.
			Director.MenuDirector.GetInstance().m_bChallengeStarEffect = false;
			Director.MenuDirector.GetInstance().m_bChallengeOpenEffect = false;

			// All star bookkeeping depends on the first star, and it runs locally before the
			// request is sent.
			if(Net_Data.GetInstance().m_bChallengeComp[0] == true)
			{
				// nStar counts the earned stars, from 1 to 3 here.
				int nStar = ((Net_Data.GetInstance().m_bChallengeComp[0]) ? 1 : 0) + ((Net_Data.GetInstance().m_bChallengeComp[1]) ? 1 : 0) + ((Net_Data.GetInstance().m_bChallengeComp[2]) ? 1 : 0);

				// The star effect plays on a first clear or when nStar beats the stage's stored
				// star count. The achievement gains all stars on a first clear and only the
				// improvement otherwise. For example, with 1 stored star and 3 earned, it gains 2.
				if(Net_Data.GetInstance().m_nChallengeFirst == 1 || Net_Data.GetInstance().m_stChallengeStage[Net_Data.GetInstance().m_nChallengeCur].nStarCount < nStar)
				{
					
					Net_Data.GetInstance().m_nBeforStage = Net_Data.GetInstance().m_nChallengeCur;
					Director.MenuDirector.GetInstance().m_bChallengeStarEffect = true;
					
					if(Net_Data.GetInstance().m_nChallengeFirst == 1)
					{
						AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_CHALLENGE_STAR, nStar, 0);
					
					}
					else
					{
						AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_CHALLENGE_STAR, nStar - Net_Data.GetInstance().m_stChallengeStage[Net_Data.GetInstance().m_nChallengeCur].nStarCount, 0);

					}
				}
				
				// A first clear also turns on the open effect and adds one stage clear to the
				// achievement progress.
				if(Net_Data.GetInstance().m_nChallengeFirst == 1)
				{
					Director.MenuDirector.GetInstance().m_bChallengeOpenEffect = true;
					
					//clear count
					AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_CHALLENGE_STAGECLEAR, 1, 0);

				}
			}

			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEEND), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEEND, 3, 10);
		}
		
		/// <summary>
		/// Reports the end of a challenge-world stage. It uses the same game-type handling as the
		/// stage-end builder, but always reports the current stage as cleared, adds day_num, and
		/// does no star or achievement bookkeeping.
		/// </summary>
		public void Web_MakePost_GAME_CHALLENGE_CHALLENGEWORLDMODEEND()
		{
			//Send
			StringBuilder strWeb = new StringBuilder();
			JsonWriter writer = new JsonWriter(strWeb);
			writer.WriteObjectStart();
			
			WritePublicPacket(writer);
			
			writer.WritePropertyName("safety_code");
			writer.Write(Net_Data.GetInstance().m_Challenge_nSafety_code);
			
			writer.WritePropertyName("first_flag");
			writer.Write(Net_Data.GetInstance().m_nChallengeFirst);
			writer.WritePropertyName("clear_stage");
			writer.Write(Net_Data.GetInstance().m_nChallengeCur);
			
			writer.WritePropertyName("first_star_flag");			
			writer.Write( (Net_Data.GetInstance().m_bChallengeComp[0]) ? 1 : 0 );
			writer.WritePropertyName("second_star_flag");
			writer.Write( (Net_Data.GetInstance().m_bChallengeComp[1]) ? 1 : 0 );
			writer.WritePropertyName("last_star_flag");
			
			// When the stage's third mission_target equals 0, last_star_flag is sent as 1 whatever
			// the earned flag says.
			Data_Base.stCHALLENGE cChallecge = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[Net_Data.GetInstance().m_nChallengeCur];
			if(cChallecge.mission_target[2].Equals(0) )
				writer.Write(1);
			else
				writer.Write((Net_Data.GetInstance().m_bChallengeComp[2]) ? 1 : 0 );
			
			// Applies the same normalization as the stage-end builder. A type of 0 becomes
			// Sim_1_9, anything above 4 becomes Sim_3_1, and the value is written back into
			// m_sendparam[0].
			if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == 0)
				Net_Data.GetInstance().m_sendparam[0] = ((int)EnumList.eGAME_TYPE.Sim_1_9).ToString();
			
			else if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) > 4)
				Net_Data.GetInstance().m_sendparam[0] = ((int)EnumList.eGAME_TYPE.Sim_3_1).ToString();
			
			writer.WritePropertyName("game_type");
			writer.Write(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]));
			
			
			writer.WritePropertyName("world_idx");
			writer.Write(Net_Data.GetInstance().m_nChallengeWorldIdx);
			
			if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == (int)EnumList.eGAME_TYPE.Sim_1_9)
			{
				writer.WritePropertyName("inning");
				writer.Write(Net_Data.GetInstance().m_sendparam[1]);
				
				writer.WritePropertyName("full_count_mode");
				writer.Write(Net_Data.GetInstance().m_sendparam[2]);
				
				writer.WritePropertyName("my_team_score");
				writer.Write(Net_Data.GetInstance().m_sendparam[4]);			
				
				writer.WritePropertyName("enemy_team_score");			
				writer.Write(Net_Data.GetInstance().m_sendparam[5]);
				
				// Outside the tutorial, the starting pitcher rotates through slots 0..4 and a
				// stamina update is requested. In the tutorial slot 0 is sent.
				if(!Director.MenuDirector.GetInstance().m_bTutorial)
				{
					int pitcherSlot = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().PitcherStartingSlot + 1;
					if(pitcherSlot >= 5)
						pitcherSlot = 0;
					
					Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().PitcherStartingSlot = pitcherSlot;
					
					writer.WritePropertyName("next_pitcher_starting_slot");
					writer.Write(pitcherSlot);
					
					Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_UPDATEPITCHERSTAMINA);
				}
				else
				{
					writer.WritePropertyName("next_pitcher_starting_slot");
					writer.Write(0);
				}
			}
			else if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == (int)EnumList.eGAME_TYPE.Sim_3_1)
			{			
				writer.WritePropertyName("my_team_score");
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[6]));			
				
				writer.WritePropertyName("enemy_team_score");			
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[7]));
				
				writer.WritePropertyName("batter_record_count");
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[8]));
				writer.WritePropertyName("picher_record_count");
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[9]));
				
				writer.WritePropertyName("game_get_gold");
				writer.Write(System.Convert.ToInt32(Net_Data.GetInstance().m_sendparam[10]));
			}
			
			else if(System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == (int)EnumList.eGAME_TYPE.SINGLEBATTING || System.Int32.Parse(Net_Data.GetInstance().m_sendparam[0]) == (int)EnumList.eGAME_TYPE.SELECTBATTING)
			{
				
				// In network games the home and away battle scores are sent. Otherwise the user's
				// current score goes with a fixed enemy score of 100.
				if(Director.MenuDirector.GetInstance().m_networkGame != EnumList.NETWORKGAME.NONE)
				{
					int homeScore = GameManager.HRBattleManager.GetInstance().Get_BattleScore(EnumList.eUSER_TEAM.HOME);
					int awayScore = GameManager.HRBattleManager.GetInstance().Get_BattleScore(EnumList.eUSER_TEAM.AWAY);
					
					writer.WritePropertyName("my_team_score");
					writer.Write(homeScore);			
					
					writer.WritePropertyName("enemy_team_score");			
					writer.Write(awayScore);	
					
					
				}
				else
				{
					
					writer.WritePropertyName("my_team_score");
					writer.Write(GameManager.HRBattleManager.GetInstance().hrScore.GetNowScore());			
					
					writer.WritePropertyName("enemy_team_score");			
					writer.Write(100);
				}
				
				writer.WritePropertyName("game_get_gold");
				writer.Write(GameManager.HRBattleManager.GetInstance().hrScore.GetgetGold());
				
				writer.WritePropertyName("greate_count"); //JudgArray[8]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_GOOD1]);
				writer.WritePropertyName("perfect_count"); //JudgArray[6]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_PERFECT]);
				writer.WritePropertyName("combo_count"); //JudgArray[5]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_SWING]);
				writer.WritePropertyName("fever_count"); //JudgArray[0]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_FEVER]);
				writer.WritePropertyName("critical_count");  //JudgArray[1]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_CRITICAL]);
				writer.WritePropertyName("bonus_good"); //JudgArray[2]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_BONUS_GOOD1]);
				writer.WritePropertyName("bouns_great"); //JudgArray[3]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_BONUS_GREAT]);
				writer.WritePropertyName("bonus_perfect"); //JudgArray[4]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_BONUS_PERFECT]);
				writer.WritePropertyName("three_way_hit_count"); //JudgArray[9]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_3HIT]);
				writer.WritePropertyName("mission_count"); //JudgArray[7]
				writer.Write(GameManager.HRBattleManager.GetInstance().iJudgmentCount[(int)EnumList.eHITRESULT.HITRESULT_HOMERUN]);
			}
			
			// day_num always comes from world entry 4, whichever world is being played, so
			// m_stChallengeWorld needs at least five entries.
			writer.WritePropertyName("day_num");
			writer.Write(Net_Data.GetInstance().m_stChallengeWorld[4].nDay);
			
			writer.WriteObjectEnd();
			
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEWORLDMODEEND), strWeb.ToString(), new WWWCallbackDelegate(Net_Recv.GetInstance().WWWCallbackDelegate), false, EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEWORLDMODEEND, 3, 10);
		}
	}
}
