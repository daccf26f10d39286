using Director;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The card battle room's items kept for the next time the room opens.</summary>
	public class CardBattleKeptItemTests
	{
		[Fact]
		public void TheRoomLeftWithTheRandomItemBoughtOpensAgainInALaterSession()
		{
			// The random item bought and the room left by the top frame's return, which keeps the room's items;
			// in a later session (its director has no random item drawn) the room opens again on them.
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				try
				{
					Player.NoExceptions(() => {
						CardBattleTests.OpenRoom(server);
						Player.Tap("battle_vsitem/m_useitem3");
						Player.TapFor(server, "m_popupbattle/m_btn_price", "game/battle_randomitemsave");
						Assert.Equal(1, MenuDirector.GetInstance().m_nUseitem_state[3]);
						Player.Tap("Frame_Top/btnReturn");
						StartupScene.Frames(3);
						Player.Tap("Frame_Top/btnReturn");
						StartupScene.Frames(3);
						MenuDirector.GetInstance().m_nUseitem_state[3] = 0;
						CardBattleTests.OpenRoom(server);
						Assert.NotNull(GameObject.Find("Menu_Battle(Clone)/m_vs_panel"));
					});
				}
				finally
				{
					// (no kept items or drawn random item left to a later test's room)
					Util.PlayerPrefabsDada.GetInstance().Set_GameItem(EnumList.GAMEMODE.CARDBATTLE, new int[0]);
					MenuDirector.GetInstance().m_nUseitem_state[3] = 0;
				}
			}
		}
	}
}
