using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>The tutorial skipped at the team creation's end, and the challenge's return, by taps.</summary>
	public partial class TutorialTests
	{
		[Fact]
		public void TheTutorialSkippedAtTheTeamCreationsEndLoadsTheAccountAndOpensTheLobbyOnItsTeamAndStaysSkippedAtTheNextStart()
		{
			using (Server.Battle battle = Tcp.Start())
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Download", "Panel"))
			{
				BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(server.Config(battle.Port));
				using (new FirstStart())
				{
					Player.NoExceptions(() => {
						TeamCreationTests.ToTheCreationsEnd();
						// The creation's last step skipped: its skip popup's yes.
						Assert.True(Player.RunUntil(() => GameObject.Find("TutorialPopUp") != null && !Player.Locked));
						Assert.Equal(EnumList.eTUTORIAL.CREATE_END, Util.TutorialMgr.GetInstance().m_eType);
						Player.Tap("TutorialPopUp/m_Skip");
						Player.Tap("TutorialPopUp/m_skipPopup/btnYes");
						// The step's save, a new login with the team, and the lobby on it.
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<MainLobbyPage>() != null && server.Requests.Any(r => r.Key == "game/energycheck") && Net_Data.GetInstance().m_RecvMsg != string.Empty));
						// (and the new account's weekly rank reward, which the entry asks for)
						Player.Answered();
						// The program started again on the account (no step done yet in it, no login): the title's login and start lead to a lobby with no step.
						System.Array.Clear(Database.GetInstance().m_stTutorial.bTutorialData, 0, Database.GetInstance().m_stTutorial.bTutorialData.Length);
						MenuDirector.GetInstance().m_bAutoLogin = false;
						int nSent = server.Requests.Count;
						FirstStart.ToTheTitle();
						Assert.True(Player.RunUntil(() => GameObject.Find("Title(Clone)/Start") != null && !Player.Locked));
						Player.Tap("Title(Clone)/Start");
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<MainLobbyPage>() != null && server.Requests.Skip(nSent).Any(r => r.Key == "game/lobbycheck") && !Player.Locked));
						Assert.Null(GameObject.Find("TutorialPopUp"));
					});
					string[] paths = server.Requests.Select(r => r.Key).ToArray();
					int nSave = server.Requests.FindIndex(r => r.Key == "game/tutorialsave" && (int)LitJson.JsonMapper.ToObject(r.Value)["type"] == -1);
					Assert.True(nSave > 0);
					Assert.Contains("login", paths.Skip(nSave));
					Assert.Contains("game/tutorialskip", paths);
					Assert.Null(GameObject.Find("CreateTeamPage_New"));
					Assert.True(Database.GetInstance().m_stTutorial.bTutorialData[(int)EnumList.eTUTORIAL.MENU_CAHLLENGE_1]);
				}
			}
		}

		[Fact]
		public void TheLobbysChallengeTutorialIsSkippedByItsSkipButtonAndLeavesTheLobbyFree()
		{
			using (Lobby lobby = new Lobby(EnumList.eTUTORIAL.MENU_CAHLLENGE_1))
			{
				Player.NoExceptions(() => {
					Assert.Equal("Tutorial_MENU_CAHLLENGE_1", StepText());
					// Its skip button asks; no keeps the step, yes skips the tutorial's first part.
					Player.Tap("TutorialPopUp/m_Skip");
					Player.Tap("TutorialPopUp/m_skipPopup/btnNo");
					Assert.False(GameObject.Find("TutorialPopUp/m_skipPopup") != null);
					Player.Tap("TutorialPopUp/m_Skip");
					Player.TapFor(lobby.Server, "TutorialPopUp/m_skipPopup/btnYes", "game/tutorialskip");
					Assert.True(Database.GetInstance().m_stTutorial.bTutorialData[(int)EnumList.eTUTORIAL.MENU_CAHLLENGE_1]);
					Assert.False(MenuDirector.GetInstance().m_bChallengeMode);
					Assert.True(Player.RunUntil(() => GameObject.Find("TutorialPopUp") == null, 2f));
					// The lobby takes taps again: the derby's button asks for its game; challenge mode opens on its world map.
					Player.TapFor(lobby.Server, "btnInnerHomerunSingle", "game/homerun_gameinfo");
					Assert.Equal(EnumList.eTUTORIAL.NONE, Util.TutorialMgr.GetInstance().m_eType);
				});
			}
		}

		[Fact]
		public void TheFramesReturnButtonLeadsFromChallengeModeBackToTheLobby()
		{
			using (Lobby lobby = new Lobby(EnumList.eTUTORIAL.MAX))
			{
				Player.NoExceptions(() => {
					Player.Answered();
					Player.TapFor(lobby.Server, "btnInnerChallengeSingle", "game/challenge_challengemodebasicinfo");
					Assert.True(Player.RunUntil(() => Challenge_Mode.GetInstance() != null && ViewManager.GetInstance().m_eViewMode == eMANU.CHALLENGE && !Player.Locked, 5f));
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.LOBBY && Object.FindObjectOfType<MainLobbyPage>() != null, 5f));
					Assert.False(MenuDirector.GetInstance().m_bChallengeMode);
				});
			}
		}
	}
}
