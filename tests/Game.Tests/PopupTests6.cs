using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The inventory's team pick of item 161, by taps from the lobby.</summary>
	public class PopupTests6
	{
		[Fact]
		public void ATeamTappedInItem161sListIsCentredNamedAndSentWithTheItem()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				LitJson.JsonData body = null;
				string name = null;
				const string Items = "HaveItemPage(Clone)/";
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/btnItem");
					Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked));
					StartupScene.Frames(3);
					HaveItemPage page = HaveItemPage.GetInstance();
					int index = System.Array.FindIndex(page.m_stHaveCardData[0][0].stUseItem, item => item.nIdx == 161);
					lobby.Tap(Items + "m_Scroll0/Grid/" + index / 2 + "/m_SlotBack" + index % 2 + "/" + index);
					lobby.Tap(Items + "btnUse");
					CustomPoup popup = Object.FindObjectOfType<CustomPoup>();
					// The list's rows, built after a moment: the first is no team, the next the first team the book holds.
					Assert.True(Player.RunUntil(() => GameObject.Find(popup.name + "/m_Scroll_team/Grid/1") != null, 2f));
					lobby.Tap(popup.name + "/m_Scroll_team/Grid/1");
					name = popup.m_SelectText[0].text;
					lobby.Tap(popup.name + "/btnOK");
					body = lobby.Sent(EnumList.eWEBCOMM.ITEM_USEITEMCARD);
					Player.RunUntil(() => !Player.Locked, 5f);
				});
				Assert.Null(Object.FindObjectOfType<CustomPoup>());
				Assert.Equal(161, (int)body["item_idx"]);
				// The account's book holds the first team (index 0): its key is sent, its name shown.
				Assert.Equal(0, (int)body["custom_key"]);
				Assert.Equal("Team 1", name);
			}
		}
	}
}
