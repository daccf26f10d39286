using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using Server;
using UIManager;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>The mode pages' buttons before a game, tapped as a player taps them.</summary>
	public class ModePageTests
	{
		[Fact]
		public void TheSeasonPagesItemBoxesTurnTheirItemsItsPitcherChangePicksTheStarterItsInningsListsSetTheGameAndItsCompareShowsTheTeams()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				// (the parameter table the login loads: the innings' rewards)
				Database.GetInstance().DB_Load_DBInfoParameter();
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnModeVS");
						Player.Tap("btnInnerNormalVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_ModeShop/m_ShopItem/m_ItemObj0") != null && !Player.Locked, 6f));

						// The stamina and contact boxes turn their items on, a second tap off again.
						Player.Tap("m_ShopItem/m_ItemObj0");
						Player.Tap("m_ShopItem/m_ItemObj2");
						Assert.True(MenuDirector.GetInstance().m_bHpDecineBtn);
						Assert.True(MenuDirector.GetInstance().m_bContBtn);
						Assert.NotNull(GameObject.Find("m_ShopItem/m_ItemCheck2"));
						Player.Tap("m_ShopItem/m_ItemObj2");
						Assert.False(MenuDirector.GetInstance().m_bContBtn);
						Assert.Null(GameObject.Find("m_ShopItem/m_ItemCheck2"));

						// The pitcher change lists the bench; the second card and the change button make him the
						// starter, the page's card shows him.
						TeamInfo team = PlayerData.GetInstance().m_LeagueTeam[UserInfo.GetInstance().m_stUserInfo.nTeamIdx];
						Player.Tap("SeasonBattleModePage(Clone)/btn_change");
						Player.Tap("m_PitcherChange/m_CardSlot1/1");
						Assert.Equal(team.m_tblPI[1].getPlayerName(), GameObject.Find("m_PitcherChange/m_PlayName11").GetComponent<UILabel>().text);
						Player.Tap("m_PitcherChange/change_btn");
						Assert.Equal(1, team.PitcherStartingSlot);
						Assert.Null(GameObject.Find("SeasonBattleModePage(Clone)/m_PitcherChange"));
						Assert.Equal(team.m_tblPI[1].getPlayerName(), GameObject.Find("m_Player0/m_CardSlot").GetComponentsInChildren<UILabel>().First(l => l.name == "m_Name").text);

						// The innings and full count lists: their drop-downs' choices set the game's innings and its reward.
						SeasonInningCountSet innings = SeasonBattleModePage.GetInstance().m_InningCount;
						Player.Tap("m_InningCount/m_InningList");
						Player.Tap("SingleModePage_text37");
						Player.Tap("m_InningCount/m_CountList");
						Player.Tap("SingleModePage_text6_1");
						Assert.Equal(3, innings.GetInning());
						Assert.Equal(0, innings.GetFullCount());
						Assert.Equal(string.Format("{0}~{1}", Database.GetInstance().m_stParameter.nSeasonModeParam[6] + Database.GetInstance().m_stParameter.nSeasonModeParam[8 + Net_Data.GetInstance().m_stLeagueInfo.nGrade - 1],
							Database.GetInstance().m_stParameter.nSeasonModeParam[7] + Database.GetInstance().m_stParameter.nSeasonModeParam[8 + Net_Data.GetInstance().m_stLeagueInfo.nGrade - 1]), innings.m_Reward.text);

						// The compare button shows the two teams, its close button hides them.
						Player.Tap("SeasonBattleModePage(Clone)/btn_compare");
						Assert.Equal("Slugger", GameObject.Find("m_VSCompare/m_compare_info/m_vs_object0/team_name").GetComponent<UILabel>().text);
						Player.Tap("m_VSCompare/btn_CloseCompare");
						Assert.Null(GameObject.Find("SeasonBattleModePage(Clone)/m_VSCompare"));
					});
				}
				finally
				{
					MenuDirector.GetInstance().m_bHpDecineBtn = false;
					MenuDirector.GetInstance().m_bContBtn = false;
					UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny = 0;
				}
			}
		}

		[Fact]
		public void AnItemPickedOnTheSeasonPageIsGivenBackWhenThePageIsLeft()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnModeVS");
						Player.Tap("btnInnerNormalVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_ModeShop/m_ShopItem/m_ItemObj2") != null && !Player.Locked
							&& SeasonBattleModePage.GetInstance().m_bPageIniti, 6f));
						Player.Tap("m_ShopItem/m_ItemObj2");
						Player.Tap("Frame_Top/btnReturn");
						Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.LOBBY, 6f));
					});
					// (its price given back, the item no longer on for the next game)
					Assert.Equal(0, UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny);
					Assert.False(MenuDirector.GetInstance().m_bContBtn);
				}
				finally
				{
					MenuDirector.GetInstance().m_bContBtn = false;
					Util.PlayerPrefabsDada.GetInstance().Set_GameItem(EnumList.GAMEMODE.SINGLEBATTLE, new int[4]);
					UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny = 0;
				}
			}
		}

		[Fact]
		public void TheDerbyPagesItemBoxesEachTurnTheirItemOnAndHoldItsPrice()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				try
				{
					Player.NoExceptions(() => {
						Player.Tap("btnModeVS");
						Player.Tap("btnInnerHomerunVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("HomerunBattleModePage(Clone)/m_ModeShop/m_Tep0/m_ItemObj0") != null && !Player.Locked, 6f));
						int nHeld = UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny;
						for (int i = 0; i < 4; i++)
						{
							Player.Tap("m_Tep0/m_ItemObj" + i);
							Assert.True(MenuDirector.GetInstance().m_nHomerunItem[i]);
							Assert.NotNull(GameObject.Find("m_Tep0/m_ItemCheck" + i));
						}
						// Each item's price is held until the game.
						Assert.Equal(nHeld + Enumerable.Range(0, 4).Sum(i => Net_Data.GetInstance().m_stHomerunItem[i].nPrice1), UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny);
					});
				}
				finally
				{
					for (int i = 0; i < MenuDirector.GetInstance().m_nHomerunItem.Length; i++)
						MenuDirector.GetInstance().m_nHomerunItem[i] = false;
					UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny = 0;
				}
			}
		}

		[Fact]
		public void TheGoalSettingsRewardButtonNamesTheGoalsRewardAndThePopupsTabsSwitch()
		{
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Main", "Panel"))
			{
				SeasonTests.FirstSeason();
				// (no goal set, as a new season leaves it)
				TeamLeagueData.ST_MIDDLEPURPOSE saved = TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose;
				TeamLeagueData.ST_MIDDLEPURPOSE goal = new TeamLeagueData.ST_MIDDLEPURPOSE();
				goal.nIndex = -1;
				TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = goal;

				try
				{
					Player.NoExceptions(() => {
						ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
						Player.TapFor(server, "ScheduleItem/m_MiddleInfo", "game/single_middlepurposeinfo");

						// The second goal's reward button opens the reward popup naming that goal; its close hides it.
						Player.Tap("m_middlePurposeSetting/btn_Item1");
						string strGoal = GameObject.Find("m_middlePurposeSetting/m_TargetText1").GetComponent<UILabel>().text;
						strGoal = strGoal.Substring(strGoal.IndexOf(" : ") + 3, strGoal.IndexOf('\n') - strGoal.IndexOf(" : ") - 3);
						Assert.NotNull(GameObject.Find("m_middlePurposeSetting/m_ClickPopupType1"));
						Assert.StartsWith(strGoal + " ", GameObject.Find("m_ClickPopup/m_ClickPopup_Title").GetComponent<UILabel>().text);
						Player.Tap("m_ClickPopup/btn_ClickPopupClose");
						Assert.Null(GameObject.Find("m_middlePurposeSetting/m_ClickPopup"));

						// The tabs: the first shows its page, the second its own.
						Player.Tap("m_TabBtn0/0");
						Assert.NotNull(GameObject.Find("m_Tab0"));
						Assert.Null(GameObject.Find("m_Tab1"));
						Player.Tap("m_TabBtn1/1");
						Assert.NotNull(GameObject.Find("m_Tab1"));
						Assert.Null(GameObject.Find("m_Tab0"));
					});
				}
				finally
				{
					// (the goal state as the tests before left it)
					TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = saved;
				}
			}
		}

		[Fact]
		public void TheDerbyPagesBatterChangePicksTheBatterItsFriendButtonListsTheFriendsBattersAndItsShopButtonHidesTheShop()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				Player.NoExceptions(() => {
					Player.Tap("btnModeVS");
					Player.Tap("btnInnerHomerunVS");
					Assert.True(Player.RunUntil(() => GameObject.Find("HomerunBattleModePage(Clone)/btn_changeBatter") != null && !Player.Locked, 6f));

					// The batter box lists the top three batters; the second is picked and kept.
					Player.Tap("HomerunBattleModePage(Clone)/btn_changeBatter");
					Assert.NotNull(GameObject.Find("HomerunBattleModePage(Clone)/m_ChangeBatterPop/1"));
					Player.Tap("m_ChangeBatterPop/1");
					Assert.Equal(1, PlayerPrefs.GetInt("m_nSelectBat"));
					Assert.Null(GameObject.Find("HomerunBattleModePage(Clone)/m_ChangeBatterPop"));

					// Its friend button asks for the friends' batters and lists them; the list's close hides it.
					Player.Tap("HomerunBattleModePage(Clone)/btn_changeBatter");
					Player.TapFor(server, "m_ChangeBatterPop/btn_friend", "game/friendbatteruselist");
					Assert.Equal("Rival", GameObject.Find("m_FriendBatterPop/m_ScrollFriend").GetComponentsInChildren<UILabel>().First(l => l.name == "m_pNickName0").text);
					Player.Tap("m_FriendBatterPop/btn_close");
					Assert.Null(GameObject.Find("HomerunBattleModePage(Clone)/m_FriendBatterPop"));

					// The shop button hides the item shop, and shows it again.
					Player.Tap("HomerunBattleModePage(Clone)/btn_shop");
					Assert.Null(GameObject.Find("HomerunBattleModePage(Clone)/m_ModeShop"));
					Player.Tap("HomerunBattleModePage(Clone)/btn_shop");
					Assert.NotNull(GameObject.Find("HomerunBattleModePage(Clone)/m_ModeShop"));
				});
			}
		}

		[Fact]
		public void TheLobbysModeButtonsOpenTheModePagesWhoseTwoPanelsOpenTheirModes()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				Player.NoExceptions(() => {
					// The battle modes' page: its left panel opens the season battle.
					Player.Tap("MainLobbyPage(Clone)/btnRightMode");
					Assert.True(Player.RunUntil(() => GameObject.Find("ModeSelectPage(Clone)/m_ModeSelect0") != null && !Player.Locked, 6f));
					Player.Tap("ModeSelectPage(Clone)/m_ModeSelect0");
					Assert.True(Player.RunUntil(() => SeasonBattleModePage.GetInstance() != null && !Player.Locked, 6f));
				});
			}
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				Player.NoExceptions(() => {
					// The single modes' page: its right panel opens the home-run derby.
					Player.Tap("MainLobbyPage(Clone)/btnLeftMode");
					Assert.True(Player.RunUntil(() => GameObject.Find("ModeSelectPage(Clone)/m_ModeSelect1") != null && !Player.Locked, 6f));
					Player.Tap("ModeSelectPage(Clone)/m_ModeSelect1");
					Assert.True(Player.RunUntil(() => GameObject.Find("HomerunPage(Clone)") != null && !Player.Locked, 6f));
				});
			}
		}

		[Fact]
		public void TheChallengeMapsStarRewardButtonsAndTheStagePagesPitcherChange()
		{
			// (an account with five stars, enough for the first star reward)
			WebServer server = Player.EnterLobby(replies => replies["game/challenge_challengemodebasicinfo"]["total_star"] = 5);
			try
			{
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/lobbycheck") && !Player.Locked));
					StartupScene.Frames(5);
					Player.TapFor(server, "btnInnerChallengeSingle", "game/challenge_challengemodebasicinfo");
					Assert.True(Player.RunUntil(() => GameObject.Find("ChallengeStarRewardNotice/m_RewardBtn") != null, 3f));

					// The star reward notice: its list button opens the rewards' list, its claim button asks for the reward.
					Player.Tap("ChallengeStarRewardNotice/btn_RewardList");
					Assert.NotNull(Object.FindObjectOfType<ChallengeStarRewardList>());
					Util.PopupBox.GetInstance().DeletePopupAll();
					Player.TapFor(server, "ChallengeStarRewardNotice/m_RewardBtn", "challenge/star_reward");
					Assert.False(Net_Data.GetInstance().m_bChallengeStarRewardFlag);

					// The first stage's page: its pitcher change picks the second bench pitcher as the starter,
					// and the page's card shows him.
					Player.Tap("m_world_btn0");
					Player.Tap("m_world_btn0");
					Assert.True(Player.RunUntil(() => GameObject.Find("ChallengeWorldInfo(Clone)") != null, 3f));
					Player.TapFor(server, "ChallengeWorldInfo(Clone)/btn_ok", "game/challenge_challengemodekakaolist");
					Player.Tap("0/Marks/mark0");
					StartupScene.Frames(2);
					Player.TapFor(server, "ChallengeStageInfo(Clone)/m_start_btn", "game/homerun_gameinfo");
					TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();
					Player.Tap("m_pSinglePage0/btn_change");
					Player.Tap("m_PitcherChange/m_CardSlot1/1");
					Player.Tap("m_PitcherChange/change_btn");
					Assert.Equal(1, team.PitcherStartingSlot);
					Assert.Null(GameObject.Find("m_pSinglePage0/m_PitcherChange"));
					Assert.Equal(team.m_tblPI[1].getPlayerName(), GameObject.Find("m_pSinglePage0/m_Pitcher_BG").GetComponentsInChildren<UILabel>().First(l => l.name == "m_Name").text);
				});
			}
			finally
			{
				Net_Data.GetInstance().m_ChallengeFriend.Clear();
				Player.LeaveLobby(server);
			}
		}
	}
}
