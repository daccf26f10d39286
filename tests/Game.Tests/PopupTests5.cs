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
	public class PopupTests5
	{
		/// <summary>
		/// The quick menu's equipment button opens the collection book (the account's concept has the new gear),
		/// its upgrade button the team page on its level-up pick (taken once), its notice and home page buttons
		/// their web views, whose mask goes once they close.
		/// </summary>
		[Fact]
		public void TheQuickMenusEquipmentUpgradeNoticeAndHomePageButtonsOpenTheirPages()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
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
	}
}
