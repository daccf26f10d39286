using System.Linq;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs tapped through from the lobby: the shop's event notice and the book's year.</summary>
	public class LooseEndTests
	{
		static void Tap(string path)
		{
			GameObject button = GameObject.Find(path);
			Assert.True(button != null, path + " is not on screen");
			button.SendMessage("OnClick");
		}

		[Fact]
		public void TheShopsEventNoticeClosesByItsButtonAndIsGoneBackInTheLobby()
		{
			using (WebServer server = Web.Start(true))
			using (new ShopTests3.Lobby(server))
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
						Tap("btnShop");
						StartupScene.Frames(3);
						popup = Object.FindObjectOfType<EventPopup>();
						Assert.NotNull(popup);
						// The one-button notice: its layout and button row, the today box unchecked.
						Assert.True(popup.m_Type[0].activeSelf);
						Assert.False(popup.m_ButtonType[1].activeSelf);
						Assert.False(popup.m_CheckButton[0].activeSelf);
						Tap(popup.name + "/m_ButtonType0/btn_today");
						Tap(popup.name + "/m_ButtonType0/btn_yes");
						StartupScene.Frames(2);
					});
					Assert.Null(Object.FindObjectOfType<EventPopup>());
					Assert.True(net.m_stEventPopup[0].bClose);
					Player.NoExceptions(() => {
						Tap("btnReturn");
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
	}
}
