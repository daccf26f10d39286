using System.Linq;
using Data_Base;
using Network_Web;
using Server;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// The card jobs that go on past a warning or a return, and the card battle skill's level-up, by taps on
	/// the server stand-in's account.
	/// </summary>
	public class CardWarningAndReturnTests
	{
		[Fact]
		public void AMixWithALevelledMaterialGoesOnAfterItsWarningsOk()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				LitJson.JsonData body = null;
				Player.NoExceptions(() => {
					lobby.Tap("MainLobbyPage(Clone)/btnCompose");
					lobby.Tap("btnAutoAdd");
					lobby.Tap("btnCardMix");
					// (the account's levelled cards among the ten: the level warning)
					GameObject warning = Util.PopupBox.GetInstance().m_PopupList.Last().pObject;
					Assert.Equal("CardUpgradePopup_text73", warning.transform.Find("Desc").GetComponent<UILabel>().text);
					lobby.Tap(warning.name + "/btn_ok");
					body = lobby.Sent(EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE);
					Player.RunUntil(() => !Player.Locked, 5f);
					StartupScene.Frames(3);
				});
				Assert.Equal(10, ((string)body["material_list"]).Split('|').Length);
			}
		}

		[Fact]
		public void TheEnchantsReturnFromTheLobbyLeavesOneSelectPopup()
		{
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				Player.NoExceptions(() => {
					CardTapTests.OpenUpgrade(lobby, "btnLevelUp");
					Assert.NotNull(Object.FindObjectOfType<CardEnchantPopup>());
					lobby.Tap("Frame_Top/btnReturn");
				});
				Assert.Null(Object.FindObjectOfType<CardEnchantPopup>());
				Assert.Single(Object.FindObjectsOfType<SelectPlayerPopup>());
			}
		}

		[Fact]
		public void TheCardBattleSkillsLevelUpSendsTheSkillBeingLevelled()
		{
			using (WebServer server = Web.Start(true))
			using (new ModeTapTests.Lobby(server))
			{
				// (the skills as the room's first opening reads them, put back for the tests after: it reads them once)
				var skills = new System.Collections.Generic.List<ST_SKILLEFFECT>();
				int nWorn = Net_Data.GetInstance().m_NetCB_nMySkill;
				try
				{
					Player.NoExceptions(() => {
						CardBattleTests.OpenRoom(server);
						skills.AddRange(CB_DataBase.GetInstance().list_typeskilleffect);
						nWorn = Net_Data.GetInstance().m_NetCB_nMySkill;
						// (an earlier level-up's reply: another skill's code)
						Net_Data.GetInstance().m_NetCB_nLevelupSkillindex = 3;
						// The skill tab, the owned skill (row 0, skill 0) and its button: the level-up popup, its price button.
						Player.Tap("battle_vsitem/m_skill_btn1");
						Player.Tap("12_skillitem_grid/0/m_skillitem0/04_item_box");
						Player.Tap("m_page_obj1/03_skillbuy_btn");
						Player.TapFor(server, "m_popuplevelup/m_levelupprice_btn", "game/battle_skilllevelup");
					});
					LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "game/battle_skilllevelup").Value);
					Assert.Equal(0, (int)sent["skill_type"]);
					Assert.Equal(0, (int)sent["skill_idx"]);
				}
				finally
				{
					if (skills.Count > 0)
					{
						CB_DataBase.GetInstance().list_typeskilleffect.Clear();
						CB_DataBase.GetInstance().list_typeskilleffect.AddRange(skills);
					}
					Net_Data.GetInstance().m_NetCB_nMySkill = nWorn;
				}
			}
		}
	}
}
