using GameManager;
using Network;
using Xunit;

namespace Game.Tests
{
	// The season PvP match's play of the rival's hit on the pitching side: the rival's side judges it, this side takes its judgement.
	public partial class ModeTapTests
	{
		[Fact]
		public void ABatterTheRivalSawSafeAtFirstStandsThereWithHisHitThoughThePitchingSideThrewHimOut()
		{
			// A ground ball the pitching side's fielders throw to first ahead of the batter; on the rival's side he was safe, a hit.
			RivalHitsOurPitch(BatterReachedFirst(EnumList.JUDGMENT_TYPE.BOUND), mm => {
				Assert.True(Tcp.RunUntil(() => mm.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT));
				Assert.Equal(EnumList.JUDGMENT_TYPE.BOUND, mm.matchInfo.judgment);
				Assert.Equal(0, mm.GetOutCount());
				Assert.NotEqual(-1, baseBallManager.CRUNNER(1).m_data.m_idx);
			}, 3000f, 45f, 5f);
		}

		[Fact]
		public void AFoulLeavesTheBatterAtThePlateThoughHeRanToFirstOnTheBattingSide()
		{
			RivalHitsOurPitch(BatterReachedFirst(EnumList.JUDGMENT_TYPE.FOUL), mm => {
				Assert.True(Tcp.RunUntil(() => mm.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT));
				Assert.Equal(-1, baseBallManager.CRUNNER(1).m_data.m_idx);
				Assert.NotEqual(-1, baseBallManager.CRUNNER(0).m_data.m_idx);
			}, 1500f, 10f, 5f);
		}

		[Fact]
		public void AFlyOutOfTheRivalsBatterIsOneOutThoughHisOutArrivalComesToo()
		{
			// The catcher catches the pop-up on both sides; the rival's batter, out, stops with his arrival relayed.
			RivalHitsOurPitch(BatterReachedFirst(EnumList.JUDGMENT_TYPE.OUT_HITTER, 1), mm => {
				Assert.True(Tcp.RunUntil(() => mm.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT));
				Assert.Equal(1, mm.GetOutCount());
			}, 1327f, 104f, 70f);
		}

		// The rival's batter (runner 0) reached first (out: 1), then the rival judged the play.
		static RelayData[] BatterReachedFirst(EnumList.JUDGMENT_TYPE eJudgment, byte nOut = 0)
		{
			RelayData judged = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_JUGMENTEVENT);
			judged.SetInt32((int)eJudgment);
			return new[] { BatterArrival(nOut), judged };
		}

		// The rival's batter (runner 0) reached first, not scored: out (1) or safe (0).
		static RelayData BatterArrival(byte nOut)
		{
			RelayData arrive = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_RUNNER_ARRIVE);
			arrive.SetInt32(0);
			arrive.SetInt32(1);
			arrive.SetUInt8(nOut);
			arrive.SetUInt8(0);
			return arrive;
		}
	}
}
