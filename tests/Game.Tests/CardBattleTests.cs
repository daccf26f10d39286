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
		// The lobby's card battle button (the league's ranking page's ready button when it comes
		// first), until the room shows its rival.
		internal static void OpenRoom(WebServer server)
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
			using (new ModeTapTests.Lobby(server))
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
			using (new ModeTapTests.Lobby(server))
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
			using (new ModeTapTests.Lobby(server))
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
