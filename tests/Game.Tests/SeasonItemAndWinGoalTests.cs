/*
 * Drives two flows through the game's singletons. The first opens the versus season's shop from
 * the lobby: its first box must show an item from the login's single-game item table, and the pick
 * must reserve that item's price from the gold. The second saves a team-league game as a win: the
 * schedule advances, a one-win mid-season goal is counted, and its reward is claimed from the
 * schedule item. Both tests change shared state (Net_Data, UserInfo, PennantData, TeamLeagueData
 * and others) and put it back in finally blocks, so the next test starts from the same state.
 */
using System.Linq;
using Data_Base;
using Director;
using GameManager;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The single games' item table the login asks for, and the season's mid-season goal counted by its games.</summary>
	public class SeasonItemAndWinGoalTests
	{
		[Fact]
		public void TheVersusSeasonsItemsShowTheirNamesAndPricesAndAPickedOneTakesItsGold()
		{
			// (no item table of an earlier login)
			Net_Data data = Net_Data.GetInstance();
			// The name and price arrays are wiped in place, so the shop must take its table from
			// the lobby's login reply. The price array is indexed by the name array's length, so
			// both arrays are assumed to have the same length.
			for (int i = 0; i < data.m_staSingleItemName.Length; i++)
			{
				data.m_staSingleItemName[i] = null;
				data.m_staSingleItemPrice[i] = 0;
			}
			using (CardTapTests.Lobby lobby = new CardTapTests.Lobby())
			{
				try
				{
					// The season page must show its match button with Player.Locked false within 5
					// seconds, or the test fails with "no versus season". Only then is the answer
					// awaited and the first shop box tapped.
					Player.NoExceptions(() => {
						lobby.Tap("MainLobbyPage(Clone)/btnModeVS");
						lobby.Tap("MainLobbyPage(Clone)/btnInnerNormalVS");
						Assert.True(Player.RunUntil(() => GameObject.Find("SeasonBattleModePage(Clone)/m_MatchButton") != null && !Player.Locked, 5f), "no versus season");
						Player.Answered();
						lobby.Tap("m_ModeShop/m_ShopItem/m_ItemObj0");
					});
					// The first box sells the table's seventh item, at its price, reserved from the gold.
					SeasonShop_Item shop = SeasonBattleModePage.GetInstance().m_ModeShop.m_ShopItem;
					// Index 0 is the first box. The expected "Item 7" and "100" come from the item
					// table the lobby's login answers. The same 100 must appear as
					// nVirtualUseGuny, the gold held back for the picked item.
					Assert.Equal("Item 7", shop.m_ItemName[0].text);
					Assert.Equal("100", shop.m_ItemPrice[0].text);
					Assert.Equal(100, UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny);
				}
				finally
				{
					// Cleanup resets the HP button flag, stores an empty four-slot item pick for
					// SINGLEBATTLE and zeroes the reserved gold, so this pick does not carry into
					// later tests.
					MenuDirector.GetInstance().m_bHpDecineBtn = false;
					Util.PlayerPrefabsDada.GetInstance().Set_GameItem(EnumList.GAMEMODE.SINGLEBATTLE, new int[4]);
					UserInfo.GetInstance().DB_Set_UserInfo_VirtualUseGuny(0);
				}
			}
		}

		[Fact]
		public void AWinKeptForAWinsGoalIsCountedAndTheGoalsEntryClaimsItsReward()
		{
			// The team index, the league data and the mid-season info are read before anything
			// changes, so the finally block can restore them.
			int nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
			TeamLeagueData.ST_TEAMLEAGUEDATA league = TeamLeagueData.GetInstance().m_stTeamLeagueData;
			Net_Data.stMIDDLE_PURPOSE_INFO middle = Net_Data.GetInstance().m_stMiddlePurposeInfo;
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Main", "Panel"))
			{
				try
				{
					// The season's game before its golden glove; the goal: one game won (Progress_1).
					SeasonTests.FirstSeason();
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 1;
					// Both parameter loads run after the team index is switched to 1 and before
					// the schedule is read for its golden-glove week.
					Database.GetInstance().DB_Load_DBInfoParameter();
					Database.GetInstance().DB_Load_DBInfoParameter2();
					// The schedule gets a new game counter set one short of
					// m_nMaxGoldendGloveWeeks[0] and is assigned back. One saved game then lands
					// exactly on that week. For example, with a bound of 10 the counter starts at
					// 9 and the wait below looks for 10.
					stSCHEDULE schedule = PennantData.GetInstance().m_stSchedule;
					schedule.game = new stDATAINT();
					Util.Utility.G_SetInt(schedule.game, schedule.m_nMaxGoldendGloveWeeks[0] - 1);
					PennantData.GetInstance().m_stSchedule = schedule;
					// State 1 and a Progress_1 goal with nCount 1 mean a single win completes the
					// goal. SetCurrentGameCount and GameSet then prepare a TEAMLEAGUE match with
					// no subtype for the save.
					TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 1;
					TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = new TeamLeagueData.ST_MIDDLEPURPOSE { nIndex = (int)eMiddlePurpose.Progress_1, nCount = 1 };
					MethodsManager.GetInstance().SetCurrentGameCount();
					MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
					// The score parameters report 2 for the team and 1 for the rival, which makes
					// the saved game a win.
					Net_Data.GetInstance().m_sendparam[(int)Net_Data.eSendParam.Team_Score] = "2";
					Net_Data.GetInstance().m_sendparam[(int)Net_Data.eSendParam.Rival_Score] = "1";
					Player.NoExceptions(() => {
						// The counter reaching the golden-glove week within 10 seconds shows the
						// save was answered, and nProgress 1 is the counted win. The single menu
						// then opens, and tapping the schedule item's middle info must ask for the
						// goal info and then claim the reward within 5 seconds.
						Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACERESULTSAVE);
						Assert.True(Player.RunUntil(() => Util.Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game) == schedule.m_nMaxGoldendGloveWeeks[0], 10f));
						Assert.Equal(1, TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress);
						ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
						Player.Answered();
						Player.TapFor(server, "ScheduleItem/m_MiddleInfo", "game/single_middlepurposeinfo");
						Assert.True(Player.RunUntil(() => server.Requests.Any(r => r.Key == "game/single_middlepurposereward"), 5f), "no reward claimed");
						Player.Answered();
					});
					// The goal is done.
					Assert.Equal(-1, TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex);
				}
				finally
				{
					// Popups are cleared first and the captured values restored. The match info is
					// replaced, the schedule's game counter is set back to null, and the player
					// data is reloaded from scratch by clearing m_bLoad before InitLoad.
					Util.PopupBox.GetInstance().DeletePopupAll();
					TeamLeagueData.GetInstance().m_stTeamLeagueData = league;
					Net_Data.GetInstance().m_stMiddlePurposeInfo = middle;
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = nTeamIdx;
					MatchManager.GetInstance().matchInfo = new MatchInfo();
					stSCHEDULE schedule = PennantData.GetInstance().m_stSchedule;
					schedule.game = null;
					PennantData.GetInstance().m_stSchedule = schedule;
					PlayerData.GetInstance().m_bLoad = false;
					PlayerData.GetInstance().InitLoad();
				}
			}
		}
	}
}
