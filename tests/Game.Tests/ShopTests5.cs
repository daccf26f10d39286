using System.Linq;
using Network_Web;
using UnityEngine;
using Xunit;
using static Game.Tests.ShopTests3;

namespace Game.Tests
{
	/// <summary>
	/// The scout tab's card packs bought by taps with the server stand-in's own replies: each pack
	/// holds the cards the shop's list says it gives.
	/// </summary>
	public class ShopTests5
	{
		/// <summary>
		/// From the lobby: the shop, its scout tab, the pack's button and its price; the pack's cards
		/// revealed and its popup closed, then back to the lobby by the top frame's return (the tab,
		/// then the shop). Returns the purchase sent.
		/// </summary>
		internal static LitJson.JsonData BuyPack(WebServer server, string button, bool bToLobby)
		{
			LitJson.JsonData sent = null;
			Player.NoExceptions(() => {
				Player.Tap("btnShop");
				StartupScene.Frames(3);
				TapFor(server, "m_OpenButton0", EnumList.eWEBCOMM.GAME_PLAYERLIST);
				Player.Tap(button);
				StartupScene.Frames(2);
				sent = TapFor(server, "btn_price", EnumList.eWEBCOMM.ITEM_CARDBUY);
				Assert.True(Player.RunUntil(() => GameObject.Find("m_CloseButton") != null, 20f));
				Player.Tap("m_CloseButton/btn_close");
				StartupScene.Frames(2);
				if (bToLobby)
				{
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => NewShopPage.GetInstance().m_TopPanel[0].activeSelf, 2f));
					Player.Tap("Frame_Top/btnReturn");
					Assert.True(Player.RunUntil(() => GameObject.Find("btnMission") != null && !Player.Locked, 5f));
				}
			});
			return sent;
		}

		[Theory]
		[InlineData("CardBuyButton1", 3)]
		[InlineData("CardBuyButton2", 5)]
		public void APackOfThreeOrFiveRevealsEachOfItsCardsAndClosesOnTheOwnedCountUpByThem(string button, int nCards)
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				LitJson.JsonData sent = BuyPack(lobby.Server, button, false);
				Assert.Equal(nCards == 3 ? 2 : 3, (int)sent["bundle"]);
				Assert.Null(Object.FindObjectOfType<CardBuyEffectPopup>());
				// (the account's 33 cards, and the pack's)
				Assert.Equal(33 + nCards + "/40", NewShopPage.GetInstance().m_HaveCardCnt.text);
			}
		}
	}
}
