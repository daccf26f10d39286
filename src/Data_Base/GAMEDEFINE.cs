namespace Data_Base
{
	/// <summary>
	/// Shared game-wide constants. All are compile-time consts, so a change only takes effect in
	/// code compiled against it.
	/// </summary>
	static class GAMEDEFINE
	{
		public const int		SUCCESS				= 1;
		public const int		FAIL				= 0;
		public const int		ERROR				= -1;
		public const int		ON					= 1;
		public const int		OFF					= 0;
		public const int		ERROR_KEY			= 10000;

		public const int		TEAM_DATA_MAX		= 2;
		public const int		HOLD_PITCHER_MAX	= 20;
		public const int		INNING_MAX			= 15;
		public const int		BALL_TYPE_MAX		= 6;
		public const int		AB_MAX				= 16;
		/// <summary>
		/// This equals SLOT_PITCHER_STARTING_MAX plus SLOT_PITCHER_BENCH_MAX (5 + 5 = 10). Keep the
		/// three in step.
		/// </summary>
		public const int		SLOT_PITCHER_MAX	= 10;
		public const int		SLOT_PITCHER_STARTING_MAX = 5;
		public const int		SLOT_PITCHER_BENCH_MAX = 5;
		/// <summary>
		/// This equals SLOT_BATTER_STARTING_MAX plus SLOT_BATTER_BENCH_MAX (9 + 6 = 15).
		/// </summary>
		public const int		SLOT_BATTER_MAX		= 15;
		public const int		SLOT_BATTER_STARTING_MAX = 9;
		public const int		SLOT_BATTER_BENCH_MAX = 6;
		public const int		SLOT_STAFF_MAX		= 6;

		public const int		SLOT_CHEER_MAX		= 1;
		public const int		CHECK_SORT_SETDECK_TEAM_MAX = 500;

		public const int		GAME_SAVE_VERSION	= 1;

		public const int		BASIC_TEAM_DATA_MAX	= 9;

		public const int		TEAM_MEMBER_MAX		= 25;

		public const int		UI_NUMBER_MAX = 5;	

		/// <summary>
		/// AWAY shares index 0 with TEAM_DATA_MY, and HOME shares index 1 with TEAM_DATA_AI. Both
		/// pairs index arrays of TEAM_DATA_MAX = 2 entries.
		/// </summary>
		public const int		AWAY				= 0;	//나의 팀 인덱스
		public const int		HOME				= 1;//상대 팀 인덱스

		public const int		TEAM_DATA_MY		= 0;	//내 팀기준 변수명(방어팀 기준)
		public const int		TEAM_DATA_AI		= 1;	//상대 팀기준 변수명(공격팀 기준)

		public const int		BATTLEBALL_MAX		= 10;

		public const int		CHANGEUP_Cnt		= 6;
		public const int		CURVE_Cnt			= 6;
		public const int		CURVE_126_Cnt		= 6;
		public const int		CUTTER_Cnt			= 7;
		public const int		C_CHANGEUP_Cnt		= 6;
		public const int		FORKBALL_Cnt		= 6;
		public const int		FOURSEAM_Cnt		= 6;
		public const int		H_TWOSEAM_Cnt		= 7;
		public const int		KNUCKLE_Cnt			= 9;
		public const int		K_CURVE_Cnt			= 7;
		public const int		PALMBALL_Cnt		= 9;
		public const int		P_CURVE_Cnt			= 7;
		public const int		R_FASTBALL_Cnt		= 6;
		public const int		SCREWBALL_Cnt		= 7;
		public const int		SINKER_Cnt			= 6;
		public const int		SLIDER_Cnt			= 7;
		public const int		SLURVE_Cnt			= 7;
		public const int		SPLITTER_Cnt		= 6;
		public const int		S_CURVE_Cnt			= 6;
		public const int		V_SLIDER_Cnt		= 7;
		public const int		V_TWOSEAM_Cnt		= 7;

		public const float		StrikeZone_Width		= 0.8f;

		/// <summary>
		/// Swing kinds are 0 to 4, and PITBALL_TYPE_MAX = 5 is their count. A new kind has to go at
		/// 5 and raise the count.
		/// </summary>
		public const int		DOWN_SWING = 0;	
		public const int		LEVEL_SWING = 1;	
		public const int		UPPER_SWING = 2;	
		public const int		L_BUNT = 3;	
		public const int		R_BUNT = 4;	
		public const int		PITBALL_TYPE_MAX = 5;

		public const int		BASIC_TEAM_ABILITY_MAX = 7;

		public const int		BASIC_CHAMP_TEAM_MAX	= 35;

		//---calcul
		public const int		HITTING_BALL_RESULT_MAX = 73;
		/// <summary>
		/// The count and chance values below sit on this 1000 scale. For example, 650 out of 1000
		/// is 65%.
		/// </summary>
		public const int		SIMUL_DEFAULT_MAX		= 1000;
		public const int		COUNT_0B0S				= 650;
		public const int		COUNT_1B0S				= 700;
		public const int		COUNT_2B0S				= 800;
		public const int		COUNT_3B0S				= 300;
		public const int		COUNT_0B1S				= 600;
		public const int		COUNT_1B1S				= 650;
		public const int		COUNT_2B1S				= 700;
		public const int		COUNT_3B1S				= 350;
		public const int		COUNT_0B2S				= 600;
		public const int		COUNT_1B2S				= 800;
		public const int		COUNT_2B2S				= 700;
		public const int		COUNT_3B2S				= 400;
		
		public const int		HITTING_STRIKE			= 300;	// 스트라이크가 날 조건
		public const int		HITTING_BALL			= 30;	// 볼이 날 조건

		public const int		CHANCE_HIT_1B			= 350;	// 1루타
		public const int		CHANCE_HIT_2B			= 40;	// 2루타
		public const int		CHANCE_HIT_3B			= 10;	// 3루타
		public const int		CHANCE_HIT_HR			= 20;	// 홈런
		/// <summary>
		/// Fly out (470) plus ground out (530) equals this 1000, so the two split every out.
		/// Changing one means adjusting the other.
		/// </summary>
		public const int		CHANCE_HIT_OUT			= 1000;	// 아웃
		public const int		CHANCE_HIT_DP			= 300;	// 더블 플레이 확률
		public const int		CHANCE_HIT_FLY_OUT		= 470;	// 플라이 아웃
		public const int		CHANCE_HIT_GROUND_OUT	= 530;	// 그라운드 아웃
		public const int		CHANCE_HIT_FOUL			= 200;	// 파울

		//defender stop pos-conferrence
		public const float		STOP_DIVING_DIS			= 5f;		//다이빙 도착시 기본 위치와의 거리
		public const float		STOP_BREAK_DIS			= 1.3f;		//브레이크 도착시 기본 위치와의 거리
		public const float		STOP_BREAK_CATCH_DIS	= 1.82f;		//브레이크 후 잡는 지점까지의 거리
		public const float		STOP_BREAKOVER_DIS		= 0.91f;		//브레이크 오버 도착시 기본 위치와의 거리
	
		//--defender_ai--
		public const float		DEF_DEFAULT_SPEED	= 0.45f;
		public const float		DEF_COVER_Y			= 1.8f;		//공을 잡았을 때 포구높이
		public const float		DEF_COVER_Y_HIGH	= 1.6f;		//공을 잡았을 때 포구높이
		public const float		DEF_COVER_Y_MIDDLE	= 0.91f;	//공을 잡았을 때 포구높이
		public const float		DEF_COVER_Y_LOW		= 0.45f;	//공을 잡았을 때 포구높이
		public const float		DEF_COVER_Y_JUMP	= 2.28f;	//공을 잡았을 때 포구높이
		public const float		DEF_DIVING_DELAYTIME	= 0.4f;
		public const float		DEF_JUMP_DELAYTIME	= 0.1f;
		
		//-- 타구 공얻치 --
		public const float		AUTO_DEFENSER_DELAY		= 0.05f;
		//-- 타구 처리 --
		public const float		DISTANCE_TOSS			= 5.55f;	//토스 던질 수 있는 거리
		public const float		DISTANCE_THROW			= 54f;		//기본 송구거리
		public const float		DISTANCE_DIRECT_TOUCHBASE= 13.5f;	//직접 태그하냐 토스하냐 경계

		public const float		DISTANCE_THROW_OF_FAST	= 77f;	// 외야손 빠름 판정 거리
		public const float		DEF_THROW_TIME_TOSS		= 0.01f;
		public const float		DEF_THROW_TIME_IF		= 0.05f;
		public const float		DEF_THROW_TIME_OF		= 0.2f;

		public const float		CATCH_DEFENDER_DELAY	= 0.05f;
		/// <summary>
		/// DISTANCE_HOME (68.57) is about 2.5 times this base distance (27.43 × 2.5 = 68.575).
		/// </summary>
		public const float		DISTANCE_BASE			= 27.43f;		//홈에서 떨어져 있는 베이스까지의 기본적인 거리(캐쳐마운드 기준 : 27.43, 2루수와 1루간 거리 : 38.81)
		/// <summary>
		/// One tenth of DISTANCE_HOME (68.57 / 10).
		/// </summary>
		public const float		DISTANCE_TAG				= 6.857f;
		public const float		DISTANCE_HOME			= 68.57f;
		public const float		DISTANCE_CROSS_BASE		= 37.35f;	// 베이스 교차 지점

		//--HOMERUN_MERCENARY--
		public const int		HOMERUN_MERCENARY_MODE	= 100;
		public const int		FENCE_POINT_MAX			= 18;
		public const int		HOMERUN_UNIFORM			= 30001;
		
		//콘페 함수의 파라미터로 미스 여부를 넣을 시
		public const int		CONEFF_MAXTIME			= 2;		//가능 시간은 최대 두 번
		public const int		CONEFF_CATCH			= 1;		//캐치시 호출
		public const int		CONEFF_ERROR			= 2;		//피시시 호출

		//--PVP--
		public const float			PVP_GAGE_TIME				= 5;	//타이머 게이지가 오르는 시간

		public const int			PVP_EMOTICON_REPEAT_COUNT	= 3;
		public const float			PVP_EMOTICON_DEFAULT_TIME	= 0.8f;

		public const float			PVP_NOTICE_TIME = 5;

		//--LIVE--
		public const float			PVP_LIVE_ANI_START	= 1f;		//애니 시작후 다음 애니 시작까지 시간
		public const float			PVP_LIVE_ANI_REPEAT	= 4f;		//반복 되는 애니 시간
		public const float			PVP_LIVE_ANI_EACH_WIFI	= 0.2f;		//wifi 적 대기 시간 (공격 속도 때문에 딜레이 간격 수정)
	}

	/// <summary>
	/// Per-category caps on the number of goods in the shop.
	/// </summary>
	static class SHOPDEFINE
	{
		public const int		DEF_GOODS_PLAYER_MAX		= 100;
		public const int		DEF_GOODS_EQUIPITEM_MAX		= 10;
		public const int		DEF_GOODS_USEITEM_MAX		= 100;
		public const int		DEF_GOODS_VIP_USEITEM_MAX	= 100;
	}
}
