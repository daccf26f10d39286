using System.Linq;
using Data_Base;
using GameManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Two of the season's quick games played one after the other in one session, on the same teams.
	/// </summary>
	public class SecondQuickGameTests
	{
		sealed class Scene : MatchScene
		{
			public Scene() : base(9, false, false)
			{
			}
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		static int HitsAllowed(TeamInfo team)
		{
			return team.m_tblPI.Where(p => p != null).Sum(p => p.Get_Record(EnumList.PIT_RECORD.H, 1));
		}

		[Fact]
		public void TheSecondQuickGameOfASessionStartsItsScoreboardAtNoHits()
		{
			// The first quick game (played auto, its line drives falling for hits) gets both sides hits;
			// the schedule's next quick game loads the match again on the same teams: it starts with no
			// hits for either side, and its scoreboard and the records its result reads are its own.
			Network_Web.Net_Data.GetInstance().m_bQuickGame = true;
			try
			{
				using (new Scene())
				{
					TeamInfo[] teams = { MM.matchInfo.teamInfo[0], MM.matchInfo.teamInfo[1] };
					baseBallManager.CBALL().m_BallDebug = true;
					baseBallManager.CBALL().m_debugballtype = 6;
					Player.NoExceptions(() => {
						Assert.True(Player.RunUntil(() => teams[0].Get_RecordHIT(1) > 0 && teams[1].Get_RecordHIT(1) > 0, 1800f));
						// (the play after the hit ends and the next pitch is due)
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 120f));
						// Each side's hits stand in this game's record of the other side's pitchers, as the result screens read them.
						Assert.Equal(teams[0].Get_RecordHIT(1), HitsAllowed(teams[1]));
						Assert.Equal(teams[1].Get_RecordHIT(1), HitsAllowed(teams[0]));

						Network_Web.Net_Data.GetInstance().m_bQuickGame = true;
						Player.LoadScene("baseballGame");
						Assert.True(Player.RunUntil(() => baseBallManager.BBMANAGER != null && MM.GetState() == EnumList.MATCH_STATE.TEAM_INFO, 60f));
						Assert.Same(teams[0], MM.matchInfo.teamInfo[0]);
						Assert.Equal(EnumList.MATCH_TYPE.TEAMLEAGUE, MM.matchInfo.type);
						Assert.Equal(0, teams[0].Get_RecordHIT(1) + teams[1].Get_RecordHIT(1) + HitsAllowed(teams[0]) + HitsAllowed(teams[1]));
						// The board after the first half: the away side's own hits, none for the home side (yet to bat).
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.SCOREBOARD, 600f));
					});
					ScoreBoardInfo board = GUIManager.Instance.ui_scorebaordInfo;
					Assert.Equal(MM.Match_Get_AWAYTeam().Get_RecordHIT(1).ToString(), board.resultScore[1].text);
					Assert.Equal("0", board.resultScore[4].text);
				}
			}
			finally
			{
				// (no later match plays as the quick game)
				Network_Web.Net_Data.GetInstance().m_bQuickGame = false;
			}
		}
	}
}
