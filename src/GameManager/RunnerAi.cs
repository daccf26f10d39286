using UnityEngine;
using Data_Base;

namespace GameManager
{
	/// <summary>
	/// 주자 AI: 주자 자리 0 은 타자 주자, 1~3 은 그 루의 주자. 베이스는 홈 0, 1~3 루.
	/// 타구가 나면 타자는 1루로, 밀려나는 주자는 다음 루로 뛴다. 도루, 사용자의 진루/귀루 명령.
	/// </summary>
	public class RunnerAi
	{
		public bool m_runner_control = false;		// 이번 플레이에 사용자가 주자를 움직였는지
		public int[] m_AttackCmdCnt = new int[4];	// 주자마다 이번 플레이에 받은 명령 수

		private static RunnerAi pInstance = null;
		public static RunnerAi GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new RunnerAi();
			}
			return pInstance;
		}

		static bool Is_Active(Runner_Data _r)
		{
			return _r.m_idx != -1 && !_r.m_bOut && !_r.m_bScore;
		}

		/// <summary>
		/// 타구가 나면: 명령 수를 지우고, 타자 주자는 1루로, 1루부터 이어진 (밀려나는) 주자는 다음 루로 (2 아웃 전의 뜬공 아웃 범위나 파울이면 제 루로),
		/// 도루 중인 주자도 다음 루로 뛴다.
		/// </summary>
		public void Runner_HitSetting()
		{
			m_runner_control = false;
			for (int i = 0; i < 4; i++)
				m_AttackCmdCnt[i] = 0;
			// 파울이나 뜬공 아웃 범위의 타구는 2 아웃 전이면 밀려나는 주자도 뛰지 않고 제 루로 돌아간다 (잡히면 태그업)
			EnumList.HITBALL_TYPE type = MatchManager.GetInstance().m_nHitball_type;
			bool bHold = (baseBallManager.CBALL().m_Ball.m_bFoul || type == EnumList.HITBALL_TYPE.IF_FLY_OUT || type == EnumList.HITBALL_TYPE.OF_FLY_OUT) && MatchManager.GetInstance().GetOutCount() < MatchManager.OUT_MAX - 1;
			for (int i = 3; i >= 1; i--)
			{
				RunnerCtrl runner = baseBallManager.CRUNNER(i);
				if (!Is_Active(runner.m_data))
					continue;
				if ((Is_Forced(i) && !bHold) || runner.m_data.m_bSteal)
					runner.Set_Obj(i, i == 3 ? 0 : i + 1, true);
				else if (bHold)
					runner.Set_Obj(i, i, true);
			}
			RunnerCtrl batter = baseBallManager.CRUNNER(0);
			if (Is_Active(batter.m_data))
				batter.Set_Obj(0, 1, true);
		}

		// 1루부터 이 주자의 루까지 모두 주자가 있으면 밀려난다
		bool Is_Forced(int _base)
		{
			for (int b = 1; b < _base; b++)
			{
				if (!Is_Active(baseBallManager.CRUNNER(b).m_data))
					return false;
			}
			return true;
		}

		/// <summary>
		/// 주자가 스스로 판단해 뛰는지: 상대(AI) 공격, 자동 경기, 자동 주루 설정이면 자동.
		/// </summary>
		public bool Check_Auto()
		{
			MatchManager match = MatchManager.GetInstance();
			return !match.Match_isMyAttack() || match.matchInfo.m_bAutoPlay || Database.GetInstance().m_stOption.bAutoRunning;
		}

		/// <summary>
		/// 득점을 지금 인정하는지: 3 아웃이 났거나, 2 아웃에서 타자 주자가 아직 1루에 닿지 않았으면 (포스 아웃이면
		/// 득점이 없다) 기다린다.
		/// </summary>
		public bool Check_AddScore()
		{
			int outs = MatchManager.GetInstance().GetOutCount();
			if (outs >= MatchManager.OUT_MAX)
				return false;
			Runner_Data batter = baseBallManager.CRUNNER(0).m_data;
			if (outs == MatchManager.OUT_MAX - 1 && Is_Active(batter) && !batter.m_bArrive)
				return false;
			return true;
		}

		/// <summary>
		/// 어느 주자가 _base 를 목표로 가고 있는지.
		/// </summary>
		public bool Check_baseObj(int _base)
		{
			for (int i = 0; i < 4; i++)
			{
				Runner_Data r = baseBallManager.CRUNNER(i).m_data;
				if (Is_Active(r) && r.m_baseobj == _base)
					return true;
			}
			return false;
		}

		/// <summary>
		/// _base 가 차 있거나 (닿아 있는 주자) 어느 주자가 그리로 가고 있는지.
		/// </summary>
		public bool Check_baseObj2(int _base)
		{
			for (int i = 0; i < 4; i++)
			{
				Runner_Data r = baseBallManager.CRUNNER(i).m_data;
				if (!Is_Active(r))
					continue;
				if (r.m_baseobj == _base || r.m_basenext == _base || (r.m_base == _base && r.m_bArrive))
					return true;
			}
			return false;
		}

		/// <summary>
		/// 루 위의 주자 수 (타자 제외).
		/// </summary>
		public int Runner_Count()
		{
			int count = 0;
			for (int i = 1; i < 4; i++)
			{
				if (Is_Active(baseBallManager.CRUNNER(i).m_data))
					count++;
			}
			return count;
		}

		/// <summary>
		/// _pos 에서 가장 가까운 살아 있는 주자 자리, 없으면 -1.
		/// </summary>
		public int Get_nearRunner(Vector3 _pos)
		{
			int near = -1;
			float min = float.MaxValue;
			for (int i = 0; i < 4; i++)
			{
				RunnerCtrl runner = baseBallManager.CRUNNER(i);
				if (!Is_Active(runner.m_data))
					continue;
				float dis = Vector3.Distance(runner.transform.position, _pos);
				if (dis < min)
				{
					min = dis;
					near = i;
				}
			}
			return near;
		}

		/// <summary>
		/// 도루 표시를 켜고 끈다: _base 루의 주자가 다음 투구에 뛴다.
		/// </summary>
		public void Steal_Setting(int _base)
		{
			Runner_Data r = baseBallManager.CRUNNER(_base).m_data;
			if (!Is_Active(r))
				return;
			r.m_bSteal = !r.m_bSteal;
		}

		/// <summary>
		/// 도루하려는 주자가 있는 가장 앞 루 (견제할 곳), 없으면 0.
		/// </summary>
		public int Check_StealRunner()
		{
			for (int i = 3; i >= 1; i--)
			{
				Runner_Data r = baseBallManager.CRUNNER(i).m_data;
				if (Is_Active(r) && r.m_bSteal)
					return i;
			}
			return 0;
		}

		/// <summary>
		/// 도루 위협이 있는지: 다음 루가 빈 1, 2 루 주자가 있으면.
		/// </summary>
		public bool Runner_check_steal()
		{
			for (int i = 1; i <= 2; i++)
			{
				if (Is_Active(baseBallManager.CRUNNER(i).m_data) && !Is_Active(baseBallManager.CRUNNER(i + 1).m_data))
					return true;
			}
			return false;
		}

		/// <summary>
		/// 사용자의 주루 명령 (홈 0, 1~3 루): 그 루 바로 앞에 있는 주자가 그 루로 뛴다.
		/// </summary>
		public void RunnerCmdCallback(int _base)
		{
			int from = _base == 0 ? 3 : _base - 1;
			for (int i = 0; i < 4; i++)
			{
				Runner_Data r = baseBallManager.CRUNNER(i).m_data;
				if (Is_Active(r) && r.m_base == from && m_AttackCmdCnt[i] < 1 && Runner_basenext_event(i))
				{
					m_AttackCmdCnt[i]++;
					m_runner_control = true;
					return;
				}
			}
		}

		/// <summary>
		/// _runner 주자를 다음 루로 보낸다. 그 루로 이미 다른 주자가 가고 있으면 보내지 않는다.
		/// </summary>
		public bool Runner_basenext_event(int _runner)
		{
			RunnerCtrl runner = baseBallManager.CRUNNER(_runner);
			if (!Is_Active(runner.m_data))
				return false;
			int next = runner.m_data.m_base == 3 ? 0 : runner.m_data.m_base + 1;
			if (Check_baseObj(next))
				return false;
			return runner.Set_Obj(runner.m_data.m_base, next, true);
		}

		/// <summary>
		/// _runner 주자를 떠난 루로 돌려보낸다.
		/// </summary>
		public bool Runner_baseback_event(int _runner)
		{
			RunnerCtrl runner = baseBallManager.CRUNNER(_runner);
			if (!Is_Active(runner.m_data) || runner.m_data.m_base == 0)
				return false;
			return runner.Set_Obj(runner.m_data.m_base, runner.m_data.m_base, false);
		}
	}
}
