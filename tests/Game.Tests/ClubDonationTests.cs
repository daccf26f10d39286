using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The club's donations, from the lobby's club button, by taps on their views' buttons: the equipment donation's labels, tabs and close; the donations' counts.</summary>
	public class ClubDonationTests
	{
		static void Tap(Transform button)
		{
			Assert.True(button != null && button.gameObject.activeInHierarchy, "no active button");
			button.gameObject.SendMessage("OnClick");
			Player.Answered();
			StartupScene.Frames(3);
		}

		[Fact]
		public void TheEquipmentDonationSwitchesItsTabsAndItsCloseButtonLeavesIt()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => ClubHouseClubInfo.GetInstance() != null && !Player.Locked, 3f));
					lobby.Tap("btn_Donate");
					lobby.Tap("ClubContribute_Select/Item1");
					lobby.Tap("ClubContribute_Select/btnDonate");
					Popup_ClubEquipDonation donation = Object.FindObjectOfType<Popup_ClubEquipDonation>();
					Assert.NotNull(donation);
					Assert.Equal("기부", donation.m_normalLabel[0].text);
					Assert.Equal("0/10", donation.m_normalLabel[3].text);
					Assert.Equal(string.Format("타자({0})", Data_Base.UserInfo.GetInstance().m_stBatEquipHaveList_new.Count), donation.m_tabLabel[0].text);
					Transform popup = donation.transform;
					// The pitchers' tab, then the batters' again.
					Tap(popup.Find("m_tabSprite1"));
					Assert.True(popup.Find("m_Tab1").gameObject.activeSelf);
					Assert.False(popup.Find("m_Tab0").gameObject.activeSelf);
					Tap(popup.Find("m_tabSprite0"));
					Assert.True(popup.Find("m_Tab0").gameObject.activeSelf);
					Tap(popup.Find("btnClose"));
					Assert.Null(Object.FindObjectOfType<Popup_ClubEquipDonation>());
					// The donation choice and the club's info under it are back.
					Assert.NotNull(Object.FindObjectOfType<ClubContribute_Select>());
					lobby.Tap("ClubContribute_Select/btnClose");
					Assert.Null(Object.FindObjectOfType<ClubContribute_Select>());
					Assert.True(GameObject.Find("ClubHouse_ClubInfo/btn_Donate").activeInHierarchy);
				});
			}
		}

		/// <summary>The donation choice counts the day's donations of each kind against the day's limit, the contribution info all of them; a donation of bats moves both.</summary>
		[Fact]
		public void TheDonationPopupsCountTheDonationsAndADonationMovesThem()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => ClubHouseClubInfo.GetInstance() != null && !Player.Locked, 3f));
					lobby.Tap("btn_Donate");
					ClubContribute_Select select = Object.FindObjectOfType<ClubContribute_Select>();
					Assert.Equal("0 / 20 MIDDLEPURPOSE_DESC_04", select.lbBatDonation.text);
					Assert.Equal("0 / 10000", select.lbGoldDonation.text);
					Assert.Matches(@"^ClubContribute_Text1 \d+:\d+:\d+$", select.lbRemainTime.text);
					lobby.Tap("ClubContribute_Select/Item0");
					lobby.Tap("ClubContribute_Select/btnDonate");
					Transform popup = Object.FindObjectOfType<ClubPopupDonateItem>().transform;
					Tap(popup.Find("scroll/reuseGrid/ClubPopupDonateItemList_2"));
					Tap(popup.Find("btn_Ok"));
					lobby.Sent(EnumList.eWEBCOMM.CLUB_DONATE);
					Player.Answered();
					StartupScene.Frames(2);
					Assert.Equal("15 / 20 MIDDLEPURPOSE_DESC_04", select.lbBatDonation.text);
					lobby.Tap("ClubContribute_Select/btnClose");
					lobby.Tap("btn_Contribute");
					Assert.Equal("배트 : [fff600]15[-] 개", Object.FindObjectOfType<ClubPopupContributeInfo>().labels[1].text);
				});
			}
		}
	}
}
