using System.Linq;
using Data_Base;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The texts read by index from the text table (the team info popup's grade titles, the custom gear popup's parts), and the team info's slot purchase.</summary>
	public class GradeTextTests
	{
		[Fact]
		public void TheTeamInfoTitlesTheTopGradesWithTheirOwnTexts()
		{
			// (the last grades the text runs hold: grade 19 of the user and of the honour)
			WebServer server = Player.EnterLobby(json => {
				json["login"]["account_info"][4] = 19;
				json["login"]["game_account_info"][8] = 19;
			});
			try
			{
				Player.NoExceptions(() => {
					Player.Tap("Frame_Top/btnTeamInfo");
					StartupScene.Frames(3);
				});
				TeamInfoPopup popup = Object.FindObjectOfType<TeamInfoPopup>();
				Assert.Equal("EQUIP_BUY_LIMIT_19", popup.m_UserInfo[0].text);
				Assert.Equal("usergrade_text20", popup.m_HonorInfo[0].text);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void TheTeamInfosSlotPurchaseShowsItsTiersPriceAndAddsAStep()
		{
			WebServer server = Player.EnterLobby();
			try
			{
				Player.NoExceptions(() => {
					Player.Tap("Frame_Top/btnTeamInfo");
					StartupScene.Frames(2);
					Player.TapFor(server, "btnSlotBuy", "item/itemlist");
				});
				// The account's 50 slots are the first tier: its price, and the first step bought.
				Assert.Equal("20", GameObject.Find("btn_price").transform.parent.Find("Price").GetComponent<UILabel>().text);
				Player.NoExceptions(() => Player.TapFor(server, "btn_price", "item/expandslot"));
				LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "item/expandslot").Value);
				Assert.Equal(19, (int)sent["item_idx"]);
				Assert.Equal(1, (int)sent["value"]);
				Assert.Equal(100, UserInfo.GetInstance().m_stUserInfo.nSlot);
				// The open team info reads the new count at once (the account's 33 cards).
				Assert.Equal("33/100", Object.FindObjectOfType<TeamInfoPopup>().m_HavePlayerCnt.text);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}

		[Fact]
		public void TheCustomGearPopupNamesItsFiveParts()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				EquipCustom popup = null;
				Player.NoExceptions(() => {
					// The account's custom gear of a chosen part (item 163), used from the inventory.
					lobby.Tap("MainLobbyPage(Clone)/btnChangePlayer");
					lobby.Tap("TeamManagerment(Clone)/btnItem");
					Assert.True(Player.RunUntil(() => HaveItemPage.GetInstance() != null && !Player.Locked));
					StartupScene.Frames(3);
					int index = System.Array.FindIndex(HaveItemPage.GetInstance().m_stHaveCardData[0][0].stUseItem, item => item.nIdx == 163);
					lobby.Tap("HaveItemPage(Clone)/m_Scroll0/Grid/" + index / 2 + "/m_SlotBack" + index % 2 + "/" + index);
					lobby.Tap("HaveItemPage(Clone)/btnUse");
					popup = Object.FindObjectOfType<EquipCustom>();
				});
				Assert.Equal(new[] { "Equip_Trade7", "Equip_Trade8", "Equip_Trade9", "Equip_Trade10", "Equip_Trade11" }, popup.m_EquipPartText.Select(label => label.text));
			}
		}
	}
}
