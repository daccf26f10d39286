using UnityEngine;
using System.Collections.Generic;
using Data_Base;

namespace GameManager
{
	/// <summary>
	/// 상대 수비수의 송구 패킷: 어느 수비수(m_Defindex)가 어느 베이스(m_type)로 던졌는지. 처리되면 플래그를 내린다.
	/// </summary>
	public struct RecvDefenderData
	{
		public bool m_recv_Defender_data_flag;
		public int m_Defindex;
		public int m_type;
	}

	/// <summary>
	/// 상대가 보낸 판정 패킷: 판정, 대상 주자, 카운트 종류, 베이스. 처리되면 플래그를 내린다.
	/// </summary>
	public struct RecvJugmentSet
	{
		public bool m_recv_jugment_set_flag;
		public EnumList.NET_JUDGMENT_TYPE m_type;
		public int m_runner;
		public EnumList.COUNT_TYPE m_count;
		public int m_base;
	}

	/// <summary>
	/// 경기 진행: 상태 머신, 볼 카운트, 이닝, 두 팀과 타순. 팀 0 은 내 팀, 팀 1 은 상대 팀이다.
	/// </summary>
	public partial class MatchManager
	{
		private static MatchManager pInstance = null;
		public static MatchManager GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new MatchManager();
			}
			return pInstance;
		}

		public MatchInfo matchInfo = null;

		// 상태
		public EnumList.MATCH_STATE m_nState = EnumList.MATCH_STATE.NONE;
		public EnumList.MATCH_STATE m_nNextState = EnumList.MATCH_STATE.NONE;
		public bool m_bChangeState = false;
		int m_nState_type = 0;
		public float m_time = 0f;				// 지금 상태에 들어온 뒤 흐른 시간
		int m_nLoadingCnt = -1;

		// 타구 / 플레이
		public EnumList.HITBALL_TYPE m_nHitball_type = EnumList.HITBALL_TYPE.NONE;
		public bool m_bFlyOut = false;
		public int m_nTagUp = 0;				// 0 없음, 1 태그업 대기, 2 태그업 주자 출발
		public bool m_bPerfectHitBall = false;
		public int m_PreCheck_Defence_Catch = 0;
		public float m_defenser_delay_Time = 0f;
		public bool m_bHitStop = false;
		public bool m_bHitStop_After = false;
		float m_fHitStopTime = 0f;
		bool m_bAtBatEnd = false;				// 이번 판정으로 타석이 끝났는지
		bool m_bSideChange = false;				// 이번 판정으로 공수가 바뀌는지
		bool m_bMatchEnd = false;

		// 게임 속도
		public stDATAFLOAT m_BasicGameSpeed = new stDATAFLOAT();
		public stDATAFLOAT m_defGameSpeed = new stDATAFLOAT();

		// 화면
		public EnumList.FIELD_VIEW m_GameView = EnumList.FIELD_VIEW.BATTER;
		public int m_TootaAttView = 0;
		public bool bPitWeather_view = false;
		GameObject m_ScreenAllTouch = null;
		bool m_bScreenTouchNext = false;

		// 선수 교체
		public int m_changeType = 0;			// 0 없음, 1 투수, 2 타자, 3 주자
		public bool m_bPitcherChange = false;
		public PitcherInfo m_ChangeBeforePit = null;
		public PitcherInfo m_ChangeNowPit = null;
		public BatterInfo m_ChangeBeforeBat = null;
		public BatterInfo m_ChangeNowBat = null;

		// PvP
		public bool m_bPvp_Live_Play = false;
		public bool m_bPvpMy_Onece_AutoPlay = false;
		public bool m_bPvp_CalledGameEnd = false;
		public bool m_bPostStart = false;
		public bool m_recv_JugmentFlag = false;
		public EnumList.MATCH_STATE m_recv_match_state = EnumList.MATCH_STATE.NONE;
		public bool m_recv_HoldrunFlag = false;
		public int m_recv_Holdrun_base = 0;
		public int m_recv_Holdrun_out = 0;		// 1 이면 견제사
		public bool m_recv_StealFlag = false;
		public RecvDefenderData m_recv_Defender_data;
		public Queue<RecvDefenderData> m_Queue_recv_Defender_data = new Queue<RecvDefenderData>();
		public RecvJugmentSet m_recv_jugment_set;
		public Queue<RecvJugmentSet> m_Queue_recv_jugment_set = new Queue<RecvJugmentSet>();

		// 경기 화면 UI (GUIManager 가 가진 것)
		public ui_TRMenuInfo ui_InMenuinfo;
		public UI_matchInfo ui_matchinfo;
		public gameInfo ui_gameinfo;
		public global::PlayerInfo ui_playinfo;
		public UIJudgmentInfo ui_judgment_script;
		public ScoreBoardInfo ui_scorebaordInfo;
		public StrikeZone s_strikezone;
		public UI_ScorePlus ui_scorePlus;
		public ui_ScBaseInfo ui_ScBaseInfo;
		public CB_UiCard ui_Cards;

		public MatchManager()
		{
			matchInfo = new MatchInfo();
		}
	}
}
