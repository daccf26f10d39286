using System.Linq;
using Data_Base;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ServerSyncTests
	{
		[Fact]
		public void OptionsAreSavedOnTheServerAndASeasonResetStartsTheLeagueOver()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				server.Answer(EnumList.eWEBCOMM.LOGIN_OPTIONSTATECHANGE, "");
				server.Answer(EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET, "\"guny\":70");
				Net_Data.GetInstance().m_nServerVersion = 0;
				// The options page as PopupBox opens it, under its popup key.
				GameObject popup = new GameObject("0");
				popup.transform.parent = GameObject.Find("Panel").transform;
				GameObject page = new GameObject("OptionPage");
				page.transform.parent = popup.transform;
				OptionPage_New option = page.AddComponent<OptionPage_New>();
				// The page's own set-up (Start) fills its art, which is not here: it is kept from running.
				option.enabled = false;
				Net_Data.GetInstance().m_bHaveWeb = true;

				// The switches the page set before it saves.
				Database.GetInstance().m_stOption.bGift = false;
				Database.GetInstance().m_stOption.bBattle = true;
				LitJson.JsonData body = server.Request(EnumList.eWEBCOMM.LOGIN_OPTIONSTATECHANGE);
				Assert.Equal(0, (int)body["gift"]);
				Assert.Equal(1, (int)body["battle"]);
				Assert.False(Net_Data.GetInstance().m_bHaveWeb);

				// The reset button's confirmation: "no" sends nothing.
				TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 2;
				option.SeasonResetEvent(0);
				StartupScene.Frames(3);
				Assert.Single(server.Requests);
				option.SeasonResetEvent(1);
				Player.NoExceptions(() => Assert.True(Player.RunUntil(() => TeamLeagueData.GetInstance().m_stTeamLeagueData.nState == 0)));
				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET), server.Requests[1].Key);
				Assert.Equal(70, UserInfo.GetInstance().m_stUserInfo.nGuny);
			}
		}

		[Fact]
		public void TheTopBarBuysBatsAndGoldWithCash()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				server.Answer(EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE, "\"bat\":10,\"cash\":55");
				server.Answer(EnumList.eWEBCOMM.ITEM_EXCHANGECASH, "\"guny\":5000,\"cash\":45");
				Net_Data.GetInstance().m_nServerVersion = 0;
				MaguBallData.GetInstance().m_stMaguBat.nCount = 2;

				// What PriceBuyPopup sets once its confirmation is accepted (the popup is art not here).
				Net_Data.GetInstance().m_nSend_BuyBatIndex = 3;
				Assert.Equal(3, (int)server.Request(EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE)["product_idx"]);
				Assert.Equal(10, MaguBallData.GetInstance().m_stMaguBat.nCount);
				Assert.Equal(55, UserInfo.GetInstance().m_stUserInfo.nCash);

				server.Request(EnumList.eWEBCOMM.ITEM_EXCHANGECASH);
				Assert.Equal(5000, UserInfo.GetInstance().m_stUserInfo.nGuny);
				Assert.Equal(45, UserInfo.GetInstance().m_stUserInfo.nCash);
			}
		}

		[Fact]
		public void AStorePurchaseGrantsOnlyWhatTheServerVerified()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				UserInfo.GetInstance().m_stUserInfo.nCash = 20;
				Net_Data.GetInstance().m_Present_AccountIdx = -1;

				// The cash button (locked until the store answers) goes to the store, not to the game
				// server; the store answers that it was not paid, which unlocks the button.
				SeldeTraInApp.SeldeTraInAppManager.GetInstance().SetInAppCallbackDelegate(Util.Utility.GetInstance().InAppCallbackDelegate);
				Net_Data.GetInstance().m_bCash_Btn_Flag = true;
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE);
				Player.NoExceptions(() => Assert.True(Player.RunUntil(() => !Net_Data.GetInstance().m_bCash_Btn_Flag)));
				Assert.Empty(server.Requests);
				Assert.Equal(20, UserInfo.GetInstance().m_stUserInfo.nCash);
				Assert.Equal(0, Net_Data.GetInstance().m_Present_AccountIdx);

				// The game server's answer to a receipt, as the store hands it over after a purchase.
				Net_Recv.GetInstance().Web_Parsing_RAVEN_VERIFY(new BpJsonUnity.JSonUnity("{\"value\":\"-1\",\"cash\":999}"));
				Assert.Equal(20, UserInfo.GetInstance().m_stUserInfo.nCash);
				Net_Data.GetInstance().m_strInAppTid = "t-1";
				Net_Recv.GetInstance().Web_Parsing_RAVEN_VERIFY(new BpJsonUnity.JSonUnity("{\"value\":\"0\",\"cash\":120}"));
				Assert.Equal(120, UserInfo.GetInstance().m_stUserInfo.nCash);
				Assert.Equal(string.Empty, Net_Data.GetInstance().m_strInAppTid);
			}
		}

		[Fact]
		public void EventPopupsSeenTodayOrBoughtStayClosed()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTPOUPINFO, "\"event_popup_info\":[[11,1,0,0,0,0,1,0,0,0,0,0,60],[12,1,0,0,0,0,1,0,0,0,0,0,60],[13,1,0,0,0,0,1,0,0,0,0,1,60]]");
				Net_Data.GetInstance().m_nServerVersion = 0;
				PlayerPrefs.SetInt("EventPopup_Buy_11", 1);
				PlayerPrefs.SetInt("EventPopup_Index_12", 1);

				// Not the first login today: a popup seen today stays closed.
				Net_Data.GetInstance().nTodayCheck = 0;
				server.Request(EnumList.eWEBCOMM.LOGIN_EVENTPOUPINFO);
				Assert.Equal(new[] { true, true, true }, Net_Data.GetInstance().m_stEventPopup.Select(e => e.bFlag).ToArray());
				Assert.Equal(60, Net_Data.GetInstance().m_stEventPopup[0].time);

				// The first login of the day shows it again; a bought one never.
				Net_Data.GetInstance().nTodayCheck = 1;
				server.Request(EnumList.eWEBCOMM.LOGIN_EVENTPOUPINFO);
				Assert.Equal(new[] { true, false, true }, Net_Data.GetInstance().m_stEventPopup.Select(e => e.bFlag).ToArray());
				PlayerPrefs.DeleteKey("EventPopup_Buy_11");
				PlayerPrefs.DeleteKey("EventPopup_Index_12");
				Net_Data.GetInstance().nTodayCheck = 0;
			}
		}

		[Fact]
		public void ACardCountDifferentFromTheServersIsLogged()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				server.Answer(EnumList.eWEBCOMM.GAME_PLAYERCOUNTCHECK, "\"have_count\":2");
				server.Answer(EnumList.eWEBCOMM.GAME_PLAYERCOUNTERRORLOG, "");
				Net_Data.GetInstance().m_nServerVersion = 0;
				PlayerData.GetInstance().m_stHavePlayer.Clear();
				PlayerData.GetInstance().DB_Insert_HavePlayer(1, 3, 0, 0, 1);
				PlayerData.GetInstance().DB_Insert_HavePlayer(2, 4, 0, 0, 1);

				server.Request(EnumList.eWEBCOMM.GAME_PLAYERCOUNTCHECK);
				StartupScene.Frames(5);
				Assert.Single(server.Requests);
				Assert.Equal(2, Net_Data.GetInstance().m_Checking_HaveCount);

				server.Answer(EnumList.eWEBCOMM.GAME_PLAYERCOUNTCHECK, "\"have_count\":3");
				server.Request(EnumList.eWEBCOMM.GAME_PLAYERCOUNTCHECK);
				Player.NoExceptions(() => Assert.True(Player.RunUntil(() => server.Requests.Count == 3 && Net_Data.GetInstance().m_Checking_HaveCount == 0)));
				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.GAME_PLAYERCOUNTERRORLOG), server.Requests[2].Key);
			}
		}
	}
}
