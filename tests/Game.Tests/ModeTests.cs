/*
 * Drives each game mode's start against the canned web server that Web.Start returns, inside a
 * StartupScene named after the menu or match scene. Each test first writes the singletons the
 * request reads (PennantData, MenuDirector, Net_Data, UserInfo, MatchManager) and queues a reply
 * with server.Answer. It then fires the request either through the game's own handler or straight
 * through server.Request. Player.RunUntil runs frames until the expected scene or view appears.
 * The test then checks the JSON the game sent, kept in server.Requests as path and body, and the
 * state the reply wrote. The singletons outlive each test, so tests overwrite what they rely on
 * and turn off flags that would leak into later tests.
 */
using Data_Base;
using Director;
using GameManager;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public partial class ModeTests
	{
		/// <summary>
		/// Joined onto every game-start reply in this file, so each of those replies carries a
		/// bat_info field besides its own values.
		/// </summary>
		const string Bats = "\"bat_info\":[3,10,600,600,0]";

		// The sound player the scenes carry (its Resources prefab is art), its channel wired as
		// the scene wires it.
		[Fact]
		public void SingleSeasonGameStartsOnTheFirstUnplayedDayAndLoadsTheMatch()
		{
			// Nested using blocks dispose in reverse order, so the scene is disposed before the
			// server.
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// Four teams, three days: day 0 played, day 1 the player's team (0) plays rank 1.
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
				stSCHEDULE schedule = PennantData.GetInstance().m_stSchedule;
				schedule.difficulty = 0;
				schedule.m_nMaxTeam = 4;
				schedule.m_nMaxWeeks = new int[] { 3, 3, 3 };
				// Twelve entries: 4 teams times the 3 days set above.
				schedule.m_listScheduleTableHard = new int[] { 0, 1, 2, 3, 0, 1, 2, 3, 0, 2, 1, 3 };
				schedule.schedule = new int[1, 2, 2];
				schedule.BeforeSeasonRanking = new int[] { 0, 1, 2, 3 };
				schedule.scheduleScore = new int[4, 3];
				schedule.gameResult = new int[4, 3];
				// Day 0 keeps the default score 0 for every team, while days 1 and 2 get -1. With
				// that, the request's game_count is asserted as 1, the first day still at -1.
				for (int t = 0; t < 4; t++)
				{
					schedule.scheduleScore[t, 1] = -1;
					schedule.scheduleScore[t, 2] = -1;
				}
				schedule.game = new stDATAINT();
				Util.Utility.G_SetInt(schedule.game, 2);
				PennantData.GetInstance().m_stSchedule = schedule;
				// A fresh MatchInfo, so match flags set by an earlier test (autoplay, for one)
				// don't carry into this start.
				MatchManager.GetInstance().matchInfo = new MatchInfo();
				MenuDirector.GetInstance().m_bChallengeMode = false;
				// Because the mode starts as CARDBATTLE, the later SINGLEGAME assertion can only
				// pass if the start path itself switched the mode.
				MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.CARDBATTLE;
				// The reply's safety_code 77 and guny 1200 are the values checked at the end
				// against Net_Data and UserInfo.
				server.Answer(EnumList.eWEBCOMM.GAME_SINGLE_START, "\"safety_code\":77,\"guny\":1200,\"cash\":5,\"social_point\":0," + Bats);

				// The resume popup's "play" answer (MethodsManager.SingleBtnEvent) starts the saved game.
				MethodsManager.GetInstance().SingleBtnEvent(1);
				// The wait's own result is not checked; the scene-name assertion below fails
				// instead if the load doesn't happen within three seconds.
				Player.RunUntil(() => Application.loadedLevelName == "baseballGame", 3f);

				// Each entry of server.Requests pairs the request's path (Key) with its JSON body
				// (Value), in the order the requests were sent.
				LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests[0].Value);
				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.GAME_SINGLE_START), server.Requests[0].Key);
				Assert.Equal(1, (int)sent["game_count"]);
				Assert.Equal("baseballGame", Application.loadedLevelName);
				Assert.Equal(EnumList.GAMEMODE.SINGLEGAME, MenuDirector.GetInstance().m_nGameMode);
				Assert.Equal(77, Net_Data.GetInstance().m_Challenge_nSafety_code);
				Assert.Equal(1200, UserInfo.GetInstance().m_stUserInfo.nGuny);
			}
		}

		[Fact]
		public void TheSchedulesQuickGameIsPlayedAuto()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// The login's table load (the season's schedule with it).
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				MaguBallData.GetInstance().m_stMaguBat.nCount = 3;
				// (the account's team, as its login gives it, not an earlier test's cleared account)
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
				server.Answer(EnumList.eWEBCOMM.GAME_SINGLE_START, "\"safety_code\":1," + Bats);

				// A bare ScheduleItem on a new GameObject is enough for callbackQuickGame; no
				// schedule page is opened.
				new GameObject("ScheduleItem").AddComponent<ScheduleItem>().callbackQuickGame();
				Player.RunUntil(() => Application.loadedLevelName == "baseballGame", 3f);
				// The match scene's manager sets the season game up (baseBallManager's GameSet).
				MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);

				// quick_flag 1 in the start request, and m_bAutoPlay on the match info after
				// GameSet, are the two signs of a quick game checked here.
				Assert.Equal(1, (int)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["quick_flag"]);
				Assert.True(MatchManager.GetInstance().matchInfo.m_bAutoPlay);
			}
		}

		[Fact]
		public void TheSchedulesGoalButtonOpensTheGoalPopupOnTheFirstYearWithNoGoldenGloveRankingYet()
		{
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// The login's table and text load for an account no reply has given a season year.
				stSCHEDULE schedule = PennantData.GetInstance().m_stSchedule;
				// myYear 0 is the value the popup must show as the year label "1", asserted below.
				schedule.myYear = 0;
				PennantData.GetInstance().m_stSchedule = schedule;
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
				// (no goal chosen yet, the popup on its first tab, whatever an earlier test left)
				TeamLeagueData.ST_MIDDLEPURPOSE goal = TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose;
				int nSinglePopup = Net_Data.GetInstance().m_nSinglePopup;
				TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = new TeamLeagueData.ST_MIDDLEPURPOSE();
				Net_Data.GetInstance().m_nSinglePopup = 0;
				// (the player's team one of the league's, whose schedule the page lists, whatever an earlier test left)
				int nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
				// The three values overwritten above are saved first and restored in finally, so
				// later tests see them unchanged even when an assertion throws.
				try
				{
					Player.NoExceptions(() => {
						// ChangeView opens the single-mode page, whose ScheduleItem child carries
						// the goal button tapped next.
						ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
						SingleModePage.GetInstance().GetComponentInChildren<ScheduleItem>().MiddleButton();
						// The wait needs both the popup's instance and a non-empty first year
						// label, so the assertion reads a filled label.
						Player.RunUntil(() => MiddleAndGoldenPopup.GetInstance() != null && !string.IsNullOrEmpty(MiddleAndGoldenPopup.GetInstance().m_mYear[0].text), 3f);
					});
					Assert.Equal("1", MiddleAndGoldenPopup.GetInstance().m_mYear[0].text);
				}
				finally
				{
					TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = goal;
					Net_Data.GetInstance().m_nSinglePopup = nSinglePopup;
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = nTeamIdx;
				}
			}
		}

		[Fact]
		public void HomerunDerbyInfoOpensTheSingleOrTheBattlePage()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				MenuDirector.GetInstance().m_bChallengeMode = false;
				// Starting from LOBBY makes the later switch to HOMERUN observable.
				ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
				server.Answer(EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO, "\"batter_level\":[2,3,1,4],\"weather\":2,\"random_item\":-1,\"score\":150,\"battle_score\":0,"
					+ "\"friend\":\"-1,-1,-1\",\"homerun_level\":1,\"equipment_info\":[[5,1,1],[6,2,0]]");

				// SingleHomerunSelect sends the game-info request; the reply opens the homerun
				// page and fills m_stHomerunGameInfo.
				MethodsManager.GetInstance().SingleHomerunSelect();
				Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.HOMERUN, 3f);
				Assert.Equal(eMANU.HOMERUN, ViewManager.GetInstance().m_eViewMode);
				Assert.Equal((int)eSELECTMODE_.SINGLE_HOMRUN, (int)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["select_mode"]);
				Assert.Equal(new int[] { 2, 3, 1, 4 }, Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel);
				Assert.Equal(150, Net_Data.GetInstance().m_stHomerunGameInfo.score);
				// m_UniformCount matches the two rows of equipment_info, [5,1,1] and [6,2,0].
				Assert.Equal(2, Net_Data.GetInstance().m_UniformCount);

				// The lobby's battle button asks the same, and the online page opens.
				MethodsManager.GetInstance().BattleHomerunSelect();
				// No second Answer is queued, so the reply given above also serves
				// BattleHomerunSelect's request.
				Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.NEW_HOMERUN_BATTLE, 3f);
				Assert.Equal(eMANU.NEW_HOMERUN_BATTLE, ViewManager.GetInstance().m_eViewMode);
			}
		}

		[Fact]
		public void HomerunTrainingKeepsTheTrainedAbilitysLevelAndFailCount()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// HomerunUpPopup needs its art; its level-up button sets the ability (1 based) and
				// price (500 + level x 500) and sends the request.
				Net_Data data = Net_Data.GetInstance();
				// Fail counts are reset first, so the 3 read at the end comes only from the
				// failing reply.
				PlayerData.GetInstance().initUpgradeFailValue();
				data.m_stHomerunGameInfo.batterLevel = new int[] { 2, 3, 1, 4 };
				data.m_nHomerunLevelType = 2;
				// Level type 2 indexes batterLevel[1], currently 3, so the price is 500 + 3 × 500
				// = 2000, the value the request must send.
				data.m_nHomerunLevelPrice = 500 + data.m_stHomerunGameInfo.batterLevel[1] * 500;
				// bNetCheck starts false, so finding it true afterward shows the reply was
				// handled.
				data.bNetCheck = false;
				server.Answer(EnumList.eWEBCOMM.GAME_HOMERUN_LEVELENCHANT, "\"success\":1,\"batter_level\":[2,4,1,4],\"fail_count\":0,\"guny\":900");

				// server.Request returns the body the game sent, parsed as JSON.
				LitJson.JsonData sent = server.Request(EnumList.eWEBCOMM.GAME_HOMERUN_LEVELENCHANT);
				Assert.Equal(2, (int)sent["level_type"]);
				Assert.Equal(2000, (int)sent["price"]);
				Assert.True(data.m_bSuccess);
				Assert.True(data.bNetCheck);
				// The reply raises batterLevel[1] from 3 to 4, and that 4 is what m_nHomerunLevel
				// holds.
				Assert.Equal(4, data.m_nHomerunLevel);
				Assert.Equal(900, UserInfo.GetInstance().m_stUserInfo.nGuny);

				// A failure keeps the level and counts the fail for that ability.
				data.bNetCheck = false;
				server.Answer(EnumList.eWEBCOMM.GAME_HOMERUN_LEVELENCHANT, "\"success\":0,\"batter_level\":[2,4,1,4],\"fail_count\":3,\"guny\":400");
				server.Request(EnumList.eWEBCOMM.GAME_HOMERUN_LEVELENCHANT);
				Assert.False(data.m_bSuccess);
				Assert.Equal(4, data.m_nHomerunLevel);
				// getHomerunModeFail(1) is the ability at batterLevel[1], the one level type 2
				// trains; its count is the failing reply's fail_count of 3.
				Assert.Equal(3, PlayerData.GetInstance().getHomerunModeFail(1));
			}
		}

		[Fact]
		public void ChallengeInfoOpensTheChallengePageOnlyFromTheLobbyButton()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// The challenge flags and the view are reset, so both requests below start from
				// the lobby.
				MenuDirector.GetInstance().m_bChallengeMode = false;
				MenuDirector.GetInstance().m_bChallengeReturnStage = false;
				ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
				// World rows and star reward rows are positional arrays; the second world row
				// begins with 5, the world index asserted below.
				server.Answer(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO, "\"world_info\":[[1,\"w1\",\"s1\",10,7,3,0,0,0,0,0],[5,\"w5\",\"s5\",1,0,0,1,2,0,1,3]],"
					+ "\"total_star\":7,\"daily_max_count\":3,\"daily_play_count\":1,\"star_reward_info\":[[11,5,1,100,1]],\"next_star_reward_idx\":11");

				// An achievement's request only refreshes the counts.
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				// With m_bMenu_Btn_Flag false, the reply only updates counts: the view stays LOBBY
				// while total_star 7 reaches m_nTotalCountChallengeStars.
				server.Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO);
				Assert.Equal(eMANU.LOBBY, ViewManager.GetInstance().m_eViewMode);
				Assert.Equal(7, PlayerData.GetInstance().m_nTotalCountChallengeStars);

				// The lobby's challenge button (MainLobbyPage.callbackInnerChallangeSingle) sets the
				// button lock and asks; the reply opens the page.
				Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
				// The same reply, now with the flag set, opens the challenge page, turns challenge
				// mode on and clears the flag again.
				server.Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO);
				Assert.Equal(eMANU.CHALLENGE, ViewManager.GetInstance().m_eViewMode);
				Assert.True(MenuDirector.GetInstance().m_bChallengeMode);
				Assert.False(Net_Data.GetInstance().m_bMenu_Btn_Flag);
				Assert.Equal(2, Net_Data.GetInstance().m_stChallengeWorld.Count);
				Assert.Equal(5, Net_Data.GetInstance().m_stChallengeWorld[1].nWorldIndex);
				Assert.True(Net_Data.GetInstance().m_bChallengeStarRewardFlag);
				// Challenge mode is turned back off so later tests don't start in it.
				MenuDirector.GetInstance().m_bChallengeMode = false;
			}
		}

		[Fact]
		public void EnteringAChallengeWorldAsksForItsStagesThenTheFriendsPlaces()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// World 3 is what the stage request must carry as world_idx.
				Net_Data.GetInstance().m_nChallengeWorldIdx = 3;
				// The login's friend list (the platform's friends info), with no friend playing.
				MenuDirector.GetInstance().m_bGuest = false;
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetFriendsInfoList(new SeldeTraAccount.SeldeTraAccountFriendsInfoList());
				// Two replies are queued, one for the stage list and one for the friends' places;
				// the two requests are asserted in that order.
				server.Answer(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEDETAILINFO, "\"cur_stage\":2,\"stage_max\":10,\"stage_info\":[[0,3,1,2,3],[1,1,4,5,6]]");
				server.Answer(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST, "\"friend_stage_list\":[[1,\"pal\",\"\"]]");

				new GameObject("WorldInfo").AddComponent<Challenge_WorldInfo>().Goto_StageMap();
				// The wait watches m_ChallengeFriend, which only the second reply fills, so by the
				// time it ends both requests have been answered.
				Player.RunUntil(() => Net_Data.GetInstance().m_ChallengeFriend.Count == 1, 3f);

				Assert.Equal(3, (int)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["world_idx"]);
				Assert.Equal(2, Net_Data.GetInstance().m_stChallengeModeDetailInfo.nCurStage);
				Assert.Equal(2, server.Requests.Count);
				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST), server.Requests[1].Key);
				Assert.Equal(2, Net_Data.GetInstance().m_stChallengeStage.Count);
				// nReward takes the last three values of the stage row [1,1,4,5,6].
				Assert.Equal(new int[] { 4, 5, 6 }, Net_Data.GetInstance().m_stChallengeStage[1].nReward);
				// The friend's name comes from the reply row [1,"pal",""], even though the
				// platform friend list set above is empty.
				Assert.Equal("pal", Net_Data.GetInstance().m_ChallengeFriend[0].strName);
			}
		}

		[Fact]
		public void ChallengeStageStartsOnceWithItsWorldAndStage()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// Challenge mode is on with world 2 and stage 7; these two values go out as
				// world_idx and stage_idx.
				MenuDirector.GetInstance().m_bChallengeMode = true;
				Net_Data.GetInstance().m_nChallengeWorldIdx = 2;
				Net_Data.GetInstance().m_nChallengeCur = 7;
				server.Answer(EnumList.eWEBCOMM.GAME_SINGLE_START, "\"safety_code\":31," + Bats);

				// The stage's versus page starts the game from its timer and its button alike.
				Challenge_Single stage = new GameObject("ChallengeSingle").AddComponent<Challenge_Single>();
				// Called twice, once for each trigger the versus page has; Assert.Single below
				// checks that only one start request goes out.
				stage.SingleGameStart();
				stage.SingleGameStart();
				Player.RunUntil(() => Application.loadedLevelName == "baseballGame", 3f);
				// Challenge mode is switched off before the assertions, so a failing assertion
				// doesn't leave it on for later tests.
				MenuDirector.GetInstance().m_bChallengeMode = false;

				Assert.Single(server.Requests);
				LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests[0].Value);
				Assert.Equal(2, (int)sent["world_idx"]);
				Assert.Equal(7, (int)sent["stage_idx"]);
				Assert.Equal("baseballGame", Application.loadedLevelName);
				Assert.Equal(31, Net_Data.GetInstance().m_Challenge_nSafety_code);
			}
		}

		[Fact]
		public void SkipToTheEndPlaysTheRestOfTheGameByItself()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("baseballGame", "Panel", "Camera_pivot", "Camera_Sub"))
			{
				// The match scene's manager (its Awake needs the scene) and the in-game menu's notice.
				GameObject manager = new GameObject("baseBallManager");
				// The GameObject is made inactive before AddComponent, so Unity does not run the
				// manager's Awake while it stays inactive.
				manager.SetActive(false);
				// The reply's effects on the manager are read back through this static reference,
				// which is cleared at the end.
				baseBallManager.BBMANAGER = manager.AddComponent<baseBallManager>();
				ui_TRMenuInfo menu = new GameObject("ui_TRMenuInfo").AddComponent<ui_TRMenuInfo>();
				menu.EndDesc = new GameObject("EndDesc");
				menu.EndDesc.AddComponent<UILabel>();
				menu.EndDesc.AddComponent<TweenAlpha>();
				menu.EndDesc1 = new GameObject("EndDesc1");
				MatchManager.GetInstance().ui_InMenuinfo = menu;
				MatchManager.GetInstance().matchInfo = new MatchInfo();
				// Full-count mode and inning 4 go out as full_count_mode 1 and inning 4. The reply
				// then sets m_skip_inning to 5, one past the inning sent.
				MatchManager.GetInstance().matchInfo.bFullCountMode = true;
				Util.Utility.G_SetInt(MatchManager.GetInstance().matchInfo.stInfo.inning, 4);
				MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.SINGLEGAME;
				server.Answer(EnumList.eWEBCOMM.GAME_SKIPCHECK, "\"guny\":0,\"cash\":12");

				// GUIManager.popupEvent sends it when the player confirms the price popup.
				LitJson.JsonData sent = server.Request(EnumList.eWEBCOMM.GAME_SKIPCHECK);
				Assert.Equal(4, (int)sent["inning"]);
				Assert.Equal(1, (int)sent["full_count_mode"]);
				Assert.Equal(12, UserInfo.GetInstance().m_stUserInfo.nCash);
				Assert.True(baseBallManager.BBMANAGER.m_debug_skip_Ingame);
				Assert.Equal(5, baseBallManager.BBMANAGER.m_skip_inning);
				Assert.True(MatchManager.GetInstance().matchInfo.m_bAutoPlay);
				// The static manager and the menu are cleared so later tests don't find this
				// test's objects.
				baseBallManager.BBMANAGER = null;
				MatchManager.GetInstance().ui_InMenuinfo = null;
			}
		}

		[Fact]
		public void PvpStartLoadsTheSceneOfTheMode()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// SeasonBattleModePage (needs its art) sends this when both players are ready.
				server.Answer(EnumList.eWEBCOMM.GAME_PVPSTART, "\"safety_code\":9,\"guny\":300");
				// The request's game_mode is the current m_nGameMode, and with SINGLEBATTLE the
				// reply loads baseballGame.
				MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.SINGLEBATTLE;
				LitJson.JsonData sent = server.Request(EnumList.eWEBCOMM.GAME_PVPSTART);
				Player.RunUntil(() => Application.loadedLevelName == "baseballGame", 1f);
				Assert.Equal((int)EnumList.GAMEMODE.SINGLEBATTLE, (int)sent["game_mode"]);
				Assert.Equal("baseballGame", Application.loadedLevelName);

				// A fresh menu scene for the second start, because the first one moved the game to
				// baseballGame.
				using (new StartupScene("Menu_Main", "Panel"))
				{
					// HOMERUNBATTLE, answered by the same reply, loads Game_HomerunBattle instead,
					// so the scene follows the mode.
					MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.HOMERUNBATTLE;
					server.Request(EnumList.eWEBCOMM.GAME_PVPSTART);
					Player.RunUntil(() => Application.loadedLevelName == "Game_HomerunBattle", 1f);
					Assert.Equal("Game_HomerunBattle", Application.loadedLevelName);
				}
			}
		}

		[Fact]
		public void CardBattleStartLoadsTheBattleScene()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				new GameObject("BattlePage").AddComponent<Menu_Battle>();
				Menu_BattleVs vs = new GameObject("VsPanel").AddComponent<Menu_BattleVs>();
				MenuDirector.GetInstance().m_bChallengeMode = false;
				// The mode starts as SINGLEGAME, so the later CARDBATTLE assertion shows that the
				// start switched it.
				MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.SINGLEGAME;
				// Item states 1, 0, 1 go out as item1, item2 and item3.
				MenuDirector.GetInstance().m_nUseitem_state[0] = 1;
				MenuDirector.GetInstance().m_nUseitem_state[1] = 0;
				MenuDirector.GetInstance().m_nUseitem_state[2] = 1;
				// The opponent's sequence 4321 goes out as other_account_idx.
				Net_Data.GetInstance().m_nRecv_OtherSeq = 4321;
				Net_Data.GetInstance().m_NetCB_nLoseCWinAvtive = 0;
				// safety_code 55 lands in m_CardBattle_nSafety_code, and cwin 3 lands in
				// m_NetCB_nMyContinueWin.
				server.Answer(EnumList.eWEBCOMM.GAME_BATTLE_START, "\"safety_code\":55,\"cwin\":3,\"other_skill_idx\":2,\"guny\":700," + Bats);

				vs.Click_GameStart();
				Player.RunUntil(() => Application.loadedLevelName == "Game_CardBattle", 3f);

				LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests[0].Value);
				Assert.Equal(4321, (int)sent["other_account_idx"]);
				Assert.Equal(1, (int)sent["item1"]);
				Assert.Equal(0, (int)sent["item2"]);
				Assert.Equal(1, (int)sent["item3"]);
				Assert.Equal("Game_CardBattle", Application.loadedLevelName);
				Assert.Equal(EnumList.GAMEMODE.CARDBATTLE, MenuDirector.GetInstance().m_nGameMode);
				Assert.Equal(55, Net_Data.GetInstance().m_CardBattle_nSafety_code);
				Assert.Equal(3, Net_Data.GetInstance().m_NetCB_nMyContinueWin);
			}
		}
	}
}
