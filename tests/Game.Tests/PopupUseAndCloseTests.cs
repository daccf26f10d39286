using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The quick menu's buttons and the popups' own buttons (use and close), by taps from the lobby.</summary>
	public class PopupUseAndCloseTests
	{
		/// <summary>
		/// The quick menu's equipment button opens the collection book (the account's concept has the new gear),
		/// its upgrade button the team page on its level-up pick (taken once), its notice and home page buttons
		/// their web views, whose mask goes once they close.
		/// </summary>
		[Fact]
		public void TheQuickMenusEquipmentUpgradeNoticeAndHomePageButtonsOpenTheirPages()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				GameObject mask = null;
				Player.NoExceptions(() => {
					lobby.Tap("m_QuickMenuPopup/btnQuickMenu1");
					lobby.Sent(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST);
					Assert.True(Player.RunUntil(() => GameObject.Find("BookPage(Clone)") != null, 5f));
					lobby.Tap("btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("m_QuickMenuPopup/btnQuickMenu2") != null && !Player.Locked, 5f));
					lobby.Tap("m_QuickMenuPopup/btnQuickMenu2");
					Assert.True(Player.RunUntil(() => GameObject.Find("TeamManagerment(Clone)") != null, 5f));
					Assert.Equal(0, MenuDirector.GetInstance().m_nLevelUpPage);
					lobby.Tap("btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("m_QuickMenuPopup/btnQuickMenu3") != null && !Player.Locked, 5f));
					mask = GameObject.Find("m_QuickMenuPopup").GetComponent<QuickMenuPopup>().m_WebViewMask;
					// (the notice view's close reaches the game as the download scene's set-up hands it on)
					SeldeTraMarblePop.SeldeTraMarblePopListener.GetInstance().SetEventDelegate(Util.Utility.GetInstance().MarblepopCallbackDelegate);
					GameObject.Find("m_QuickMenuPopup/btnQuickMenu3").SendMessage("OnClick");
					Assert.True(Net_Data.GetInstance().m_QuickMenubNotice && mask.activeSelf);
					Assert.True(Player.RunUntil(() => !Net_Data.GetInstance().m_QuickMenubNotice && !mask.activeSelf, 3f));
					GameObject.Find("m_QuickMenuPopup/btnQuickMenu5").SendMessage("OnClick");
					Assert.NotNull(GameObject.Find("WebView_HomePage"));
					Assert.True(Player.RunUntil(() => !mask.activeSelf && GameObject.Find("WebView_HomePage") == null, 3f));
				});
			}
		}
			// A tap on the button at the path in the open popup of the script T.
		static void TapIn<T>(string path) where T : Component
		{
			T popup = Object.FindObjectOfType<T>();
			Transform button = popup == null ? null : popup.transform.Find(path);
			Assert.True(button != null && button.gameObject.activeInHierarchy, "no active " + path);
			button.gameObject.SendMessage("OnClick");
			Player.Answered();
			StartupScene.Frames(3);
		}

		// The lobby's club button, then the club house's member tab with its rows drawn.
		static void MemberTab(CardTapTests.Lobby lobby)
		{
			lobby.Tap("ClubButton");
			Assert.True(Player.RunUntil(() => GameObject.Find("1.User") != null && !Player.Locked, 3f));
			lobby.Tap("1.User");
			Assert.True(Player.RunUntil(() => GameObject.Find("m_userList/Grid/1/m_buttonType1/btn_Position") != null, 3f));
		}

		/// <summary>
		/// The leader's own row's memo button: the memo popup's close closes it; opened again, its second check,
		/// the memo typed and its OK send the memo with whom it is open to, and the row shows it.
		/// </summary>
		[Fact]
		public void TheClubMemoPopupSendsTheMemoTypedWithItsCheckAndCloses()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					MemberTab(lobby);
					lobby.Tap("m_userList/Grid/0/m_buttonType0/btn_Memo");
					TapIn<ClubMemoEditorPopup>("btnClose");
					Assert.Null(Object.FindObjectOfType<ClubMemoEditorPopup>());
					lobby.Tap("m_userList/Grid/0/m_buttonType0/btn_Memo");
					TapIn<ClubMemoEditorPopup>("btnCheck1");
					Assert.True(GameObject.Find("btnCheck1/m_btCheckBox1") != null && GameObject.Find("btnCheck0/m_btCheckBox0") == null);
					UIInput input = GameObject.Find("inputMemo").GetComponent<UIInput>();
					input.value = "Hello";
					input.Submit();
					TapIn<ClubMemoEditorPopup>("btnOK");
					body = lobby.Sent(EnumList.eWEBCOMM.CLUB_COMMENTCHANGE);
					Assert.True(Player.RunUntil(() => GameObject.Find("m_userList/Grid/0/m_momo") != null, 3f));
				});
				Assert.Equal(1, (int)body["comment_level"]);
				Assert.Equal("Hello", (string)body["comment"]);
				Assert.Null(Object.FindObjectOfType<ClubMemoEditorPopup>());
				Assert.Equal("Hello", GameObject.Find("m_userList/Grid/0/m_momo").GetComponent<UILabel>().text);
			}
		}

		/// <summary>
		/// A member's row's rank button: the rank popup's close closes it; opened again, its second check and its
		/// OK send the member's new rank (the sub-manager's change, type 7).
		/// </summary>
		[Fact]
		public void TheClubRankPopupSendsTheMembersRankCheckedAndCloses()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					MemberTab(lobby);
					lobby.Tap("m_userList/Grid/1/m_buttonType1/btn_Position");
					TapIn<ClubChangeMemberModePopup>("btnClose");
					Assert.Null(Object.FindObjectOfType<ClubChangeMemberModePopup>());
					lobby.Tap("m_userList/Grid/1/m_buttonType1/btn_Position");
					TapIn<ClubChangeMemberModePopup>("m_btCheckBox1");
					Assert.Equal(1, Object.FindObjectOfType<ClubChangeMemberModePopup>().getSelectIndex());
					TapIn<ClubChangeMemberModePopup>("btnOK");
					body = lobby.Sent(EnumList.eWEBCOMM.CLUB_CHANGEINFO);
				});
				Assert.Equal(7, (int)body["type"]);
				Assert.Equal(1, (int)body["comment_level"]);
				Assert.Equal(10002, (int)body["member_account_idx"]);
				Assert.Null(Object.FindObjectOfType<ClubChangeMemberModePopup>());
			}
		}
			/// <summary>
		/// The club info tab's level-up, contribution and donation tables and the facility tab's help each close
		/// on their close button.
		/// </summary>
		[Fact]
		public void TheClubHousesTablesCloseOnTheirCloseButtons()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => GameObject.Find("btn_LevelUp") != null && !Player.Locked, 3f));
					lobby.Tap("btn_LevelUp");
					TapIn<ClubLevelUpInfo>("btnClose");
					lobby.Tap("btn_Contribute");
					TapIn<ClubPopupContributeInfo>("btnClose");
					lobby.Tap("btn_Donation");
					TapIn<ClubContributeInfo>("btnClose");
					lobby.Tap("2.Facility");
					lobby.Tap("btn_Help");
					TapIn<ClubLevelUpInfo>("btnClose");
				});
				Assert.Null(Object.FindObjectOfType<ClubLevelUpInfo>());
				Assert.Null(Object.FindObjectOfType<ClubPopupContributeInfo>());
				Assert.Null(Object.FindObjectOfType<ClubContributeInfo>());
			}
		}

		/// <summary>
		/// Out of a club, a listed club's info button opens its information, its titles set as it wakes; its
		/// close button closes it.
		/// </summary>
		[Fact]
		public void AListedClubsInformationShowsItsTitlesAndCloses()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby(json => json["club/info"]["is_join"] = 0))
			{
				ClubInfoPopup popup = null;
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => GameObject.Find("m_ObjReflash") != null && !Player.Locked, 3f));
					lobby.Tap("m_ObjReflash");
					Assert.True(Player.RunUntil(() => GameObject.Find("m_ClubListGrid/ClubListItem_0/btn_Info") != null && !Player.Locked, 3f));
					lobby.Tap("m_ClubListGrid/ClubListItem_0/btn_Info");
					Assert.True(Player.RunUntil(() => (popup = Object.FindObjectOfType<ClubInfoPopup>()) != null, 3f));
					Assert.Equal("Menu_Download_text0", popup.translateLabels[2].text);
					TapIn<ClubInfoPopup>("btnClose");
				});
				Assert.Null(Object.FindObjectOfType<ClubInfoPopup>());
			}
		}
			/// <summary>
		/// The gear bought in the shop's gear tab: the gear effect's skip button ends the show, its close
		/// button closes it; bought again, its equipment button opens the equipment page.
		/// </summary>
		[Fact]
		public void TheGearEffectSkipsClosesAndOpensTheEquipmentPage()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnShop");
					Assert.True(Player.RunUntil(() => NewShopPage.GetInstance() != null && !Player.Locked, 5f));
					NewShopPage shop = NewShopPage.GetInstance();
					System.Action buyGear = () => {
						shop.MiddlePanel_Equip();
						Player.Answered();
						shop.BUY_Event(0);
						shop.CARD_BUY_Button_0();
						shop.BUY_Event(1);
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<EquipBuyPopup>() != null, 5f));
					};
					buyGear();
					TapIn<EquipBuyPopup>("m_SkipBtn");
					Assert.True(Player.RunUntil(() => Object.FindObjectOfType<EquipBuyPopup>().m_Finished.activeInHierarchy, 3f));
					TapIn<EquipBuyPopup>("m_Finished/btn_close");
					Assert.Null(Object.FindObjectOfType<EquipBuyPopup>());
					buyGear();
					Assert.True(Player.RunUntil(() => Object.FindObjectOfType<EquipBuyPopup>().m_Finished.activeInHierarchy, 6f));
					TapIn<EquipBuyPopup>("m_Finished/btn_Equipment");
					Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.EQUIT && !Player.Locked, 5f));
				});
				Assert.Null(Object.FindObjectOfType<EquipBuyPopup>());
			}
		}
			/// <summary>
		/// Another player's gear and card notices in the chat window: each line's image opens the gear's or the
		/// card's information, whose exit button closes it.
		/// </summary>
		[Fact]
		public void TheChatNoticesImagesOpenTheGearAndCardInformationThatExitCloses()
		{
			// (the tables the login loads, the gear's and the cards')
			using (new CardTapTests.Lobby()) { }
			int gear = Database.GetInstance().m_stEquipItemInfo.Keys.First();
			using (ChatTests.ChatRoom room = new ChatTests.ChatRoom(0))
			{
				room.Enter();
				System.Func<eCHAT_GETITEM, int, byte[]> notice = (type, index) => new[] { (byte)eCHAT_GAINPLACE.SHOOP, (byte)type }.Concat(System.BitConverter.GetBytes(index)).Concat(new byte[] { 1 }).ToArray();
				using (room.Other(5, "pal", 3, 1, ChatTests.ChatRoom.Frame(Network.E_TCPPACKET.COMM_CS_ACQUIRECARD, notice(eCHAT_GETITEM.EQUIP, gear)),
					ChatTests.ChatRoom.Frame(Network.E_TCPPACKET.COMM_CS_ACQUIRECARD, notice(eCHAT_GETITEM.BATTER, 200002))))
					Assert.True(room.Until(() => room.Lines.Count == 3));
				Player.NoExceptions(() => {
					room.Call<object>("SetChatWindowOpen");
					StartupScene.Frames(2);
					Chat_Line[] lines = room.Call<Chat_Window>("Get_ChatWindow").GetComponentsInChildren<Chat_Line>().Where(l => l.name.StartsWith("ChatLine_")).ToArray();
					lines[1].transform.Find("item_box/03_getitem_btn").gameObject.SendMessage("OnClick");
					StartupScene.Frames(2);
					Assert.NotNull(Object.FindObjectOfType<EquipinfoPopup>());
					TapIn<EquipinfoPopup>("btnExit");
					Assert.Null(Object.FindObjectOfType<EquipinfoPopup>());
					lines[2].transform.Find("item_box/03_getitem_btn").gameObject.SendMessage("OnClick");
					StartupScene.Frames(2);
					Assert.NotNull(Object.FindObjectOfType<PlayerInfoPopup>());
					TapIn<PlayerInfoPopup>("btnExit");
				});
				Assert.Null(Object.FindObjectOfType<PlayerInfoPopup>());
			}
		}
			/// <summary>
		/// The potential box of a grade-three batter: its item button puts the account's potential item (use item 2)
		/// on, and the enable sends it.
		/// </summary>
		[Fact]
		public void ThePotentialBoxsItemButtonSendsThePotentialItem()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby(json => json["login"]["item_info"].Add(LitJson.JsonMapper.ToObject("[1, 2009, 2, 1, 0]"))))
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/m_pGrid0/3/3");
					lobby.Tap("TeamManagerment(Clone)/btnCardPoten");
					lobby.Tap("m_PotenButton0");
					lobby.Tap("m_Popup_Box3/m_Poten_Item_OnOff");
					Assert.Equal("common_btn_ok1", GameObject.Find("m_Poten_Item_OnOff").GetComponent<UISprite>().spriteName);
					lobby.Tap("m_Poten_YesType0");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_POTENTIALENABLE);
					Assert.True(Player.RunUntil(() => GameObject.Find("m_Poten_YesType1") != null));
					lobby.Tap("m_Poten_YesType1");
				});
				Assert.Equal(2009L, (long)body["inventory_item_idx"]);
			}
		}
			/// <summary>An error message's close button closes every error popup, telling its event "no".</summary>
		[Fact]
		public void TheErrorPopupsCloseButtonClosesItWithNo()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				int answer = -1;
				Player.NoExceptions(() => {
					Util.PopupBox.GetInstance().SetPopupBox_Error("title", "desc", value => answer = value);
					StartupScene.Frames(2);
					GameObject box = Util.PopupBox.GetInstance().m_ErrorPopupList.Last().pObject;
					box.transform.Find("btn_close").gameObject.SendMessage("OnClick");
					StartupScene.Frames(2);
				});
				Assert.Equal(0, answer);
				Assert.Empty(Util.PopupBox.GetInstance().m_ErrorPopupList);
			}
		}

		/// <summary>
		/// The team page's boast popup: its team power opens the power box, whose close closes it; its boast saves
		/// the picture and posts it, whose answer closes the popup with the post's notice, puts the team page back
		/// and deletes the picture.
		/// </summary>
		[Fact]
		public void TheBoastPopupsTeamPowerBoxAndBoastButtons()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				// (the sign-in's answers go to the game's delegate, as the download scene sets it)
				SeldeTraAccount.SeldeTraAccountListener.GetInstance().SetEventDelegate(Util.Utility.GetInstance().KakaoCallbackDelegate);
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					Assert.True(Player.RunUntil(() => TeamManagerment.GetInstance() != null && !Player.Locked, 5f));
					TeamManagerment.GetInstance().CallBackBoast();
					Assert.True(Player.RunUntil(() => Object.FindObjectOfType<BoastPopup>() != null, 3f));
					TapIn<BoastPopup>("TeamPower");
					Assert.NotNull(Object.FindObjectOfType<TeamPowInfoBox>());
					TapIn<TeamPowInfoBox>("btnClose");
					Assert.Null(Object.FindObjectOfType<TeamPowInfoBox>());
					TapIn<BoastPopup>("0.Boast/Anchor/Buttons/BoastButton");
					Assert.True(Player.RunUntil(() => Object.FindObjectOfType<BoastPopup>() == null, 5f));
				});
				Assert.Equal("Utility_text18", Util.PopupBox.GetInstance().m_PopupList.Last().pObject.transform.Find("Desc").GetComponent<UILabel>().text);
				Assert.False(System.IO.File.Exists(File_Mgr.FileManager.GetInstance().GetBoastName()));
				Assert.Equal(Vector3.zero, TeamManagerment.GetInstance().m_TeamPage.transform.localPosition);
			}
		}

		/// <summary>The boast to friends after a match with no messenger friend in the league list: it opens, and its boast tells
		/// that game friends cannot be boasted to and closes it.</summary>
		[Fact]
		public void TheBoastToFriendsOpensWithNoMessengerFriendAndItsBoastClosesIt()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Clear();
				Player.NoExceptions(() => {
					Util.PopupBox.GetInstance().SetBoastFriendPopup();
					TapIn<BoastFriendPopup>("btn_Boast");
				});
				Assert.Null(Object.FindObjectOfType<BoastFriendPopup>());
				Assert.Equal(1, Net_Data.GetInstance().m_nKakaoBoastHelp);
			}
		}
			/// <summary>A card pack bought: once its cards are shown, the pack popup's team button opens the team page.</summary>
		[Fact]
		public void TheCardPacksTeamButtonOpensTheTeamPage()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("btnShop");
					LobbyRewardTests.TapFor(lobby.Server, "m_OpenButton0", EnumList.eWEBCOMM.GAME_PLAYERLIST);
					lobby.Tap("CardBuyButton0");
					LobbyRewardTests.TapFor(lobby.Server, "btn_price", EnumList.eWEBCOMM.ITEM_CARDBUY);
					Assert.True(Player.RunUntil(() => GameObject.Find("m_CloseButton") != null, 20f));
					lobby.Tap("m_CloseButton/btn_TeamManagement");
					Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.TEAM && !Player.Locked, 5f));
				});
				Assert.Null(Object.FindObjectOfType<CardBuyEffectPopup>());
			}
		}
			/// <summary>The challenge result's experience gauge, once filled, sets the account's new experience and level.</summary>
		[Fact]
		public void TheChallengeResultsGaugeSetsTheLevelWhenItIsFilled()
		{
			using (Server.WebServer server = Web.Start())
			using (new StartupScene("Menu_Main", "Panel"))
			{
				PlayerData.GetInstance().m_bLoad = false;
				PlayerData.GetInstance().InitLoad();
				BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
				ChallengeTests.AtWorld1Stage1();
				// (no level-up: the next level's experience as before; the reply's experience 150, level 3)
				UserInfo user = UserInfo.GetInstance();
				int[] reward = Net_Data.GetInstance().m_nGameEndRewardExp;
				reward[1] = 50; reward[3] = 150; reward[4] = 3; reward[5] = 300;
				user.m_stUserInfo.nBufNextExp = 300;
				user.m_stUserInfo.nCurExpMax = 0;
				user.m_stUserInfo.nLevel = 2;
				try
				{
					Player.NoExceptions(() => {
						Util.PopupBox.GetInstance().SetChallengePopup_Result(true);
						Assert.True(Player.RunUntil(() => user.m_stUserInfo.nLevel == 3, 4f));
					});
					Assert.Equal(150, user.m_stUserInfo.nExp);
				}
				finally
				{
					Util.PopupBox.GetInstance().DeletePopupAll();
				}
			}
		}
			/// <summary>
		/// The derby versus page: its friend match button opens the invite popup (on the account's friends), whose
		/// close hides it; in the friends' batters a tap on the rival's card
		/// (the left half of the row) picks it, a second confirms it: its details are asked for and the friend box
		/// names him.
		/// </summary>
		[Fact]
		public void TheDerbyPagesFriendMatchAndFriendBatterPick()
		{
			using (Server.WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				Player.NoExceptions(() => {
					Player.Tap("btnModeVS");
					Player.Tap("btnInnerHomerunVS");
					Assert.True(Player.RunUntil(() => GameObject.Find("HomerunBattleModePage(Clone)/m_FriendMatchButton") != null && !Player.Locked, 6f));
					Assert.Null(GameObject.Find("HomerunBattleModePage(Clone)/m_FriendInvitePop"));
					Player.TapFor(server, "HomerunBattleModePage(Clone)/m_FriendMatchButton", "friend/maguuserlist");
					Assert.NotNull(GameObject.Find("HomerunBattleModePage(Clone)/m_FriendInvitePop"));
					Player.Tap("m_FriendInvitePop/btn_Close");
					Assert.Null(GameObject.Find("HomerunBattleModePage(Clone)/m_FriendInvitePop"));
					Player.Tap("HomerunBattleModePage(Clone)/btn_changeBatter");
					Player.TapFor(server, "m_ChangeBatterPop/btn_friend", "game/friendbatteruselist");
					Assert.Null(GameObject.Find("HomerunBattleModePage(Clone)/m_FriendInfoBox"));
					GameObject row = GameObject.Find("m_FriendBatterPop/m_ScrollFriend/Grid/clip_0000");
					for (int i = 0; i < 2; i++)
					{
						Input.SetTouch(new Vector2(Screen.width / 4, Screen.height / 2));
						try { row.SendMessage("OnClick"); }
						finally { Input.SetTouch(null); }
						Player.Answered();
					}
					Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/friendbatterdetailinfo") && !Player.Locked, 3f));
				});
				Assert.Equal(10002, (int)LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "game/friendbatterdetailinfo").Value)["friend_account_idx"]);
				Assert.Equal("Rival", GameObject.Find("m_FriendInfoBox/m_Friend_Name").GetComponent<UILabel>().text);
			}
		}
			/// <summary>
		/// A grade-up retry left from the last session (the login's retry info): the team button opens the retry
		/// popup; its second card picked and its confirm send the card kept, and the answer closes it.
		/// </summary>
		[Fact]
		public void TheGradeUpRetryPopupKeepsTheCardPicked()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby(json => {
				json["login"]["cardGradeUpRetryInfo"] = LitJson.JsonMapper.ToObject("[5001, 200002, 200001, 0]");
				json["login"]["cardGradeUpRetryCostInfo"] = LitJson.JsonMapper.ToObject("[0, 1, 1000, 2000]");
			}))
			{
				LitJson.JsonData body = null;
				try
				{
					Player.NoExceptions(() => {
						lobby.Tap("MainLobbyPage(Clone)/btnTeamManagement");
						Assert.NotNull(Object.FindObjectOfType<GradeUpRetryPopup>());
						TapIn<GradeUpRetryPopup>("1");
						Assert.Equal(0.1f, Object.FindObjectOfType<GradeUpRetryPopup>().m_Select[0].alpha);
						TapIn<GradeUpRetryPopup>("m_Finished0");
						body = lobby.Sent(EnumList.eWEBCOMM.GAME_CARDGRADEUPEXCHANGE);
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<GradeUpRetryPopup>() == null, 3f));
					});
				}
				finally
				{
					Util.Card_Utill.GetInstance().m_stEnchantData.Clear();
				}
				Assert.Equal(1, (int)body["select_idx"]);
				Assert.Equal(200001, (int)body["player_idx"]);
			}
		}
	}
}
