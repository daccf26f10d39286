/*
 * Drives the club screens through taps on their buttons and checks both the requests the test web
 * server receives and what the views show afterwards. Most tests go through InTheClub, which
 * enters the lobby with optionally edited replies, opens the club, runs the test's taps and always
 * leaves the lobby again. The others use CardTapTests.Lobby, a disposable lobby whose own Tap and
 * Sent do the same jobs. Tap by path finds the object and hands its transform to Tap by transform,
 * which sends OnClick and lets frames pass. Sent waits for a request by its path and parses the
 * newest body, so a test reads each reply's request only after the tap that causes it.
 */
using System;
using System.Linq;
using Data_Base;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The club house's jobs from the lobby's club button, by taps on their views' buttons.</summary>
	public class ClubTests
	{
		/// <summary>The lobby on the replies as the test changes them; the club button, then the taps.</summary>
		static void InTheClub(Action<Server.WebServer> taps, Action<LitJson.JsonData> replies = null)
		{
			// A null reply editor becomes a no-op, so EnterLobby always gets a delegate. Tests
			// pass one to change the JSON replies by request path before the lobby uses them, as
			// in the join test's signup list.
			Server.WebServer server = Player.EnterLobby(replies ?? (json => { }));
			try
			{
				Player.NoExceptions(() => {
					Tap("ClubButton");
					// Either the club info or the create page counts as opened, so tests whose
					// replies set is_join to 0 wait on the same condition. The test's taps only
					// start once the lobby is no longer locked.
					Assert.True(Player.RunUntil(() => (ClubHouseClubInfo.GetInstance() != null || CreateClubPage.GetInstance() != null) && !Player.Locked, 3f));
					taps(server);
				});
			}
			finally
			{
				// Runs even when an assertion inside throws, so a failing test does not leave the
				// next one inside this lobby.
				Player.LeaveLobby(server);
			}
		}

		// A tap on the active object at the path, then the reply of a request it sent.
		static void Tap(string path)
		{
			GameObject go = null;
			// The lambda stores each find in go, so the object found when the wait ends is the one
			// tapped. The wait's result is not asserted here; the next line's assert reports the
			// missing path instead.
			Player.RunUntil(() => (go = GameObject.Find(path)) != null, 3f);
			Assert.True(go != null && go.activeInHierarchy, "no active " + path);
			Tap(go.transform);
		}

		static LitJson.JsonData Sent(Server.WebServer server, EnumList.eWEBCOMM eType)
		{
			// Requests are kept as path and body pairs, so the request type is turned into its
			// path before searching.
			string path = Server.WebServer.PathOf(eType);
			// Waits up to five seconds for any request with that path.
			Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == path), 5f), path + " not sent");
			// Takes the last matching request, so after repeated sends of one type the newest body
			// is returned. In the join test the second CLUB_SIGNUPRESULT is read this way.
			return LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == path).Value);
		}

		// The open message box's yes (or ok) button.
		static void Yes(string button = "btn_yes")
		{
			// Picks the last active transform with the button's name among all transforms. Boxes
			// with an OK rather than a yes are answered through Yes("btn_ok").
			Tap(UnityEngine.Object.FindObjectsOfType<Transform>().Last(t => t.name == button && t.gameObject.activeInHierarchy));
		}

		static void Tap(Transform button)
		{
			Assert.True(button != null && button.gameObject.activeInHierarchy, "no active button");
			// SendMessage calls OnClick on every component of the object. The three frames
			// afterwards let the click's effects show before the test's next step looks for them.
			button.gameObject.SendMessage("OnClick");
			Player.Answered();
			StartupScene.Frames(3);
		}

		static string Label(Transform root, string path)
		{
			// The path is looked up under root, so equal names on other cards cannot match.
			Transform found = root.Find(path);
			Assert.True(found != null && found.gameObject.activeInHierarchy, "no active " + path);
			return found.GetComponent<UILabel>().text;
		}

		[Fact]
		public void AnUpgradedFacilitysCardShowsItsNewLevel()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Transform card = null;
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => GameObject.Find("2.Facility") != null, 3f));
					lobby.Tap("2.Facility");
					// The card is kept before the upgrade so the same transform can be read again
					// after the reply.
					card = GameObject.Find("Facility0/m_objActive").transform;
					// Before the upgrade the card shows level 0's description.
					Assert.Equal(Database.GetInstance().clubHouseLevelUpData[0].desc, Label(card, "m_LabelEffDesc"));
					lobby.Tap("Facility0/m_objActive/m_objMasterBtn");
					lobby.Tap("m_objExPopup/btn_ExCall");
					lobby.Sent(EnumList.eWEBCOMM.CLUB_FACILITYLEVELUP);
				});
				// The card the popup was opened from: the level the reply gave, the next level's price.
				Assert.Equal(Database.GetInstance().clubHouseLevelUpData[1].desc, Label(card, "m_LabelEffDesc"));
				// The price label uses the comma format of the table's entry 2 price, one row past
				// the level-1 description checked above.
				Assert.Equal(Util.Utility.ChangeStringCommaFormat(Database.GetInstance().clubHouseLevelUpTable[2].price.ToString()), Label(card, "m_objMasterBtn/m_LabelCoinValue"));
			}
		}

		[Fact]
		public void ADonationOfBatsSocialPointsOrGoldSendsTheAmountPickedAndShowsTheClubsPoints()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				// The donation choice's pick (bats, social points, gold), the amount row picked, what it sends.
				int[][] donations = { new[] { 0, 2, 1, 0, 15 }, new[] { 3, 1, 4, 4, 50 }, new[] { 4, 3, 5, 5, 10000 } };
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => ClubHouseClubInfo.GetInstance() != null && !Player.Locked, 3f));
					lobby.Tap("btn_Donate");
				});
				// Starts at 100 and grows by 10 before each donation, giving 110, 120 and 130.
				// Each reply differs, so the label check proves the newest reply was shown rather
				// than an earlier one.
				int nClubMoney = 100;
				foreach (int[] donation in donations)
				{
					nClubMoney += 10;
					// The reply is set before the tap that sends the request. For the second row,
					// { 3, 1, 4, 4, 50 }, Item3 and amount row 1 must send donate_idx 4, item_type
					// 4 and item_count 50.
					lobby.Server.Answer(EnumList.eWEBCOMM.CLUB_DONATE, "\"club_money\":" + nClubMoney + ",\"club_exp\":0,\"my_exp\":0,\"guny\":50000,\"cash\":300");
					// Counts the donations already sent. Without it, the wait below would be met
					// by the previous row's request.
					int nSent = lobby.Server.Requests.Count(r => r.Key == Server.WebServer.PathOf(EnumList.eWEBCOMM.CLUB_DONATE));
					LitJson.JsonData body = null;
					Player.NoExceptions(() => {
						lobby.Tap("ClubContribute_Select/Item" + donation[0]);
						lobby.Tap("ClubContribute_Select/btnDonate");
						// The amount popup is found by its component, and its rows and OK button
						// are found under it.
						Transform popup = UnityEngine.Object.FindObjectOfType<ClubPopupDonateItem>().transform;
						Tap(popup.Find("scroll/reuseGrid/ClubPopupDonateItemList_" + donation[1]));
						Tap(popup.Find("btn_Ok"));
						Assert.True(Player.RunUntil(() => lobby.Server.Requests.Count(r => r.Key == Server.WebServer.PathOf(EnumList.eWEBCOMM.CLUB_DONATE)) > nSent, 3f));
						body = lobby.Sent(EnumList.eWEBCOMM.CLUB_DONATE);
						Player.Answered();
						StartupScene.Frames(2);
					});
					Assert.Equal(donation[2], (int)body["donate_idx"]);
					Assert.Equal(donation[3], (int)body["item_type"]);
					Assert.Equal(donation[4], (int)body["item_count"]);
					// The amount popup closed; the club's info shows its new points.
					Assert.Null(UnityEngine.Object.FindObjectOfType<ClubPopupDonateItem>());
					Assert.Contains(nClubMoney.ToString(), GameObject.Find("lb_TeamInfo2").GetComponent<UILabel>().text);
				}
			}
		}

		[Fact]
		public void TheCardDonationSendsTheBattersAndPitchersPickedOrAutoSelected()
		{
			InTheClub(server => {
				Tap("btn_Donate");
				// Item2 opens the card donation popup instead of the amount list.
				Tap("ClubContribute_Select/Item2");
				Tap("ClubContribute_Select/btnDonate");
				Assert.True(Player.RunUntil(() => GameObject.Find("m_batterCardList/Grid/0/m_parent0/0") != null, 3f));
				// The first batter picked; the second picked and put back; the pitchers' tab, its first pitcher.
				Tap("m_batterCardList/Grid/0/m_parent0/0");
				Tap("m_batterCardList/Grid/0/m_parent1/1");
				// A second tap on the same batter puts it back, so only the first batter stays
				// picked.
				Tap("m_batterCardList/Grid/0/m_parent1/1");
				Assert.Equal(1, Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount);
				Transform popup = UnityEngine.Object.FindObjectOfType<Popup_ClubCardDonation>().transform;
				Tap(popup.Find("m_tabSprite1"));
				Tap("m_pitcherCardList/Grid/0/m_parent0/0");
				Assert.Equal(2, Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount);
				// The first entry of the first owned list, the batter in slot 0. It is expected
				// first in the body as account_item_idx00.
				long batter = TeamData.GetInstance().m_HaveList[0][0].serial_idx;
				// The auto-select fills the rest from the pitchers; the OK sends them all.
				Tap(popup.Find("btn_AutoSelect"));
				// Auto-select fills the picks up to m_max, and the OK sends that many cards.
				int nMax = Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_max;
				Assert.Equal(nMax, Util.Card_Utill.GetInstance().m_stDonationPlayerData.m_cardCount);
				Tap(popup.Find("btn_Ok"));
				LitJson.JsonData body = Sent(server, EnumList.eWEBCOMM.CLUB_DONATE);
				Assert.Equal(3, (int)body["donate_idx"]);
				Assert.Equal(nMax, (int)body["item_count"]);
				Assert.Equal(batter, (long)body["account_item_idx00"]);
				Assert.Null(UnityEngine.Object.FindObjectOfType<Popup_ClubCardDonation>());
			});
		}

		[Fact]
		public void TheClubsNameAndNoticeAreEditedFromItsInfo()
		{
			InTheClub(server => {
				Tap("btn_Name");
				GameObject input = GameObject.Find("inputKeyBoard");
				input.GetComponent<UIInput>().value = "Tigers";
				// Submit commits the value set above as if typed on the keyboard.
				input.GetComponent<UIInput>().Submit();
				Tap("btn_Ok");
				// The confirm box's yes sends the change. Type 1 is asserted for the name, 3 for
				// the notice and 4 for the auto-join switch.
				Tap("popup/btn_Yes");
				LitJson.JsonData body = Sent(server, EnumList.eWEBCOMM.CLUB_CHANGEINFO);
				Assert.Equal(1, (int)body["type"]);
				Assert.Equal("Tigers", (string)body["club_name"]);
				// Closes the result box, after which the info label shows the new name.
				Yes("btn_ok");
				Assert.Equal("Tigers", GameObject.Find("lb_TeamInfo0").GetComponent<UILabel>().text);
				Assert.Null(UnityEngine.Object.FindObjectOfType<ClubPopupEditClubName>());
				// The notice: typed, its OK sends it, the box's OK shows it.
				Tap("btn_Notice");
				input = GameObject.Find("inputKeyBoard");
				input.GetComponent<UIInput>().value = "Practice at nine";
				input.GetComponent<UIInput>().Submit();
				Tap("btn_Ok");
				body = Sent(server, EnumList.eWEBCOMM.CLUB_CHANGEINFO);
				Assert.Equal(3, (int)body["type"]);
				Assert.Equal("Practice at nine", (string)body["notice"]);
				Yes("btn_ok");
				// The notice is checked on the club model rather than on a label.
				Assert.Equal("Practice at nine", PlayerData.GetInstance().getClubManager().getMyClub().notice);
				Assert.Null(UnityEngine.Object.FindObjectOfType<ClubPopupEditClubNotice>());
			});
		}

		[Fact]
		public void TheLeaderRefusesOneJoinRequestAcceptsAnotherAndSwitchesAutoJoin()
		{
			InTheClub(server => {
				Tap("4.Join");
				Sent(server, EnumList.eWEBCOMM.CLUB_MASTERSIGNUPLIST);
				Assert.True(Player.RunUntil(() => GameObject.Find("ClubAcceptJoinListItem_1/btn_Accept") != null, 3f));
				// The first one's line-up: his account is asked for.
				Tap("ClubAcceptJoinListItem_0/btn_LineUp");
				Assert.Equal("Lee", (string)Sent(server, EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO)["nickname"]);
				// Waits for the account info's lock to clear before the refuse tap.
				Assert.True(Player.RunUntil(() => !Player.Locked, 3f));
				Tap("ClubAcceptJoinListItem_0/btn_Refuse");
				Yes();
				LitJson.JsonData body = Sent(server, EnumList.eWEBCOMM.CLUB_SIGNUPRESULT);
				Assert.Equal(2, (int)body["type"]);
				Assert.Equal(10003, (int)body["target_account_idx"]);
				// After the refusal, account 10003 at row 0 goes and the list shrinks, so row 1
				// disappears. The other applicant, 10002, moves to row 0, which the accept tap
				// uses.
				Assert.True(Player.RunUntil(() => GameObject.Find("ClubAcceptJoinListItem_1") == null, 3f));
				Tap("ClubAcceptJoinListItem_0/btn_Accept");
				Yes();
				// Waits for both results so Sent returns the accept's body, not the refusal's.
				Assert.True(Player.RunUntil(() => server.Requests.Count(r => r.Key == Server.WebServer.PathOf(EnumList.eWEBCOMM.CLUB_SIGNUPRESULT)) == 2, 3f));
				body = Sent(server, EnumList.eWEBCOMM.CLUB_SIGNUPRESULT);
				Assert.Equal(1, (int)body["type"]);
				Assert.Equal(10002, (int)body["target_account_idx"]);
				Assert.True(Player.RunUntil(() => GameObject.Find("ClubAcceptJoinListItem_0") == null, 3f));
				// The auto-join check.
				bool bAutoJoin = PlayerData.GetInstance().getClubManager().getMyClub().bAutoJoin;
				Tap("btn_AutoJoin");
				Assert.Equal(4, (int)Sent(server, EnumList.eWEBCOMM.CLUB_CHANGEINFO)["type"]);
				Assert.NotEqual(bAutoJoin, PlayerData.GetInstance().getClubManager().getMyClub().bAutoJoin);
				// The club model is shared with later tests, so its auto-join flag is put back.
				PlayerData.GetInstance().getClubManager().getMyClub().bAutoJoin = bAutoJoin;
			}, json => json["club/mastersignuplist"]["signup_list"] = LitJson.JsonMapper.ToObject("[[10003, \"Lee\", 2, \"\", 86400], [10002, \"Rival\", 2, \"\", 86400]]"));
		}

		[Fact]
		public void TheMemberTabTogglesTheMemosAndAsksForAMembersInfo()
		{
			InTheClub(server => {
				Tap("1.User");
				Sent(server, EnumList.eWEBCOMM.CLUB_MEMBERLIST);
				Assert.True(Player.RunUntil(() => GameObject.Find("m_userList/Grid/1/m_userPhoto") != null, 3f));
				Tap("btn_MemoAnim");
				// The memo button's pressed sprite shows the toggle took effect.
				Assert.Equal("common2_btn_W_pressed", GameObject.Find("btn_MemoAnim").GetComponent<UISprite>().spriteName);
				Tap("m_userList/Grid/1/m_userPhoto");
				// The photo of grid row 1 asks for that member's account.
				Assert.Equal("Rival", (string)Sent(server, EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO)["nickname"]);
				Assert.True(Player.RunUntil(() => !Player.Locked, 3f));
			});
		}

		[Fact]
		public void TheMemberTabsRowsShowTheirLastLogin()
		{
			InTheClub(server => {
				Tap("1.User");
				Assert.True(Player.RunUntil(() => GameObject.Find("m_userList/Grid/1/m_userPhoto") != null, 3f));
				// Rival, last in an hour ago (3600 s).
				Assert.Equal("NewFriendManagePage_text33\nNewFriendManagePage_text35", GameObject.Find("m_userList/Grid/1").GetComponent<Club_UserInfoList>().m_normalLabel[0].text);
			});
		}

		[Fact]
		public void AMemberLeavesTheClubFromHisOwnRow()
		{
			InTheClub(server => {
				Tap("1.User");
				Assert.True(Player.RunUntil(() => GameObject.Find("m_userList/Grid/0/m_buttonType2/btn_Out") != null, 3f));
				// Row 0 is the player's own row, with the out button.
				Tap("m_userList/Grid/0/m_buttonType2/btn_Out");
				Yes();
				Sent(server, EnumList.eWEBCOMM.CLUB_SIGNOUT);
				// Waits for the club manager to report the player as no longer joined.
				Assert.True(Player.RunUntil(() => !PlayerData.GetInstance().getClubManager().JoinClub, 3f));
			}, json => {
				// (a plain member, as the club and its member list say)
				json["club/info"]["my_position"] = 0;
				json["club/info"]["my_grade"] = 2;
				json["club/memberlist"]["member_list"][0][2] = 2;
				json["club/memberlist"]["member_list"][0][3] = 0;
			});
		}

		[Fact]
		public void TheClubListPagesTabsAndButtonsListAndSearchClubs()
		{
			InTheClub(server => {
				Tap("m_TabToggle1");
				// The sprite shows the second tab selected.
				Assert.Equal("common_tab_btn_2", GameObject.Find("m_TabToggle1").GetComponent<UISprite>().spriteName);
				Tap("m_TabToggle0");
				Tap("m_ObjPopularity");
				// Popularity sets list type 2 and recommend sets 1; the search that follows sends
				// type 3.
				Assert.Equal(2, Net_Data.GetInstance().nClubListType);
				Tap("m_ObjRecommend");
				Assert.Equal(1, Net_Data.GetInstance().nClubListType);
				// The search box's value is set directly with no Submit, and the search button
				// reads it.
				GameObject.Find("m_ObjSearchInput").GetComponent<UIInput>().value = "Lions";
				Tap("m_ObjSearch");
				LitJson.JsonData body = Sent(server, EnumList.eWEBCOMM.CLUB_LIST);
				Assert.Equal(3, (int)body["type"]);
				Assert.Equal("Lions", (string)body["club_name"]);
				Assert.True(Player.RunUntil(() => GameObject.Find("m_ClubListGrid/ClubListItem_0") != null, 3f));
			}, json => {
				// Not in a club, so the club button leads to the club list and create page instead
				// of the club info.
				json["club/info"]["is_join"] = 0;
				// A one-club list, so exactly one list item appears after the search.
				json["club/list"]["club_list"] = LitJson.JsonMapper.ToObject("[[21,\"Lions\",3,2,900,\"Boss\",8,20,5,100,50,7000,\"hello\",0,0,0,1,1,1,4,2]]");
			});
		}
	}
}
