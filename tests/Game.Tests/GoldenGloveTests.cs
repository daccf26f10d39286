using System.Linq;
using Data_Base;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The single season's end by taps: the golden glove.</summary>
	public class GoldenGloveTests
	{
		[Fact]
		public void TheGoldenGloveOpensAtTheSeasonsEndWithTheLeaguesLeadersAndClaimsTheTeamsAwards()
		{
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Main", "Panel"))
			{
				// The login's table and text load; the season's three games are played.
				SeasonTests.FirstSeason();
				stSCHEDULE s = PennantData.GetInstance().m_stSchedule;
				s.game = new stDATAINT();
				Util.Utility.G_SetInt(s.game, PennantData.GetInstance().m_stSchedule.m_nMaxGoldendGloveWeeks[0]);
				PennantData.GetInstance().m_stSchedule = s;

				TeamLeagueData.ST_TEAMLEAGUEDATA league = TeamLeagueData.GetInstance().m_stTeamLeagueData;
				// (the player's team one of the league's, whatever an earlier test left)
				int nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
				UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 1;
				// (no goal chosen, not one an earlier test's goal reward ended)
				TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = new TeamLeagueData.ST_MIDDLEPURPOSE();
				Net_Data.stMIDDLE_PURPOSE_INFO middle = Net_Data.GetInstance().m_stMiddlePurposeInfo;
				try
				{
					Player.NoExceptions(() => {
						ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
						Player.Answered();
						// The season's records: the player's fourth batter leads in home runs, its first pitcher in wins;
						// another team's pitcher has the lowest ERA of those who got an out.
						int myTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
						int other = myTeam == 0 ? 1 : 0;
						TeamInfo mine = PlayerData.GetInstance().m_LeagueTeam[myTeam];
						mine.m_tblBI[3].m_Record[(int)EnumList.BAT_RECORD.HR + 32] = 2;
						mine.m_tblPI[0].m_Record[(int)EnumList.PIT_RECORD.W + 34] = 2;
						mine.m_tblPI[0].m_Record[(int)EnumList.PIT_RECORD.O + 34] = 27;
						mine.m_tblPI[0].m_Record[(int)EnumList.PIT_RECORD.R + 34] = 3;
						PitcherInfo ace = PlayerData.GetInstance().m_LeagueTeam[other].m_tblPI[2];
						ace.m_Record[(int)EnumList.PIT_RECORD.O + 34] = 27;
						ace.m_Record[(int)EnumList.PIT_RECORD.R + 34] = 1;
						Player.TapFor(server, "ScheduleItem/m_MiddleInfo", "game/single_middlepurposeinfo");
						// Past the golden glove's game the goal's reward page shows; its next button opens the golden glove.
						Player.TapFor(server, "m_MiddlePage2/btnNext", "game/single_goldenglovereward");
						GoldenGlovePopup popup = GoldenGlovePopup.GetInstance();
						Assert.NotNull(popup);
						// Its first award shown is runs batted in (index 3): no one has any.
						Assert.EndsWith("0MIDDLEPURPOSE_DESC_04", popup.m_AwardRankCnt[0].text);
						for (int i = 0; i < 8; i++)
							Player.Tap("m_Type0/AwardButton");
						// The ninth shown is the ERA, two decimals: 1.00 before 3.00.
						Assert.EndsWith("1.00", popup.m_AwardRankCnt[0].text);
						Assert.EndsWith("3.00", popup.m_AwardRankCnt[1].text);
						Player.Tap("m_Type0/AwardButton");
						Player.Tap("m_Type0/AwardButton");
						// The list of the ten winners, the player's team marked at its two.
						Assert.True(GameObject.Find("m_Type1/ListButton") != null, "list");
						Assert.True(popup.m_ListMyTeam[0].activeSelf, "home runs");
						Assert.True(popup.m_ListMyTeam[5].activeSelf, "wins");
						Assert.False(popup.m_ListMyTeam[6].activeSelf, "ERA");
						Assert.True(popup.m_List_CardBG[9].transform.childCount > 0, "saves' card");
						// The list's button shows the rewards the reply gave; the result's closes the golden glove.
						Player.Tap("m_Type1/ListButton");
						Assert.False(popup.m_Type[1].activeSelf);
						Assert.Equal(2, TeamLeagueData.GetInstance().m_stTeamLeagueData.nGoldenGloveState);
						Player.Tap("m_Type2/ResultButton");
						StartupScene.Frames(2);
						Assert.True(popup == null, "closed");
					});
					// The awards the team won are claimed: home runs (1) and wins (6).
					LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests.Last(r => r.Key == "game/single_goldenglovereward").Value);
					Assert.Equal(1, (int)sent["golden_type1"]);
					Assert.Equal(6, (int)sent["golden_type6"]);
					Assert.False(((System.Collections.IDictionary)sent).Contains("golden_type7"));
				}
				finally
				{
					// The next cases start on a season with no game played, no goal and no golden glove shown.
					TeamLeagueData.GetInstance().m_stTeamLeagueData = league;
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = nTeamIdx;
					Net_Data.GetInstance().m_stMiddlePurposeInfo = middle;
					s = PennantData.GetInstance().m_stSchedule;
					s.game = null;
					PennantData.GetInstance().m_stSchedule = s;
					PlayerData.GetInstance().m_bLoad = false;
					PlayerData.GetInstance().InitLoad();
				}
			}
		}
	}
}
