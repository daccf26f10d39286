using UnityEngine;
using Data_Base;
using Director;
using Util;

namespace GameManager
{
	/// <summary>
	/// 경기의 두 팀: 팀 자리 0 은 내 팀, 1 은 상대(AI) 팀. 원정 팀 자리는 matchInfo.m_Awayindex, 초(bhalf false)에는
	/// 원정 팀이, 말에는 홈 팀이 공격한다. 타순, 지금 타자와 투수, 선수 교체, 기록.
	/// </summary>
	public partial class MatchManager
	{
		const float PITCHER_TIRED = 30f;			// 체력 % 가 이보다 낮으면 지친 투수 (PitcherCtrl 의 알림과 같은 선)
		const int BATTER_CHANGE_INNING = 3;			// 마지막 이닝부터 몇 이닝 앞에서 대타를 보는지
		const int BULLPEN_SLOT = 5;					// 투수 자리 5 부터 불펜 (0~4 는 선발 로테이션)

		/// <summary>
		/// 새 경기: 내 팀과 상대 팀, 홈/원정, 구장과 날씨, 이닝 수, 풀카운트, 타순을 메뉴에서 정한 값으로 (시즌 경기는 그 시즌의 난이도도).
		/// </summary>
		public void GameSet(EnumList.MATCH_TYPE _type, EnumList.MATCH_SUBTYPE _subType)
		{
			MenuDirector menu = MenuDirector.GetInstance();
			if (Network_Web.Net_Data.GetInstance().m_bQuickGame)
			{	// 일정의 빠른 경기(ScheduleItem)는 시즌 경기 (포스트시즌이면 그 경기) 를 자동 경기로
				_type = menu.m_bPostSeason ? EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON : EnumList.MATCH_TYPE.TEAMLEAGUE;
				_subType = EnumList.MATCH_SUBTYPE.AUTO;
				Network_Web.Net_Data.GetInstance().m_bQuickGame = false;
			}
			matchInfo = new MatchInfo();
			matchInfo.type = _type;
			matchInfo.type_sub = _subType;
			// 리그 경기의 내 팀 자리는 메뉴가 정한 팀 (일정의 다른 경기는 MethodsManager 가 그 두 팀을 정해 Simulator 로)
			matchInfo.teamInfo[0] = (_type == EnumList.MATCH_TYPE.TEAMLEAGUE || _type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON) && menu.m_myTeam >= 0 ? PlayerData.GetInstance().m_LeagueTeam[menu.m_myTeam] : PlayerData.GetInstance().GetMyLeagueTeam();
			matchInfo.teamInfo[1] = PlayerData.GetInstance().GetAITeam();
			if (_type == EnumList.MATCH_TYPE.CARDBATTLE)
			{	// 카드배틀: 두 팀이 장착한 스킬 (내 것은 방에서 고른 것, 상대 것은 battle_start 의 답)
				matchInfo.teamInfo[0].m_nCBSkill = Network_Web.Net_Data.GetInstance().m_NetCB_nMySkill;
				matchInfo.teamInfo[1].m_nCBSkill = Network_Web.Net_Data.GetInstance().m_NetCB_nOtherSkill;
			}
			matchInfo.m_Awayindex = menu.getHomeAway() ? 1 : 0;
			matchInfo.stadium = menu.m_Stadium;
			matchInfo.m_Weather = menu.m_Weather;
			matchInfo.bFullCountMode = menu.m_bFullCount;
			matchInfo.m_bAutoPlay = _subType == EnumList.MATCH_SUBTYPE.AUTO;
			// 도전 모드에서 자동 아이템(Challenge_Single 의 m_bAutoBtn)을 쓴 경기는 처음부터 자동 경기
			if (menu.m_bChallengeMode && menu.m_bAutoBtn)
				matchInfo.m_bAutoPlay = matchInfo.m_bAutoPlayItem = true;
			Utility.G_SetInt(matchInfo.m_nInningMode, menu.m_Inning > 0 ? menu.m_Inning : INNING_DEFAULT);
			// 시즌 경기 (포스트시즌도) 의 난이도는 시즌을 만들 때 고른 난이도 (2 쉬움, 1 보통, 0 어려움): 쉬움이면 내 타석에
			// 공을 따라가는 타이밍 바 (PitcherCtrl), 타격과 AI 의 값 (BatterCtrl 의 fValue[난이도]). 다른 경기는 0
			if (_type == EnumList.MATCH_TYPE.TEAMLEAGUE || _type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON)
				Utility.G_SetInt(matchInfo.m_difficulty, PennantData.GetInstance().m_stSchedule.difficulty);
			matchInfo.stInfo.Clear();
			Utility.G_SetInt(matchInfo.stInfo.inning, 0);		// 이닝은 0 부터 (화면에는 +1)

			for (int i = 0; i < 2; i++)
			{
				TeamInfo team = matchInfo.teamInfo[i];
				team.matchInfo = matchInfo;
				Set_Order(matchInfo.stOrder[i], team);
				for (int j = 0; j < TeamInfo.BATTER_MAX; j++)
					if (team.Get_Batter(j) != null)
					{
						team.Get_Batter(j).AB_RESULT = new int[16];		// the batter's own at-bat results (a card's copies share its table card's)
						team.Get_Batter(j).InitializeRecord(1);		// 이 경기의 기록 (기록 자리 1) 은 0 부터
					}
				for (int j = 0; j < TeamInfo.PITCHER_MAX; j++)
					if (team.Get_Pitcher(j) != null)
						System.Array.Clear(team.Get_Pitcher(j).m_Record, (int)EnumList.PIT_RECORD.MAX, (int)EnumList.PIT_RECORD.MAX);
			}
			Reset_Count();
			m_bMatchEnd = false;
			m_bAtBatEnd = false;
			m_bSideChange = false;
			m_nPlayOuts = 0;
			for (int i = 0; i < 2; i++)
			{
				m_nWinCandidate[i] = -1;
				m_nLoseCandidate[i] = -1;
			}
			ResetPlay();
		}

		// 팀의 처음 타순: 타자 슬롯 0..8 이 선발, 9.. 은 벤치. 선발 투수 밖의 투수는 벤치.
		static void Set_Order(OrderInfo _order, TeamInfo _team)
		{
			for (int i = 0; i < OrderInfo.STARTING_MAX; i++)
				_order.BatterStartingSlot[i] = i;
			_order.BatterStartingRotation = 0;
			_order.BatterCurrentIdx = _order.BatterStartingSlot[0];
			_order.PitcherCurrentIdx = _team.PitcherStartingSlot;

			_order.BatterBenchCount = 0;
			for (int i = OrderInfo.STARTING_MAX; i < TeamInfo.BATTER_MAX; i++)
			{
				if (_team.Get_Batter(i) != null)
					_order.BatterBenchSlot[_order.BatterBenchCount++] = i;
			}
			// 벤치 투수는 불펜 (자리 5~9: 팀 화면의 중간 계투와 마무리, 0~4 는 선발 로테이션); 불펜이 없는 팀은 나머지 투수
			_order.PitcherBenchCount = 0;
			for (int i = BULLPEN_SLOT; i < TeamInfo.PITCHER_MAX; i++)
			{
				if (i != _team.PitcherStartingSlot && _team.Get_Pitcher(i) != null)
					_order.PitcherBenchSlot[_order.PitcherBenchCount++] = i;
			}
			if (_order.PitcherBenchCount == 0)
			{
				for (int i = 0; i < BULLPEN_SLOT; i++)
				{
					if (i != _team.PitcherStartingSlot && _team.Get_Pitcher(i) != null)
						_order.PitcherBenchSlot[_order.PitcherBenchCount++] = i;
				}
			}
		}

		#region 팀
		public MatchInfo Match_Get_MatchData() { return matchInfo; }
		public stINFO Match_Get_InfoData() { return matchInfo.stInfo; }

		public int Match_Get_AttTeamType() { return matchInfo.m_Awayindex ^ (matchInfo.stInfo.bhalf ? 1 : 0); }
		public int Match_Get_DefTeamType() { return Match_Get_AttTeamType() ^ 1; }
		public int Match_Get_AWAYTeamType() { return matchInfo.m_Awayindex; }
		public int Match_Get_HOMETeamType() { return matchInfo.m_Awayindex ^ 1; }

		/// <summary>
		/// _awayhome 0 (원정) / 1 (홈) 자리의 팀 자리.
		/// </summary>
		public int Match_Get_AWAYHOME(int _awayhome) { return matchInfo.m_Awayindex ^ _awayhome; }

		/// <summary>
		/// _teamType 팀이 홈 팀이면 true.
		/// </summary>
		public bool Match_isAWAYHOME_TEAM(int _teamType) { return _teamType != matchInfo.m_Awayindex; }

		public bool Match_isMyAttack() { return Match_Get_AttTeamType() == 0; }

		public TeamInfo Match_Get_Team(int _teamType) { return matchInfo.teamInfo[_teamType]; }
		public TeamInfo Match_Get_AttTeam() { return Match_Get_Team(Match_Get_AttTeamType()); }
		public TeamInfo Match_Get_DefTeam() { return Match_Get_Team(Match_Get_DefTeamType()); }
		public TeamInfo Match_Get_AWAYTeam() { return Match_Get_Team(Match_Get_AWAYTeamType()); }
		public TeamInfo Match_Get_HOMETeam() { return Match_Get_Team(Match_Get_HOMETeamType()); }
		public TeamInfo Match_Get_MYTeam() { return Match_Get_Team(0); }
		public TeamInfo Match_Get_AITeam() { return Match_Get_Team(1); }

		public OrderInfo Match_Get_Order(int _teamType) { return matchInfo.stOrder[_teamType]; }
		public OrderInfo Match_Get_AttOrder() { return Match_Get_Order(Match_Get_AttTeamType()); }
		public OrderInfo Match_Get_DefOrder() { return Match_Get_Order(Match_Get_DefTeamType()); }

		public BatterInfo Match_Get_Batter(int _teamType, int _slot) { return Match_Get_Team(_teamType).Get_Batter(_slot); }
		public PitcherInfo Match_Get_Pitcher(int _teamType, int _slot) { return Match_Get_Team(_teamType).Get_Pitcher(_slot); }
		public BatterInfo Match_Get_AttBatter(int _slot) { return Match_Get_AttTeam().Get_Batter(_slot); }
		public BatterInfo Match_Get_DefBatter(int _slot) { return Match_Get_DefTeam().Get_Batter(_slot); }

		public BatterInfo Match_Get_NowBatter() { return Match_Get_AttBatter(Match_Get_AttOrder().BatterCurrentIdx); }
		public PitcherInfo Match_Get_NowPitcher() { return Match_Get_DefTeam().Get_Pitcher(Match_Get_DefOrder().PitcherCurrentIdx); }

		/// <summary>
		/// 수비 위치 _position (POSITION_MODE, DEF_TYPE 순서: 포수 1) 에 선 선발 타자의 팀 슬롯, 없으면 -1. 타자의
		/// currentPosition 은 1 이 지명타자, 2 가 포수 … 9 가 우익수 (CB_UiCard 의 자리 표와 같다). _teamOffset 0 은 수비 팀, 1 은 공격 팀.
		/// </summary>
		public int Match_Get_DefenseCurPosition(int _position, int _teamOffset = 0)
		{
			int team = Match_Get_DefTeamType() ^ _teamOffset;
			OrderInfo def = Match_Get_Order(team);
			for (int i = 0; i < OrderInfo.STARTING_MAX; i++)
			{
				BatterInfo bat = Match_Get_Batter(team, def.BatterStartingSlot[i]);
				if (bat != null && bat.currentPosition == _position + 1)
					return def.BatterStartingSlot[i];
			}
			return -1;
		}
		#endregion

		#region 선수 교체
		/// <summary>
		/// 지금 선수 교체를 할 수 있는지: 타석을 기다리는 동안, 내 공격이면 벤치 타자, 수비면 벤치 투수가 있을 때.
		/// </summary>
		public bool chaeckChange_play()
		{
			if (m_nState != EnumList.MATCH_STATE.TOOTA && m_nState != EnumList.MATCH_STATE.BATTER_INFO)
				return false;
			if (Match_isMyAttack())
				return Match_Get_Order(0).BatterBenchCount > 0;
			return Match_Get_Order(0).PitcherBenchCount > 0;
		}

		/// <summary>
		/// 투수 교체: _teamType 팀의 벤치 _bench 번째 투수가 마운드에 오르고 벤치에서 빠진다 (내려간 투수는 돌아오지 않는다).
		/// </summary>
		public void Match_Change_Pitcher(int _teamType, int _bench)
		{
			OrderInfo order = Match_Get_Order(_teamType);
			if (_bench < 0 || _bench >= order.PitcherBenchCount)
				return;
			m_ChangeBeforePit = Match_Get_Pitcher(_teamType, order.PitcherCurrentIdx);
			order.PitcherCurrentIdx = order.PitcherBenchSlot[_bench];
			Remove_Bench(order.PitcherBenchSlot, ref order.PitcherBenchCount, _bench);
			m_ChangeNowPit = Match_Get_Pitcher(_teamType, order.PitcherCurrentIdx);
			m_changeType = 1;
			m_bPitcherChange = true;
		}

		/// <summary>
		/// 대타: 지금 타순 자리에 벤치 _bench 번째 타자가 들어가 앞 타자의 수비 위치를 잇는다.
		/// </summary>
		public void Match_Change_Batter(int _teamType, int _bench)
		{
			OrderInfo order = Match_Get_Order(_teamType);
			if (_bench < 0 || _bench >= order.BatterBenchCount)
				return;
			int slot = order.BatterBenchSlot[_bench];
			m_ChangeBeforeBat = Match_Get_Batter(_teamType, order.BatterStartingSlot[order.BatterStartingRotation]);
			m_ChangeNowBat = Match_Get_Batter(_teamType, slot);
			if (m_ChangeBeforeBat != null && m_ChangeNowBat != null)
				m_ChangeNowBat.currentPosition = m_ChangeBeforeBat.currentPosition;
			order.BatterStartingSlot[order.BatterStartingRotation] = slot;
			if (_teamType == Match_Get_AttTeamType())
				order.BatterCurrentIdx = slot;
			Remove_Bench(order.BatterBenchSlot, ref order.BatterBenchCount, _bench);
			m_changeType = 2;
		}

		/// <summary>
		/// 대주자: _base 루의 주자 대신 벤치 _bench 번째 타자가 뛰고, 타순에서도 그 자리를 잇는다.
		/// </summary>
		public void Match_Change_Runner(int _teamType, int _base, int _bench)
		{
			OrderInfo order = Match_Get_Order(_teamType);
			RunnerCtrl runner = baseBallManager.CRUNNER(_base);
			if (_bench < 0 || _bench >= order.BatterBenchCount || runner.m_data.m_idx == -1)
				return;
			int slot = order.BatterBenchSlot[_bench];
			int rotation = runner.m_data.m_startingNum;
			m_ChangeBeforeBat = Match_Get_Batter(_teamType, runner.m_data.m_idx);
			m_ChangeNowBat = Match_Get_Batter(_teamType, slot);
			if (m_ChangeBeforeBat != null && m_ChangeNowBat != null)
				m_ChangeNowBat.currentPosition = m_ChangeBeforeBat.currentPosition;
			order.BatterStartingSlot[rotation] = slot;
			runner.Runner_Set(slot, runner.m_data.m_nState, -1, runner.m_data.m_idx_pitcher, rotation, -1);
			runner.m_data.m_base = _base;
			Remove_Bench(order.BatterBenchSlot, ref order.BatterBenchCount, _bench);
			m_changeType = 3;
		}

		static void Remove_Bench(int[] _bench, ref int _count, int _index)
		{
			for (int i = _index; i < _count - 1; i++)
				_bench[i] = _bench[i + 1];
			_count--;
		}

		/// <summary>
		/// 자동 투수 교체: 수비 팀 투수의 체력이 30% 아래이고 벤치에 그보다 힘이 남은 투수가 있으면 가장 힘이 남은
		/// 투수로 바꾼다. _bAuto 가 꺼져 있으면 바꿀지만 본다. _bView 면 교체 화면을 보여 준다. 시뮬레이션(_pSimul)
		/// 중에는 화면 없이 바꾼다.
		/// </summary>
		public bool Match_Check_PitcherChange(bool _bAuto, bool _bView, MatchSimul _pSimul)
		{
			int defType = Match_Get_DefTeamType();
			OrderInfo order = Match_Get_Order(defType);
			PitcherInfo now = Match_Get_NowPitcher();
			if (now == null || Stamina_Percent(now) >= PITCHER_TIRED)
				return false;

			int best = -1;
			float bestPer = Stamina_Percent(now);
			for (int i = 0; i < order.PitcherBenchCount; i++)
			{
				float per = Stamina_Percent(Match_Get_Pitcher(defType, order.PitcherBenchSlot[i]));
				if (per > bestPer)
				{
					best = i;
					bestPer = per;
				}
			}
			if (best < 0)
				return false;
			if (_bAuto)
			{
				Match_Change_Pitcher(defType, best);
				if (_bView && _pSimul == null)
					Change_State(EnumList.MATCH_STATE.PLAYER_CHANGE);
			}
			return true;
		}

		static float Stamina_Percent(PitcherInfo _pit)
		{
			float total = _pit.Get_TotalStamina(-1);
			return total > 0 ? _pit.Get_CurrentStamina(-1) / total * 100f : 0f;
		}

		/// <summary>
		/// 자동 대타: 경기 끝 무렵(마지막 세 이닝) 벤치에 지금 타자보다 능력치 합이 높은 타자가 있으면 가장 높은 타자로 바꾼다.
		/// 인자는 Match_Check_PitcherChange 와 같다.
		/// </summary>
		public bool Match_Check_BatterChange(bool _bAuto, bool _bView, MatchSimul _pSimul)
		{
			if (Utility.G_GetInt(matchInfo.stInfo.inning) < Get_InningMax() - BATTER_CHANGE_INNING)
				return false;
			int attType = Match_Get_AttTeamType();
			OrderInfo order = Match_Get_Order(attType);
			BatterInfo now = Match_Get_NowBatter();
			if (now == null)
				return false;

			int best = -1;
			float bestSum = Rating_Sum(now);
			for (int i = 0; i < order.BatterBenchCount; i++)
			{
				BatterInfo bat = Match_Get_Batter(attType, order.BatterBenchSlot[i]);
				if (bat != null && Rating_Sum(bat) > bestSum)
				{
					best = i;
					bestSum = Rating_Sum(bat);
				}
			}
			if (best < 0)
				return false;
			if (_bAuto)
			{
				Match_Change_Batter(attType, best);
				if (_bView && _pSimul == null)
					Change_State(EnumList.MATCH_STATE.PLAYER_CHANGE);
			}
			return true;
		}

		static float Rating_Sum(BatterInfo _bat)
		{
			float sum = 0;
			float[] rating = _bat.get_TotalRating();
			for (int i = 0; i < rating.Length; i++)
				sum += rating[i];
			return sum;
		}

		/// <summary>
		/// 자동 진행 아이템을 쓴 경기: 지금 경기를 이어 하기용으로 저장해 둔다 (저장 모드, 자동 진행).
		/// </summary>
		public void autoplay_Save()
		{
			matchInfo.m_bAutoPlay = true;
			matchInfo.bSaveMode = true;
			File_Mgr.SaveLoad.instance.autoplay_save(matchInfo);
		}
		#endregion

		#region 기록
		/// <summary>
		/// 기록 하나: _teamType 팀의 _slot 선수에게 _record 를 기록 칸 _index (기본 0) 에 더한다.
		/// </summary>
		public void BaseBall_recording(EnumList.PLAYER_TYPE _type, int _slot, EnumList.RECORDING _record, int _teamType, int _index = 0)
		{
			if (_type == EnumList.PLAYER_TYPE.BATTER)
			{
				BatterInfo bat = Match_Get_Batter(_teamType, _slot);
				if (bat == null)
					return;
				EnumList.BAT_RECORD rec;
				switch (_record)
				{
					case EnumList.RECORDING.BATTER_1B: rec = EnumList.BAT_RECORD.H1B; break;
					case EnumList.RECORDING.BATTER_2B: rec = EnumList.BAT_RECORD.H2B; break;
					case EnumList.RECORDING.BATTER_3B: rec = EnumList.BAT_RECORD.H3B; break;
					case EnumList.RECORDING.BATTER_HR: rec = EnumList.BAT_RECORD.HR; break;
					case EnumList.RECORDING.BATTER_SB: rec = EnumList.BAT_RECORD.SB; break;
					case EnumList.RECORDING.BATTER_K: rec = EnumList.BAT_RECORD.K; break;
					case EnumList.RECORDING.BATTER_HBP: rec = EnumList.BAT_RECORD.HBP; break;
					case EnumList.RECORDING.BATTER_BB: rec = EnumList.BAT_RECORD.BB; break;
					case EnumList.RECORDING.BATTER_AB: rec = EnumList.BAT_RECORD.AB; break;
					case EnumList.RECORDING.BATTER_RBI: rec = EnumList.BAT_RECORD.RBI; break;
					case EnumList.RECORDING.BATTER_RC: rec = EnumList.BAT_RECORD.RC; break;
					case EnumList.RECORDING.BATTER_SHF: rec = EnumList.BAT_RECORD.SHF; break;
					case EnumList.RECORDING.BATTER_SHB: rec = EnumList.BAT_RECORD.SHB; break;
					case EnumList.RECORDING.BATTER_E: rec = EnumList.BAT_RECORD.E; break;
					case EnumList.RECORDING.BATTER_DP: rec = EnumList.BAT_RECORD.GIDP; break;
					default: return;
				}
				bat.Add_record(rec, _index);
			}
			else if (_type == EnumList.PLAYER_TYPE.PITCHER)
			{
				PitcherInfo pit = Match_Get_Pitcher(_teamType, _slot);
				if (pit == null)
					return;
				EnumList.PIT_RECORD rec;
				switch (_record)
				{
					case EnumList.RECORDING.PITCHER_W: rec = EnumList.PIT_RECORD.W; break;
					case EnumList.RECORDING.PITCHER_L: rec = EnumList.PIT_RECORD.L; break;
					case EnumList.RECORDING.PITCHER_SV: rec = EnumList.PIT_RECORD.SV; break;
					case EnumList.RECORDING.PITCHER_HR: rec = EnumList.PIT_RECORD.HR; break;
					case EnumList.RECORDING.PITCHER_BB: rec = EnumList.PIT_RECORD.BB; break;
					case EnumList.RECORDING.PITCHER_K: rec = EnumList.PIT_RECORD.K; break;
					case EnumList.RECORDING.PITCHER_R: rec = EnumList.PIT_RECORD.R; break;
					case EnumList.RECORDING.PITCHER_O: rec = EnumList.PIT_RECORD.O; break;
					case EnumList.RECORDING.PITCHER_HLD: rec = EnumList.PIT_RECORD.HLD; break;
					case EnumList.RECORDING.PITCHER_H: rec = EnumList.PIT_RECORD.H; break;
					case EnumList.RECORDING.PITCHER_P: rec = EnumList.PIT_RECORD.P; break;
					case EnumList.RECORDING.PITCHER_HBP: rec = EnumList.PIT_RECORD.HBP; break;
					case EnumList.RECORDING.PITCHER_CG: rec = EnumList.PIT_RECORD.CG; break;
					case EnumList.RECORDING.PITCHER_CB: rec = EnumList.PIT_RECORD.CB; break;
					case EnumList.RECORDING.PITCHER_E: rec = EnumList.PIT_RECORD.E; break;
					case EnumList.RECORDING.PITCHER_DP: rec = EnumList.PIT_RECORD.DP; break;
					default: return;		// PITCHER_AB (상대한 타자 수) 는 카드에 칸이 없다
				}
				pit.Add_record(rec, _index);
			}
		}

		// 팀마다 지금 승리/패전 후보 투수 (앞선 팀이 바뀔 때 정해진다)
		int[] m_nWinCandidate = new int[2] { -1, -1 };
		int[] m_nLoseCandidate = new int[2] { -1, -1 };

		/// <summary>
		/// 점수를 낸 팀(_attTeamType)이 이 점수로 앞서게 되었으면 그 팀의 지금 투수가 승리 후보가 된다.
		/// </summary>
		public void Match_check_winPitcher(int _attTeamType)
		{
			int my = Match_Get_Score(_attTeamType, INNING_SLOT);
			int other = Match_Get_Score(_attTeamType ^ 1, INNING_SLOT);
			if (my > other && my - 1 <= other)
				m_nWinCandidate[_attTeamType] = Match_Get_Order(_attTeamType).PitcherCurrentIdx;
		}

		/// <summary>
		/// 실점한 팀(_defTeamType)이 이 점수로 뒤지게 되었으면 앞서는 점수의 주자를 내보낸 투수(_pitcher)가 패전 후보가 된다.
		/// </summary>
		public void Match_check_losePitcher(int _defTeamType, int _pitcher)
		{
			int my = Match_Get_Score(_defTeamType, INNING_SLOT);
			int other = Match_Get_Score(_defTeamType ^ 1, INNING_SLOT);
			if (other > my && other - 1 <= my)
				m_nLoseCandidate[_defTeamType] = _pitcher;
		}

		/// <summary>
		/// 경기 끝: 이긴 팀(_winTeam)의 승리 후보와 진 팀의 패전 후보를 승/패 투수로 정하고, 이긴 팀의 마지막 투수가
		/// 승리 투수가 아니고 3 점 차 안에서 이겼으면 세이브. _bRecord 면 카드에 기록한다. 무승부(-1)는 둘 다 없다.
		/// </summary>
		public void Match_check_savePitcher(int _winTeam, bool _bRecord)
		{
			if (_winTeam < 0)
			{
				matchInfo.winPitcher = -1;
				matchInfo.losePitcher = -1;
				return;
			}
			int lose = _winTeam ^ 1;
			matchInfo.winPitcher = m_nWinCandidate[_winTeam];
			matchInfo.losePitcher = m_nLoseCandidate[lose];
			if (!_bRecord)
				return;
			if (matchInfo.winPitcher >= 0)
				BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, matchInfo.winPitcher, EnumList.RECORDING.PITCHER_W, _winTeam, 0);
			if (matchInfo.losePitcher >= 0)
				BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, matchInfo.losePitcher, EnumList.RECORDING.PITCHER_L, lose, 0);
			int last = Match_Get_Order(_winTeam).PitcherCurrentIdx;
			int gap = Match_Get_Score(_winTeam, INNING_SLOT) - Match_Get_Score(lose, INNING_SLOT);
			if (last != matchInfo.winPitcher && gap <= 3)
				BaseBall_recording(EnumList.PLAYER_TYPE.PITCHER, last, EnumList.RECORDING.PITCHER_SV, _winTeam, 0);
		}

		/// <summary>
		/// 경기 끝 기록: 두 팀 모두 경기에 나온 투수(선발과 교체로 나온 투수)에게 경기 수를 더하고, 교체 없이 끝까지
		/// 던진 선발에게는 완투를 더한다.
		/// </summary>
		public void Match_check_PitcherRecord()
		{
			for (int t = 0; t < 2; t++)
			{
				TeamInfo team = Match_Get_Team(t);
				OrderInfo order = Match_Get_Order(t);
				for (int i = 0; i < TeamInfo.PITCHER_MAX; i++)
				{
					PitcherInfo pit = team.Get_Pitcher(i);
					if (pit == null || !Pitcher_Played(order, team, i))
						continue;
					pit.Add_record(EnumList.PIT_RECORD.GAME, 0);
				}
				if (order.PitcherCurrentIdx == team.PitcherStartingSlot && team.Get_Pitcher(order.PitcherCurrentIdx) != null)
					team.Get_Pitcher(order.PitcherCurrentIdx).Add_record(EnumList.PIT_RECORD.CG, 0);
			}
		}

		// 선발, 지금 투수, 벤치에서 빠진(교체로 나온) 투수
		static bool Pitcher_Played(OrderInfo _order, TeamInfo _team, int _slot)
		{
			if (_slot == _team.PitcherStartingSlot || _slot == _order.PitcherCurrentIdx)
				return true;
			for (int i = 0; i < _order.PitcherBenchCount; i++)
			{
				if (_order.PitcherBenchSlot[i] == _slot)
					return false;
			}
			return true;
		}
		#endregion
	}
}
