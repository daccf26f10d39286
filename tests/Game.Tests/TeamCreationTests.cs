using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TeamCreationTests
	{
		/// <summary>
		/// Team creation as Menu_Main opens it for the server's new account: a team picked on the logo
		/// list, a nickname typed and checked by the server, the confirm popup's yes creating the team,
		/// then the line-up pages and the tutorial's end, which saves the tutorial, logs in anew and
		/// enters the lobby.
		/// </summary>
		[Fact]
		public void ANewAccountPicksATeamAndANicknameAndEntersTheLobbyAfterTheTutorial()
		{
			using (Server.Battle battle = Tcp.Start())
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Download", "Panel"))
			{
				// (the chat on the battle server stand-in)
				BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(server.Config(battle.Port));
				using (new FirstStart())
				{
					Player.NoExceptions(() => {
						ToTheCreationsEnd(() => {
							// The page shows the picked team's first starting batter.
							BatterInfo first = PlayerData.GetInstance().m_BasicTeam[UserInfo.GetInstance().m_stUserInfo.nTeamIdx].m_tblBI[0];
							Assert.EndsWith(" " + first.player.name, Object.FindObjectOfType<MainStartingMemberPage>().m_ulMemberName.text);
						});
						// Then the tutorial's last popups up to its end.
						// (the last popup stays open while its save is answered: it is tapped once, as the
						// lock box of its request holds taps off until the answer)
						Assert.True(Player.RunUntil(() => {
							GameObject popup = GameObject.Find("TutorialPopUp");
							if (popup != null && EndSave(server) < 0 && !Player.Locked)
								popup.SendMessage("CallBackClose");
							return Object.FindObjectOfType<MainLobbyPage>() != null;
						}));
						// The lobby's own checks, answered.
						Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/energycheck") && Net_Data.GetInstance().m_RecvMsg != string.Empty));
					});
					string[] paths = server.Requests.Select(r => r.Key).ToArray();
					Assert.Equal(new[] { "login/checkver", "login", "login/nicknamecheck", "game/teamcreate" }, paths.Where(p => p.StartsWith("login") || p == "game/teamcreate").Take(4));
					// The tutorial's end saves it (type -1), logs in anew and loads the account's team.
					int nEnd = EndSave(server);
					Assert.Equal("login", paths[nEnd + 1]);
					Assert.Contains("login/accountteaminfo", paths.Skip(nEnd + 2));
					LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests.First(r => r.Key == "game/teamcreate").Value);
					Assert.Equal("Slugger", (string)body["nickname"]);
					Assert.Equal(CreateTeamDataManager.instance.CreateTeamData[0].m_TeamDBIdx, (int)body["team_idx"]);
					// The new login holds the created team: the lobby opens on it.
					Assert.Equal("Slugger", UserInfo.GetInstance().m_stUserInfo.strNickName);
					Assert.Equal(CreateTeamDataManager.instance.CreateTeamData[0].m_TeamDBIdx, UserInfo.GetInstance().m_stUserInfo.nTeamIndex);
					// The chat logged in before the nickname was given, and anew with it once the team was made.
					Assert.Equal(0, Tcp.Next(battle, Network.E_TCPPACKET.COMM_CS_LOGIN).Body[8]);
					byte[] login = Tcp.Next(battle, Network.E_TCPPACKET.COMM_CS_LOGIN).Body;
					Assert.Equal("Slugger", System.Text.Encoding.UTF8.GetString(login, 9, login[8]));
				}
			}
		}

		/// <summary>
		/// From the first start to the team creation's last step: the nickname typed and checked, the confirm popup's yes
		/// creating the team, the first line-up page (handed to the check), then the batters' and pitchers' line-ups.
		/// </summary>
		internal static void ToTheCreationsEnd(System.Action firstPage = null)
		{
			FirstStart.ToTheNickname();
			UIInput input = GameObject.Find("NickName").GetComponent<UIInput>();
			input.value = "Slugger";
			input.Submit();
			GameObject.Find("NickName").transform.parent.Find("Yes").SendMessage("OnClick");
			Assert.True(Player.RunUntil(() => Object.FindObjectOfType<CreateTeamInfoCheck>() != null));
			Object.FindObjectOfType<CreateTeamInfoCheck>().transform.Find("Yes").SendMessage("OnClick");
			Assert.True(Player.RunUntil(() => GameObject.Find("CreateTeamPage_New/MainStartingMemberPage") != null));
			if (firstPage != null)
				firstPage();
			for (int i = 0; i < 3; i++)
			{
				GameObject.Find("CreateTeamPage_New/Next").SendMessage("OnClick");
				StartupScene.Frames(2);
			}
		}

		// The index of the request saving the tutorial's end (type -1), or -1.
		static int EndSave(WebServer server)
		{
			return server.Requests.FindIndex(r => r.Key == "game/tutorialsave" && (int)LitJson.JsonMapper.ToObject(r.Value)["type"] == -1);
		}
	}
}
