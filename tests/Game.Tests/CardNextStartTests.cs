using System.Linq;
using Data_Base;
using Director;
using Network_Web;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>What the team page and the upgrade popups change of a new account's cards, met again at the next start.</summary>
	public class CardNextStartTests
	{
		const string Team = "TeamManagerment(Clone)/";

		[Fact]
		public void ALineUpSwapALockAPotentialAndAGradeUpStayAtTheNextStart()
		{
			using (Server.Battle battle = Tcp.Start())
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Download", "Panel"))
			{
				BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData(server.Config(battle.Port));
				using (new FirstStart())
				{
					Player.NoExceptions(() => {
						// A new account's team, the tutorial skipped at the creation's end, then its lobby.
						TeamCreationTests.ToTheCreationsEnd();
						Assert.True(Player.RunUntil(() => GameObject.Find("TutorialPopUp") != null && !Player.Locked));
						Player.Tap("TutorialPopUp/m_Skip");
						Player.Tap("TutorialPopUp/m_skipPopup/btnYes");
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<MainLobbyPage>() != null && server.Requests.Any(r => r.Key == "game/energycheck") && !Player.Locked));
						Player.Answered();
						// The team page: the third batter (1003) for the first owned one (1019), the second (1002) locked, the fourth's (1004) first potential.
						Player.Tap("MainLobbyPage(Clone)/btnChangePlayer");
						StartupScene.Frames(3);
						Player.Tap(Team + "m_pGrid0/2/2");
						Player.Tap(Team + "m_pGrid0/2/2");
						Player.Tap(Team + "m_Draggable0/Grid/100");
						Player.TapFor(server, Team + "m_Draggable0/Grid/100", "game/lineupchange");
						Player.Tap(Team + "m_pGrid0/1/1");
						Player.TapFor(server, Team + "btnLock", "game/lockcard");
						Player.Tap(Team + "m_pGrid0/3/3");
						Player.Tap(Team + "btnCardPoten");
						StartupScene.Frames(3);
						Player.Tap("m_PotenButton0");
						Player.TapFor(server, "m_Poten_YesType0", "game/potentialenable");
						Assert.True(Player.RunUntil(() => GameObject.Find("m_Poten_YesType1") != null));
						Player.Tap("m_Poten_YesType1");
						Player.Answered();
						Player.Tap("Frame_Top/btnReturn");
						Player.Answered();
						Player.Tap("Frame_Top/btnReturn");
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<MainLobbyPage>() != null && !Player.Locked));
						// The fifth batter (1005, grade 2) to level 10 by two enchants of the level tab's first rows.
						Player.Tap("MainLobbyPage(Clone)/btnLevelUp");
						StartupScene.Frames(3);
						Player.Tap("StartingSlot(Clone)/4");
						Player.Tap("m_SelectButton");
						StartupScene.Frames(3);
						foreach (int nPicks in new[] { 7, 3 })
						{
							for (int i = 0; i < nPicks; i++)
								Player.Tap("m_ScrollView0/Grid/" + i);
							Player.TapFor(server, "m_LvGradeButton0", "game/cardenchant");
						}
						Player.Tap("Frame_Top/btnReturn");
						Player.Answered();
						// The first batter (1001, grade 1) graded up with a grade-1 card at its top level, then again in the
						// list made anew for grade 2 (its next grade 3), with 1005.
						Player.Tap("MainLobbyPage(Clone)/btnGradeUp");
						StartupScene.Frames(3);
						Player.Tap("StartingSlot(Clone)/0");
						Player.Tap("m_SelectButton");
						StartupScene.Frames(3);
						Player.Tap("m_ScrollView1/Grid/0");
						Player.TapFor(server, "m_LvGradeButton0", "game/cardgradeup");
						Player.Tap("m_ScrollView1/Grid/0");
						Player.TapFor(server, "m_LvGradeButton0", "game/cardgradeup");
						Player.Tap("Frame_Top/btnReturn");
						Player.Answered();

						// The program started again on the account: the title's login and start.
						MenuDirector.GetInstance().m_bAutoLogin = false;
						int nSent = server.Requests.Count;
						FirstStart.ToTheTitle();
						Assert.True(Player.RunUntil(() => GameObject.Find("Title(Clone)/Start") != null && !Player.Locked));
						Player.Tap("Title(Clone)/Start");
						Assert.True(Player.RunUntil(() => Object.FindObjectOfType<MainLobbyPage>() != null && server.Requests.Skip(nSent).Any(r => r.Key == "game/lobbycheck") && !Player.Locked));
					});
					TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();
					string material = (string)LitJson.JsonMapper.ToObject(server.Requests.First(r => r.Key == "game/cardgradeup").Value)["material_list"];
					Assert.Equal(new long[] { 1001, 1002, 1019, 1004 }, team.m_tblBI.Take(4).Select(b => b.serial_idx));
					Assert.True(team.m_tblBI[1].bLockCard);
					Assert.Equal("1005", (string)LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "game/cardgradeup").Value)["material_list"]);
					Assert.Equal((3, 4), (team.m_tblBI[0].grade, team.m_tblBI[0].nextGrade));
					Assert.Equal(1, team.m_tblBI[3].potential_select);
					Assert.Equal(-1, PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(long.Parse(material), 0));
					Assert.NotEqual(-1, PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(1003, 0));
				}
			}
		}
	}
}
