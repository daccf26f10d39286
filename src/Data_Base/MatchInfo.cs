using UnityEngine;

namespace Data_Base
{
	/// <summary>
	/// 한 경기의 상태. 자동 진행 경기를 저장하고 이어 하려고 XmlSerializer 로 통째로 쓰고 읽으므로
	/// (File_Mgr.SaveLoad) 공개 필드만 가진다.
	/// </summary>
	public class MatchInfo
	{
		public EnumList.MATCH_TYPE type;
		public EnumList.MATCH_SUBTYPE type_sub;
		public int nUserSeq;
		// Two empty teams until GameSet sets the match's own (the scene's loading shows its players first).
		public TeamInfo[] teamInfo = new TeamInfo[2] { new TeamInfo(), new TeamInfo() };
		public OrderInfo[] stOrder = new OrderInfo[2] { new OrderInfo(), new OrderInfo() };
		public stINFO stInfo = new stINFO();
		public int m_Awayindex;					// 원정 팀의 teamInfo 자리 (홈은 m_Awayindex ^ 1)
		public int stadium;
		public int m_Weather;
		public Vector3 m_Wind;
		public int m_WindType;					// 45 도 단위 방향
		public int m_WindPower;					// m
		public int m_formation;
		public stDATAINT m_difficulty = new stDATAINT();
		public stDATAINT m_nInningMode = new stDATAINT();
		public stDATAINT m_singleMission_Index = new stDATAINT();
		public stDATAINT m_singleMission_cnt = new stDATAINT();
		public int m_singleBuff_index = -1;
		public bool m_bAutoPlay;
		public bool m_bAutoPlayItem;
		public bool bSaveMode;
		public bool bFullCountMode;
		public bool bNextBatter;
		public EnumList.JUDGMENT_TYPE judgment;
		public EnumList.JUDGMENT_TYPE judgment_hitball;
		public int winTeam = -1;
		public int winPitcher = -1;
		public int losePitcher = -1;
		// 팀 × 9 코스, 팀 × 6 구종 — AI 가 상대의 습관을 읽는 누적 값
		public int[] pitching_course = new int[2 * 9];
		public int[] batting_focus = new int[2 * 9];
		public int[] pitching_balltype = new int[2 * 6];
		public int[] batting_balltype = new int[2 * 6];
		public float[] Mental = new float[2];
		// 시즌 경기라면 그 경기의 일정 (이어 하기 때 같은 경기인지 확인)
		public int schedule_myYear;
		public int schedule_myTeam;
		public int schedule_game;
		public int schedule_gameMax;
	}
}
