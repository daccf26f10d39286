using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The lobby page's own buttons: the quick menu's open/close, today's player, the mix.</summary>
	public class LobbyTests3
	{
		[Fact]
		public void TheQuickMenusButtonOpensTheMenuAndClosesItAgain()
		{
			using (WebServer server = Web.Start(true))
			using (new ShopTests3.Lobby(server))
			{
				TweenPosition root = GameObject.Find("m_QuickMenuPopup/btnRoot").GetComponent<TweenPosition>();
				TweenHeight height = GameObject.Find("m_QuickMenuPopup/m_BackGround").GetComponent<TweenHeight>();
				Player.NoExceptions(() => {
					Player.Tap("btnOpenClose");
					StartupScene.Frames(2);
					Assert.True(root.enabled);
					Assert.Equal(AnimationOrTween.Direction.Forward, root.direction);
					Assert.Equal(AnimationOrTween.Direction.Forward, height.direction);
					Player.Tap("btnOpenClose");
					StartupScene.Frames(2);
				});
				Assert.Equal(AnimationOrTween.Direction.Reverse, root.direction);
				Assert.Equal(AnimationOrTween.Direction.Reverse, height.direction);
			}
		}

		[Fact]
		public void TodaysPlayerOpensFromTheLobbyAndItsYesButtonSignsTheOfferedCard()
		{
			using (WebServer server = Web.Start(true))
			using (new ShopTests3.Lobby(server))
			{
				// A batter of the test's card table, offered for two hours.
				server.Answer(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO, "\"player_type\":0,\"player_idx\":200012,\"price\":50,\"price_type\":1,\"time\":7200,\"today_scout\":0");
				server.Answer(EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER, "\"card_list\":[[9201,200012,0,0,1]],\"today_scout\":1,\"cash\":250");
				int nCards = PlayerData.GetInstance().m_stHavePlayer.count;
				TodayScoutPopup popup = null;
				Player.NoExceptions(() => {
					Player.TapFor(server, "btnTodayPlayer", WebServer.PathOf(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO));
					popup = Object.FindObjectOfType<TodayScoutPopup>();
					Assert.NotNull(popup);
					Assert.Equal("50", popup.m_Gold.text);
					Assert.Equal("02 : 00 : 00", popup.m_TimeLimit.text);
					Player.TapFor(server, popup.name + "/m_YesBtnType0", WebServer.PathOf(EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER));
				});
				LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests.Last().Value);
				Assert.Equal(200012, (int)sent["player_idx"]);
				Assert.Equal(0, (int)sent["player_type"]);
				Assert.Null(Object.FindObjectOfType<TodayScoutPopup>());
				Assert.Equal(nCards + 1, PlayerData.GetInstance().m_stHavePlayer.count);
				Assert.Equal(1, Net_Data.GetInstance().m_nTodayScout);
				Assert.Equal("250", GameObject.Find("Frame_Top/nCash0").GetComponent<UILabel>().text);
			}
		}

		[Fact]
		public void TodaysPlayersCloseButtonClosesTheOfferAndFreesTheMenu()
		{
			using (WebServer server = Web.Start(true))
			using (new ShopTests3.Lobby(server))
			{
				server.Answer(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO, "\"player_type\":0,\"player_idx\":200012,\"price\":50,\"price_type\":1,\"time\":7200,\"today_scout\":0");
				Player.NoExceptions(() => {
					Player.TapFor(server, "btnTodayPlayer", WebServer.PathOf(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO));
					Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
					Player.Tap(Object.FindObjectOfType<TodayScoutPopup>().name + "/btnClose");
					StartupScene.Frames(2);
				});
				Assert.Null(Object.FindObjectOfType<TodayScoutPopup>());
				Assert.False(Net_Data.GetInstance().m_bMenu_Btn_Flag);
				Assert.Single(server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO));
			}
		}

		[Fact]
		public void TheMixButtonOpensTheMixPageAsTheLobbysOwn()
		{
			using (WebServer server = Web.Start(true))
			using (new ShopTests3.Lobby(server))
			{
				Player.NoExceptions(() => {
					Player.Tap("btnMix");
					StartupScene.Frames(5);
					Player.Answered();
				});
				Assert.Equal(eMANU.CARDMIX, ViewManager.GetInstance().m_eViewMode);
				Assert.NotNull(Object.FindObjectOfType<CardMixPage>());
				Assert.Equal(5, Util.Card_Utill.GetInstance().m_nTeamPage);
			}
		}
	}
}
