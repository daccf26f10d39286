using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The friends page's send-to-all summary, its invite tab and the team page's boast, by taps from the lobby.</summary>
	public class SendToAllAndInviteTests
	{
		/// <summary>
		/// Social points sent to all: the summary popup tells the batch's end, and once it ended its OK closes it.
		/// </summary>
		[Fact]
		public void TheSendToAllSummarysOkClosesItOnceTheBatchEnded()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				try
				{
					Player.NoExceptions(() => {
						lobby.Tap("m_QuickMenuPopup/btnQuickMenu0");
						Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") != null && !Player.Locked, 5f));
						lobby.Tap("0.FriendManagePage/m_TabBtn1");
						lobby.Tap("0.FriendManagePage/m_TabPanel1/m_AllPointBtn");
						lobby.Sent(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<InvitationRewadPopup>() != null && !Player.Locked, 3f));
						Assert.Equal("NewFriendManagePage_text39", Object.FindObjectOfType<InvitationRewadPopup>().m_Desc[0].text);
						lobby.Tap(Object.FindObjectOfType<InvitationRewadPopup>().name + "/btn_Ok");
					});
					Assert.Null(Object.FindObjectOfType<InvitationRewadPopup>());
				}
				finally
				{
					// (no send-to-all batch left marked for a later test's social point)
					Net_Data.GetInstance().m_bFriendAllSend = false;
					Net_Data.GetInstance().m_bInvitationButton = false;
				}
			}
		}

		/// <summary>
		/// The invite tab lists the device account's social friends who don't play: one picked and invited gets the
		/// message, the summary holds the server's reward for it, which its OK shows, and the friends page opened
		/// again marks that friend invited from the server's list.
		/// </summary>
		[Fact]
		public void AFriendInvitedFromTheInviteTabIsMarkedInvitedWhenThePageOpensAgain()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				SeldeTraAccount.SeldeTraAccountManager account = SeldeTraAccount.SeldeTraAccountManager.GetInstance();
				try
				{
					Player.NoExceptions(() => {
						// The device account's friends, as the sign-in asks for them (its title, which goes on to the
						// login, not listening here), then its answers to the game, as the download scene sets them.
						SeldeTraAccount.SeldeTraAccountListener.GetInstance().SetEventDelegate(null);
						account.Request_GetFriendsInfo();
						Assert.True(Player.RunUntil(() => account.FriendsList.OtherFriendsList.Count > 1, 3f));
						SeldeTraAccount.SeldeTraAccountListener.GetInstance().SetEventDelegate(Util.Utility.GetInstance().KakaoCallbackDelegate);

						lobby.Tap("m_QuickMenuPopup/btnQuickMenu0");
						Assert.True(Player.RunUntil(() => GameObject.Find("0.FriendManagePage") != null && !Player.Locked, 5f));
						lobby.Tap("0.FriendManagePage/m_TabBtn2");
						lobby.Tap("m_gridInviteKakao/InviteKakao_1");
						lobby.Tap("0.FriendManagePage/m_TabPanel2/btn_Invite");
						lobby.Tap("btn_yes");
						Assert.Equal(account.FriendsList.OtherFriendsList[1].ID, (string)lobby.Sent(EnumList.eWEBCOMM.GAME_FRIENDINVITEREWARD2)["friend_sns_idx"]);
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<InvitationRewadPopup>() != null && !Player.Locked, 3f));
						Assert.Equal(1, Net_Data.GetInstance().m_nReqKakaoTotalCnt);
						Assert.Single(Net_Data.GetInstance().m_KakaoGiftList);
						lobby.Tap(Object.FindObjectOfType<InvitationRewadPopup>().name + "/btn_Ok");
						Assert.Empty(Net_Data.GetInstance().m_KakaoGiftList);
						Assert.NotNull(GameObject.Find("Item0"));

						Util.PopupBox.GetInstance().DeletePopupAll();
						lobby.Tap("Frame_Top/btnReturn");
						Assert.Null(GameObject.Find("0.FriendManagePage"));
						Net_FriendManagement.GetInstance().m_listNonMG2UserData.Clear();
						lobby.Tap("m_QuickMenuPopup/btnQuickMenu0");
						Assert.True(Player.RunUntil(() => Net_FriendManagement.GetInstance().m_listNonMG2UserData.Count > 1 && !Player.Locked, 5f));
						Assert.NotNull(GameObject.Find("m_gridInviteKakao/InviteKakao_1/Mark1"));
						Assert.Null(GameObject.Find("m_gridInviteKakao/InviteKakao_0/Mark1"));
					});
				}
				finally
				{
					// (no invite left running, and the sign-in's friends none again, as the lobby's sign-in left them)
					Net_Data.GetInstance().m_bInvitationButton = false;
					Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
					account.SetFriendsInfoList(new SeldeTraAccount.SeldeTraAccountFriendsInfoList(0, 0));
				}
			}
		}

		/// <summary>The team page's boast button opens the boast popup over it; the popup's close puts the team page back.</summary>
		[Fact]
		public void TheTeamPagesBoastButtonOpensTheBoastPopup()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					Assert.True(Player.RunUntil(() => TeamManagerment.GetInstance() != null && !Player.Locked, 5f));
					lobby.Tap("TeamManagerment(Clone)/btnBoast");
					Assert.True(Player.RunUntil(() => Object.FindObjectOfType<BoastPopup>() != null, 3f));
					Assert.Equal(new Vector3(1000, 0, 0), TeamManagerment.GetInstance().m_TeamPage.transform.localPosition);
					lobby.Tap(Object.FindObjectOfType<BoastPopup>().name + "/0.Boast/Anchor/Buttons/btn_Close");
				});
				Assert.Null(Object.FindObjectOfType<BoastPopup>());
				Assert.Equal(Vector3.zero, TeamManagerment.GetInstance().m_TeamPage.transform.localPosition);
			}
		}
	}
}
