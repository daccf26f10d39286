using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The friends page's send-to-all summary and the team page's boast, by taps from the lobby.</summary>
	public class SocialTests6
	{
		/// <summary>
		/// Social points sent to all: the summary popup tells the batch's end, and once it ended its OK closes it.
		/// </summary>
		[Fact]
		public void TheSendToAllSummarysOkClosesItOnceTheBatchEnded()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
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

		/// <summary>The team page's boast button opens the boast popup over it; the popup's close puts the team page back.</summary>
		[Fact]
		public void TheTeamPagesBoastButtonOpensTheBoastPopup()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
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
