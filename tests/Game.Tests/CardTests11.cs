using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The formula page's held count after a compose, by taps from the quick menu.
	/// </summary>
	public class CardTests11
	{
		[Fact]
		public void TheFormulaPageNoLongerCountsAFormulaOnceItIsComposed()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				ScoutMixEffect formulas = null;
				Player.NoExceptions(() => {
					Player.TapFor(server, "objMixFormula", "item/compose_formula_info");
					Assert.True(Player.RunUntil(() => GameObject.Find("Mix_formula(Clone)") != null));
					StartupScene.Frames(3);
					formulas = ScoutMixEffect.GetInstance();
					CardTests8.BuyAndCompose(server, 0);
					// The compose's effect plays out to its result, which is closed.
					Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<UILabel>().Any(l => l.text.StartsWith("mix_text4"))));
					Player.Tap("btn_yes");
					StartupScene.Frames(2);
				});
				Assert.Equal("0/2", formulas.lb_haveFomula.text);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}
	}
}
