using System;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// The card battle room, reached from the lobby's card battle button on the server stand-in's
	/// account: its top frame's return button and its battle popup.
	/// </summary>
	public class CardBattleTests
	{
		/// <summary>
		/// The server stand-in's account logged in and on the lobby (every tutorial done), as the
		/// title's login leaves it. Disposing puts back the tutorial and leaves the scene.
		/// </summary>
		sealed class Lobby : IDisposable
		{
			readonly bool[] m_SavedTutorial = (bool[])Database.GetInstance().m_stTutorial.bTutorialData.Clone();
			readonly StartupScene m_Scene;

			public Lobby(WebServer server)
			{
				MenuDirector.GetInstance().m_bChallengeMode = false;
				MenuDirector.GetInstance().m_bTutorial = false;
				MenuDirector.GetInstance().m_bResultLoseMode = false;
				Net_Data.GetInstance().m_nChallengeWorldIdx = 0;
				Net_Data.GetInstance().m_bBattleVS = false;
				Net_Data.GetInstance().m_strSend_OtherNick = null;
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				UserInfo.GetInstance().m_stUserInfo.Clear();
				Net_Data.GetInstance().m_nServerVersion = 0;
				Database.GetInstance().DB_Load_SkillUpgradeFail();
				for (int i = 0; i < Database.GetInstance().m_stTutorial.bTutorialData.Length; i++)
					Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
				UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
				Net_Recv.GetInstance().m_bCreateTeam = false;
				Net_Data.GetInstance().FirstLobbyCheck = false;
				Net_Data.GetInstance().m_LeagueInSave = 0;
				Net_Data.GetInstance().m_LeagueOutSave = 0;
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				Player.SignIn();
				BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
				m_Scene = new StartupScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
				MainMenu.GetInstance().enabled = false;
				MenuDirector.GetInstance().m_bSetDeck = true;
				// The account after its team creation (team 2, "Slugger").
				System.Text.Json.Nodes.JsonNode replies = System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "replies.json")));
				replies["login"]["account_info"] = System.Text.Json.Nodes.JsonNode.Parse("[10001, 1, \"Slugger\", 2, 1, 0, 0, 100, \"F\"]");
				replies["login/accountteaminfo"]["team_idx"] = 2;
				foreach (string path in new[] { "login", "login/accountteaminfo" })
				{
					string fields = replies[path].ToJsonString();
					server.AnswerPath(path, fields.Substring(1, fields.Length - 2));
				}
				Player.NoExceptions(() => {
					Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN);
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/lobbycheck") && server.Requests.Any(r => r.Key == "game/energycheck") && !Player.Locked, 6f));
					Player.Answered();
					StartupScene.Frames(5);
				});
				for (int i = 0; i < Database.GetInstance().m_stTutorial.bTutorialData.Length; i++)
					Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
				Net_Data.GetInstance().SetButtonUnlock();
			}

			public void Dispose()
			{
				m_SavedTutorial.CopyTo(Database.GetInstance().m_stTutorial.bTutorialData, 0);
				Util.PopupBox.GetInstance().DeletePopupAll();
				m_Scene.Dispose();
			}
		}

		// The lobby's card battle button (the league's ranking page's ready button when it comes
		// first), until the room shows its rival.
		static void OpenRoom(WebServer server)
		{
			Player.Tap("btnInnerBattleSingle");
			Player.RunUntil(() => GameObject.Find("m_ReadyBtn") != null || GameObject.Find("Menu_Battle(Clone)") != null, 10f);
			if (GameObject.Find("m_ReadyBtn") != null)
				Player.Tap("m_ReadyBtn");
			Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/otheraccountequipmentlist") && !Player.Locked, 10f));
			Player.Answered();
			StartupScene.Frames(3);
		}

		[Fact]
		public void TheRoomsTopFrameReturnButtonLeavesTheRoomForTheRankingAndItsReturnForTheLobby()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				Player.NoExceptions(() => {
					OpenRoom(server);
					Assert.NotNull(GameObject.Find("Menu_Battle(Clone)/m_vs_panel"));
					Player.Tap("Frame_Top/btnReturn");
					StartupScene.Frames(3);
					// The room is gone; the lobby is the view, with the league's ranking over it.
					Assert.Null(GameObject.Find("Menu_Battle(Clone)"));
					Assert.Equal(UIManager.eMANU.LOBBY, UIManager.ViewManager.GetInstance().m_eViewMode);
					Assert.NotNull(GameObject.Find("MainLobbyPage(Clone)"));
					Assert.NotNull(GameObject.Find("RankingPage(Clone)"));
					// The frame's return button on the ranking closes it, back on the lobby.
					Player.Tap("Frame_Top/btnReturn");
					StartupScene.Frames(3);
					Assert.Null(GameObject.Find("RankingPage(Clone)"));
					Assert.Equal(UIManager.eMANU.LOBBY, UIManager.ViewManager.GetInstance().m_eViewMode);
					Assert.NotNull(GameObject.Find("MainLobbyPage(Clone)"));
				});
			}
		}

		[Fact]
		public void TheRoomsBattlePopupStartsHiddenTheRandomItemOpensItAndItsPriceButtonBuysTheItem()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				Player.NoExceptions(() => {
					OpenRoom(server);
					Assert.Null(GameObject.Find("Menu_Battle(Clone)/m_popupbattle"));
					Player.Tap("battle_vsitem/m_useitem3");
					Assert.Equal("10", GameObject.Find("m_popupbattle/m_btn_price/Price").GetComponent<UILabel>().text);
					Player.TapFor(server, "m_popupbattle/m_btn_price", "game/battle_randomitemsave");
					Assert.Null(GameObject.Find("Menu_Battle(Clone)/m_popupbattle"));
					Assert.Equal(1, MenuDirector.GetInstance().m_nUseitem_state[3]);
					// Its close button hides it again with nothing bought.
					Player.Tap("battle_vsitem/m_useitem3");
					Player.Tap("m_popupbattle/btn_close");
					Assert.Null(GameObject.Find("Menu_Battle(Clone)/m_popupbattle"));
					Assert.Single(server.Requests, r => r.Key == "game/battle_randomitemsave");
				});
			}
		}

		[Fact]
		public void TheRoomsRefreshButtonAsksAtItsPriceAndItsPriceButtonMatchesANewRival()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				Player.NoExceptions(() => {
					OpenRoom(server);
					int nMatchings = server.Requests.Count(r => r.Key == "rank/battleleaguematching");
					Player.Tap("m_vsinfo/btn_refresh");
					Assert.Equal(Net_Data.GetInstance().m_NetCB_nRefleshGold.ToString(), GameObject.Find("m_popupbattle/m_btn_price/Price").GetComponent<UILabel>().text);
					Player.TapFor(server, "m_popupbattle/m_btn_price", "game/otheraccountequipmentlist");
					Assert.Null(GameObject.Find("Menu_Battle(Clone)/m_popupbattle"));
					Assert.Equal(nMatchings + 1, server.Requests.Count(r => r.Key == "rank/battleleaguematching"));
					Assert.Equal(1, (int)LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "rank/battleleaguematching").Value)["refresh_flag"]);
					// The room stays, with the rival matched.
					Assert.Equal("Rival", GameObject.Find("m_vsinfo/m_info_name1").GetComponent<UILabel>().text);
				});
			}
		}
	}
}
