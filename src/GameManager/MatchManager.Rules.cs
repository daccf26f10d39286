using UnityEngine;
using Data_Base;
using Util;

namespace GameManager
{
	/// <summary>
	/// 경기 규칙: 볼 카운트와 아웃, 판정, 주자 정리, 득점, 이닝과 경기 끝.
	/// 볼 넷이면 볼넷, 스트라이크 셋이면 삼진, 아웃 셋이면 공수 교대, 정한 이닝이 끝나면 경기 끝 (동점이면 무승부).
	/// </summary>
	public partial class MatchManager
	{
		public const int BALL_MAX = 4;
		public const int STRIKE_MAX = 3;
		public const int OUT_MAX = 3;
		public const int INNING_SLOT = 15;		// 팀마다 이닝 점수 칸 (stInfo.g_score[팀 * 15 + 이닝])
		const int INNING_DEFAULT = 9;

		int m_nBatterBase = 0;					// 이번 타석의 타자 주자가 닿은 베이스 (4 는 홈인)

		#region 카운트
		public int GetStrike() { return Utility.G_GetInt(matchInfo.stInfo.g_strike); }
		public int GetBall() { return Utility.G_GetInt(matchInfo.stInfo.g_ball); }
		public int GetOutCount() { return Utility.G_GetInt(matchInfo.stInfo.g_outCount); }
		public void SetStrike(int _count) { Utility.G_SetInt(matchInfo.stInfo.g_strike, _count); }
		public void SetBall(int _count) { Utility.G_SetInt(matchInfo.stInfo.g_ball, _count); }
		public void SetOutConut(int _count) { Utility.G_SetInt(matchInfo.stInfo.g_outCount, _count); }

		// 타석의 처음 카운트: 풀카운트 모드는 2 스트라이크 3 볼에서 시작한다.
		void Reset_Count()
		{
			if (matchInfo.bFullCountMode)
			{
				SetStrike(STRIKE_MAX - 1);
				SetBall(BALL_MAX - 1);
			}
			else
			{
				SetStrike(0);
				SetBall(0);
			}
		}

		/// <summary>
		/// 카운트 하나를 더하고 그 결과 판정을 돌려준다: 볼 넷은 볼넷, 스트라이크 셋은 삼진(아웃 하나),
		/// 타자 아웃, 번트 파울 아웃(삼진), 주자 아웃은 아웃 하나, INNING 은 남은 아웃을 채운다.
		/// _bNextBatter 가 켜져 있고 타석이 끝나면 바로 다음 타자로 넘긴다 (꺼져 있으면 판정 이벤트가 넘긴다).
		/// </summary>
		public EnumList.JUDGMENT_TYPE Match_add_count(EnumList.COUNT_TYPE _type, bool _bNextBatter)
		{
			EnumList.JUDGMENT_TYPE result = EnumList.JUDGMENT_TYPE.NONE;
			int attType = Match_Get_AttTeamType();
			int defType = Match_Get_DefTeamType();
			OrderInfo att = Match_Get_AttOrder();
			OrderInfo def = Match_Get_DefOrder();
			switch (_type)
			{
				case EnumList.COUNT_TYPE.BALL:
					SetBall(GetBall() + 1);
					result = EnumList.JUDGMENT_TYPE.BALL;
					if (GetBall() >= BALL_MAX)
						result = EnumList.JUDGMENT_TYPE.BASE_ON_BALL;
					break;
				case EnumList.COUNT_TYPE.STRIKE:
					SetStrike(GetStrike() + 1);
					result = EnumList.JUDGMENT_TYPE.STRIKE;
					if (GetStrike() >= STRIKE_MAX)
					{
						result = EnumList.JUDGMENT_TYPE.STRIKE_OUT;
						Add_Out(def.PitcherCurrentIdx, defType);
					}
					break;
				case EnumList.COUNT_TYPE.OUT_HITTER:
					result = EnumList.JUDGMENT_TYPE.OUT_HITTER;
					Add_Out(def.PitcherCurrentIdx, defType);
					break;
				case EnumList.COUNT_TYPE.OUT_HITTER_FOUL:
					result = EnumList.JUDGMENT_TYPE.OUT_FOUL;
					Add_Out(def.PitcherCurrentIdx, defType);
					break;
				case EnumList.COUNT_TYPE.OUT_RUNNER:
					result = EnumList.JUDGMENT_TYPE.OUT_RUNNER;
					Add_Out(def.PitcherCurrentIdx, defType);
					break;
				case EnumList.COUNT_TYPE.INNING:
					while (GetOutCount() < OUT_MAX)
						Add_Out(def.PitcherCurrentIdx, defType);
					break;
			}

			if (ui_gameinfo != null)
			{
				ui_gameinfo.setStrike();
				ui_gameinfo.setBall();
				ui_gameinfo.setOutcnt();
			}

			if (_bNextBatter && Is_AtBatEnd(result))
			{
				Record_AtBat(result, attType, defType, att, def);
				Match_Next_Batter();
			}
			return result;
		}

		void Add_Out(int _pitcher, int _defType)
		{
			SetOutConut(GetOutCount() + 1);
			BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, _pitcher, EnumList.RECORDING.PITCHER_OUT, _defType, 0);
		}

		static bool Is_AtBatEnd(EnumList.JUDGMENT_TYPE _type)
		{
			switch (_type)
			{
				case EnumList.JUDGMENT_TYPE.SAFE:
				case EnumList.JUDGMENT_TYPE.HOMERUN:
				case EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE:
				case EnumList.JUDGMENT_TYPE.BASE_ON_BALL:
				case EnumList.JUDGMENT_TYPE.HIT_BY_PITCH_BALL:
				case EnumList.JUDGMENT_TYPE.STRIKE_OUT:
				case EnumList.JUDGMENT_TYPE.OUT_HITTER:
				case EnumList.JUDGMENT_TYPE.OUT_FOUL:
				case EnumList.JUDGMENT_TYPE.DOUBLEPLAY:
					return true;
			}
			return false;
		}

		/// <summary>
		/// 판정을 적는다. 타구의 판정(안타, 파울, 홈런, 볼넷, 아웃 …)은 judgment_hitball 에도 남아 주자가 읽는다.
		/// _runner 는 판정을 받은 주자 자리 (-1 은 타자/없음); 판정 자체는 주자와 상관없이 적힌다.
		/// </summary>
		public void Match_judgment_set(EnumList.JUDGMENT_TYPE _type, int _runner = -1)
		{
			matchInfo.judgment = _type;
			switch (_type)
			{
				case EnumList.JUDGMENT_TYPE.SAFE:
				case EnumList.JUDGMENT_TYPE.FOUL:
				case EnumList.JUDGMENT_TYPE.HOMERUN:
				case EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE:
				case EnumList.JUDGMENT_TYPE.BASE_ON_BALL:
				case EnumList.JUDGMENT_TYPE.HIT_BY_PITCH_BALL:
				case EnumList.JUDGMENT_TYPE.STRIKE_OUT:
				case EnumList.JUDGMENT_TYPE.OUT_HITTER:
				case EnumList.JUDGMENT_TYPE.OUT_FOUL:
				case EnumList.JUDGMENT_TYPE.BOUND:
				case EnumList.JUDGMENT_TYPE.DOUBLEPLAY:
					matchInfo.judgment_hitball = _type;
					break;
				case EnumList.JUDGMENT_TYPE.NONE:
					matchInfo.judgment_hitball = EnumList.JUDGMENT_TYPE.NONE;
					break;
			}
		}

		/// <summary>
		/// 수비/주자가 낸 판정: 아웃이면 그 주자를 아웃 처리하고 카운트를 더한다 (_countType: 타자는 OUT_HITTER,
		/// 주자는 OUT_RUNNER), 세이프면 판정만 적는다. _base 는 포스 아웃된 베이스 (-1 은 태그).
		/// 라이브 PvP 에서는 공격 쪽만 판정하고 수비 쪽에 알린다. 수비 쪽은 제 판정을 버리고 알려 온 것을 적는다.
		/// </summary>
		public void Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE _type, int _runner, EnumList.COUNT_TYPE _countType, int _base = -1)
		{
			if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && m_bPvp_Live_Play)
			{
				if (!Match_isMyAttack())
					return;
				Network.CPacketProcessFunction.GetInstance().Send_JugmentSet(_type, _runner, _countType, _base);
			}
			Match_jugment_Recv(_type, _runner, _countType, _base);
		}

		/// <summary>
		/// 판정을 적는다 (라이브 PvP 의 수비 쪽은 공격 쪽이 알려 온 것을). NONE 은 공격 쪽 주자의 도착: 그 루(4 는 득점)를
		/// 판정 때 주자에게 준다.
		/// </summary>
		public void Match_jugment_Recv(EnumList.NET_JUDGMENT_TYPE _type, int _runner, EnumList.COUNT_TYPE _countType, int _base = -1)
		{
			if (_type == EnumList.NET_JUDGMENT_TYPE.NONE)
			{
				m_recv_arrive[_runner] = _base;
			}
			else if (_type == EnumList.NET_JUDGMENT_TYPE.OUT)
			{
				if (GetOutCount() >= OUT_MAX)
					return;
				RunnerCtrl runner = baseBallManager.CRUNNER(_runner);
				if (runner.m_data.m_bOut)
					return;
				runner.Runner_Out();
				EnumList.JUDGMENT_TYPE result = Match_add_count(_countType, false);
				// 한 플레이에서 두 번째 아웃이면 병살
				if (m_nPlayOuts > 0)
					result = EnumList.JUDGMENT_TYPE.DOUBLEPLAY;
				m_nPlayOuts++;
				Match_judgment_set(result, _runner);
			}
			else if (_type == EnumList.NET_JUDGMENT_TYPE.SAFE)
			{
				Match_judgment_set(EnumList.JUDGMENT_TYPE.SAFE, _runner);
			}
		}

		int m_nPlayOuts = 0;						// 이번 플레이에서 잡은 아웃 수
		int[] m_recv_arrive = { -1, -1, -1, -1 };	// 라이브 PvP 의 수비 쪽: 공격 쪽 주자마다 알려 온 도착 루 (4 득점, -1 없음)
		EnumList.JUDGMENT_TYPE m_recv_judgment = EnumList.JUDGMENT_TYPE.MAX;	// 라이브 PvP 의 수비 쪽: 공격 쪽이 알려 온 판정 (MAX 없음)
		#endregion

		#region 판정 처리
		/// <summary>
		/// 플레이가 끝난 뒤 판정을 경기에 반영한다: 파울은 2 스트라이크 전까지 스트라이크, 볼넷과 몸에 맞는 공은
		/// 밀려나는 주자를 한 루씩, 주자를 베이스 자리로 정리, 타석 끝과 공수 교대와 경기 끝을 정한다.
		/// 카드배틀의 조작 경기에서 타석이 끝나면 true (판정 화면 대신 카드배틀 결과로 간다).
		/// </summary>
		public bool Match_judgment_Event()
		{
			// 라이브 PvP 의 수비 쪽: 판정은 공격 쪽이 내린 것으로
			if (m_recv_judgment != EnumList.JUDGMENT_TYPE.MAX)
				Match_judgment_set(m_recv_judgment);
			m_recv_judgment = EnumList.JUDGMENT_TYPE.MAX;
			EnumList.JUDGMENT_TYPE judgment = matchInfo.judgment;
			int attType = Match_Get_AttTeamType();
			int defType = Match_Get_DefTeamType();
			OrderInfo att = Match_Get_AttOrder();
			OrderInfo def = Match_Get_DefOrder();

			if (judgment == EnumList.JUDGMENT_TYPE.FOUL && GetStrike() < STRIKE_MAX - 1)
				SetStrike(GetStrike() + 1);

			if (judgment == EnumList.JUDGMENT_TYPE.BASE_ON_BALL || judgment == EnumList.JUDGMENT_TYPE.HIT_BY_PITCH_BALL)
				Force_Advance(attType, def.PitcherCurrentIdx);

			// 파울: 주자는 제 루로 돌아가고, 1루로 뛰던 타자는 다시 타석에
			bool bFoul = judgment == EnumList.JUDGMENT_TYPE.FOUL || judgment == EnumList.JUDGMENT_TYPE.OUT_FOUL;
			if (bFoul)
				baseBallManager.CRUNNER(0).m_data.m_base = 0;

			// 라이브 PvP 의 수비 쪽: 공격 쪽에서 도착한 주자는 그 루에 (이쪽에서 아직 못 닿았어도), 득점했으면 득점으로
			for (int i = 0; i < 4; i++)
			{
				Runner_Data r = baseBallManager.CRUNNER(i).m_data;
				bool bRecv = m_recv_arrive[i] != -1 && r.m_idx != -1 && !r.m_bOut && !r.m_bScore && !bFoul;
				if (bRecv && m_recv_arrive[i] == 4)
				{
					r.m_bScore = true;
					Match_Add_Score(1, attType, Utility.G_GetInt(matchInfo.stInfo.inning), r.m_idx_pitcher);
				}
				else if (bRecv)
				{
					r.m_base = m_recv_arrive[i];
				}
				m_recv_arrive[i] = -1;
			}

			m_nBatterBase = Arrange_Runners();

			bool atBatEnd = Is_AtBatEnd(judgment) || matchInfo.bNextBatter || m_nBatterBase > 0
				|| (judgment == EnumList.JUDGMENT_TYPE.OUT_RUNNER && baseBallManager.CRUNNER(0).m_data.m_idx == -1);
			if (atBatEnd)
				Record_AtBat(judgment, attType, defType, att, def);

			m_bAtBatEnd = atBatEnd;
			m_bSideChange = GetOutCount() >= OUT_MAX;
			m_bMatchEnd = Match_Check_MatchEnd();
			m_nPlayOuts = 0;

			if (ui_scorebaordInfo != null)
				ui_scorebaordInfo.SetInningScore();

			return matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE && (atBatEnd || m_bSideChange || m_bMatchEnd);
		}

		// 볼넷/몸에 맞는 공: 타자는 1루, 1루부터 이어진 주자만 한 루씩 밀려나고 밀려난 3루 주자는 득점한다.
		void Force_Advance(int _attType, int _pitcher)
		{
			int forced = 1;
			while (forced <= 3 && Runner_OnBase(forced) != null)
				forced++;
			for (int b = forced - 1; b >= 1; b--)
			{
				Runner_Data r = Runner_OnBase(b);
				if (b == 3)
				{
					r.m_bScore = true;
					Match_Add_Score(1, _attType, Utility.G_GetInt(matchInfo.stInfo.inning), r.m_idx_pitcher);
				}
				else
				{
					r.m_base = b + 1;
				}
				r.m_bArrive = true;
			}
			Runner_Data batter = baseBallManager.CRUNNER(0).m_data;
			batter.m_base = 1;
			batter.m_bArrive = true;
		}

		Runner_Data Runner_OnBase(int _base)
		{
			for (int i = 1; i < 4; i++)
			{
				Runner_Data r = baseBallManager.CRUNNER(i).m_data;
				if (r.m_idx != -1 && !r.m_bOut && !r.m_bScore && r.m_base == _base)
					return r;
			}
			return null;
		}

		/// <summary>
		/// 플레이 뒤 주자를 베이스 번호 자리로 옮긴다 (3루부터): 아웃과 득점한 주자는 빠진다. 옮긴 주자와 제 루에 남았으나
		/// 아직 목표가 있는 주자 (귀루한 주자) 는 그 루에 서서 목표 없이 다음 타석을 맞는다. 타자 주자가 닿은 베이스를 돌려준다 (홈인은 4, 아직 타석이면 0).
		/// </summary>
		int Arrange_Runners()
		{
			int batterBase = 0;
			Runner_Data batter = baseBallManager.CRUNNER(0).m_data;
			if (batter.m_idx != -1)
			{
				if (batter.m_bScore)
					batterBase = 4;
				else if (!batter.m_bOut)
					batterBase = batter.m_base;
			}

			for (int i = 3; i >= 0; i--)
			{
				RunnerCtrl ctrl = baseBallManager.CRUNNER(i);
				Runner_Data r = ctrl.m_data;
				if (r.m_idx == -1)
					continue;
				if (r.m_bOut || r.m_bScore)
				{
					ctrl.Runner_delete();
				}
				else if (r.m_base > 0 && r.m_base < 4 && (r.m_base != i || r.m_basenext != -1))
				{
					RunnerCtrl to = baseBallManager.CRUNNER(r.m_base);
					int toBase = r.m_base;
					to.Runner_Set(r.m_idx, EnumList.RUNNER_STATE.WAIT_LEAD, -1, r.m_idx_pitcher, r.m_startingNum, r.m_nHand);
					if (to != ctrl)
						ctrl.Runner_delete();
					to.Set_Obj(toBase, -1, false);		// 그 루에 서서 목표 없음
				}
			}
			return batterBase;
		}

		// 타석 기록: 타수(타석), 결과별 타자/투수 기록, 도전 모드 미션
		void Record_AtBat(EnumList.JUDGMENT_TYPE _judgment, int _attType, int _defType, OrderInfo _att, OrderInfo _def)
		{
			int bat = _att.BatterCurrentIdx;
			int pit = _def.PitcherCurrentIdx;
			// the at-bat's result, kept (before its at-bat is counted) for the batter's info panel
			Match_Get_Batter(_attType, bat).Set_ABResult((int)Get_ABResult(_judgment));
			BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, bat, EnumList.RECORDING.BATTER_AB, _attType, 0);
			switch (_judgment)
			{
				case EnumList.JUDGMENT_TYPE.STRIKE_OUT:
				case EnumList.JUDGMENT_TYPE.OUT_FOUL:
					BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, bat, EnumList.RECORDING.BATTER_K, _attType, 0);
					BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pit, EnumList.RECORDING.PITCHER_SO, _defType, 0);
					if (_defType == 0)
						ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_K);		// 도전 모드 미션: 내 팀 투수의 삼진
					return;
				case EnumList.JUDGMENT_TYPE.BASE_ON_BALL:
					BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, bat, EnumList.RECORDING.BATTER_BB, _attType, 0);
					BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pit, EnumList.RECORDING.PITCHER_BB, _defType, 0);
					if (_attType == 0)
						ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_BB);		// 도전 모드 미션: 내 팀 타자의 볼넷
					return;
				case EnumList.JUDGMENT_TYPE.HIT_BY_PITCH_BALL:
					BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, bat, EnumList.RECORDING.BATTER_HBP, _attType, 0);
					BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pit, EnumList.RECORDING.PITCHER_HP, _defType, 0);
					return;
				case EnumList.JUDGMENT_TYPE.HOMERUN:
					BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, bat, EnumList.RECORDING.BATTER_HR, _attType, 0);
					BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pit, EnumList.RECORDING.PITCHER_HR, _defType, 0);
					BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pit, EnumList.RECORDING.PITCHER_H, _defType, 0);
					Challenge_Hit(4, _attType);
					return;
				case EnumList.JUDGMENT_TYPE.GROUND_RULE_DOUBLE:
					BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, bat, EnumList.RECORDING.BATTER_2B, _attType, 0);
					BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pit, EnumList.RECORDING.PITCHER_H, _defType, 0);
					Challenge_Hit(2, _attType);
					return;
				case EnumList.JUDGMENT_TYPE.DOUBLEPLAY:
					BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, bat, EnumList.RECORDING.BATTER_DP, _attType, 0);
					BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pit, EnumList.RECORDING.PITCHER_DP, _defType, 0);
					if (_defType == 0)
						ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_DP);		// 도전 모드 미션: 내 팀 수비의 병살
					return;
				case EnumList.JUDGMENT_TYPE.OUT_RUNNER:
					return;		// 주자가 아웃되고 타자는 살아 나간 야수 선택: 타수만, 안타가 아니다
			}
			// 타자 주자가 살아 나간 안타
			EnumList.RECORDING hit;
			switch (m_nBatterBase)
			{
				case 1: hit = EnumList.RECORDING.BATTER_1B; break;
				case 2: hit = EnumList.RECORDING.BATTER_2B; break;
				case 3: hit = EnumList.RECORDING.BATTER_3B; break;
				case 4: hit = EnumList.RECORDING.BATTER_HR; break;
				default: return;
			}
			BaseBall_recording(EnumList.PLAYER_TYPE.BATTER, bat, hit, _attType, 0);
			BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, pit, EnumList.RECORDING.PITCHER_H, _defType, 0);
			Challenge_Hit(m_nBatterBase, _attType);
		}

		// 도전 모드 미션: 내 팀(0) 타자의 안타 하나 (안타, 그 종류, 2루타 이상, 3루타 이상). _base 는 타자가 닿은 베이스 (4 는 홈런).
		static void Challenge_Hit(int _base, int _attType)
		{
			if (_attType != 0)
				return;
			ChallengeData data = ChallengeData.GetInstance();
			data.SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_HIT);
			data.SetChallengeMission(_base == 1 ? EnumList.eCHALLENGE_TYPE.SINGLE_1B : _base == 2 ? EnumList.eCHALLENGE_TYPE.SINGLE_2B : _base == 3 ? EnumList.eCHALLENGE_TYPE.SINGLE_3B : EnumList.eCHALLENGE_TYPE.SINGLE_HOMERUN);
			if (_base >= 2)
				data.SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_2B_OVER);
			if (_base >= 3)
				data.SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_3B_OVER);
		}

		/// <summary>
		/// 다음 타자: 공격 팀 타순을 한 칸 (9 번 다음은 1 번), 카운트를 처음으로.
		/// </summary>
		public void Match_Next_Batter()
		{
			OrderInfo att = Match_Get_AttOrder();
			att.BatterStartingRotation = (att.BatterStartingRotation + 1) % 9;
			att.BatterCurrentIdx = att.BatterStartingSlot[att.BatterStartingRotation];
			Reset_Count();
			matchInfo.bNextBatter = false;
		}

		/// <summary>
		/// 공수 교대: 말이 끝나면 다음 이닝, 아웃과 카운트를 지우고 주자를 모두 내린다.
		/// 새 수비 투수는 이닝 사이에 체력을 조금 되찾는다.
		/// </summary>
		public void Match_Change_Attack()
		{
			if (matchInfo.stInfo.bhalf)
				Utility.G_SetInt(matchInfo.stInfo.inning, Utility.G_GetInt(matchInfo.stInfo.inning) + 1);
			matchInfo.stInfo.bhalf = !matchInfo.stInfo.bhalf;
			SetOutConut(0);
			Reset_Count();
			for (int i = 0; i < 4; i++)
				baseBallManager.CRUNNER(i).Runner_delete();
			PitcherInfo pit = Match_Get_NowPitcher();
			if (pit != null)
				pit.Set_Pitcher_stamina(EnumList.STACHANGE_TYPE.RECOVERY_INNING, 0f, 0);
			// 다음 공격은 직전 공격이 끝난 타자의 다음 타자부터 (타순은 팀마다 이어진다)
			Match_Next_Batter_Keep();
		}

		// 공수 교대 뒤 새 공격 팀의 지금 타자 칸을 타순에 맞춘다.
		void Match_Next_Batter_Keep()
		{
			OrderInfo att = Match_Get_AttOrder();
			att.BatterCurrentIdx = att.BatterStartingSlot[att.BatterStartingRotation];
			matchInfo.bNextBatter = false;
		}
		#endregion

		#region 점수와 경기 끝
		/// <summary>
		/// 점수를 더한다: _teamType 팀의 _inning 칸에 _score 점, 실점은 주자를 내보낸 투수(_pitcher)의 기록,
		/// 그 뒤 승리/패전 투수를 다시 본다.
		/// </summary>
		public void Match_Add_Score(int _score, int _teamType, int _inning, int _pitcher)
		{
			if (_inning >= INNING_SLOT)
				_inning = INNING_SLOT - 1;
			stDATAINT slot = matchInfo.stInfo.g_score[_teamType * INNING_SLOT + _inning];
			Utility.G_SetInt(slot, Utility.G_GetInt(slot) + _score);
			int defType = _teamType == 0 ? 1 : 0;
			for (int i = 0; i < _score; i++)
			{
				BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, _pitcher, EnumList.RECORDING.PITCHER_ER, defType, 0);
				if (_teamType == 0)
					ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.SINGLE_SCORE);		// 도전 모드 미션: 내 팀의 득점 하나
			}
			Match_check_winPitcher(_teamType);
			Match_check_losePitcher(defType, _pitcher);
			if (ui_scorePlus != null)
				ui_scorePlus.setScore(_teamType);
			if (ui_gameinfo != null)
				ui_gameinfo.setScore();
		}

		/// <summary>
		/// _teamType 팀의 점수: _inning 이 15 (EnumList.Info.iRUN) 이면 합계, 아니면 그 이닝.
		/// </summary>
		public int Match_Get_Score(int _teamType, int _inning)
		{
			if (_inning >= INNING_SLOT)
			{
				int sum = 0;
				for (int i = 0; i < INNING_SLOT; i++)
					sum += Utility.G_GetInt(matchInfo.stInfo.g_score[_teamType * INNING_SLOT + i]);
				return sum;
			}
			return Utility.G_GetInt(matchInfo.stInfo.g_score[_teamType * INNING_SLOT + _inning]);
		}

		public int getGameScore(int _teamType, int _inning)
		{
			return Match_Get_Score(_teamType, _inning);
		}

		public int Get_InningMax()
		{
			int max = Utility.G_GetInt(matchInfo.m_nInningMode);
			return max > 0 ? max : INNING_DEFAULT;
		}

		/// <summary>
		/// 경기가 끝났는지 보고 끝났으면 이긴 팀(winTeam, 무승부는 -1)을 적는다:
		/// 마지막 이닝 초가 끝났을 때 홈팀이 앞서면, 마지막 이닝 말에 홈팀이 앞서는 순간(끝내기), 마지막 이닝 말이 끝나면.
		/// </summary>
		public bool Match_Check_MatchEnd()
		{
			int inning = Utility.G_GetInt(matchInfo.stInfo.inning);
			int last = Get_InningMax() - 1;
			int away = matchInfo.m_Awayindex;
			int home = away ^ 1;
			int awayScore = Match_Get_Score(away, INNING_SLOT);
			int homeScore = Match_Get_Score(home, INNING_SLOT);
			bool threeOut = GetOutCount() >= OUT_MAX;
			bool end = false;

			if (inning > last)
				end = true;
			else if (inning == last)
			{
				if (matchInfo.stInfo.bhalf)
					end = homeScore > awayScore || threeOut;
				else
					end = threeOut && homeScore > awayScore;
			}

			if (end)
			{
				if (homeScore > awayScore)
					matchInfo.winTeam = home;
				else if (awayScore > homeScore)
					matchInfo.winTeam = away;
				else
					matchInfo.winTeam = -1;
			}
			return end;
		}
		#endregion
	}
}
