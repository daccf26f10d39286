namespace GameManager
{
	/// <summary>
	/// 라이브 PvP 경기: 공격 쪽이 한 투구의 타격을 수비 쪽에 알린다.
	/// </summary>
	public partial class MatchManager
	{
		/// <summary>
		/// 라이브 PvP 의 공격 쪽에서 공이 맞거나 포수에게 갔을 때: 스윙과 타격을 수비 쪽에 (그쪽은 공을 포수 앞에서
		/// 멈추고 이것을 기다린다).
		/// </summary>
		void Send_PvpBatting(bool bHit)
		{
			if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && m_bPvp_Live_Play && Match_isMyAttack())
				Network.CPacketProcessFunction.GetInstance().sendBatter_Batting(bHit);
		}

		/// <summary>
		/// PvP 경기의 끝: 두 팀 점수를 PvP 종료 요청이 읽는 칸에 넣고 보낸다. 보상 화면(Single_RewardOk)은 시즌 경기처럼
		/// 내 팀의 홈/원정(1 원정, 0 홈)과 상대 팀 이름도 읽는다.
		/// </summary>
		void Send_PvpEnd()
		{
			string[] param = Network_Web.Net_Data.GetInstance().m_sendparam;
			param[2] = matchInfo.m_Awayindex == 0 ? "1" : "0";
			param[1] = matchInfo.teamInfo[1].teamName;
			param[(int)Network_Web.Net_Data.eSendParam.Team_Score] = Match_Get_Score(0, INNING_SLOT).ToString();
			param[(int)Network_Web.Net_Data.eSendParam.Rival_Score] = Match_Get_Score(1, INNING_SLOT).ToString();
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PVPEND);
		}

		/// <summary>라이브 PvP 의 공격 쪽이 판정에 들어갈 때: 수비 쪽의 판정도 들어가게 (그쪽은 이것을 기다린다).</summary>
		void Send_PvpJugmentEvent()
		{
			if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && m_bPvp_Live_Play && Match_isMyAttack())
				Network.CPacketProcessFunction.GetInstance().SendJugmentEvent();
		}
	}
}
