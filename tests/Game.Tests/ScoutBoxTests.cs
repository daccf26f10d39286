using Data_Base;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The enchant popup's scout box, by taps from the lobby.
	/// </summary>
	public class ScoutBoxTests
	{
		/// <summary>
		/// The info tab's scout box: its close button hides it; opened again, its item button puts the
		/// account's hire item (use item 4) on, its yes sends the hire with that item, and once the bar
		/// has shown the result its yes again closes the box, the card on the team now scouted.
		/// </summary>
		[Fact]
		public void TheScoutBoxHiresTheCardWithItsItemAndClosesOnItsYes()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby(json => json["login"]["item_info"].Add(LitJson.JsonMapper.ToObject("[1, 2008, 4, 2, 0]"))))
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					CardTapTests.OpenUpgrade(lobby, "btnLevelUp");
					lobby.Tap("m_TabButton4/4");
					lobby.Tap("m_Normal_MerBtn");
					lobby.Tap("m_SPRITE/btnClose");
					Assert.Null(GameObject.Find("m_Popup_Box4"));
					lobby.Tap("m_Normal_MerBtn");
					lobby.Tap("m_Scout_Item_OnOff");
					lobby.Tap("m_Scout_YesType0");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_MERCENARYEMPLOY);
					Assert.True(Player.RunUntil(() => GameObject.Find("m_Scout_YesType1") != null, 10f));
					lobby.Tap("m_Scout_YesType1");
				});
				Assert.Equal(1001L, (long)body["account_player_idx"]);
				Assert.Equal(2008L, (long)body["inventory_item_idx"]);
				Assert.Null(GameObject.Find("m_Popup_Box4"));
				Assert.Equal(2, PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[0].scout);
			}
		}
	}
}
