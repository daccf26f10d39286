using UnityEngine;
using GameManager;

namespace Network
{
	/// <summary>
	/// The relays of a live PvP league match. Each is sent to the room and acted on when it comes
	/// back (see CPacketProcessFunction.Relay), in the match scene's frame.
	/// </summary>
	public partial class CPacketProcessFunction
	{
		private void ReceiveInGameRelay(bool bMine, E_TCP_RELAY eRelay, CPacketProcessRecvData recvData)
		{
			switch (eRelay)
			{
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_PITCHER_PITCHING:	Recv_Pitcher_Pitching(recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_BATTER_BATTING:		Recv_Batter_Batting(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_PITCHER_HOLDRUN:	Recv_Pitcher_Holdrun(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_BATTER_STEAL:		Recv_Batter_Steal(bMine); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_EMOTICON:			Recv_Emoticon(recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_JUGMENTEVENT:		Recv_JugmentEvent(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_SETFORMATION:		Recv_SetFormation(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_JUGMENTSET:			Recv_JugmentSet(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_RUNNER_ARRIVE:		Recv_Runner_Arrive(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_PLAYER_CHANGE:		Recv_Player_Change(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_STATE_TIMER_NOTI:	Recv_State_TimerNoti(bMine, recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_NOYIFYCATION:		Recv_Notifycation(recvData); break;
				case E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_DEFENDER_THROW:		Recv_Defender_throw(bMine, recvData); break;
			}
		}

		/// <summary>
		/// The pitch chosen (or drawn) on the pitching side: pitch index, power, pitch type, aim
		/// offset. Both sides throw it when it comes back.
		/// </summary>
		public void sendPitcher_Pitching()
		{
			PitcherCtrl pitcher = baseBallManager.CPITCHER();
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_PITCHER_PITCHING);
			relayData.SetInt32(pitcher.m_Pitching_ballIndex);
			relayData.SetFloat(pitcher.m_throw_power);
			relayData.SetInt32(pitcher.m_Pitching_Type);
			relayData.SetVector3(baseBallManager.CBALL().distance);
			sendBattleRelayData(relayData);
		}

		private void Recv_Pitcher_Pitching(CPacketProcessRecvData recvData)
		{
			PitcherCtrl pitcher = baseBallManager.CPITCHER();
			pitcher.m_Pitching_ballIndex = recvData.GetInt32();
			pitcher.m_throw_power = recvData.GetFloat();
			pitcher.m_Pitching_Type = recvData.GetInt32();
			baseBallManager.CBALL().distance = recvData.GetVector3();
			// sets the pitch on the pitcher and starts the pitching state
			pitcher.testPitching();
		}

		/// <summary>
		/// The batting side's play of the pitch, once its ball is hit or reaches the catcher: the swing
		/// (type, -1 none, and the pitch's time at it), the timing and hit result judged, whether the
		/// hit stops the play, whether the ball was hit, the hit ball's power and angles, and the play's
		/// diving/jump roll. The pitching side holds the pitch short of the plate until it comes.
		/// </summary>
		public void sendBatter_Batting(bool bHit)
		{
			BatterCtrl batter = baseBallManager.CBATTER();
			BallCtrl ball = baseBallManager.CBALL();
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_BATTER_BATTING);
			relayData.SetInt32(batter.m_bSwing ? batter.m_SwingType : -1);
			relayData.SetFloat(batter.m_SwingTime);
			relayData.SetInt32((int)batter.m_nTimingType);
			relayData.SetInt32(batter.m_nHitting_result);
			relayData.SetUInt8((byte)(batter.m_tempStop_play ? 1 : 0));
			relayData.SetUInt8((byte)(bHit ? 1 : 0));
			relayData.SetFloat(ball.ballData_power);
			relayData.SetFloat(ball.ballData_angleX);
			relayData.SetFloat(ball.ballData_angleY);
			relayData.SetInt32(baseBallManager.CDEFENDAI().m_DivingJump_rand);
			sendBattleRelayData(relayData);
		}

		/// <summary>The pitching side plays the batter's swing as it came (BatterCtrl replays it) and lets the held pitch fly on.</summary>
		private void Recv_Batter_Batting(bool bMine, CPacketProcessRecvData recvData)
		{
			if (bMine)
				return;

			BatterCtrl batter = baseBallManager.CBATTER();
			BallCtrl ball = baseBallManager.CBALL();
			batter.m_RecvSwingType = recvData.GetInt32();
			batter.m_bRecvStrike = batter.m_RecvSwingType > -1;
			batter.m_RecvSwingTime = recvData.GetFloat();
			batter.m_nRecvTimingType = (EnumList.TIMING_TYPE)recvData.GetInt32();
			batter.m_nRecvHitting_result = recvData.GetInt32();
			batter.m_RecvStop_play = recvData.GetUInt8() != 0;
			bool bHit = recvData.GetUInt8() != 0;
			ball.ballData_power = recvData.GetFloat();
			ball.ballData_angleX = recvData.GetFloat();
			ball.ballData_angleY = recvData.GetFloat();
			baseBallManager.CDEFENDAI().m_DivingJump_rand = recvData.GetInt32();
			// (the hit's flight reads the result, which the replayed swing's contact would set the same)
			batter.m_nTimingType = batter.m_nRecvTimingType;
			batter.m_nHitting_result = batter.m_nRecvHitting_result;
			MatchManager.GetInstance().m_recv_match_state = bHit ? EnumList.MATCH_STATE.HIT : EnumList.MATCH_STATE.NONE;
			batter.m_recvBattingFalg = true;
			if (ball.pitchingTween != null)
				ball.pitchingTween.play();
		}

		/// <summary>The opponent's pickoff throw: the base, and 1 when the runner is out.</summary>
		private void Recv_Pitcher_Holdrun(bool bMine, CPacketProcessRecvData recvData)
		{
			int nBase = recvData.GetInt32();
			int nOut = recvData.GetInt32();
			if (bMine)
				return;

			MatchManager.GetInstance().m_recv_Holdrun_base = nBase;
			MatchManager.GetInstance().m_recv_Holdrun_out = nOut;
			MatchManager.GetInstance().m_recv_HoldrunFlag = true;
		}

		/// <summary>The opponent sent a runner to steal.</summary>
		private void Recv_Batter_Steal(bool bMine)
		{
			if (!bMine)
				MatchManager.GetInstance().m_recv_StealFlag = true;
		}

		/// <summary>An emoticon (its index) shows over the pitcher on both sides.</summary>
		public void SendRelayEmoticon(int nIndex)
		{
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_EMOTICON);
			relayData.SetInt32(nIndex);
			sendBattleRelayData(relayData);
		}

		private void Recv_Emoticon(CPacketProcessRecvData recvData)
		{
			baseBallManager.CPITCHER().set_Emoticon(recvData.GetInt32());
		}

		/// <summary>The attacking side's judgement of the play (JUDGMENT_TYPE) is in: it tells the defending side.</summary>
		public void SendJugmentEvent()
		{
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_JUGMENTEVENT);
			relayData.SetInt32((int)MatchManager.GetInstance().matchInfo.judgment);
			sendBattleRelayData(relayData);
		}

		/// <summary>
		/// The attacking side's judgement is in: the defending side's pending judgement may go on with it. It
		/// waits in the judgements' queue (runner -1, the judgement in its base) so that the judgements sent
		/// before it are taken first.
		/// </summary>
		private void Recv_JugmentEvent(bool bMine, CPacketProcessRecvData recvData)
		{
			RecvJugmentSet jugment = new RecvJugmentSet();
			jugment.m_recv_jugment_set_flag = true;
			jugment.m_runner = -1;
			jugment.m_base = recvData.GetInt32();
			if (!bMine)
				MatchManager.GetInstance().m_Queue_recv_jugment_set.Enqueue(jugment);
		}

		/// <summary>
		/// The defending player picked a formation (its number). The player's own picker shows it
		/// when it comes back, and the notice window of each side tells of it.
		/// </summary>
		public void SendSetFormation(int nFormation)
		{
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_SETFORMATION);
			relayData.SetInt32(nFormation);
			sendBattleRelayData(relayData);
		}

		private void Recv_SetFormation(bool bMine, CPacketProcessRecvData recvData)
		{
			int nFormation = recvData.GetInt32();
			if (bMine)
				GUIManager.Instance.ui_pvpFormationScript.SetFormation(nFormation);
			GUIManager.Instance.ui_pvpNoticeWindow.setNotifycation(EnumList.PVPNOTIFYCATION_TYPE.FOMATION_CHANGE, bMine);
		}

		/// <summary>
		/// A judgement of the attacking side's play: judgement (NET_JUDGMENT_TYPE), runner, count type,
		/// base. It waits in the match's queue until the frame takes it.
		/// </summary>
		public void Send_JugmentSet(EnumList.NET_JUDGMENT_TYPE eType, int nRunner, EnumList.COUNT_TYPE eCount, int nBase)
		{
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_JUGMENTSET);
			relayData.SetInt32((int)eType);
			relayData.SetInt32(nRunner);
			relayData.SetInt32((int)eCount);
			relayData.SetInt32(nBase);
			sendBattleRelayData(relayData);
		}

		private void Recv_JugmentSet(bool bMine, CPacketProcessRecvData recvData)
		{
			RecvJugmentSet jugment = new RecvJugmentSet();
			jugment.m_recv_jugment_set_flag = true;
			jugment.m_type = (EnumList.NET_JUDGMENT_TYPE)recvData.GetInt32();
			jugment.m_runner = recvData.GetInt32();
			jugment.m_count = (EnumList.COUNT_TYPE)recvData.GetInt32();
			jugment.m_base = recvData.GetInt32();
			if (!bMine)
				MatchManager.GetInstance().m_Queue_recv_jugment_set.Enqueue(jugment);
		}

		/// <summary>
		/// A runner of the attacking side reached his base (the one he ran to; a runner who stops on it
		/// takes it as his own only after this): runner, base, out (1) and scored (1).
		/// A safe arrival judges nothing, as on the attacking side; the defending side puts the runner
		/// on that base (4 scored). An out came to it already as its judgement, or the catch that
		/// made it was made on both sides.
		/// </summary>
		public void Send_Runner_Arrive(int nRunner, Runner_Data data)
		{
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_RUNNER_ARRIVE);
			relayData.SetInt32(nRunner);
			relayData.SetInt32(data.m_basenext != -1 ? data.m_basenext : data.m_base);
			relayData.SetUInt8((byte)(data.m_bOut ? 1 : 0));
			relayData.SetUInt8((byte)(data.m_bScore ? 1 : 0));
			sendBattleRelayData(relayData);
		}

		private void Recv_Runner_Arrive(bool bMine, CPacketProcessRecvData recvData)
		{
			RecvJugmentSet jugment = new RecvJugmentSet();
			jugment.m_recv_jugment_set_flag = true;
			jugment.m_runner = recvData.GetInt32();
			jugment.m_base = recvData.GetInt32();
			jugment.m_type = EnumList.NET_JUDGMENT_TYPE.NONE;
			bool bOut = recvData.GetUInt8() != 0;
			if (recvData.GetUInt8() != 0)
				jugment.m_base = 4;
			if (!bMine && !bOut)
				MatchManager.GetInstance().m_Queue_recv_jugment_set.Enqueue(jugment);
		}

		/// <summary>
		/// A player change: step (0 the change menu opened, 1 the change made), what changes (0
		/// pitcher, 1 batter, 2 runner), the chosen card and the runner's base. When the menu opens
		/// the opponent waits under a notice; the change itself is made on both sides.
		/// </summary>
		public void Send_Player_Change(int nStep, int nType, int nSelectCard, int nRunner)
		{
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_PLAYER_CHANGE);
			relayData.SetInt32(nStep);
			relayData.SetInt32(nType);
			relayData.SetInt32(nSelectCard);
			relayData.SetInt32(nRunner);
			sendBattleRelayData(relayData);
		}

		private void Recv_Player_Change(bool bMine, CPacketProcessRecvData recvData)
		{
			int nStep = recvData.GetInt32();
			int nType = recvData.GetInt32();
			int nSelectCard = recvData.GetInt32();
			int nRunner = recvData.GetInt32();
			if (nStep == 0)
			{
				if (bMine)
					GUIManager.Instance.Set_PvP_TimerNoti(true, EnumList.PVP_GAGE_TYPE.PLAYCHANGE, 10f);
				else
					GUIManager.Instance.Set_PvP_Notice(EnumList.PVP_NOTICE_TYPE.PLAYERCHANGE);
				return;
			}

			baseBallManager.CITEMMANAGER().PlaychangeCallback(bMine, nType, nSelectCard, nRunner);
		}

		/// <summary>
		/// The pitching side started a timed choice (PVP_GAGE_TYPE: 1 the location, 2 the pitch)
		/// of the given seconds: both sides show its gauge.
		/// </summary>
		public void Send_State_TimerNoti(int nGageType, float fTime)
		{
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_STATE_TIMER_NOTI);
			relayData.SetInt32(nGageType);
			relayData.SetFloat(fTime);
			sendBattleRelayData(relayData);
		}

		private void Recv_State_TimerNoti(bool bMine, CPacketProcessRecvData recvData)
		{
			EnumList.PVP_GAGE_TYPE eGage = (EnumList.PVP_GAGE_TYPE)recvData.GetInt32();
			float fTime = recvData.GetFloat();
			GUIManager.Instance.Set_PvP_TimerNoti(bMine, eGage, fTime);
		}

		/// <summary>
		/// A play event (PVPNOTIFYCATION_TYPE) with its text as the sender wrote it: type, text
		/// length (2 bytes), UTF-8 text. Both notice windows show it.
		/// </summary>
		public void SendNotifycation(int nType, string strText)
		{
			byte[] text = System.Text.Encoding.UTF8.GetBytes(strText ?? string.Empty);
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_NOYIFYCATION);
			relayData.SetInt32(nType);
			relayData.SetInt16((short)text.Length);
			relayData.SetBinary(text, text.Length);
			sendBattleRelayData(relayData);
		}

		private void Recv_Notifycation(CPacketProcessRecvData recvData)
		{
			recvData.GetInt32();
			string strText = recvData.GetString(recvData.GetInt16());
			GUIManager.Instance.ui_pvpNoticeWindow.AddNotice(strText);
		}

		/// <summary>
		/// The attacking side decided where a fielder throws: fielder, target, whether the ball was
		/// the last catch. The defending side's fielder waits for it in the match's queue.
		/// </summary>
		public void SendDefender_throw(int nDefender, int nThrowTarget, bool bLastCatch)
		{
			RelayData relayData = new RelayData(E_TCP_RELAY.RELAYMSG_LEAGUE_INGAME_DEFENDER_THROW);
			relayData.SetInt32(nDefender);
			relayData.SetInt32(nThrowTarget);
			relayData.SetUInt8((byte)(bLastCatch ? 1 : 0));
			sendBattleRelayData(relayData);
		}

		private void Recv_Defender_throw(bool bMine, CPacketProcessRecvData recvData)
		{
			RecvDefenderData defender = new RecvDefenderData();
			defender.m_recv_Defender_data_flag = true;
			defender.m_Defindex = recvData.GetInt32();
			defender.m_type = recvData.GetInt32();
			bool bLastCatch = recvData.GetUInt8() != 0;
			if (bMine)
				return;

			baseBallManager.CBALL().m_bLastCatch = bLastCatch;
			MatchManager.GetInstance().m_Queue_recv_Defender_data.Enqueue(defender);
		}
	}
}
