using System.Linq;
using Data_Base;
using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The club house's jobs from the lobby's club button, by taps on their views' buttons.</summary>
	public class ClubTests
	{
		static void Tap(Transform button)
		{
			Assert.True(button != null && button.gameObject.activeInHierarchy, "no active button");
			button.gameObject.SendMessage("OnClick");
			Player.Answered();
			StartupScene.Frames(3);
		}

		static string Label(Transform root, string path)
		{
			Transform found = root.Find(path);
			Assert.True(found != null && found.gameObject.activeInHierarchy, "no active " + path);
			return found.GetComponent<UILabel>().text;
		}

		[Fact]
		public void AnUpgradedFacilitysCardShowsItsNewLevel()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				Transform card = null;
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => GameObject.Find("2.Facility") != null, 3f));
					lobby.Tap("2.Facility");
					card = GameObject.Find("Facility0/m_objActive").transform;
					Assert.Equal(Database.GetInstance().clubHouseLevelUpData[0].desc, Label(card, "m_LabelEffDesc"));
					lobby.Tap("Facility0/m_objActive/m_objMasterBtn");
					lobby.Tap("m_objExPopup/btn_ExCall");
					lobby.Sent(EnumList.eWEBCOMM.CLUB_FACILITYLEVELUP);
				});
				// The card the popup was opened from: the level the reply gave, the next level's price.
				Assert.Equal(Database.GetInstance().clubHouseLevelUpData[1].desc, Label(card, "m_LabelEffDesc"));
				Assert.Equal(Util.Utility.ChangeStringCommaFormat(Database.GetInstance().clubHouseLevelUpTable[2].price.ToString()), Label(card, "m_objMasterBtn/m_LabelCoinValue"));
			}
		}

		[Fact]
		public void ADonationOfBatsSocialPointsOrGoldSendsTheAmountPickedAndShowsTheClubsPoints()
		{
			using (CardTests3.Lobby lobby = new CardTests3.Lobby())
			{
				// The donation choice's pick (bats, social points, gold), the amount row picked, what it sends.
				int[][] donations = { new[] { 0, 2, 1, 0, 15 }, new[] { 3, 1, 4, 4, 50 }, new[] { 4, 3, 5, 5, 10000 } };
				Player.NoExceptions(() => {
					lobby.Tap("ClubButton");
					Assert.True(Player.RunUntil(() => ClubHouseClubInfo.GetInstance() != null && !Player.Locked, 3f));
					lobby.Tap("btn_Donate");
				});
				int nClubMoney = 100;
				foreach (int[] donation in donations)
				{
					nClubMoney += 10;
					lobby.Server.Answer(EnumList.eWEBCOMM.CLUB_DONATE, "\"club_money\":" + nClubMoney + ",\"club_exp\":0,\"my_exp\":0,\"guny\":50000,\"cash\":300");
					int nSent = lobby.Server.Requests.Count(r => r.Key == Server.WebServer.PathOf(EnumList.eWEBCOMM.CLUB_DONATE));
					LitJson.JsonData body = null;
					Player.NoExceptions(() => {
						lobby.Tap("ClubContribute_Select/Item" + donation[0]);
						lobby.Tap("ClubContribute_Select/btnDonate");
						Transform popup = Object.FindObjectOfType<ClubPopupDonateItem>().transform;
						Tap(popup.Find("scroll/reuseGrid/ClubPopupDonateItemList_" + donation[1]));
						Tap(popup.Find("btn_Ok"));
						Assert.True(Player.RunUntil(() => lobby.Server.Requests.Count(r => r.Key == Server.WebServer.PathOf(EnumList.eWEBCOMM.CLUB_DONATE)) > nSent, 3f));
						body = lobby.Sent(EnumList.eWEBCOMM.CLUB_DONATE);
						Player.Answered();
						StartupScene.Frames(2);
					});
					Assert.Equal(donation[2], (int)body["donate_idx"]);
					Assert.Equal(donation[3], (int)body["item_type"]);
					Assert.Equal(donation[4], (int)body["item_count"]);
					// The amount popup closed; the club's info shows its new points.
					Assert.Null(Object.FindObjectOfType<ClubPopupDonateItem>());
					Assert.Contains(nClubMoney.ToString(), GameObject.Find("lb_TeamInfo2").GetComponent<UILabel>().text);
				}
			}
		}
	}
}
