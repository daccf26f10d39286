using System;
using System.Collections.Generic;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;
using static Game.Tests.ShopTests;

namespace Game.Tests
{
	/// <summary>
	/// The lobby's jobs tapped through from the lobby page: card packs, mail, missions and
	/// achievements, attendance, the lucky roulette and the new-user missions.
	/// </summary>
	public class ShopTests3
	{
		/// <summary>
		/// The lobby page on Menu_Main (top frame, stadium), on an account past every tutorial with a
		/// batter and a pitcher, the lobby's entry chain done. Disposing puts back what it replaced.
		/// </summary>
		sealed class Lobby : IDisposable
		{
			readonly List<SingleTeamData.stTeam> m_SavedTeamTable = SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo;
			readonly TeamInfo[] m_SavedTeams = PlayerData.GetInstance().m_LeagueTeam;
			readonly bool[] m_SavedTutorial = (bool[])Database.GetInstance().m_stTutorial.bTutorialData.Clone();
			readonly bool m_bSavedSetDeck = MenuDirector.GetInstance().m_bSetDeck;

			public Lobby(WebServer server)
			{
				NewAccount();
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
				TeamInfo team = new TeamInfo();
				team.m_tblBI[3] = new BatterInfo();
				team.m_tblBI[3].player = new Data_Base.PlayerInfo();
				team.m_tblPI[0] = new PitcherInfo();
				team.m_tblPI[0].player = new Data_Base.PlayerInfo();
				team.m_setDeck[0].team = new int[] { 0 };
				team.m_setDeck[1].team = new int[] { 0 };
				PlayerData.GetInstance().m_LeagueTeam = new TeamInfo[] { team };
				SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo = new List<SingleTeamData.stTeam> { new SingleTeamData.stTeam() };
				for (int i = 0; i < Database.GetInstance().m_stTutorial.bTutorialData.Length; i++)
					Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
				MenuDirector.GetInstance().m_bSetDeck = true;
				MenuDirector.GetInstance().m_bTutorial = false;
				// The stadium's players are dressed from that team when the scene starts.
				Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
				MainMenu.GetInstance().enabled = false;
				Net_Data.GetInstance().FirstLobbyCheck = false;
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				server.Answer(EnumList.eWEBCOMM.GAME_LOBBYCHECK, "\"new_mail\":0,\"new_friend_request\":0");
				Player.NoExceptions(() => {
					ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
					StartupScene.Frames(5);
					Player.RunUntil(() => !Player.Locked, 5f);
				});
			}

			public void Dispose()
			{
				Util.PopupBox.GetInstance().DeletePopupAll();
				SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo = m_SavedTeamTable;
				PlayerData.GetInstance().m_LeagueTeam = m_SavedTeams;
				m_SavedTutorial.CopyTo(Database.GetInstance().m_stTutorial.bTutorialData, 0);
				MenuDirector.GetInstance().m_bSetDeck = m_bSavedSetDeck;
				Player.Leave();
			}
		}

		/// <summary>A tap on the active object at the path (its button passes it on).</summary>
		static void Tap(string path)
		{
			GameObject button = GameObject.Find(path);
			Assert.True(button != null, path + " is not on screen");
			button.SendMessage("OnClick");
		}

		/// <summary>A tap, then frames until the server has the request of that path and its reply is handled.</summary>
		static LitJson.JsonData TapFor(WebServer server, string path, EnumList.eWEBCOMM eType)
		{
			string strPath = WebServer.PathOf(eType);
			int nBefore = server.Requests.Count;
			Tap(path);
			Assert.True(Player.RunUntil(() => server.Requests.Skip(nBefore).Any(r => r.Key == strPath) && !Player.Locked && Net_Data.GetInstance().m_RecvMsg != string.Empty, 10f), strPath + " not answered");
			StartupScene.Frames(2);
			return LitJson.JsonMapper.ToObject(server.Requests.Skip(nBefore).Last(r => r.Key == strPath).Value);
		}

		const string ScoutGoods = "\"today_scout\":0,\"scout_time\":0,\"scout_active\":0,\"goods_player_list\":[[1,1,1,1,0,0,\"Batter Scout\",\"A batter card\",[1,1,1,-1,-1,-1],[100,280,450,850],[1,3,5,10]]],"
			+ "\"goods_event_player_list\":[],\"stress_info\":[0,0,1000,100000,0,\"Scout Bonus\"]";

		[Fact]
		public void ATenCardPackBoughtOnTheScoutTabShowsEachCardAndClosesOnTheNewCount()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				server.Answer(EnumList.eWEBCOMM.GAME_PLAYERLIST, ScoutGoods);
				// Today's player offered beside the packs: a batter of the test's card table.
				server.Answer(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO, "\"player_type\":0,\"player_idx\":200012,\"price\":50,\"price_type\":1,\"time\":7200,\"today_scout\":0");
				server.Answer(EnumList.eWEBCOMM.ITEM_CARDBUY, "\"card_list\":[" + string.Join(",", Enumerable.Range(0, 10).Select(i => "[" + (9001 + i) + ",12,0,0,1]"))
					+ "],\"guny\":1000,\"cash\":20,\"stress_value\":0,\"stress_reward\":0");
				LitJson.JsonData sent = null;
				Player.NoExceptions(() => {
					Tap("btnShop");
					StartupScene.Frames(3);
					TapFor(server, "m_OpenButton0", EnumList.eWEBCOMM.GAME_PLAYERLIST);
					Tap("CardBuyButton3");
					StartupScene.Frames(2);
					sent = TapFor(server, "btn_price", EnumList.eWEBCOMM.ITEM_CARDBUY);
					// The pack opens, the layout of ten drops in and its clip turns each card over.
					Assert.True(Player.RunUntil(() => GameObject.Find("m_CloseButton") != null, 20f));
				});
				Assert.Equal(4, (int)sent["bundle"]);
				GameObject layout = GameObject.Find("m_GetCard3");
				for (int i = 0; i < 10; i++)
					Assert.NotNull(layout.transform.Find("GetCard_" + i).GetComponentInChildren<UISprite>());
				Assert.Equal(10, Enumerable.Range(0, 10).Count(i => layout.transform.Find("GetCard_" + i).childCount == 2
					&& layout.transform.Find("GetCard_" + i).GetChild(0).gameObject.activeSelf));

				Player.NoExceptions(() => {
					Tap("m_CloseButton/btn_close");
					StartupScene.Frames(2);
				});
				Assert.Null(UnityEngine.Object.FindObjectOfType<CardBuyEffectPopup>());
				Assert.Equal("10/100", NewShopPage.GetInstance().m_HaveCardCnt.text);
			}
		}
	}
}
