using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The club's equipment donation, from the lobby's club button, by taps on its views' buttons: its labels, tabs and close.</summary>
	public class ClubTests2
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
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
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
	}
}
