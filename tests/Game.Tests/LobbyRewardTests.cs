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
	public class LobbyRewardTests
	{
		/// <summary>
		/// The lobby page on Menu_Main (top frame, stadium), on an account past every tutorial with a
		/// batter and a pitcher, the lobby's entry chain done. Disposing puts back what it replaced.
		/// </summary>
		internal sealed class Lobby : IDisposable
		{
			readonly LobbyTeam m_Team;

			public Lobby(WebServer server)
			{
				NewAccount();
				m_Team = new LobbyTeam();
				MenuDirector.GetInstance().m_bTutorial = false;
				// The stadium's players are dressed from that team when the scene starts.
				Player.LoadScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
				MainMenu.GetInstance().enabled = false;
				Net_Data.GetInstance().FirstLobbyCheck = false;
				// (no attendance of an earlier test's login left to open)
				Net_Data.GetInstance().nTodayCheck = 0;
				Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
				server.Answer(EnumList.eWEBCOMM.GAME_LOBBYCHECK, "\"new_mail\":0,\"new_friend_request\":0");
				Player.NoExceptions(() => {
					ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
					StartupScene.Frames(5);
					Player.Answered();
				});
			}

			public void Dispose()
			{
				// The mission page is left by the top bar's back button, which forgets the tab it showed (the
				// next page opens on the daily missions, not on this test's achievements).
				if (MissionPage.GetInstance() != null)
					Player.Tap("Frame_Top/btnReturn");
				Util.PopupBox.GetInstance().DeletePopupAll();
				m_Team.Dispose();
				Player.Leave();
			}
		}

		/// <summary>A tap, then frames until the server has the request of that path and its reply is handled.</summary>
		internal static LitJson.JsonData TapFor(WebServer server, string path, EnumList.eWEBCOMM eType)
		{
			string strPath = WebServer.PathOf(eType);
			int nBefore = server.Requests.Count;
			Player.Tap(path);
			Assert.True(Player.RunUntil(() => server.Requests.Skip(nBefore).Any(r => r.Key == strPath) && !Player.Locked && Net_Data.GetInstance().m_RecvMsg != string.Empty, 10f), strPath + " not answered");
			// (the reply a lobby check's late reply stood in for above)
			Player.Answered();
			StartupScene.Frames(2);
			return LitJson.JsonMapper.ToObject(server.Requests.Skip(nBefore).Last(r => r.Key == strPath).Value);
		}

		[Fact]
		public void ATenCardPackBoughtOnTheScoutTabShowsEachCardAndClosesOnTheNewCount()
		{
			// (the account of the stand-in's replies, its 33 cards, as the pack's cards come from the shipped card table)
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				WebServer server = lobby.Server;
				LitJson.JsonData sent = null;
				Player.NoExceptions(() => {
					Player.Tap("btnShop");
					StartupScene.Frames(3);
					TapFor(server, "m_OpenButton0", EnumList.eWEBCOMM.GAME_PLAYERLIST);
					Player.Tap("CardBuyButton3");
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
					Player.Tap("m_CloseButton/btn_close");
					StartupScene.Frames(2);
				});
				Assert.Null(UnityEngine.Object.FindObjectOfType<CardBuyEffectPopup>());
				Assert.Equal("43/50", NewShopPage.GetInstance().m_HaveCardCnt.text);
			}
		}
	

		[Fact]
		public void AMailGiftIsClaimedFromItsRowAndTheRestWithTheClaimAllButton()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				LitJson.JsonData one = null, all = null;
				Player.NoExceptions(() => {
					TapFor(server, "btnMail", EnumList.eWEBCOMM.MESSAGE_LIST);
					one = TapFor(server, "m_MailDrag2/Grid/0/m_Button", EnumList.eWEBCOMM.MESSAGE_RECEIVE);
					all = TapFor(server, "m_AllBtnMask0", EnumList.eWEBCOMM.MESSAGE_RECEIVE);
				});
				Assert.Equal(new[] { 3001 }, one["gift_idx_list"].Cast<LitJson.JsonData>().Select(j => (int)j).ToArray());
				Assert.Equal(new[] { 3003, 3002 }, all["gift_idx_list"].Cast<LitJson.JsonData>().Select(j => (int)j).ToArray());
				Assert.Equal(0, MailPage.GetInstance().m_MailList.Sum(list => list.Count));
			}
		}

		/// <summary>A social point gift tapped with the points at their cap: its popup shows, nothing is sent and the taps stay free.</summary>
		[Fact]
		public void ASocialPointGiftAtTheCapShowsItsPopupAndLeavesTheTapsFree()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				server.Answer(EnumList.eWEBCOMM.MESSAGE_LIST, "\"gift_list\":[[3001,10,0,10,\"GM\",\"Social\",\"\",604800]]");
				Player.NoExceptions(() => {
					TapFor(server, "btnMail", EnumList.eWEBCOMM.MESSAGE_LIST);
					UserInfo.GetInstance().m_stUserInfo.nSocialSlot = UserInfo.GetInstance().m_stUserInfo.nSocialPoint = 50;
					Player.Tap("m_MailDrag4/Grid/0/m_Button");
					StartupScene.Frames(2);
				});
				Assert.Contains(Util.PopupBox.GetInstance().m_PopupList, p => p.pObject.transform.Find("Desc")?.GetComponent<UILabel>().text == "Net_Recv_text50");
				Assert.DoesNotContain(server.Requests, r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.MESSAGE_RECEIVE));
				Assert.False(Player.Locked);
			}
		}

		[Fact]
		public void TheAttendanceBoxFreesTheTapsAndItsRetryReelsSendTheChoiceTaken()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				// The month's rewards (the file's), as the lobby's entry asks for them; today's check-in
				// is on a special week whose reward is still to pick on the reels.
				// (its reply opens the box, closed here: the test opens it by the quick menu's button)
				Player.NoExceptions(() => {
					server.Request(EnumList.eWEBCOMM.ATTENDREWARDLISTREQUEST);
					Util.PopupBox.GetInstance().DeletePopupAll();
					StartupScene.Frames(2);
				});
				Net_Data.GetInstance().nTodayCheck = 1;
				UserInfo.GetInstance().m_stUserInfo.nAttendType = 2;
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.Clear();
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect = true;
				for (int i = 0; i < 3; i++)
					UserInfo.GetInstance().m_stUserInfo.stUseAttendData.nChoice_idx[i] = i;
				// The reels' other strips draw from the shipped attend table.
				PlayerData.GetInstance().SetAttendData();
				LitJson.JsonData sent = null;
				Player.NoExceptions(() => {
					Player.Tap("btnAttend");
					StartupScene.Frames(3);
					Assert.NotNull(UnityEngine.Object.FindObjectOfType<AttendanceBox>());
					Assert.False(Indicator.GetInstance().ActiveSelf());
					Player.Tap(UnityEngine.Object.FindObjectOfType<AttendanceBox>().name + "/btnYes");
					// The three reels spin and stop.
					Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<AttendRetryPopup>() != null, 2f));
					StartupScene.Frames(400);
					Player.Tap("Choice/1");
					sent = TapFor(server, UnityEngine.Object.FindObjectOfType<AttendRetryPopup>().name + "/btnYes", EnumList.eWEBCOMM.LOGIN_ATDSEVENDAYSCHOICE);
				});
				Assert.Equal(new[] { -1, 1, -1 }, sent["choice_idx_list"].Cast<LitJson.JsonData>().Select(j => (int)j).ToArray());
				Assert.Null(UnityEngine.Object.FindObjectOfType<AttendRetryPopup>());
			}
		}

		[Fact]
		public void TheRouletteSpinsPaysInABoxAndClosesWithItsSlotCards()
		{
			using (WebServer server = Web.Start(true))
			using (new Lobby(server))
			{
				Player.NoExceptions(() => {
					TapFor(server, "btnLuckyRoulette", EnumList.eWEBCOMM.GAME_LUCKYROULETTEINFO);
					Assert.False(GameObject.Find("m_LuckyBallPopup") != null);
					TapFor(server, "StartBtn2", EnumList.eWEBCOMM.GAME_LUCKYROULETTEUSE);
					// The wheel turns for seven seconds; the prize's box comes up.
					Assert.True(Player.RunUntil(() => GameObject.Find("Buttons/btn_ok") != null, 15f));
					Player.Tap("Buttons/btn_ok");
					StartupScene.Frames(2);
					Player.Tap(UnityEngine.Object.FindObjectOfType<LuckyRoulettePopup>().name + "/btnClose");
					StartupScene.Frames(2);
				});
				Assert.Null(UnityEngine.Object.FindObjectOfType<LuckyRoulettePopup>());
				Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<RewardCard>(), card => card.transform.parent == null);
				Assert.Null(GameObject.Find("Buttons/btn_ok"));
			}
		}

		[Fact]
		public void ANewUsersMissionRewardIsClaimedFromTheTopFramesIconWhichGoesAfterTheLast()
		{
			using (WebServer server = Web.Start(true))
			{
				// The login names a new user on mission 1, done.
				UserInfo.GetInstance().m_stUiConcept.new_return_user = 1;
				AchieveManager.instance.userType = 1;
				Mission_NewReturnUserMgr.instance.LoadData();
				Mission_NewReturnUserMgr.instance.SetServerInfo(1, 999);
				using (new Lobby(server))
				{
					LitJson.JsonData sent = null;
					Player.NoExceptions(() => {
						Player.Tap("m_MissionNewUser");
						StartupScene.Frames(2);
						// The file's reply: that was the last mission (255).
						sent = TapFor(server, "Slots/Slot1/RewardButton", EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD);
					});
					Assert.Equal(1, (int)sent["mission_idx"]);
					Assert.Null(GameObject.Find("m_MissionNewUser"));
					AchieveManager.instance.userType = 0;
				}
			}
		}
}
}
