using System.Linq;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs tapped through from the lobby: the shop's event notice and the book's year.</summary>
	public class EventNoticeAndBookTests
	{
		[Fact]
		public void TheShopsEventNoticeClosesByItsButtonAndIsGoneBackInTheLobby()
		{
			using (WebServer server = Web.Start(true))
			using (new LobbyRewardTests.Lobby(server))
			{
				Net_Data net = Net_Data.GetInstance();
				Net_Data.stEVENT_DATA notice = new Net_Data.stEVENT_DATA();
				notice.Clear();
				notice.index = 9001;
				notice.aType = 1;
				notice.time = 100000;
				net.m_stEventPopup.Clear();
				net.m_stEventPopup.Add(notice);
				try
				{
					EventPopup popup = null;
					Player.NoExceptions(() => {
						Player.Tap("btnShop");
						StartupScene.Frames(3);
						popup = Object.FindObjectOfType<EventPopup>();
						Assert.NotNull(popup);
						// The one-button notice: its layout and button row, the today box unchecked.
						Assert.True(popup.m_Type[0].activeSelf);
						Assert.False(popup.m_ButtonType[1].activeSelf);
						Assert.False(popup.m_CheckButton[0].activeSelf);
						Player.Tap(popup.name + "/m_ButtonType0/btn_today");
						Player.Tap(popup.name + "/m_ButtonType0/btn_yes");
						StartupScene.Frames(2);
					});
					Assert.Null(Object.FindObjectOfType<EventPopup>());
					Assert.True(net.m_stEventPopup[0].bClose);
					Player.NoExceptions(() => {
						Player.Tap("btnReturn");
						Assert.True(Player.RunUntil(() => ViewManager.GetInstance().m_eViewMode == eMANU.LOBBY && !Player.Locked, 5f));
					});
					Assert.Equal(eMANU.LOBBY, ViewManager.GetInstance().m_eViewMode);
					Assert.Null(Object.FindObjectOfType<EventPopup>());
				}
				finally
				{
					net.m_stEventPopup.Clear();
					PlayerPrefs.DeleteKey("EventPopup_Index_9001");
				}
			}
		}

		[Fact]
		public void TheBooksSortPopupPicksTheYearByTapsAndItsTeamTabListsThatSeasonsTeams()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				BookPage page = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnBook");
					page = BookPage.GetInstance();
					lobby.Tap("0.BookPage/m_BookPage0/btnSort");
					Assert.True(page.m_SortPopup.activeSelf);
					// The newest season (2014, the shipped cards' year), then the team tab.
					lobby.Tap("m_SortPopup/m_AllSortYear/Year01");
					lobby.Tap("m_SortPopup/btnTeam");
				});
				// The team tab: "all" and the season's two teams can be picked, no other.
				Assert.True(page.m_AllSortTeam.activeSelf);
				Assert.False(page.m_AllSortYear.activeSelf);
				Assert.Equal(new[] { "common_list_bg_S", "common_list_bg_S", "common_list_bg_S", "common_inbox_50" },
					page.m_AllSortTeamSprite.Take(4).Select(s => s.spriteName).ToArray());
				// Team 2 picked and searched: its batters and pitcher of 2014, all owned.
				Player.NoExceptions(() => {
					lobby.Tap("m_SortPopup/m_AllSortTeam/Team02");
					lobby.Tap("m_SortPopup/btnSearch");
				});
				Assert.False(page.m_SortPopup.activeSelf);
				Assert.Equal("6/6", page.m_BookCount.text);
				Assert.NotNull(GameObject.Find("0.BookPage/m_ScrollAllBook/Grid/clip_0000"));
			}
		}
	}
}
