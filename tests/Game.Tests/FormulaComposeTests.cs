using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The formula page's held count after a compose, and an ingredient's lock, by taps from the quick menu.
	/// </summary>
	public class FormulaComposeTests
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
					ShippedFormulaTests.BuyAndCompose(server, 0);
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

		[Fact]
		public void AnIngredientsLockTapLocksTheCopyTheComposeWouldUse()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				LitJson.JsonData sent = null;
				Player.NoExceptions(() => {
					// The account's first copy of batter 200001 (1001) is raised to level 5, so of its
					// copies the compose takes 1016, the first at level 1.
					Data_Base.HavePlayerInfo[] have = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo;
					have[System.Array.FindIndex(have, h => h.serial_idx == 1001)].level = 5;
					Player.TapFor(server, "objMixFormula", "item/compose_formula_info");
					Assert.True(Player.RunUntil(() => GameObject.Find("Mix_formula(Clone)") != null));
					StartupScene.Frames(3);
					Player.Tap("Mix_formula(Clone)/Mix_formula/reuseGrid/FomulaCardItem_0/0");
					StartupScene.Frames(1);
					int owned = Enumerable.Range(0, 5).First(i => GameObject.Find(i + ".ingredient/" + i + ".lock") != null);
					Player.TapFor(server, owned + ".ingredient/" + owned + ".lock/m_CardLock" + owned, WebServer.PathOf(EnumList.eWEBCOMM.GAME_LOCKCARD));
					sent = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == WebServer.PathOf(EnumList.eWEBCOMM.GAME_LOCKCARD)).Value);
				});
				Assert.Equal(1016L, (long)sent["account_player_idx"]);
				Assert.Equal(1, (int)sent["lock"]);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}
	}
}
