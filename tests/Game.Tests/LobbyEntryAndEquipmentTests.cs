using System;
using System.Collections.Generic;
using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The lobby's entry chain and the equipment page.</summary>
	public class LobbyEntryAndEquipmentTests
	{
		/// <summary>
		/// Menu_Main as the lobby needs it: the top frame, the stadium's rig (3D art without meshes)
		/// and an account whose league team has a batter and a pitcher, with every tutorial done.
		/// Disposing puts back the account and tables it replaced.
		/// </summary>
		sealed class LobbyScene : IDisposable
		{
			readonly LobbyTeam m_Team = new LobbyTeam();
			readonly StartupScene m_Scene;

			public LobbyScene()
			{
				// (no grade-up retry an earlier test left pending, which the team button would open first)
				Util.Card_Utill.GetInstance().m_stEnchantData.Clear();
				// The top frame and the stadium of the scene; the stadium's own start (the intro and the first view) is not the lobby page's.
				m_Scene = new StartupScene("Menu_Main", "Panel", "Frame_Top", "MainMenu");
				MainMenu.GetInstance().enabled = false;
			}

			public void Dispose()
			{
				m_Scene.Dispose();
				m_Team.Dispose();
				Net_Data.GetInstance().m_stEventPopup.Clear();
			}
		}

		/// <summary>The lobby page, which the view manager opens from its prefab under the scene's Panel.</summary>
		static MainLobbyPage OpenLobby()
		{
			ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
			return GameObject.Find("Panel/MainLobbyPage(Clone)").GetComponent<MainLobbyPage>();
		}

		[Fact]
		public void TheFirstLobbyEntryChecksTheLobbyThenRunsTheSevenDayAttendanceEventAndGuerrillaPopupsInOrder()
		{
			using (WebServer server = Web.Start())
			using (new LobbyScene())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_LOBBYCHECK, "\"new_mail\":0,\"new_friend_request\":0");
				server.Answer(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO, "\"day\":3,\"flag\":0,\"seven_days_list\":[[1,100001],[2,200001],[3,100002]]");
				Net_Data net = Net_Data.GetInstance();
				net.m_nServerVersion = 0;
				// The title's table load: the event's cards are in the card tables; the text table, as the download loads it.
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
				// The first entry after the login on a new day, with the seven-day event on, a
				// seven-day check-in whose reward is still to choose, and one event notice.
				net.FirstLobbyCheck = true;
				net.directMoveOhterMenu = false;
				net.m_sevenPopupToturialEnd = false;
				net.m_bSevenDaysCheck = true;
				net.m_sevendaysType = 0;
				net.nTodayCheck = 1;
				UserInfo.GetInstance().m_stUserInfo.nAttendType = 1;
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.Clear();
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect = true;
				Net_Data.stEVENT_DATA notice = new Net_Data.stEVENT_DATA();
				notice.Clear();
				notice.index = 11;
				notice.time = 100000;
				net.m_stEventPopup.Clear();
				net.m_stEventPopup.Add(notice);
				MainLobbyPage page = null;
				Player.NoExceptions(() => {
					page = OpenLobby();
					Assert.True(Player.RunUntil(() => server.Requests.Count == 2 && net.m_nSevenDays_day == 3));
					StartupScene.Frames(5);
				});
				// (both are out at once, so they may arrive in either order)
				Assert.Equal(new[] { WebServer.PathOf(EnumList.eWEBCOMM.GAME_LOBBYCHECK), WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO) },
					server.Requests.Select(r => r.Key).OrderBy(k => k == WebServer.PathOf(EnumList.eWEBCOMM.LOGIN_EVENTATDINFO)).ToArray());
				// The chain waits for the seven-day popup: the check-in is not shown yet.
				Assert.True(UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect);

				// The seven-day popup (art) closes as SevenDays does: on to the check-in, whose
				// pending choice opens the retry box once; the chain waits for it.
				Player.NoExceptions(() => {
					MainLobbyPage.GetInstance().SetPopupStatus(MainLobbyPage.OPEN_ATTENDANCE);
					StartupScene.Frames(3);
				});
				Assert.False(UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect);
				Assert.False(net.m_stEventPopup[0].bClose);
				Assert.Equal(Vector3.zero, page.m_EventButton[1].transform.localPosition);

				// The retry box (art) closes as AttendRetryPopup does: the event notice opens; its
				// close button goes on to the guerrilla check, which hides the guerrilla icon (no
				// guerrilla mission), the other event icons close up, and the chain ends.
				Player.NoExceptions(() => {
					MainLobbyPage.GetInstance().SetPopupStatus(MainLobbyPage.OPEN_EVENT);
					StartupScene.Frames(4);
				});
				Assert.True(net.m_stEventPopup[0].bClose);
				Player.NoExceptions(() => {
					UnityEngine.Object.FindObjectOfType<EventPopup>().SendMessage("Type_01_NoButton");
					StartupScene.Frames(4);
				});
				Assert.False(page.m_EventButton[2].activeSelf);
				Assert.Equal(new Vector3(-36, 80), page.m_EventButton[0].transform.localPosition);
				Assert.Equal(new Vector3(-36, 25), page.m_EventButton[1].transform.localPosition);
				Assert.Equal(new Vector3(-36, -30), page.m_EventButton[3].transform.localPosition);
				Assert.Equal(2, server.Requests.Count);
				Assert.False(net.FirstLobbyCheck);

				// A late close once the chain ended starts nothing again.
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect = true;
				MainLobbyPage.GetInstance().SetPopupStatus(MainLobbyPage.OPEN_ATTENDANCE);
				StartupScene.Frames(3);
				Assert.True(UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect);
				// The day's check-in and the event are over for the lobbies of the tests after.
				net.m_bSevenDaysCheck = false;
				net.nTodayCheck = 0;
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect = false;
			}
		}

		[Fact]
		public void AJumpThroughTheLobbySkipsTheCheckAndThePopupsAndALaterEntryWithoutTheSevenDayEventOpensTheCheckInAtOnce()
		{
			using (WebServer server = Web.Start())
			using (new LobbyScene())
			{
				server.Answer(EnumList.eWEBCOMM.GAME_LOBBYCHECK, "\"new_mail\":0,\"new_friend_request\":0");
				Net_Data net = Net_Data.GetInstance();
				net.m_nServerVersion = 0;
				// A later entry on a new day, the seven-day event off, a seven-day check-in whose
				// reward is still to choose; a screen asked to go straight on to the team page.
				net.FirstLobbyCheck = false;
				net.m_sevenPopupToturialEnd = false;
				net.m_bSevenDaysCheck = false;
				net.nTodayCheck = 1;
				UserInfo.GetInstance().m_stUserInfo.nAttendType = 1;
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.Clear();
				UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect = true;
				PlayerData.GetInstance().SetAttendData();
				net.directMoveOhterMenu = true;
				net.directMenuType = 1;
				MainLobbyPage page = null;
				Player.NoExceptions(() => {
					page = OpenLobby();
					Assert.False(Player.RunUntil(() => server.Requests.Count > 0, 0.5f));
				});
				Assert.True(page.teammMode.activeSelf);
				Assert.Equal(25, Frame_Top.GetInstance().m_nMainType);
				Assert.True(UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect);
				Assert.False(net.directMoveOhterMenu);

				// Back on the lobby (the page opens again): the check goes out, the seven-day icon
				// hides and the check-in opens without a seven-day request.
				UnityEngine.Object.Destroy(page.gameObject);
				StartupScene.Frames(1);
				Player.NoExceptions(() => {
					page = OpenLobby();
					Assert.True(Player.RunUntil(() => server.Requests.Count == 1 && !UserInfo.GetInstance().m_stUserInfo.stUseAttendData.bNoneSelect));
					StartupScene.Frames(5);
				});
				Assert.False(page.m_EventButton[0].activeSelf);
				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.GAME_LOBBYCHECK), Assert.Single(server.Requests).Key);
				net.nTodayCheck = 0;
			}
		}

		/// <summary>
		/// The equipment page as view EQUIT opens its prefab under the scene's Panel: the page
		/// script on child "0.EquipPage", by which the page and the requests find it. Its own
		/// set-up (Start) draws the team's cards and the 3D models, art that is not here: it is kept
		/// from running. The gear list's row (art) stands as two gear cards that tap the page.
		/// </summary>
		static EquipPage_new OpenEquipPage()
		{
			GameObject root = new GameObject("EquipPage");
			root.transform.SetParent(GameObject.Find("Panel").transform, false);
			GameObject go = new GameObject("0.EquipPage");
			go.SetActive(false);
			go.transform.SetParent(root.transform, false);
			EquipPage_new page = go.AddComponent<EquipPage_new>();
			page.enabled = false;
			UnityPlayer.Scenes.Lists(page, 8);
			// The gear list's row (art): two gear cards whose tap goes to the page.
			GameObject row = new GameObject("EquipItemList");
			row.SetActive(false);
			row.AddComponent<cUIScrollListBase>();
			for (int i = 0; i < 2; i++)
			{
				GameObject card = new GameObject("Equip_Card" + i);
				card.transform.SetParent(row.transform, false);
				card.AddComponent<UIButtonMessage>().functionName = "Select";
				UnityPlayer.Scenes.Lists(card.AddComponent<EquipCard>(), 2);
			}
			// The gear list: a grid of rows in a clipped panel.
			page.m_ItemScroll.gameObject.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 400, 500);
			page.m_ItemScroll.Grid = new GameObject("Grid").AddComponent<UIGrid>();
			page.m_ItemScroll.Grid.transform.SetParent(page.m_ItemScroll.transform, false);
			row.SetActive(true);
			page.m_ItemScroll.TemplatePrefab = row;
			go.SetActive(true);
			return page;
		}

		[Fact]
		public void TheEquipmentPageSellsTheTappedGearAndShowsTheOwnedCount()
		{
			using (WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				server.Answer(EnumList.eWEBCOMM.ITEM_GEARGAMBLESELL, "\"guny\":1500");
				Net_Data.GetInstance().m_nServerVersion = 0;
				// The text table, as the title screen loads it.
				BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
				PlayerData.GetInstance().m_dicEquipTable[5001] = new PlayerData.stEquip_table { index = 5001, type = 0, parts = 1, grade = 2, team = new int[] { 4, 0, 0, 0 },
					name2 = "glove", desc = "-", image_2d = "-", ability_type = new int[3], ability_value = new int[3] };
				UserInfo user = UserInfo.GetInstance();
				user.m_stUserInfo.nGuny = 1000;
				user.m_stUserInfo.nEquipSlot = 50;
				user.m_stTotalEquipHaveList_new.Clear();
				user.m_stBatEquipHaveList_new.Clear();
				user.m_stPitEquipHaveList_new.Clear();
				foreach (long serial in new long[] { 81, 82 })
				{
					UserInfo.ST_EQUIP_HAVE_LIST gear = new UserInfo.ST_EQUIP_HAVE_LIST();
					gear.Clear();
					gear.nSerial = serial;
					gear.nIndex = 5001;
					gear.nGearPart = 1;
					gear.nGearGrade = 2;
					user.m_stTotalEquipHaveList_new.Add(gear);
					user.m_stBatEquipHaveList_new.Add(gear);
				}
				// The team table (asset bundle data), where the gear cards find their team's logo.
				List<SingleTeamData.stTeam> saved = SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo;
				SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo = new List<SingleTeamData.stTeam> { new SingleTeamData.stTeam() };
				try
				{
					EquipPage_new page = null;
					LitJson.JsonData body = null;
					Player.NoExceptions(() => {
						page = OpenEquipPage();
						Assert.Same(page, EquipPage_new.GetInstance());
						// The set-up opens the wear tab, which lists the owned gear.
						page.SelectEquipTab(0);
						// The second gear card tapped once chooses it; the sell popup's confirm
						// (its card is art) sells it.
						UICamera.Notify(page.m_ItemScroll.Grid.transform.Find("0/Equip_Card1")?.gameObject, "OnClick", null);
						page.SellEvent();
						Assert.True(Player.RunUntil(() => server.Requests.Count == 1 && user.m_stUserInfo.nGuny == 1500));
						body = LitJson.JsonMapper.ToObject(server.Requests[0].Value);
					});
					Assert.Equal(82L, (long)body["account_equipment_idx"]);
					Assert.Equal(81L, Assert.Single(user.m_stTotalEquipHaveList_new).nSerial);
					Assert.Equal(81L, Assert.Single(user.m_stBatEquipHaveList_new).nSerial);
					Assert.Equal("1/50", page.m_ItemSlotMax.text);
				}
				finally
				{
					SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo = saved;
					PlayerData.GetInstance().m_dicEquipTable.Remove(5001);
				}
			}
		}

		[Fact]
		public void TheGearInfoReplacesTheOwnedGearAndPutsEachInTheBatterOrPitcherList()
		{
			// The gear table: batter gloves of team 4, and pitcher gear of no team.
			PlayerData.GetInstance().m_dicEquipTable[5001] = new PlayerData.stEquip_table { index = 5001, type = 0, parts = 1, grade = 2, team = new int[] { 4, 0, 0, 0 } };
			PlayerData.GetInstance().m_dicEquipTable[5002] = new PlayerData.stEquip_table { index = 5002, type = 1, parts = 0, grade = 3, team = new int[0] };
			UserInfo user = UserInfo.GetInstance();
			UserInfo.ST_EQUIP_HAVE_LIST old = new UserInfo.ST_EQUIP_HAVE_LIST();
			old.Clear();
			old.nSerial = 70;
			user.m_stTotalEquipHaveList_new.Add(old);
			user.m_stBatEquipHaveList_new.Add(old);
			try
			{
				using (WebServer server = Web.Start())
				{
					server.Answer(EnumList.eWEBCOMM.ITEM_ACCOUNTGEARINFO, "\"equip_list\":[[81,5001,2],[82,5002,0]]");
					Net_Data.GetInstance().m_nServerVersion = 0;
					Player.NoExceptions(() => server.Request(EnumList.eWEBCOMM.ITEM_ACCOUNTGEARINFO));
				}
				Assert.Equal(new long[] { 81, 82 }, user.m_stTotalEquipHaveList_new.Select(g => g.nSerial).ToArray());
				UserInfo.ST_EQUIP_HAVE_LIST bat = Assert.Single(user.m_stBatEquipHaveList_new);
				Assert.Equal(81L, bat.nSerial);
				Assert.Equal(2, bat.nLevel);
				Assert.Equal(1, bat.nGearPart);
				Assert.Equal(2, bat.nGearGrade);
				Assert.Equal(4, bat.nGearTeam);
				UserInfo.ST_EQUIP_HAVE_LIST pit = Assert.Single(user.m_stPitEquipHaveList_new);
				Assert.Equal(82L, pit.nSerial);
				Assert.Equal(3, pit.nGearGrade);
				Assert.Equal(-1, pit.nGearTeam);
			}
			finally
			{
				PlayerData.GetInstance().m_dicEquipTable.Remove(5001);
				PlayerData.GetInstance().m_dicEquipTable.Remove(5002);
			}
		}
	}
}
