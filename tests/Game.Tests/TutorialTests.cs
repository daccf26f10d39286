using System;
using System.IO;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Util;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>The menus' tutorial steps of an account that has not seen them, by taps on the tutorial popup.</summary>
	public partial class TutorialTests
	{
		/// <summary>
		/// The replies file's account logged in with the steps from the given one on not seen yet (as
		/// a new account has them; the earlier ones done), then the lobby shown; the steps and the
		/// tutorial's state are put back after.
		/// </summary>
		sealed class Lobby : IDisposable
		{
			public readonly WebServer Server;
			readonly bool[] m_SavedTutorial;

			public Lobby(EnumList.eTUTORIAL first, int nSlot = 0)
			{
				Player.Start();
				m_SavedTutorial = (bool[])Database.GetInstance().m_stTutorial.bTutorialData.Clone();
				Server = new WebServer(Path.Combine(AppContext.BaseDirectory, "replies.json"));
				Server.Start();
				LitJson.JsonData replies = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json")));
				replies["login"]["account_info"][2] = "Slugger";
				replies["login"]["account_info"][3] = 1;
				replies["login/accountteaminfo"]["team_idx"] = 1;
				if (nSlot > 0)
					replies["login"]["game_account_info"][3] = nSlot;
				foreach (string path in new[] { "login", "login/accountteaminfo" })
					Server.AnswerPath(path, replies[path].ToJson().Substring(1, replies[path].ToJson().Length - 2));
				BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(Server.Config(Server.Port));
				MenuDirector.GetInstance().m_bAutoLogin = false;
				MenuDirector.GetInstance().m_bGuest = false;
				MenuDirector.GetInstance().m_bChallengeMode = false;
				MenuDirector.GetInstance().m_bChallengeReturnStage = false;
				Net_Data.GetInstance().m_nChallengeWorldIdx = 0;
				TutorialMgr.GetInstance().m_eType = EnumList.eTUTORIAL.NONE;
				Player.SignIn();
				Player.LoadScene("Menu_Login");
				StartupScene.Frames(1);
				Database.GetInstance().m_bDataLoad = false;
				PlayerData.GetInstance().m_bLoad = false;
				Net_Data.GetInstance().m_LeagueInSave = 0;
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				MenuDirector.GetInstance().m_bRankPage = false;
				Login_Title.GetInstance().FinishDownloadContents();
				bool[] data = Database.GetInstance().m_stTutorial.bTutorialData;
				for (int i = 0; i < data.Length; i++)
					data[i] = i < (int)first;
				Assert.True(Player.RunUntil(() => Server.Requests.Any(r => r.Key == "login/accountteaminfo") && Net_Data.GetInstance().m_RecvMsg != string.Empty));
				if (SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList == null)
					SeldeTraAccount.SeldeTraAccountManager.GetInstance().SetFriendsInfoList(new SeldeTraAccount.SeldeTraAccountFriendsInfoList(0, 0));
				StartupScene.Frames(2);
				Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu", "3.StartPage");
				MainMenu.GetInstance().enabled = false;
				MenuDirector.GetInstance().m_bTutorial = false;
				ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
				Assert.True(Player.RunUntil(() => Server.Requests.Any(r => r.Key == "game/lobbycheck") && !Player.Locked, 5f));
				StartupScene.Frames(2);
			}

			public void Dispose()
			{
				TutorialMgr.GetInstance().ClosePop();
				TutorialMgr.GetInstance().m_eType = EnumList.eTUTORIAL.NONE;
				Array.Copy(m_SavedTutorial, Database.GetInstance().m_stTutorial.bTutorialData, m_SavedTutorial.Length);
				MenuDirector.GetInstance().m_bTutorial = false;
				MenuDirector.GetInstance().m_bChallengeMode = false;
				MenuDirector.GetInstance().m_bChallengeReturnStage = false;
				Net_Data.GetInstance().m_ChallengeFriend.Clear();
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				PopupBox.GetInstance().DeletePopupAll();
				Server.Dispose();
				Player.Leave();
			}
		}

		static string StepText()
		{
			return GameObject.Find("TutorialPopUp/m_PageList0/Label").GetComponent<UILabel>().text;
		}

		[Fact]
		public void ANewAccountsChallengeTutorialLeadsFromTheLobbyByTapsToItsFirstStagesMatch()
		{
			using (Lobby lobby = new Lobby(EnumList.eTUTORIAL.MENU_CAHLLENGE_1))
			{
				Player.NoExceptions(() => {
					// The lobby opens the challenge's first step; its next button leads into challenge mode, on world 1.
					Assert.Equal("Tutorial_MENU_CAHLLENGE_1", StepText());
					Player.TapFor(lobby.Server, "TutorialPopUp/m_PageList0/Next", "game/challenge_challengemodedetailinfo");
					Assert.Equal(1, Net_Data.GetInstance().m_nChallengeWorldIdx);
					Assert.True(Player.RunUntil(() => GameObject.Find("TutorialPopUp/m_PageList2/Touch_pos/Button") != null && !Player.Locked, 5f));
					// The stage step: stage 1 chosen, its start pressed by the step's touch button.
					Assert.Equal("Stage 1", GameObject.Find("ChallengeStageInfo(Clone)/m_gamename_label").GetComponent<UILabel>().text);
					Assert.Equal(EnumList.eTUTORIAL.MENU_CAHLLENGE_5, TutorialMgr.GetInstance().m_eType);
					Player.TapFor(lobby.Server, "TutorialPopUp/m_PageList2/Touch_pos/Button", "game/homerun_gameinfo");
					Assert.NotNull(Challenge_Single.GetInstance());
					Assert.Equal("Tutorial_MENU_CAHLLENGE_6", StepText());
					// The stage's page step leads to the start step, whose touch button starts the match.
					Player.Tap("TutorialPopUp/m_PageList0/Next");
					Assert.Equal(EnumList.eTUTORIAL.MENU_CAHLLENGE_7, TutorialMgr.GetInstance().m_eType);
					Player.Tap("TutorialPopUp/m_PageList2/Touch_pos/Button");
					Assert.True(Player.RunUntil(() => lobby.Server.Requests.Any(r => r.Key == "game/single_start"), 8f));
					Assert.True(Player.RunUntil(() => Application.loadedLevelName == "baseballGame", 3f));
				});
			}
		}
		// The lobby's question whether to take the mode's tutorial, answered yes.
		static void AnswerYes(string text)
		{
			PopupCtrl ask = Object.FindObjectsOfType<PopupCtrl>().Single(p => p.transform.Find("Desc").GetComponent<UILabel>().text == text);
			Player.Tap(ask.name + "/btn_yes");
		}

		[Fact]
		public void ANewAccountsBattleTutorialLeadsFromTheLobbyByTapsThroughTheBattleRoomsStepsToItsGame()
		{
			using (Lobby lobby = new Lobby(EnumList.eTUTORIAL.MENU_CAHLLENGE_8))
			{
				Player.NoExceptions(() => {
					// The battle button asks whether to take the tutorial; yes opens the battle room on its first step.
					Player.Tap("btnInnerBattleSingle");
					AnswerYes("Tutorial_Skip_Popup_Text4");
					Assert.True(Player.RunUntil(() => GameObject.Find("TutorialPopUp/m_PageList0/Next") != null && !Player.Locked, 6f));
					Assert.Equal("Tutorial_MENU_CAHLLENGE_24", StepText());
					// Its next button leads to the skill steps, whose touch buttons open the skills and equip the first.
					Player.Tap("TutorialPopUp/m_PageList0/Next");
					Assert.Equal(EnumList.eTUTORIAL.MENU_CAHLLENGE_25, TutorialMgr.GetInstance().m_eType);
					Player.Tap("TutorialPopUp/m_PageList2/Touch_pos/Button");
					Assert.Equal(EnumList.eTUTORIAL.MENU_CAHLLENGE_26, TutorialMgr.GetInstance().m_eType);
					Player.Tap("TutorialPopUp/m_PageList2/Touch_pos/Button");
					StartupScene.Frames(2);
					Assert.Equal("Tutorial_MENU_CAHLLENGE_27", StepText());
					Player.Tap("TutorialPopUp/m_PageList0/Next");
					Assert.Equal(EnumList.eTUTORIAL.MENU_CAHLLENGE_28, TutorialMgr.GetInstance().m_eType);
					// The start step's touch button starts the battle game.
					Player.Tap("TutorialPopUp/m_PageList2/Touch_pos/Button");
					Assert.True(Player.RunUntil(() => lobby.Server.Requests.Any(r => r.Key == "game/battle_start"), 5f));
					Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Game_CardBattle", 5f));
					// In the game its first step, then the simulation's join step at the sixth inning: the text
					// steps' next button leads to the touch step, whose button joins and plays on.
					string seen = "";
					Assert.True(Player.RunUntil(() => {
						if (GameObject.Find("TutorialPopUp") == null || Player.Locked)
							return false;
						EnumList.eTUTORIAL step = TutorialMgr.GetInstance().m_eType;
						seen += step + ",";
						Player.Tap(GameObject.Find("TutorialPopUp/m_PageList2/Touch_pos/Button") != null ? "TutorialPopUp/m_PageList2/Touch_pos/Button" : "TutorialPopUp/m_PageList0/Next");
						return step == EnumList.eTUTORIAL.GAME_BATTLE_2;
					}, 300f), seen);
					Assert.Equal("MENU_CAHLLENGE_29,GAME_BATTLE_1,GAME_BATTLE_2,", seen);
					Assert.True(Player.RunUntil(() => lobby.Server.Requests.Any(r => r.Key == "game/battle_join"), 5f));
				});
			}
		}
		// Taps each step as it shows (a text step's next button, a touch step's button) until the last
		// one given has been tapped; the steps seen, in order.
		static string TapSteps(EnumList.eTUTORIAL until, float maxSeconds)
		{
			string seen = "";
			GameObject last = null;
			Assert.True(Player.RunUntil(() => {
				GameObject pop = GameObject.Find("TutorialPopUp");
				if (pop == null || pop == last)
					return false;
				StartupScene.Frames(5);
				last = pop;
				EnumList.eTUTORIAL step = TutorialMgr.GetInstance().m_eType;
				seen += step + ",";
				Player.Tap(GameObject.Find("TutorialPopUp/m_PageList2/Touch_pos/Button") != null ? "TutorialPopUp/m_PageList2/Touch_pos/Button" : "TutorialPopUp/m_PageList0/Next");
				return step == until;
			}, maxSeconds), seen);
			return seen;
		}

		[Fact]
		public void ANewAccountsTeamTutorialLeadsThroughTeamManagementByTapsToTheCardsLevelUp()
		{
			using (Lobby lobby = new Lobby(EnumList.eTUTORIAL.MENU_TEAM_1))
			{
				Player.NoExceptions(() => {
					// The shop's steps done, the tutorial running on: the team button opens team management on its first step.
					MenuDirector.GetInstance().m_bTutorial = true;
					Player.Tap("btnChangePlayer");
					// Its steps by taps: the recommended line-up, the first batter's card, its level-up
					// page and the material slots filled, the level-up pressed.
					Assert.Equal("MENU_TEAM_1,MENU_TEAM_3,MENU_TEAM_4,MENU_TEAM_6,MENU_TEAM_7,MENU_TEAM_8,MENU_TEAM_9,",
						TapSteps(EnumList.eTUTORIAL.MENU_TEAM_9, 30f));
					Assert.Contains(lobby.Server.Requests, r => r.Key == "game/recommendlineupchange");
					Assert.True(Player.RunUntil(() => lobby.Server.Requests.Any(r => r.Key == "game/cardenchant") && !Player.Locked, 5f));
				});
			}
		}
		[Fact]
		public void TheChallengeTutorialsSecondStageLeadsByTapsThroughItsAutoItemStepsToTheMatch()
		{
			// The first stage's steps done (the account back from its first challenge match), the tutorial running.
			using (Lobby lobby = new Lobby(EnumList.eTUTORIAL.MENU_CAHLLENGE_8))
			{
				Player.NoExceptions(() => {
					MenuDirector.GetInstance().m_bTutorial = true;
					Player.TapFor(lobby.Server, "btnInnerChallengeSingle", "game/challenge_challengemodebasicinfo");
					Assert.True(Player.RunUntil(() => GameObject.Find("m_world_btn0") != null, 3f));
					Player.Tap("m_world_btn0");
					Player.Tap("m_world_btn0");
					Assert.True(Player.RunUntil(() => GameObject.Find("ChallengeWorldInfo(Clone)") != null, 3f));
					Player.TapFor(lobby.Server, "ChallengeWorldInfo(Clone)/btn_ok", "game/challenge_challengemodekakaolist");
					Player.Tap("0/Marks/mark0");
					StartupScene.Frames(2);
					Player.TapFor(lobby.Server, "ChallengeStageInfo(Clone)/m_start_btn", "game/homerun_gameinfo");
					// The stage's page opens on the second stage's step; its steps choose the auto item and start the match.
					Assert.Equal("Tutorial_MENU_CAHLLENGE_11", StepText());
					Assert.Equal("MENU_CAHLLENGE_11,MENU_CAHLLENGE_13,MENU_CAHLLENGE_14,MENU_CAHLLENGE_15,",
						TapSteps(EnumList.eTUTORIAL.MENU_CAHLLENGE_15, 10f));
					Assert.True(MenuDirector.GetInstance().m_bAutoBtn);
					Assert.True(Player.RunUntil(() => lobby.Server.Requests.Any(r => r.Key == "game/single_start"), 8f));
				});
			}
		}
		[Fact]
		public void TheFriendsStadiumTutorialLeadsByTapsToItsSecondStepWhichSavesIt()
		{
			using (Lobby lobby = new Lobby(EnumList.eTUTORIAL.POPUP_FRIEND_1))
			{
				Player.NoExceptions(() => {
					// The friends page's stadium tab, the friends' stadiums listed: its first step.
					Player.TapFor(lobby.Server, "btnQuickMenu0", "friend/maguuserlist");
					Player.Tap("m_TabBtn0");
					Assert.True(Player.RunUntil(() => GameObject.Find("TutorialPopUp") != null && !Player.Locked, 5f));
					Assert.Equal("Tutorial_POPUP_FRIEND_1", StepText());
					// Its next button leads to the second step, whose next button closes it and saves the tutorial.
					Player.Tap("TutorialPopUp/m_PageList0/Next");
					Assert.Equal("Tutorial_POPUP_FRIEND_2", StepText());
					Player.TapFor(lobby.Server, "TutorialPopUp/m_PageList0/Next", "game/tutorialsave");
					Assert.Null(GameObject.Find("TutorialPopUp"));
				});
			}
		}
	}
}
