using System.Linq;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shipped mix formulas composed by taps from the quick menu.
	/// </summary>
	public class ShippedFormulaTests
	{
		/// <summary>On the open formula page: the formula at that place bought, then composed; the materials the compose sent.</summary>
		internal static string BuyAndCompose(WebServer server, int nFormula)
		{
			Player.Tap("Mix_formula(Clone)/Mix_formula/reuseGrid/FomulaCardItem_0/" + nFormula);
			StartupScene.Frames(1);
			Player.Tap("obj_buyBtn");
			StartupScene.Frames(2);
			Player.TapFor(server, "btn_yes", "item/compose_formula_buy");
			Util.PopupBox.GetInstance().DeletePopupAll();
			StartupScene.Frames(1);
			Player.Tap("obj_compose");
			StartupScene.Frames(2);
			Player.TapFor(server, "btn_yes", WebServer.PathOf(EnumList.eWEBCOMM.GAME_COMPOSEFORMULAITMEUSE));
			Util.PopupBox.GetInstance().DeletePopupAll();
			return (string)LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_COMPOSEFORMULAITMEUSE)).Value)["material_list"];
		}

		[Fact]
		public void EachShippedFormulaShowsItsPriceAndBoughtComposesFromFiveDifferentOwnedCards()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					Player.TapFor(server, "objMixFormula", "item/compose_formula_info");
					Assert.True(Player.RunUntil(() => GameObject.Find("Mix_formula(Clone)") != null));
					StartupScene.Frames(3);
					for (int i = 0; i < 2; i++)
					{
						// The formula's price, its card's grade's (3, then 2).
						Player.Tap("Mix_formula(Clone)/Mix_formula/reuseGrid/FomulaCardItem_0/" + i);
						StartupScene.Frames(1);
						Assert.Equal(new[] { "3,000", "2,000" }[i], ScoutMixEffect.GetInstance().buyPrice.text);
						// The formula bought, then composed: each slot sends an owned card of its own.
						string[] slots = BuyAndCompose(server, i).Split('|');
						Assert.Equal(5, slots.Distinct().Count());
						Assert.DoesNotContain(slots, s => s.StartsWith("-1"));
					}
				});
				// Each formula bought took a serial of its own, past the account's items (2001 to 2007).
				long[] serials = server.Requests.Where(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_COMPOSEFORMULAITMEUSE)).Select(r => (long)LitJson.JsonMapper.ToObject(r.Value)["inventory_item_idx"]).ToArray();
				Assert.Equal(2, serials.Distinct().Count());
				Assert.All(serials, n => Assert.True(n > 2007));
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}
	}
}
