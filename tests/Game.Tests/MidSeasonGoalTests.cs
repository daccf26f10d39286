using Data_Base;
using Director;
using GameManager;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The single season's mid-season goals: a paid re-draw of the goals, and a stat goal counted from this game's records.</summary>
	public class MidSeasonGoalTests
	{
		static bool Shown(string path)
		{
			return GameObject.Find(path) != null;
		}

		[Fact]
		public void APaidReDrawDrawsNewGoalsAndTheGoalKeptSpendsTheDrawAndItsEntryThenShowsOnlyTheClearCheckPage()
		{
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Main", "Panel"))
			{
				SeasonTests.FirstSeason();
				// (no goal set, as a new season leaves it)
				TeamLeagueData.ST_MIDDLEPURPOSE kept = TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose;
				TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = new TeamLeagueData.ST_MIDDLEPURPOSE { nIndex = -1 };
				try
				{
					Player.NoExceptions(() => {
						ViewManager.GetInstance().ChangeView(eMANU.SINGLE);
						Player.TapFor(server, "ScheduleItem/m_MiddleInfo", "game/single_middlepurposeinfo");
						// The goal setting shows alone: none of the goal pages.
						Assert.True(Shown("m_middlePurposeSetting"), "goal setting");
						Assert.False(Shown("m_MiddlePage0") || Shown("m_MiddlePage1") || Shown("m_MiddlePage2"), "a goal page shows");
						string strDraw = PlayerPrefs.GetString("MiddlePurposeData");

						// The re-draw is paid for: three goals drawn anew (goals, counts and rewards), at the next price.
						Player.TapFor(server, "m_middlePurposeSetting/btn_Retry", "game/single_middlepurposereselect");
						Player.Answered();
						Assert.NotEqual(strDraw, PlayerPrefs.GetString("MiddlePurposeData"));
						Assert.Equal("2000", GameObject.Find("m_middlePurposeSetting/m_PriceText").GetComponent<UILabel>().text);
						// A second re-draw: the server counts it, so the third shows its own price.
						Player.TapFor(server, "m_middlePurposeSetting/btn_Retry", "game/single_middlepurposereselect");
						Player.Answered();
						Assert.Equal("3000", GameObject.Find("m_middlePurposeSetting/m_PriceText").GetComponent<UILabel>().text);

						// The goal kept spends the draw: the next goal's setting draws its own.
						Player.Tap("m_Cover1");
						Player.TapFor(server, "btn_Yes", "game/single_middlepurposesave");
						Assert.False(PlayerPrefs.HasKey("MiddlePurposeData"));

						// The goal not reached yet: its entry shows the clear-check page, and that one only.
						Player.TapFor(server, "ScheduleItem/m_MiddleInfo", "game/single_middlepurposeinfo");
						Assert.True(Shown("m_MiddlePage1"), "clear check");
						Assert.False(Shown("m_MiddlePage0") || Shown("m_MiddlePage2") || Shown("m_success"));
					});
				}
				finally
				{
					Util.PopupBox.GetInstance().DeletePopupAll();
					TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = kept;
					PlayerPrefs.DeleteKey("MiddlePurposeData");
				}
			}
		}

		[Fact]
		public void AStatGoalCountsThePlayersTeamsEventsOfThisGameOnly()
		{
			int nTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
			TeamLeagueData.ST_TEAMLEAGUEDATA league = TeamLeagueData.GetInstance().m_stTeamLeagueData;
			using (WebServer server = Web.Start(true))
			using (new StartupScene("Menu_Main", "Panel"))
			{
				try
				{
					SeasonTests.FirstSeason();
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 1;
					Database.GetInstance().DB_Load_DBInfoParameter();
					Database.GetInstance().DB_Load_DBInfoParameter2();
					TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 1;
					MethodsManager.GetInstance().SetCurrentGameCount();
					MatchManager mm = MatchManager.GetInstance();
					mm.GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
					PennantData pennant = PennantData.GetInstance();
					int nPitcher = mm.Match_Get_MYTeam().PitcherStartingSlot;

					// The match's records of this game: the player's pitcher's two strikeouts and a save, his batters'
					// single, double and home run, a double play hit into; the rival's strikeout and home run.
					mm.BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, nPitcher, EnumList.RECORDING.PITCHER_SO, 0);
					mm.BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, nPitcher, EnumList.RECORDING.PITCHER_SO, 0);
					mm.BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, nPitcher, EnumList.RECORDING.PITCHER_SV, 0);
					mm.BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, 0, EnumList.RECORDING.BATTER_1B, 0);
					mm.BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, 1, EnumList.RECORDING.BATTER_2B, 0);
					mm.BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, 2, EnumList.RECORDING.BATTER_HR, 0);
					mm.BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, 3, EnumList.RECORDING.BATTER_DP, 0);
					mm.BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, mm.Match_Get_AITeam().PitcherStartingSlot, EnumList.RECORDING.PITCHER_SO, 1);
					mm.BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, 0, EnumList.RECORDING.BATTER_HR, 1);

					System.Func<eMiddlePurpose, int> count = goal => {
						TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose = new TeamLeagueData.ST_MIDDLEPURPOSE { nIndex = (int)goal, nCount = 2 };
						return pennant.Get_MiddlePurposeCount(mm.Match_Get_MYTeam());
					};
					Assert.Equal(2, count(eMiddlePurpose.Three_1));
					Assert.Equal(1, count(eMiddlePurpose.Save_2));
					Assert.Equal(3, count(eMiddlePurpose.HomeRun_1));
					Assert.Equal(2, count(eMiddlePurpose.InTime_3));
					Assert.Equal(1, count(eMiddlePurpose.Home_1));
					Assert.Equal(1, count(eMiddlePurpose.Double_1));
					// The game's save keeps its count toward the goal.
					count(eMiddlePurpose.Three_1);
					pennant.Get_MiddlePurposeCount(mm.Match_Get_MYTeam(), true);
					Assert.Equal(2, TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nProgress);

					// The next game starts its own record: the last game's events (kept in the season's) count no more.
					mm.GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
					Assert.Equal(0, count(eMiddlePurpose.Three_1));
					Assert.Equal(0, count(eMiddlePurpose.HomeRun_1));
				}
				finally
				{
					TeamLeagueData.GetInstance().m_stTeamLeagueData = league;
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = nTeamIdx;
					MatchManager.GetInstance().matchInfo = new MatchInfo();
					PlayerData.GetInstance().m_bLoad = false;
					PlayerData.GetInstance().InitLoad();
				}
			}
		}
	}
}
