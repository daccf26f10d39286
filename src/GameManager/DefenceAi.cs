using UnityEngine;
using Data_Base;

namespace GameManager
{
	/// <summary>
	/// 수비 AI: 수비 대형, 타구에 가장 먼저 닿는 수비수와 베이스 커버, 공을 쥔 수비수가 던질 베이스, 송구.
	/// 수비수 번호는 EnumList.DEF_TYPE (C 1 … P 9), 베이스는 홈 0, 1~3 루.
	/// </summary>
	public class DefenceAi
	{
		const float FRAME_TIME = 0.02f;		// 공과 선수의 한 프레임
		const float CATCH_HEIGHT = 2.5f;	// 이 높이 아래의 공을 잡을 수 있다
		const float OUTFIELD_THROW = 40f;	// 이보다 먼 송구는 외야 송구

		public bool m_bRealThrow = false;	// 송구가 손을 떠나 날아가는 중
		public int m_DivingJump_rand = 0;	// 이번 플레이의 다이빙/점프 주사위 (0~99)
		public int pOut_Runner_idx = -1;	// 포스 아웃될 주자 자리

		int[] m_ActionPlayer = new int[(int)EnumList.DEF_ACTION.MAX];	// 행동 → 맡은 수비수
		int m_ErrorPlayer = -1;

		private static DefenceAi pInstance = null;
		public static DefenceAi GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new DefenceAi();
			}
			return pInstance;
		}

		public DefenceAi()
		{
			Clear_Action();
		}

		void Clear_Action()
		{
			for (int i = 0; i < m_ActionPlayer.Length; i++)
				m_ActionPlayer[i] = -1;
		}

		/// <summary>
		/// 수비 대형 _formation 의 자리로 수비수를 세우고 맡은 행동을 모두 지운다.
		/// </summary>
		public void Defender_Initialize(int _formation)
		{
			Clear_Action();
			m_bRealThrow = false;
			m_ErrorPlayer = -1;
			pOut_Runner_idx = -1;
			m_DivingJump_rand = Random.Range(0, 100);
			for (int i = (int)EnumList.DEF_TYPE.C; i <= (int)EnumList.DEF_TYPE.P; i++)
			{
				DefenderCtrl def = baseBallManager.CDEFENDER(i);
				if (def == null)
					continue;
				def.ReSet();
				def.transform.position = Database.defenser_formation[_formation, i];
			}
		}

		public int Get_ActionPlayer(EnumList.DEF_ACTION _action)
		{
			if (_action <= EnumList.DEF_ACTION.NONE || _action >= EnumList.DEF_ACTION.MAX)
				return -1;
			return m_ActionPlayer[(int)_action];
		}

		void Set_Action(int _player, EnumList.DEF_ACTION _action, Vector3 _pos, EnumList.MOVE_TYPE _move)
		{
			m_ActionPlayer[(int)_action] = _player;
			baseBallManager.CDEFENDER(_player).Set_ActionDirect(_action, _pos, _move);
		}

		/// <summary>
		/// 타구가 나면: 궤적의 각 프레임에서 공이 잡을 높이일 때 그 자리에 가장 먼저 닿는 수비수가 공(BALL)을 맡고,
		/// 나머지는 자기 베이스를 커버한다 (포수 홈, 1루수 1루, 2루수 2루, 3루수 3루; 공을 맡은 내야수의 베이스는 투수나 유격수가).
		/// </summary>
		public void Defender_HitSetting()
		{
			Clear_Action();
			// 라이브 PvP 의 수비 쪽은 공격 쪽이 타격과 함께 알려 온 주사위로 (두 쪽의 다이빙/점프 결과가 같게)
			if (!(baseBallManager.BBMANAGER.m_Single_Pvp_Mode && MatchManager.GetInstance().m_bPvp_Live_Play && !MatchManager.GetInstance().Match_isMyAttack()))
				m_DivingJump_rand = Random.Range(0, 100);
			ballData ball = baseBallManager.CBALL().m_Ball;

			int bestPlayer = -1;
			int bestFrame = int.MaxValue;
			for (int i = (int)EnumList.DEF_TYPE.C; i <= (int)EnumList.DEF_TYPE.P; i++)
			{
				DefenderCtrl def = baseBallManager.CDEFENDER(i);
				if (def == null)
					continue;
				// 잡는 프레임은 1 부터 (DefenderCtrl 이 그 앞 프레임의 높이를 본다)
				for (int f = 1; f < ball.m_maxframe && f < ball.m_posT.Count && f < bestFrame; f++)
				{
					if (ball.m_posT[f].y > CATCH_HEIGHT)
						continue;
					int need = Get_RunningFrame(def.transform.position, ball.m_posT[f], 0, def.m_Speed, 0, 0, (int)EnumList.MOVE_TYPE.STOP_BREAK_CATCH, -1);
					if (need <= f)
					{
						bestPlayer = i;
						bestFrame = f;
						break;
					}
				}
			}
			// 아무도 제때 닿지 못하면 공이 멈추는 마지막 자리로 가장 가까운 수비수가 간다
			if (bestPlayer == -1 && ball.m_posT.Count > 0)
			{
				bestFrame = Mathf.Min(ball.m_maxframe, ball.m_posT.Count) - 1;
				bestPlayer = Get_NearDefender(ball.m_posT[bestFrame], -1);
			}
			if (bestPlayer != -1)
			{
				ball.m_catchframe = bestFrame;
				Set_Action(bestPlayer, EnumList.DEF_ACTION.BALL, ball.m_posT[bestFrame], EnumList.MOVE_TYPE.STOP_BREAK_CATCH);
				// 떨어지기 전에 잡는 타구는 뜬공 아웃 범위 (주자는 귀루/태그업을 본다): 외야수면 OF_FLY_OUT, 아니면 IF_FLY_OUT
				MatchManager match = MatchManager.GetInstance();
				if (match.m_nHitball_type == EnumList.HITBALL_TYPE.NORMAL && bestFrame < ball.m_boundframe)
					match.m_nHitball_type = bestPlayer >= (int)EnumList.DEF_TYPE.LF && bestPlayer <= (int)EnumList.DEF_TYPE.RF ? EnumList.HITBALL_TYPE.OF_FLY_OUT : EnumList.HITBALL_TYPE.IF_FLY_OUT;
			}

			for (int b = (int)EnumList.DEF_ACTION.HOME; b <= (int)EnumList.DEF_ACTION.B3; b++)
			{
				int cover = b + (int)EnumList.DEF_TYPE.C;	// 홈 ← 포수, 1루 ← 1루수 …
				if (cover == bestPlayer)
					cover = b == (int)EnumList.DEF_ACTION.B2 ? (int)EnumList.DEF_TYPE.SS : (int)EnumList.DEF_TYPE.P;
				if (cover == bestPlayer || baseBallManager.CDEFENDER(cover) == null)
					continue;
				Set_Action(cover, (EnumList.DEF_ACTION)b, Vector3.zero, EnumList.MOVE_TYPE.STOP_BREAK);
			}
		}

		int Get_NearDefender(Vector3 _pos, int _except)
		{
			int near = -1;
			float min = float.MaxValue;
			for (int i = (int)EnumList.DEF_TYPE.C; i <= (int)EnumList.DEF_TYPE.P; i++)
			{
				DefenderCtrl def = baseBallManager.CDEFENDER(i);
				if (def == null || i == _except)
					continue;
				float dis = Vector3.Distance(def.transform.position, _pos);
				if (dis < min)
				{
					min = dis;
					near = i;
				}
			}
			return near;
		}

		/// <summary>
		/// 선수가 _from 에서 _to 까지 뛰는 데 드는 프레임 (0.02 초): 출발 프레임과 기다릴 프레임을 더하고,
		/// 천천히 뛰기(SLOW_RUN)는 절반 속도, _accel 초만큼 가속 시간을 더한다. _maxFrame 이 0 이상이면 그 값에서 자른다.
		/// </summary>
		public int Get_RunningFrame(Vector3 _from, Vector3 _to, int _startFrame, float _speed, float _accel, int _waitFrame, int _moveType, int _maxFrame)
		{
			if (_moveType == (int)EnumList.MOVE_TYPE.SLOW_RUN)
				_speed *= 0.5f;
			float dis = Vector3.Distance(_from, _to);
			int frame = _startFrame + _waitFrame + (int)(_accel / FRAME_TIME);
			frame += _speed > 0 ? Mathf.CeilToInt(dis / _speed / FRAME_TIME) : 0;
			if (_maxFrame >= 0 && frame > _maxFrame)
				frame = _maxFrame;
			return frame;
		}

		/// <summary>
		/// 공을 쥔 수비수가 던질 베이스: 아직 베이스에 닿지 않은 주자 가운데 송구가 먼저 닿는 가장 앞선 주자가 향하는 베이스
		/// (송구가 늦는 주자는 두고 다음 주자를 본다; 아무도 잡을 수 없으면 가장 뒤의 주자가 향하는 베이스, 그것이 홈이면 던지지 않는다).
		/// 그 베이스를 자기가 커버하고 있으면 던지지 않는다. 뛰는 주자가 없으면 -1 (공을 쥐고 플레이 끝).
		/// </summary>
		public int Get_ThrowBase(int _player)
		{
			int target = -1;
			int lead = -1;
			int trail = -1;
			int trailOrder = int.MaxValue;
			DefenderCtrl thrower = baseBallManager.CDEFENDER(_player);
			for (int i = 0; i < 4; i++)
			{
				RunnerCtrl runner = baseBallManager.CRUNNER(i);
				Runner_Data r = runner.m_data;
				if (r.m_idx == -1 || r.m_bOut || r.m_bScore || r.m_bArrive || r.m_basenext == -1)
					continue;
				int order = r.m_basenext == 0 ? 4 : r.m_basenext;	// 홈이 가장 앞
				if (order < trailOrder)
				{
					trailOrder = order;
					trail = r.m_basenext;
				}
				bool bTouchBase = false;
				if (order > lead && thrower.Get_ThrowTime(r.m_basenext, ref bTouchBase) < runner.Get_Basenext_Time(r.m_basenext))
				{
					lead = order;
					target = r.m_basenext;
				}
			}
			if (target == -1 && trail != 0)
				target = trail;
			if (target != -1 && Get_ActionPlayer((EnumList.DEF_ACTION)target) == _player)
				return -1;
			return target;
		}

		/// <summary>
		/// 송구: _player 가 _target 베이스를 커버하는 수비수(없으면 가장 가까운 수비수를 보낸다)에게 던진다.
		/// 공의 궤적을 잡고, 받는 수비수가 공과 가장 가까워지는 프레임을 그의 포구 프레임으로 한다.
		/// </summary>
		public void Set_Throw(int _player, EnumList.THROW_TYPE _target)
		{
			if (_target <= EnumList.THROW_TYPE.NONE || _target > EnumList.THROW_TYPE.B3)
				return;
			DefenderCtrl thrower = baseBallManager.CDEFENDER(_player);
			Vector3 basePos = Database.Base_Position[(int)_target];
			int receiver = Get_ActionPlayer((EnumList.DEF_ACTION)(int)_target);
			if (receiver == -1 || receiver == _player)
			{
				receiver = Get_NearDefender(basePos, _player);
				if (receiver == -1)
					return;
				Set_Action(receiver, (EnumList.DEF_ACTION)(int)_target, Vector3.zero, EnumList.MOVE_TYPE.STOP_BREAK);
			}

			float distance = Util.Utility.GetInstance().vDistance(thrower.transform.position, basePos);
			float angle = Util.Utility.GetInstance().GetAngle(thrower.transform.position, basePos);
			thrower.getThrowType(angle, distance);
			thrower.m_ThrowingObj = (int)_target;
			thrower.Change_State(EnumList.DEF_STATE.THROW);
			// The catch is the receiver's now: a thrower left on CATCH would take his own throw at its catch frame.
			if (thrower.m_nAction == EnumList.DEF_ACTION.CATCH)
				thrower.m_nAction = EnumList.DEF_ACTION.NONE;

			BallCtrl ball = baseBallManager.CBALL();
			BALL_TYPE type = distance > OUTFIELD_THROW ? BALL_TYPE.THROW_OUTF : BALL_TYPE.THROW_INF;
			ball.Ball_initialize(type);
			ball.m_Ball.m_bFence = false;
			ball.Ball_force_setting_throw(type, distance, angle, thrower.m_TotalThrowing, false);

			DefenderCtrl rec = baseBallManager.CDEFENDER(receiver);
			int catchFrame = 0;
			float min = float.MaxValue;
			for (int f = 0; f < ball.m_Ball.m_maxframe && f < ball.m_Ball.m_posT.Count; f++)
			{
				float dis = Util.Utility.GetInstance().vDistance(rec.transform.position, ball.m_Ball.m_posT[f]);
				if (dis < min)
				{
					min = dis;
					catchFrame = f;
				}
			}
			m_ActionPlayer[(int)EnumList.DEF_ACTION.CATCH] = receiver;
			rec.Set_Action(EnumList.DEF_ACTION.CATCH, true);
			ball.m_Ball.m_catchframe = catchFrame;
			ball.m_Ball.m_catchplayer = (EnumList.DEF_TYPE)receiver;
			ball.m_Ball.m_ThrowingPlayer = _player;
			ball.m_Ball.haveplayer = -1;
			ball.m_Ball.m_bThrowing = true;
			ball.m_bCatch = false;
		}

		/// <summary>
		/// 사용자의 송구 명령 (홈 0, 1~3 루): 공을 쥔 수비수가 그 베이스로 던진다.
		/// </summary>
		public void DefenderCmdCallback(int _base)
		{
			int holder = baseBallManager.CBALL().m_Ball.haveplayer;
			if (holder == -1)
				return;
			Set_Throw(holder, (EnumList.THROW_TYPE)_base);
		}

		/// <summary>
		/// 실책: _player 가 공을 놓치면 가장 가까운 다른 수비수가 놓친 공을 주우러 가고 _player 를 돌려준다
		/// (그 수비수가 나중에 NONE 으로 불러 지운다). 이미 다른 실책이 걸려 있으면 그 수비수를 돌려준다.
		/// </summary>
		public int Set_ErrorAction(EnumList.DEF_TYPE _player)
		{
			if (_player == EnumList.DEF_TYPE.NONE)
			{
				m_ErrorPlayer = -1;
				m_ActionPlayer[(int)EnumList.DEF_ACTION.ERROR] = -1;
				return -1;
			}
			if (m_ErrorPlayer != -1)
				return m_ErrorPlayer;
			m_ErrorPlayer = (int)_player;
			m_ActionPlayer[(int)EnumList.DEF_ACTION.ERROR] = m_ErrorPlayer;
			Vector3 ballPos = baseBallManager.CBALL().transform.position;
			int backup = Get_NearDefender(ballPos, m_ErrorPlayer);
			if (backup != -1)
				Set_Action(backup, EnumList.DEF_ACTION.BALL, ballPos, EnumList.MOVE_TYPE.STOP_BREAK_CATCH);
			return m_ErrorPlayer;
		}

		/// <summary>
		/// 공을 잡은 뒤: BALL/CATCH 를 맡은 수비수를 지우고, 공을 쫓거나 움직이던 (BALL/MOVE) 수비수는 자리에 멈춘다.
		/// </summary>
		public void DefenderStop()
		{
			m_ActionPlayer[(int)EnumList.DEF_ACTION.BALL] = -1;
			m_ActionPlayer[(int)EnumList.DEF_ACTION.CATCH] = -1;
			for (int i = (int)EnumList.DEF_TYPE.C; i <= (int)EnumList.DEF_TYPE.P; i++)
			{
				DefenderCtrl def = baseBallManager.CDEFENDER(i);
				if (def == null)
					continue;
				if (def.m_nAction == EnumList.DEF_ACTION.BALL || def.m_nAction == EnumList.DEF_ACTION.MOVE)
					def.Set_Action(EnumList.DEF_ACTION.STOP, true);
			}
		}

		/// <summary>
		/// 공을 잡은 수비수에게 포스 아웃이 있는지: 0 이면 pOut_Runner_idx 주자가 밀려 가던 베이스에서 아웃,
		/// 1 이면 뜬공을 잡기 전에 공이 떨어져(바운드) 타자가 살았다, 3 이면 베이스 판정으로 넘긴다.
		/// </summary>
		public int Defender_Check_Runner()
		{
			pOut_Runner_idx = -1;
			BallCtrl ball = baseBallManager.CBALL();
			int holder = ball.m_Ball.haveplayer;
			if (holder == -1)
				return 3;
			for (int i = 0; i < 4; i++)
			{
				Runner_Data r = baseBallManager.CRUNNER(i).m_data;
				if (r.m_idx == -1 || r.m_bOut || r.m_bScore || r.m_bArrive || r.m_basenext == -1)
					continue;
				// 밀려 가는 주자: 뒤 베이스가 모두 차 있어 돌아갈 수 없는 주자
				if (Is_Forced(i) && Get_ActionPlayer((EnumList.DEF_ACTION)r.m_basenext) == holder
					&& baseBallManager.CDEFENDER(holder).m_bArrive)
				{
					pOut_Runner_idx = i;
					return 0;
				}
			}
			if (ball.get_BallType() == BALL_TYPE.HIT && ball.m_Ball.m_bBound && baseBallManager.CRUNNER(0).m_data.m_bArrive)
				return 1;
			return 3;
		}

		// 주자 i 가 포스 상태인지: 타자 주자는 언제나, 다른 주자는 1루부터 자기 베이스까지 모두 주자가 있을 때
		bool Is_Forced(int _runner)
		{
			if (_runner == 0)
				return true;
			for (int b = 1; b <= _runner; b++)
			{
				if (baseBallManager.CRUNNER(b - 1).m_data.m_idx == -1)
					return false;
			}
			return true;
		}
	}
}
