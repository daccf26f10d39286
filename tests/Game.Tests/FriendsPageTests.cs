/*
 * Drives the friends page from the lobby's quick menu through taps, checking the requests sent and
 * the rows, buttons and popups that appear or go. Each test opens its own disposable
 * CardTapTests.Lobby, opens the friends page through OpenFriends, then switches tabs. Count
 * tallies requests of one type by path, so a reward can be shown to go out only once. Shown tells
 * whether any active label has the exact text.
 */
using System.Linq;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The friends page's jobs from the lobby's quick menu, by taps on their views' buttons.</summary>
	public class FriendsPageTests
	{
		// The lobby's quick menu button opens the friends page.
		static void OpenFriends(CardTapTests.Lobby lobby)
		{
			lobby.Tap("m_QuickMenuPopup/btnQuickMenu0");
			// Waits up to five seconds for the page and for the lobby to unlock, so the first tab
			// tap is not made while the lobby is still locked.
			Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") != null && !Player.Locked, 5f));
		}

		static int Count(CardTapTests.Lobby lobby, EnumList.eWEBCOMM eType)
		{
			// Counts every request with the type's path, sent in this lobby.
			return lobby.Server.Requests.Count(r => r.Key == WebServer.PathOf(eType));
		}

		[Fact]
		public void AFriendsStadiumVisitRewardIsTakenOnceAndItsButtonGoes()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenFriends(lobby);
					lobby.Tap("0.FriendManagePage/m_TabBtn0");
					Assert.True(Player.RunUntil(() => GameObject.Find("FriendStadium_0/btn_Explore") != null && !Player.Locked, 3f));
					// The explore button, the visit's yes, then the reward button the row shows after.
					lobby.Tap("FriendStadium_0/btn_Explore");
					lobby.Tap("btn_yes");
					lobby.Sent(EnumList.eWEBCOMM.GAME_STADIUMVISIT);
					Assert.True(Player.RunUntil(() => GameObject.Find("FriendStadium_0/btn_Reward") != null, 3f));
					// The reward button appears only after the visit's reply.
					lobby.Tap("FriendStadium_0/btn_Reward");
					lobby.Sent(EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD);
					StartupScene.Frames(3);
				});
				Assert.Null(GameObject.Find("FriendStadium_0/btn_Reward"));
				// A count of one shows the reward request went out once.
				Assert.Equal(1, Count(lobby, EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD));
			}
		}

		// The open popup's label with the text.
		static bool Shown(string text)
		{
			return UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.text == text && l.gameObject.activeInHierarchy);
		}

		[Fact]
		public void ASocialPointSentShowsItsSummaryWhoseOkTellsTheSuccess()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenFriends(lobby);
					lobby.Tap("0.FriendManagePage/m_TabBtn1");
					lobby.Tap("m_gridGameFriend/GameFriend_0/btn_SocialPoint");
					lobby.Sent(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
					Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<InvitationRewadPopup>() != null, 3f));
					// The popup's own name prefixes the path, so the OK of this instance is
					// tapped.
					lobby.Tap(UnityEngine.Object.FindObjectOfType<InvitationRewadPopup>().name + "/btn_Ok");
				});
				Assert.Null(UnityEngine.Object.FindObjectOfType<InvitationRewadPopup>());
				// After the OK, a label with this exact text is active.
				Assert.True(Shown("Jp_text44"));
			}
		}

		[Fact]
		public void TheRequestTabsClearAllTurnsDownEveryRequestAndTheInviteButtonWantsAContact()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					OpenFriends(lobby);
					lobby.Tap("0.FriendManagePage/m_TabBtn3");
					lobby.Sent(EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST);
					Assert.True(Player.RunUntil(() => GameObject.Find("m_gridRequestFriend/FriendReq_0") != null, 3f));
					// Clear all asks first; the yes sends the clear request, and the first request
					// row then goes.
					lobby.Tap("m_TabPanel3/btn_AllDelete");
					lobby.Tap("btn_yes");
					lobby.Sent(EnumList.eWEBCOMM.FRIEND_BUDDYREQUESTCLEAR);
					Assert.True(Player.RunUntil(() => GameObject.Find("m_gridRequestFriend/FriendReq_0") == null, 3f));
					// The invitation tab's invite button, no contact picked: a notice.
					lobby.Tap("0.FriendManagePage/m_TabBtn2");
					lobby.Tap("m_TabPanel2/btn_Invite");
				});
				Assert.True(Shown("NewFriendManagePage_text16"));
			}
		}

		[Fact]
		public void TheSeasonVersusPagesInvitePopupCloses()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				GameObject popup = null;
				Player.NoExceptions(() => {
					lobby.Tap("btnModeVS");
					lobby.Tap("btnInnerNormalVS");
					Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/FriendButton") != null && !Player.Locked, 6f));
					lobby.Tap("SeasonBattleModePage(Clone)/FriendButton");
					Assert.NotNull(popup = GameObject.Find("SeasonBattleModePage(Clone)/m_FriendInvitePop"));
					lobby.Tap("m_FriendInvitePop/btn_Close");
				});
				// The popup object is kept from before the close, and its activeSelf shows the
				// close hid it.
				Assert.False(popup.activeSelf);
			}
		}
	}
}
