using System.Linq;
using System.Reflection;
using Data_Base;
using LitJson;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;
using static Game.Tests.ShopTests;

namespace Game.Tests
{
	/// <summary>
	/// The mission and achievement jobs on the tables the game ships (c_dbfile/new_mission_data,
	/// achieve_data and mission): what the login reply sets up from them, the progress the game's
	/// hooks report, the saves that sends and the replies.
	/// </summary>
	public class MissionTests : System.IDisposable
	{
		const string Account = "\"account_info\":[77,1,\"slugger\",1,12,300,1000,1000,\"B\"],\"notice_info\":[],"
			+ "\"game_account_info\":[5000,300,20,30,5,10,40,0,2,10,0],\"bat_info\":[5,5,600,0,0],\"ui_concept\":[0,0,0,0,0,0,1,0,0,0],"
			+ "\"daily_mission_info\":[1,2,3],\"weekly_mission_info\":[],\"monthly_mission_info\":[],"
			+ "\"have_player_info\":[],\"lineup_info\":[],\"item_info\":[],\"ddrPopupInfo\":[],\"gameInfo\":[10,4,3,5,2,6],"
			+ "\"socialAccountInfo\":[1,30,0,0,25,1,1,0,1,30,0,1,1,1],\"accountEquipmentInfo\":[],\"attendanceDate\":[3,-1],\"clearRewardList\":[],"
			+ "\"eventPopupInfo\":[],\"ddrButtonFlag\":[0,0,0,0]";

		/// <summary>
		/// The title's FinishDownloadContents: InitData (the account cleared) and the local tables,
		/// then LOGIN with these account fields, whose reply chain ends with the team's lineup. The
		/// player is past the tutorial, on the lobby.
		/// </summary>
		static void Login(WebServer server, string fields)
		{
			PlayerData.GetInstance().m_bLoad = false;
			PlayerData.GetInstance().InitLoad();
			UserInfo.GetInstance().m_stUserInfo.Clear();
			Net_Data.GetInstance().m_nServerVersion = 0;
			Database.GetInstance().m_stTutorial.bTutorialData[(int)EnumList.eTUTORIAL.MENU_TEAM_15] = true;
			ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
			// A team of its own, out of challenge mode: the reloaded menu opens the lobby, not team creation or an earlier test's challenge.
			Net_Recv.GetInstance().m_bCreateTeam = false;
			Director.MenuDirector.GetInstance().m_bChallengeMode = false;
			// The reply chain ends on the lobby: Menu_Main loads anew in full, its stadium players
			// dressed from the team the account had (a blank one).
			TeamInfo team = new TeamInfo();
			team.m_tblPI[0] = new PitcherInfo();
			team.m_tblBI[3] = new BatterInfo();
			PlayerData.GetInstance().m_LeagueTeam = new TeamInfo[] { team };
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
			// The player signed in on the platform before the login (the reloaded top frame shows it).
			Player.SignIn();
			// The text table, as the download loads it.
			BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
			Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
			MainMenu.GetInstance().enabled = false;
			// The deck was just set: the team images on the stadium's players (3D art) are not redrawn.
			Director.MenuDirector.GetInstance().m_bSetDeck = true;
			server.Answer(EnumList.eWEBCOMM.LOGIN, Account + "," + fields);
			server.Answer(EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO, "\"team_idx\":1,\"lineup_info\":[]");
			string last = WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO);
			int nBefore = server.Requests.Count;
			Player.NoExceptions(() => {
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN);
				// The chain ends on the lobby, whose own check follows (after the stadium's intro of 2 s
				// when the scene shows it).
				string check = WebServer.PathOf(EnumList.eWEBCOMM.GAME_LOBBYCHECK);
				Assert.True(Player.RunUntil(() => server.Requests.Skip(nBefore).Any(r => r.Key == last) && server.Requests.Skip(nBefore).Any(r => r.Key == check)
					&& Net_Data.GetInstance().m_RecvMsg != string.Empty, 4f));
				// (the lobby's own requests answered before the test's step)
				Player.Answered();
				StartupScene.Frames(5);
			});
		}

		[Fact]
		public void APendingGradeUpRetryAtLoginKeepsItsCardsForTheRetryBox()
		{
			using (WebServer server = Web.Start())
			{
				try
				{
					// cardGradeUpRetryInfo [log idx, main card, material card, material card (0 none)].
					Login(server, "\"achieve_info\":[1,0],\"cardGradeUpRetryInfo\":[9001,200001,200002,0]");
					Util.Card_Utill.ST_ENCHANT_DATA retry = Util.Card_Utill.GetInstance().m_stEnchantData;
					Assert.Equal(200001, retry.m_gradeRetryBat[0].Index);
					Assert.Equal(9001L, retry.m_gradeRetryBat[0].serial_idx);
					Assert.Equal(200002, retry.m_gradeRetryBat[1].Index);
					Assert.Null(retry.m_gradeRetryBat[2]);
					Assert.Equal(1, retry.nRetryCnt);
				}
				finally
				{
					Util.Card_Utill.GetInstance().m_stEnchantData.Clear();
				}
			}
		}

		/// <summary>The other tests' accounts are regular ones before the tutorial's end, as a new account is.</summary>
		public void Dispose()
		{
			Database.GetInstance().m_stTutorial.bTutorialData[(int)EnumList.eTUTORIAL.MENU_TEAM_15] = false;
			AchieveManager.instance.userType = 0;
			Director.MenuDirector.GetInstance().m_bSetDeck = false;
		}

		/// <summary>Runs the step (a game hook) and returns the body of the one request it sent, once its reply was handled.</summary>
		static JsonData Sent(WebServer server, EnumList.eWEBCOMM eType, System.Action step)
		{
			JsonData body = Tap(server, step);
			Assert.Equal(WebServer.PathOf(eType), server.Requests[server.Requests.Count - 1].Key);
			return body;
		}

		[Fact]
		public void AReturningUsersMissionsLoadAtLoginProgressAreSavedAndTheRewardsLeadToTheEnd()
		{
			using (WebServer server = Web.Start())
			{
				// The lobby's top frame shows the mission button (its art is missing).
				Frame_Top top = Screen<Frame_Top>("Frame_Top");
				// newComebackMissionInfo [user type, mission, progress]: a short-term returning user on mission 10.
				Login(server, "\"achieve_info\":[2,0],\"newComebackMissionInfo\":[2,10,4]");
				Mission_NewReturnUserMgr mgr = Mission_NewReturnUserMgr.instance;
				Mission_NewReturnUserMgr.stNewReturnMission mission = mgr.GetCurrentMissionInfo();
				Assert.Equal(10, mgr.currentMissionIdx);
				Assert.Equal("Mission 11", mission.title);
				Assert.Equal(EnumList.eACHIEVE.SOCIAL_SEND_POINT, mission.type);
				Assert.Equal(4, mission.currentValue);
				Assert.Equal(10, mission.totalValue);
				Assert.Equal("Mission 12", mgr.GetMissionInfo(1).title);
				Assert.Equal(EnumList.eREWARD_TYPE.eREWARD_TYPE_CASH, mgr.GetMissionInfo(1).rewardType);

				// Hearts sent to friends (Utility's social point reply) move the mission on; each step is saved.
				server.Answer(EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONSAVE, "");
				JsonData sent = Sent(server, EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONSAVE, () => AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, 5));
				Assert.Equal(0, (int)sent["force"]);
				Assert.Equal(10, (int)sent["mission_idx"]);
				Assert.Equal(9, (int)sent["progress"]);
				Assert.False(mgr.HaveToReward());
				sent = Sent(server, EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONSAVE, () => AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, 5));
				Assert.Equal(10, (int)sent["progress"]);
				Assert.True(mgr.HaveToReward());

				// The finished mission's reward button (Mission_NewReturnUserSlot) claims it, with the
				// request Net_Mgr builds for it; the next mission starts.
				server.Answer(EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD, "\"mission_idx\":11,\"progress\":0,\"guny\":6000");
				sent = Send(server, EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD);
				Assert.Equal(10, (int)sent["mission_idx"]);
				Assert.Equal(6000, UserInfo.GetInstance().m_stUserInfo.nGuny);
				Assert.Equal(11, mgr.currentMissionIdx);
				Assert.Equal("Mission 12", mgr.GetCurrentMissionInfo().title);
				Assert.False(mgr.HaveToReward());

				// A card bought finishes the last one; its reward ends the missions.
				sent = Sent(server, EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONSAVE, () => AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_CARD_PLAYER, 1));
				Assert.Equal(11, (int)sent["mission_idx"]);
				Assert.Equal(1, (int)sent["progress"]);
				// Claimed from the open mission window (Frame_Top.Click_MissionNewReturnUser; its art is
				// missing, so it is opened for this claim only, whose reply draws nothing on it).
				Screen<Mission_NewReturnUser>("Mission_NewReturnUser");
				server.Answer(EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD, "\"mission_idx\":255,\"cash\":120");
				Send(server, EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD);
				Assert.Equal(120, UserInfo.GetInstance().m_stUserInfo.nCash);
				Assert.NotSame(mgr, Mission_NewReturnUserMgr.instance);
				Assert.Null(Object.FindObjectOfType(typeof(Mission_NewReturnUser)));
				Assert.False(Mission_NewReturnUserMgr.instance.HaveToReward());
				Destroy(top);
			}
		}

		[Fact]
		public void AchievementsWaitForTheTutorialAndAfterTheLastLevelOnlyTheAllDoneEntryIsLeft()
		{
			using (WebServer server = Web.Start())
			{
				Login(server, "\"achieve_info\":[1,3],\"newComebackMissionInfo\":[0,255,0],\"editedGameMissionInfo\":[[1,2,4,0,0]]");
				// Before the team tutorial's last step, hearts sent count for the daily mission only.
				Database.GetInstance().m_stTutorial.bTutorialData[(int)EnumList.eTUTORIAL.MENU_TEAM_15] = false;
				int nBefore = server.Requests.Count;
				Player.NoExceptions(() => {
					AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, 5);
					StartupScene.Frames(5);
				});
				Assert.Equal(nBefore, server.Requests.Count);
				Assert.Equal(3, AchieveManager.instance.GetCurrentAchieve().currentValue);
				Assert.Equal(9, MissionData.GetInstance().Get_MissionTargetArrayData(MISSIONTYPE.DAILY, 0).nProgress);

				// Past the four levels in use, the list holds the all-done entry, which nothing moves.
				Login(server, "\"achieve_info\":[4,0],\"newComebackMissionInfo\":[0,255,0]");
				AchieveInfo done = AchieveManager.instance.GetCurrentAchieve();
				Assert.Equal(EnumList.eACHIEVE.MAX, done.type);
				Assert.Equal(4, done.level);
				Assert.Equal(1, done.targetValue);
				Assert.Equal(0, done.currentValue);
				nBefore = server.Requests.Count;
				Player.NoExceptions(() => {
					AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, 5);
					StartupScene.Frames(5);
				});
				Assert.Equal(nBefore, server.Requests.Count);
				Assert.False(AchieveManager.instance.IsComplete());
			}
		}

		[Fact]
		public void AReturningUsersUnfinishedMissionsButtonLeadsToTheMissionInsteadOfClaimingIt()
		{
			using (WebServer server = Web.Start())
			{
				// The lobby's top frame; the PvP icons it greys are art that is missing.
				Frame_Top top = Screen<Frame_Top>("Frame_Top");
				top.m_nMainType = (int)EnumList.eFRAME_TOP_TYPE.LOBBY;
				top.mHideIcon = new UISprite[0];
				top.mHideIconCollider = new BoxCollider[0];
				Login(server, "\"achieve_info\":[2,0],\"newComebackMissionInfo\":[2,10,4]");
				Mission_NewReturnUser window = Screen<Mission_NewReturnUser>("Mission_NewReturnUser");
				// The window's row of mission 10 (Mission_NewReturnUserSlot.InitControls keeps the mission it drew; its art is missing).
				GameObject go = new GameObject("Slot");
				go.SetActive(false);
				Mission_NewReturnUserSlot slot = go.AddComponent<Mission_NewReturnUserSlot>();
				typeof(Mission_NewReturnUserSlot).GetField("m_MissionIdx", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(slot, (byte)10);
				// The sign-in's friend list (none), which the friends page the mission leads to reads.
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetFriendsInfoList(new SeldeTraAccount.SeldeTraAccountFriendsInfoList(0, 0));
				server.Answer(EnumList.eWEBCOMM.GAME_STADIUMBASICINFO, "\"stadium_level\":1");
				int nBefore = server.Requests.Count;

				Player.NoExceptions(() => {
					slot.ClickRewardButton();
					StartupScene.Frames(30);
				});

				// (the page it leads to may ask for its own lists)
				Assert.DoesNotContain(server.Requests.Skip(nBefore), r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD));
				Assert.False(window.gameObject.activeSelf);
				Object.DestroyImmediate(go);
				Object.DestroyImmediate(window.gameObject);
				Destroy(top);
			}
		}

		[Fact]
		public void TheMissionListOfTheLoginIsWhatTheMissionPageShowsAndProgressCompletesAMission()
		{
			using (WebServer server = Web.Start())
			{
				// editedGameMissionInfo rows: [slot, mission, progress, type, state]; mission 99 is not in the table.
				Login(server, "\"achieve_info\":[2,0],\"newComebackMissionInfo\":[0,255,0],"
					+ "\"editedGameMissionInfo\":[[0,1,1,0,2],[1,2,4,0,0],[2,3,1,0,1],[0,11,0,2,0],[3,99,0,0,0]]");
				MissionData missions = MissionData.GetInstance();

				// MissionPage.InitDay: claimable first, then going, then rewarded; 2 of 3 reached their goal.
				missions.Sort_Missions(MISSIONTYPE.DAILY);
				ST_ACHIEVE_DATA[] daily = missions.Get_MissionTargetArray(MISSIONTYPE.DAILY);
				Assert.Equal(new[] { 3, 2, 1 }, daily.Select(m => m.nIndex).ToArray());
				Assert.Equal(2, missions.Check_MissionCompleteRewardCount(MISSIONTYPE.DAILY));
				Assert.Equal(11, Assert.Single(missions.Get_MissionTargetArray(MISSIONTYPE.WEEK)).nIndex);

				// The page's rows (prefab m_popup/DayList) show each mission from its table row.
				MissionDay row = Row();
				row.InItData(row.gameObject, 1, MISSIONTYPE.DAILY);
				Assert.Equal("Mission 2", row.m_NoticeName.text);
				Assert.Equal("Mission 2 desc", row.m_UserLineUp.text);
				Assert.Equal("(4/10)", row.m_KBO_Count.text);
				Assert.True(row.m_ShortcutBtn.activeSelf);
				Assert.False(row.m_GetRewardBtn.activeSelf);

				// Hearts sent to friends (Utility's social point reply) finish mission 2: it is claimable now.
				Player.NoExceptions(() => AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, 7));
				missions.Sort_Missions(MISSIONTYPE.DAILY);
				daily = missions.Get_MissionTargetArray(MISSIONTYPE.DAILY);
				Assert.Equal(new[] { 2, 3, 1 }, daily.Select(m => m.nIndex).ToArray());
				Assert.Equal(10, daily[0].nProgress);
				Assert.Equal(3, missions.Check_MissionCompleteRewardCount(MISSIONTYPE.DAILY));
				Assert.Equal(0, PlayerData.GetInstance().m_MissionPopupDic[2]);
				row.InItData(row.gameObject, 0, MISSIONTYPE.DAILY);
				Assert.Equal("(10/10)", row.m_KBO_Count.text);
				Assert.True(row.m_GetRewardBtn.activeSelf);
				Assert.Equal("CallBackRewardBtn", row.m_GetRewardBtnMsg.functionName);
				Object.DestroyImmediate(row.gameObject);
			}
		}

		[Fact]
		public void AnAchievementOfTheLoginProgressesIsSavedAndItsClaimMovesToTheNext()
		{
			using (WebServer server = Web.Start())
			{
				// achieve_info [level, progress]: level 1 of the four levels in use (the table's fifth row is off).
				Login(server, "\"achieve_info\":[1,3],\"newComebackMissionInfo\":[0,255,0]");
				AchieveManager achieves = AchieveManager.instance;
				Assert.Equal(4, achieves.totalLevel);
				Assert.Equal(new[] { "Achieve 2", "Achieve 3", "Achieve 4" }, achieves.achieves.Select(a => a.title).ToArray());
				AchieveInfo current = achieves.GetCurrentAchieve();
				Assert.Equal(EnumList.eACHIEVE.SOCIAL_SEND_POINT, current.type);
				Assert.Equal(20, current.targetValue);
				Assert.Equal(3, current.currentValue);

				// Hearts sent to friends (Utility's social point reply) save the progress.
				server.Answer(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE, "");
				JsonData sent = Sent(server, EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE, () => achieves.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, 5));
				Assert.Equal(1, (int)sent["achieve_level"]);
				Assert.Equal(8, (int)sent["achieve_value"]);
				Assert.False(achieves.IsComplete());

				sent = Sent(server, EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE, () => achieves.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, 12));
				Assert.Equal(20, (int)sent["achieve_value"]);
				Assert.True(achieves.IsComplete());
				// The lobby's cheer girl brings the letter once.
				Assert.True(achieves.Check_AchieveSuccessView());
				Assert.True(achieves.View_AchieveNotice());
				Assert.False(achieves.View_AchieveNotice());

				// The achievement row's claim (AchieveItem) pays it and the reply moves on to level 2.
				GameObject go = new GameObject("AchieveItem");
				go.SetActive(false);
				AchieveItem item = go.AddComponent<AchieveItem>();
				server.Answer(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD, "\"achieve_level\":2,\"achieve_value\":0,\"cash\":110,\"reward_list\":[[8,0,10,0]]");
				sent = Sent(server, EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD, () => item.ClickRewardButton());
				Object.DestroyImmediate(go);
				Assert.Equal(1, (int)sent["achieve"]);
				Assert.Equal(2, (int)sent["mission_idx_list"][0]);
				Assert.Equal(110, UserInfo.GetInstance().m_stUserInfo.nCash);
				Assert.Equal(2, achieves.currentLevel);
				current = achieves.GetCurrentAchieve();
				Assert.Equal("Achieve 3", current.title);
				Assert.Equal(0, current.currentValue);
				Assert.False(achieves.IsComplete());
			}
		}

		/// <summary>A mission row as its prefab holds it: labels, the gold icon, check mark, cover and the two buttons.</summary>
		static MissionDay Row()
		{
			GameObject go = new GameObject("clip_0");
			go.SetActive(false);
			MissionDay row = go.AddComponent<MissionDay>();
			row.m_NoticeName = Child<UILabel>(go, "Name");
			row.m_UserLineUp = Child<UILabel>(go, "Desc");
			row.m_KBO_Count = Child<UILabel>(go, "Count");
			row.m_KBO_AllCount = Child<UILabel>(go, "Reward");
			row.m_gold = Child<UISprite>(go, "Gold");
			row.m_Check = Child<UISprite>(go, "Check").gameObject;
			row.m_Cover = new GameObject("Cover");
			row.m_GetRewardBtnMsg = Child<UIButtonMessage>(go, "Button_Reward");
			row.m_GetRewardBtn = row.m_GetRewardBtnMsg.gameObject;
			row.m_ShortcutBtnMsg = Child<UIButtonMessage>(go, "Button_Shortcut");
			row.m_ShortcutBtn = row.m_ShortcutBtnMsg.gameObject;
			return row;
		}

		static T Child<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}
	}
}
