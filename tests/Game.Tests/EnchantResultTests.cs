using Network_Web;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The enchant popup's upgrades by taps from the lobby, on the server stand-in's account: the
	/// open popup after the reply.
	/// </summary>
	public class EnchantResultTests
	{
		static string Label(string path)
		{
			GameObject go = GameObject.Find(path);
			Assert.True(go != null, "no active " + path);
			return go.GetComponent<UILabel>().text;
		}

		/// <summary>
		/// The upgrade popup on the tab of the lobby's button, its first material picked and the
		/// upgrade sent; the popup once the reply (grade 2) is in.
		/// </summary>
		static long UpgradeByTheFirstMaterial(CardTapTests.Lobby lobby, string strButton, string strList)
		{
			CardTapTests.OpenUpgrade(lobby, strButton);
			lobby.Tap(strList + "/Grid/0");
			lobby.Tap("m_LvGradeButton0");
			long lMaterial = long.Parse((string)lobby.Sent(EnumList.eWEBCOMM.GAME_CARDGRADEUP)["material_list"]);
			Player.RunUntil(() => !Player.Locked, 5f);
			StartupScene.Frames(3);
			return lMaterial;
		}

		/// <summary>Whether the player still owns the card of that serial.</summary>
		static bool Owned(long lSerial)
		{
			Data_Base.stHAVEPLAYER have = Data_Base.PlayerData.GetInstance().m_stHavePlayer;
			for (int i = 0; i < have.count; i++)
				if (have.m_HPInfo[i].serial_idx == lSerial)
					return true;
			return false;
		}

		[Fact]
		public void AGradeUpShowsTheNewGradeInTheOpenPopupWithItsMaterialGone()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				long lMaterial = 0;
				Player.NoExceptions(() => {
					lMaterial = UpgradeByTheFirstMaterial(lobby, "btnGradeUp", "m_ScrollView1");
					Assert.Equal("CardEnchantPopup_text16", Label("m_NewGrade_Text4"));
				});
				Assert.Null(GameObject.Find("m_NewGradeCard_BG0/Batter_Card(Clone)"));
				Assert.NotNull(GameObject.Find("m_NewGradeCard_BG0/-1"));
				Assert.All(Util.Card_Utill.GetInstance().m_stEnchantData.gradeBat, b => Assert.Null(b));
				// The material used up is no longer owned.
				Assert.False(Owned(lMaterial));
			}
		}

		[Fact]
		public void AnEvolutionShowsTheNewGradeInTheOpenPopupWithItsMaterialGone()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				long lMaterial = 0;
				Player.NoExceptions(() => {
					lMaterial = UpgradeByTheFirstMaterial(lobby, "btnEvolution", "m_ScrollView2");
					Assert.Equal("CardEnchantPopup_text16", Label("m_Grade_Text4"));
				});
				Assert.NotNull(GameObject.Find("m_GradeCard_BG0/-1"));
				Assert.All(Util.Card_Utill.GetInstance().m_stEnchantData.evolutionBat, b => Assert.Null(b));
				Assert.False(Owned(lMaterial));
			}
		}

		[Fact]
		public void TheLevelTabsStatLabelsTakeTheirBonusOnceWhateverTheRedraws()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					CardTapTests.OpenUpgrade(lobby, "btnLevelUp");
					// Each pick and its check-out redraws the experience and the stats it raises.
					lobby.Tap("m_ScrollView0/Grid/0");
					lobby.Tap("m_ScrollView0/Grid/0");
					lobby.Tap("m_ScrollView0/Grid/1");
				});
				Assert.Equal("BATTER_STATE_NAME_1 (+0)", Label("m_LvText1"));
				Assert.Equal("BATTER_STATE_NAME_2 (+0)", Label("m_LvText2"));
			}
		}
	}
}
