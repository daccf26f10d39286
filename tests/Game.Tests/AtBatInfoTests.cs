using Data_Base;
using GameManager;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The at-bat info panel of a season's quick game.
	/// </summary>
	public class AtBatInfoTests
	{
		sealed class Scene : MatchScene
		{
			public Scene() : base(9, false, false)
			{
			}
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		[Fact]
		public void EachAtBatsInfoPanelNamesTheBatterAndThePitcherWithTheirRecords()
		{
			// A batter's second at-bat, whose first was no strikeout: the panel names him with that
			// result, his season's average, and the pitcher with this game's outs and pitches so far.
			Network_Web.Net_Data.GetInstance().m_bQuickGame = true;
			try
			{
				using (new Scene())
				{
					Player.NoExceptions(() => {
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.BATTER_INFO && MM.Match_Get_NowBatter().Get_Record(EnumList.BAT_RECORD.AB, 1) == 1
							&& MM.Match_Get_NowBatter().Get_Record(EnumList.BAT_RECORD.K, 1) == 0, 1800f));
					});
					PlayerInfo panel = GUIManager.Instance.ui_playinfo;
					BatterInfo batter = MM.Match_Get_NowBatter();
					PitcherInfo pitcher = MM.Match_Get_NowPitcher();
					EnumList.AB_RESULT first = (EnumList.AB_RESULT)batter.AB_RESULT[0];
					Assert.True(panel.gameObject.activeSelf);
					Assert.Equal(batter.getPlayerName(), panel.bat_name.text);
					Assert.NotEqual(EnumList.AB_RESULT.K_OUT, first);
					Assert.Equal(batter.Get_RecordHIT(1) == 1, first >= EnumList.AB_RESULT.BASE1 && first <= EnumList.AB_RESULT.HR && first != EnumList.AB_RESULT.ERR_2B && first != EnumList.AB_RESULT.ERR_3B);
					Assert.Equal("AB_RESULT_" + first, panel.bat_ABdata.text);
					Assert.Equal(string.Format("{0:F3}", batter.Get_RecordAVG(2)), panel.bat_AVG.text);
					Assert.Equal(pitcher.getPlayerName(), panel.pit_name.text);
					Assert.StartsWith(Util.Utility.GetInstance().InningString(pitcher.Get_Record(EnumList.PIT_RECORD.O, 1)) + "PlayerInfo_text2" + pitcher.Get_Record(EnumList.PIT_RECORD.P, 1), panel.pit_ABdata.text);
				}
			}
			finally
			{
				Network_Web.Net_Data.GetInstance().m_bQuickGame = false;
			}
		}
	}
}
