using System.Linq;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The popups' and chat windows' buttons, by taps from the start or from the lobby.
	/// </summary>
	public class ChatAndEnchantPopupTests
	{
		/// <summary>
		/// A new account's chat logs in before the team is made and anew with its nickname once the
		/// team creation's yes made it: its window tells the room entered once.
		/// </summary>
		[Fact]
		public void TheChatWindowTellsTheRoomEnteredOnceAfterTheTeamIsMade()
		{
			using (Server.Battle battle = Tcp.Start())
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Download", "Panel"))
			{
				BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(server.Config(battle.Port));
				using (new FirstStart())
				{
					UILabel[] notices = null;
					Player.NoExceptions(() => {
						TeamCreationTests.ToTheCreationsEnd();
						battle.Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER);
						battle.Next(Network.E_TCPPACKET.COMM_CS_ROOM_ENTER);
						Player.Tap("Frame_Top/btnChat");
						// (the second enter's answer comes in on the socket's own thread)
						Tcp.RunUntil(() => false);
						notices = GameObject.Find("01_chat_window").GetComponentsInChildren<UILabel>().Where(label => label.text == "CNetReceive_text0").ToArray();
					});
					Assert.Single(notices);
				}
			}
		}
		[Fact]
		public void TheEnchantPopupsShopButtonOpensTheShopAndClosesThePopup()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					CardTapTests.OpenUpgrade(lobby, "btnLevelUp");
					lobby.Tap("m_PlayerShopBtn");
					Player.Answered();
					StartupScene.Frames(3);
				});
				Assert.Equal(UIManager.eMANU.SHOP, UIManager.ViewManager.GetInstance().m_eViewMode);
				Assert.Null(Object.FindObjectOfType<CardEnchantPopup>());
			}
		}
		[Fact]
		public void TheEnchantPopupsInfoTabShowsItsScoutBoxByItsButton()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					CardTapTests.OpenUpgrade(lobby, "btnLevelUp");
					lobby.Tap("m_TabButton4/4");
					Assert.NotNull(GameObject.Find("m_TabPanel4"));
					lobby.Tap("m_Normal_MerBtn");
				});
				Assert.NotNull(GameObject.Find("m_SubCardUpgradePopup"));
				Assert.Equal("User_UpGrade_label1", GameObject.Find("m_SubCardUpgradePopup").GetComponent<SubCardUpgradePopup>().m_sctBtnOkLabel.text);
			}
		}
	}
}
