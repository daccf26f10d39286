using UnityEngine;

namespace EnumList
{
	/// <summary>
	/// Only one member is declared, pinned at 9, so MAX follows as 10; values below 9 are not named
	/// here.
	/// </summary>
	public enum eEVENT_TYPE
	{
		EVENT_PLAYER_ADDPER = 9,
		
		MAX,
	}

	/// <summary>
	/// Members run from 0 in declaration order and MAX equals the count of real types (3), so new
	/// types belong before MAX.
	/// </summary>
	public enum eBOAST_TYPE
	{
		BOAST_PLAYER,			// broast
		BOAST_STADIUM,
		BOAST_PLAYER_LVMAX,		// levelup boast

		MAX,
	};

	public enum eATTEND_TYPE
	{
		PREV,
		NEXT,
		ALL,

		MAX,
	};

	/// <summary>
	/// The order of these states is the download sequence: check, request, download, table,
	/// resource, end; inserting a member shifts every later value.
	/// </summary>
	public enum eDOWNLOADING_STATE
	{
		eDOWNLOADING_STATE_NONE,					// initiliaze state		

		eDOWNLOADING_STATE_CHECK_REQUEST,			// check updating 
		eDOWNLOADING_STATE_CHECK,					// check updating 
		eDOWNLOADING_STATE_CHECK_FAIL,				// check updating fail
		
		eDOWNLOADING_STATE_DOWNLOADING_REQUEST,		// request updating
		eDOWNLOADING_STATE_DOWNLOADING,				// update downloading	
		
		/// <summary>
		/// FILE, TABLE and RESOURCE steps sit between DOWNLOADING and END; TABLE_END and COMPLETED
		/// are declared between TABLE and RESOURCE, so numeric comparisons on this enum see
		/// COMPLETED as earlier than RESOURCE.
		/// </summary>
		eDOWNLOADING_STATE_DOWNLOADING_FILE,		// download file
		
		eDOWNLOADING_STATE_DOWNLOADING_TABLE,		// download table
		eDOWNLOADING_STATE_DOWNLOADING_TABLE_END,	
		eDOWNLOADING_STATE_DOWNLOADING_COMPLETED,
		
		eDOWNLOADING_STATE_DOWNLOADING_RESOURCE,	// download resource
		
		eDOWNLOADING_STATE_DOWNLOADING_END,			// convert file to datable
		
		eDOWNLOADING_STATE_DOWNLOADING_FAIL,		// download failed

		/// <summary>
		/// Count of states, usable as an array size; keep it last.
		/// </summary>
		eDOWNLOADING_STATE_MAX
	};

	/// <summary>
	/// Members are implicit and start at 0, so each name's value is its position; TABLE entries
	/// come first, then DATA entries, then FILE_TYPE entries, and FILE_NAME_MAX is the total count.
	/// </summary>
	public enum eDBINFO_FILE_NAME
	{
		/// <summary>
		/// The first TABLE entries follow the same order as eDBINFO_TABLE_INDEX, but the two lists
		/// part at MISSION, which has no table index, so from there the values no longer line up.
		/// </summary>
		FILE_NAME_TABLE_BATTER_CARD,
		FILE_NAME_TABLE_PITCHER_CARD,
		FILE_NAME_TABLE_COACH_CARD,
		FILE_NAME_TABLE_CHEER_CARD,
		FILE_NAME_TABLE_BASIC_TEAM,
		FILE_NAME_TABLE_SINGLE_TEAM,
		FILE_NAME_TABLE_BALL_LIST,
		FILE_NAME_TABLE_NAME_LIST,
		FILE_NAME_TABLE_HITTING_BALL,
		FILE_NAME_TABLE_EQUIPITEM,
		FILE_NAME_TABLE_USEITEM,
		FILE_NAME_TABLE_SETDECK,
		FILE_NAME_TABLE_PARAMETER,
		FILE_NAME_TABLE_MISSION,
		FILE_NAME_TABLE_HACKING_LIST,
		FILE_NAME_TABLE_ATTEND_CHECK,
		FILE_NAME_TABLE_GOLDENGLOVE_REWARD_LIST,
		FILE_NAME_TABLE_LEAGUE_TEAM,
		FILE_NAME_TABLE_KAKAO_TEXT,
		FILE_NAME_TABLE_PARAMETER2,
		FILE_NAME_TABLE_GOLDENGLOVE_REWARD_LIST_NORMAL,
		FILE_NAME_TABLE_GOLDENGLOVE_REWARD_LIST_EASY,
		FILE_NAME_TABLE_GOLDBOX,
		FILE_NAME_TABLE_PURCHASEPACKAGE_LIST,
		FILE_NAME_TABLE_ITEMPACKAGE_LIST,
		FILE_NAME_READ_NOTICE_LIST,
		FILE_NAME_READ_TODAY_NOTICE,
		FILE_NAME_PLAYGAMECOUNT,
		FILE_NAME_DOWNLOADFILE_VERSION,
		FILE_NAME_FENRETO_GCM_PUSH,		//선물왔어요
		FILE_NAME_NONPAYMENT_INAPP,			//YOU ARE NOT ELIGIBLE TO PURCHASE THE ITEM.
		FILE_NAME_INVITE_RESET,				//DATE COMPARE
		FILE_NAME_CHECK_PURCHASEPACKAGE,
		FILE_NAME_TABLE_DBINFO_VERSION,

		/// <summary>
		/// DATA entries start at 34, right after FILE_NAME_TABLE_DBINFO_VERSION at 33.
		/// </summary>
		FILE_NAME_DATA_BATTER_CARD,
		FILE_NAME_DATA_PITCHER_CARD,
		FILE_NAME_DATA_COACH_CARD,
		FILE_NAME_DATA_CHEER_CARD,
		FILE_NAME_DATA_BASIC_TEAM,
		FILE_NAME_DATA_SINGLE_TEAM,
		FILE_NAME_DATA_BALL_LIST,
		FILE_NAME_DATA_NAME_LIST,
		FILE_NAME_DATA_HITTING_BALL,
		FILE_NAME_DATA_ACHIEVEMENT,
		FILE_NAME_DATA_TOURNAMENT_REWARD,
		FILE_NAME_DATA_TOURNAMENT_JOIN,
		FILE_NAME_DATA_CUSTOM_YEAR,
		FILE_NAME_DATA_EVENTBATTLE_WEEK,
		FILE_NAME_DATA_EVENTBATTLE_GUERRILLA,
		FILE_NAME_DATA_EVENTBATTLE_WEEK_LINEUP,
		FILE_NAME_DATA_EVENTBATTLE_GUERRILLA_LINEUP,

		/// <summary>
		/// FILE_TYPE entries start at 51, after the 17 DATA entries.
		/// </summary>
		FILE_TYPE_MATCH_EXERCISE_GAME,
		FILE_TYPE_MATCH_TEAMLEAGUE,
		FILE_TYPE_MATCH_TEAMLEAGUE_POSTSEASON,
		FILE_TYPE_OPTION,
		FILE_TYPE_MISSION,
		FILE_TYPE_TUTORIAL,
		FILE_TYPE_AGREE,
		FILE_TYPE_APPVERSION,
		FILE_TYPE_HOMERUN_POPUP,
		FILE_TYPE_SINGLE_3000REWARD,
		FILE_TYPE_MISSION2,

		FILE_NAME_MAX,
	}

	/// <summary>
	/// Index into the downloaded table set; values run 0 to 26 and eDBINFO_TABLE_MAX is 27, so
	/// arrays sized by MAX cover every table.
	/// </summary>
	public enum eDBINFO_TABLE_INDEX
	{
		eDBINFO_TABLE_BATTER_CARD,
		eDBINFO_TABLE_PITCHER_CARD,
		eDBINFO_TABLE_COACH_CARD,
		eDBINFO_TABLE_CHEER_CARD,
		eDBINFO_TABLE_BASIC_TEAM,
		eDBINFO_TABLE_SINGLE_TEAM,
		eDBINFO_TABLE_BALL_LIST,
		eDBINFO_TABLE_NAME_LIST,
		eDBINFO_TABLE_HITTING_BALL,
		eDBINFO_TABLE_EQUIPMENT_ITEM,
		eDBINFO_TABLE_USE_ITEM,
		eDBINFO_TABLE_SETDECK,
		eDBINFO_TABLE_PARAMETER,
		eDBINFO_TABLE_HACKING_LIST,
		eDBINFO_TABLE_ATTEND,
		eDBINFO_TABLE_GOLDENGLOVE_REWARD,
		eDBINFO_TABLE_LEAGUE_TEAM,
		eDBINFO_TABLE_KAKAO_TEXT,
		eDBINFO_TABLE_PARAMETER2,
		eDBINFO_TABLE_GOLDENGLOVE_REWARD_NORMAL,
		eDBINFO_TABLE_GOLDENGLOVE_REWARD_EASY,
		eDBINFO_TABLE_GOLDBOX,
		eDBINFO_TABLE_PURCHASE_PACKAGE,
		eDBINFO_TABLE_ITEM_PACKAGE,

		/// <summary>
		/// ATTEND_OLD and ATTEND_NEW come after the packaged tables, so adding a table before them
		/// moves their indexes.
		/// </summary>
		eDBINFO_TABLE_ATTEND_OLD,
		eDBINFO_TABLE_ATTEND_NEW,

		eDBINFO_TABLE_EXPAIN,


		eDBINFO_TABLE_MAX,
	}

	public enum eDOWNLOAD_NEXTSTEP
	{
		eDOWNLOAD_NEXTSTEP_TITLE,
		eDOWNLOAD_NEXTSTEP_EVENTMATCH_LOBBY,

		eDOWNLOAD_NEXTSTEP_MAX,
	}

	/// <summary>
	/// MAX is 4, the number of buy types before it.
	/// </summary>
	public enum eCARDBUY_TYPE
	{
		NORMAL,
		EVNET,
		PREE_12,
		PREE_24,
		MAX,
	}	

	/// <summary>
	/// NONE is -1 so PLAYER starts at 0 and MAX (4) still counts only real goods; an unset goods
	/// value is never a valid array index.
	/// </summary>
	public enum eGOODS_TYPE
	{
		NONE=-1,
		PLAYER,
		EQUIPITEM,
		USEITEM,
		VIP_USEITEM,
		MAX,
	}

	/// <summary>
	/// NONE is 0, the default value of a field of this type, so a result not yet set reads as NONE.
	/// </summary>
	public enum eGAMERESULT
	{
		NONE,
		WIN,	
		DRAW,
		LOSE,
	}

	/// <summary>
	/// Three placings at 0, 1, 2 with MAX 3 as the count.
	/// </summary>
	public enum eGOLEDNGLOVE_INDEX
	{
		eGOLEDNGLOVE_INDEX_FIRST,
		eGOLEDNGLOVE_INDEX_SECOND,
		eGOLEDNGLOVE_INDEX_THIRD,

		eGOLEDNGLOVE_INDEX_MAX,
	}

	/// <summary>
	/// NONE is 0 so a default field reads as no battle; MAX is 7.
	/// </summary>
	public enum eCARDBATTLE_GAME
	{
		NONE,
		NORMAL,
		RANKING_USER,
		INVITE_USER,
		RANKING,
		RANKING_FRIEND,		//친구랭킹
		AUTO,
		MAX,
	}

	public enum eEVENT_DIRECT_TYPE
	{
		LOBBY,
		SHOP,
		HAVEITEM,
		EQUIPMENT,
		MISSION,
		BOOK,
		FRIEND_MGR,
		TEAM_MGR,
		COMPOSE,
		SINGLE,
		HOMERUN,
		BATTLE,
		CHALLENGE,

		MAX,
	}

	/// <summary>
	/// Members are implicit and run from 0; MAX is the count of top frame types, so new entries go
	/// before MAX.
	/// </summary>
	public enum eFRAME_TOP_TYPE
	{	
		SINGLE,
		SINGLE_RECORD,				//싱글순위

		HR_MODE,
		HR_SINGLE,					//홈런싱글순위
		HR_BATTLE,
		HR_CHALLENGE,				//챌린지순위

		BATTLE,

		LEAGUE_RANK,				//리그순위

		CHALLENGE,
		HAVE_ITEM,
		TEAM_MGR,
		LEVELUP,
		COMPOSE,
		SHOP,
		EQUIP_MGR,
		FRIEND_MGR,
		MISSION,
		OPTION,
		MAIL,
		LOBBY,

		/// <summary>
		/// The two TEMP entries sit between LOBBY and SEASON_BATTLE, so removing them shifts every
		/// later value.
		/// </summary>
		TEMPLEFT_MODE,
		TEMPRIGHT_MODE,

		SEASON_BATTLE,	
		MAIN_MODE_VS,
		MAIN_MODE_SINGLE,
		MAIN_MENU_TEAM_MGR,
		MIX_FORMULA,
        MAIN_CLUB_SYSTEM,
        CLUB_HOUSE,

		MAX,

		// Frame_Top's names for the screens the pages open with these numbers: the home-run battle
		// page opens 4, the challenge page 8, the item page 9, the team page 10, card enchant 11, card mix 12,
		// equipment 14, the friend page (with the friends' stadiums) 15, the ranking page 7, the battle
		// season 22; the ranking page's return hands the home-run page back 3.
		HOMERUNBATTLE = HR_BATTLE,
		HOMERUNDERBY_ITEM = HR_SINGLE,
		HOMERUNBATTLE_RANKING = LEAGUE_RANK,
		MODESELECT_24H = SEASON_BATTLE,
		HOMERUNCHALLENGE = CHALLENGE,
		MYITEM = HAVE_ITEM,
		TEAMMANAGER = TEAM_MGR,
		PLAYER = LEVELUP,
		INFOCARD = COMPOSE,
		EQUIP = EQUIP_MGR,
		STADIUM = FRIEND_MGR,
		// The card battle room opens 6 (its title and the match background; back leaves the room).
		HOMERUNBATTLE_NEW_NEW = BATTLE,

		// Home-run mode screens no page opens yet; they follow MAX.
		HOMERUNQUIZ = MAX + 1,
		HOMERUNQUIZ_ITEM,
		HOMERUNDERBY,
		HOMERUNBATTLE_NEW,
		MODESELECT_HRQUIZ,
		MODESELECT_HRDERBY,
		MODESELECT_RANKMATCH,
		MODESELECT_DERBYUSER,
		MODESELECT_TEAM,
		MODESELECT_TELEPORT,
		MODESELECT_SINGLE,
		MODESELECT_DUNGEON,
	}

	public enum STACHANGE_TYPE
	{
		RECOVERY_INNING,
		RECOVERY_GAME,
		CONSUME,
		FULL,
		CUSTOM,
	}

	/// <summary>
	/// NONE is -1 so CHOOSE_COURSE starts at 0.
	/// </summary>
	public enum TOOTA_STATE
	{
		NONE=-1,
		CHOOSE_COURSE,			// 화면 스윙빅 칠 코스 선택
		CHOOSE_BALL,			// 화면 스윙빅 칠 공 선택
		CHOOSE_HITCOURSE,		// 방향 컨트롤
		HOMERUNBATTLE,			// 홈런배틀
		PITCHING_THROW,			// 스윙키 누른 타이밍
	}

	/// <summary>
	/// Three passing timings come first, then MISS_SWING and MISS; MAX is 5.
	/// </summary>
	public enum TIMING_TYPE
	{
		//패스오브이비리 통과
		FAST,
		//라팩통과
		MIDDLE,
		//루퍼스통과
		SLOW,
		//ZONE 0 : 스윙 실패
		MISS_SWING,
		//ZONE 3 미스타이밍(파울)
		MISS,
		MAX,
	}

	/// <summary>
	/// NONE is -1 so HOME is 0 and B1 to B3 are 1 to 3, matching base numbers.
	/// </summary>
	public enum THROW_TYPE
	{
		NONE=-1,
		HOME,
		B1,
		B2,
		B3,
		RELAY_1B_2B,		// 홈런스팟 카메라 시점관련
		RELAY_2B_3B,		// 홈런스팟 카메라 시점관련
		MAX,
	}

	public enum RUNNER_CHECK
	{
		NONE,	
		BASESTAY,
		BASENEXT,
		BASEBACK,
		MAX,
	}

	/// <summary>
	/// Members are implicit from 0; ACCELERATION_RIGHT, ACCELERATION_LEFT and RUNNING_WAIT come
	/// after STOP_WAIT, so they sit at 11 to 13 rather than next to ACCELERATION and RUNNING.
	/// </summary>
	public enum RUNNER_STATE
	{
		WAIT,
		WAIT_LEAD,
		WALK_START,
		WALKING,
		LEADING,
		ACCELERATION,
		BREAK,
		RUNNING,
		DIVING,
		STOP,
		STOP_WAIT,

		ACCELERATION_RIGHT,
		ACCELERATION_LEFT,
		RUNNING_WAIT,

		MAX,
	}

	/// <summary>
	/// Eight compass points clockwise from N at 0, each 45 degrees apart; NONE is 8, so a direction
	/// value times 45 gives degrees only below 8.
	/// </summary>
	public enum WIND
	{
		N, 	
		NE,
		E,
		SE,
		S,
		SW,
		W,
		NW,
		NONE,
	
	}
	//밸런스
	public enum eDiffculty
	{
		HARD,
		NORMAL,
		EASY,
		MAX
	}

	public enum eEQUIP_ITEM_TYPE
	{
		eEQUIP_ITEM_ROOKIE,
		eEQUIP_ITEM_WINNER,
		eEQUIP_ITEM_WINDY,
		eEQUIP_ITEM_ALLSTAR,
		eEQUIP_ITEM_LEGEND,
		
		eEQUIP_ITEM_MAX,
	}

	/// <summary>
	/// Values run 50 to 59 in the same order as eEQUIP_WEAR_NEW, which runs 1 to 10, so a value
	/// here minus 49 gives the matching new value; MAX is 60.
	/// </summary>
	public enum eEQUIP_WEAR
	{
		POW = 50,
		CON = 51,
		SPD = 52,
		THRO = 53,
		DEF = 54,
		CONT = 55,
		FAST = 56,
		CHANGEUP = 57,
		HITTER = 58,
		MOVEMENT = 59,

		MAX,
	}

	/// <summary>
	/// MAX is 11 here, one past MOVEMENT at 10, not a count of members.
	/// </summary>
	public enum eEQUIP_WEAR_NEW
	{
		POW = 1,
		CON = 2,
		SPD = 3,
		THRO = 4,
		DEF = 5,
		CONT = 6,
		FAST = 7,
		CHANGEUP = 8,
		HITTER = 9,
		MOVEMENT = 10,
		
		MAX,
	}

	/// <summary>
	/// NONE is 0 so a goods default field shows no stamp.
	/// </summary>
	public enum eGOODS_STAMP
	{
		NONE = 0,
		NEW,
		HOT,
		EVENT,
		MAX,
	}

	/// <summary>
	/// Values are explicit and not contiguous: 7 to 10 are unnamed, LEGEND is 11 and PLATINUM 12,
	/// and MAX is 13, so an array sized by MAX has unused slots.
	/// </summary>
	public enum eCARD_GRADE
	{
		NONE=0,

		NORMAL=1,			// 보급형
		SPEACIAL=2,
		RARE=3,
		ELITE=4,


		CHANGEABLE=5,		// 전직

		PROMOTION=6,
		LEGEND=11,
		PLATINUM=12,

		// Card colours: bronze is NORMAL, silver SPEACIAL and SP (special) PLATINUM, as CARDGRADE
		// numbers them.
		BRONZE = NORMAL,
		SILVER = SPEACIAL,
		SP = PLATINUM,


		MAX=13,
	}

	/// <summary>
	/// The first five values are fixed at 0 to 4 and the rest follow in order, so every member's
	/// value is its position; insert new achievements only before MAX.
	/// </summary>
	public enum eACHIEVE
	{
		//특별지급
		BUY_CARD_FRIENDPOINT=0,			// 우정치카드구입
		GET_CARD_DAYPLAYER=1,			// 일일선수카드구입
		GET_CARD_SCOUT=2,				// 스카우트숫카드구입
		BUY_SLOT_SCOUT=3,				// 스카우트슬롯구입
		BUY_REFLESH_SCOUT=4,			// 스카우트일시교체
		GET_CARD_PLAYER,				// 일반선수카드구입
		GET_CARD_NORMAL,				// 보급형카드구입
		GET_CARD_SPECIAL,				// 특별카드구입
		GET_CARD_RARE,					// 레어카드구입
		GET_CARD_PLATINUM,				// 백금카드구입
		GET_CARD_LEGEND,				// 레전드카드구입

		//특별지급
		GET_CARD_ELITE,					// 최고급카드구입
		GET_CARD_BATTER,				// 타자카드구입
		GET_CARD_PITCHER,				// 투수카드구하빈
		GET_CARD_COACH,					// 코치카드구입
		GET_CARD_CHEER,					// 응원단장카드구입
		GET_CARD_SAMSUNG,				// 삼성 선수카드구입
		GET_CARD_DOOSAN,				// 두산 선수카드구입
		GET_CARD_KIA,					// 기아 선수카드구입
		GET_CARD_SK,					// SK 선수카드구입
		GET_CARD_LG,					// LG 선수카드구입
		GET_CARD_HANHWA,				// 한화 선수카드구입
		GET_CARD_LOTTE,					// 롯데 선수카드구입
		GET_CARD_NEXEN,					// 넥센 선수카드구입
		GET_CARD_NC,					// NC 선수카드구입
		TRY_PLAYER_LEVELUP,				// 선수카드 강화
		TRY_PLAYER_GRADEUP,				// 선수카드 승급
		TRY_PLAYER_EVOLUTION,			// 선수카드 진화
		TRY_PLAYER_POTENTIAL,			// 선수카드 잠재력 개방
		TRY_MIX,						// 선수카드 조합
		GET_MIX_RARE,					// 조합으로 레어 카드 획득
		GET_MIX_PLATINUM,				// 조합으로 백금 카드 획득
		GET_MIX_LEGEND,					// 조합으로 전설 카드 획득
		GET_MIX_ELITE,					// 조합으로 최고 카드 획득
		GET_EQUIPMENT,					// 장비 획득
		GET_EQUIPMENT_PLATINUM,			// 백금 장비 획득
		GET_EQUIPMENT_LEGEND,			// 전설 장비 획득
		GET_EQUIPMENT_ELITE,			// 최고 장비 획득
		TRY_EQUIPMENT_LEVELUP,			// 장비 강화
		BUY_SLOT_PLAYER,				// 선수 슬롯 강화
		
		//개별지급
		BUY_SLOT_BAT,					// 배트 슬롯 강화
		BUY_SLOT_FRIENDPOINT,			// 우정지 슬롯 강화
		BUY_MAGUBALL,					// 마구볼 구매
		BUY_GUNNY,						// 포인트 구매
		BUY_BAT,						// 야구방망이 구매
		SOCIAL_GROUND_UPGRADE,			// 구장업그레이드 
		SOCIAL_GAME_FRIEND,				// 게임 친구하기
		SOCIAL_GROUND_EXPLORE,			// 구장 이웃 보기
		SOCIAL_SEND_POINT,				// 포인트 선물하기
		SOCIAL_GET_POINT,				// 포인트 받기
		COLLECT_PLAYEREVENT,			// 이벤트 특수 카드 보유
		COLLECT_TEAM_DECK,				// 모든팀 베스트 구성 보유
		COLLECT_STAFF_DECK,				// 스텝 포지션별로 같은 팀이 6명 이상인 덱 구성 수
		BUY_HR_WEAR,					// 홈런치장비 구매
		TRY_HR_STRENGTHEN1,				// 홈런치 강화1
		TRY_HR_STRENGTHEN2,				// 홈런치 강화2
		TRY_HR_STRENGTHEN3,				// 홈런치 강화3
		TRY_HR_STRENGTHEN4,				// 홈런치 강화4
		USE_HR_FRIEND,					// 합일본능 사용
		COLLECT_CB_TRIO,					// TRIO 발동
		BUY_CB_SKILL,					// 배틀스킬 구매
		TRY_CBSKILL_STRENGTHEN1,		// 배틀스킬강화1
		TRY_CBSKILL_STRENGTHEN2,		// 배틀스킬강화2
		TRY_CBSKILL_STRENGTHEN3,		// 배틀스킬강화3
		TRY_CBSKILL_STRENGTHEN4,		// 배틀스킬강화4
		TRY_CBSKILL_STRENGTHEN5,		// 배틀스킬강화5
		TRY_CBSKILL_STRENGTHEN6,		// 배틀스킬강화6
		TRY_CBSKILL_STRENGTHEN7,		// 배틀스킬강화7
		TRY_CBSKILL_STRENGTHEN8,		// 배틀스킬강화8
		TRY_LOGIN,						//로그인시
		TRY_LOBBY_TOUCH,				//첫화면 터치시 
		TRY_PLAY_SINGLE,				//단판게임 시작
		TRY_PLAY_SINGLEYEAR,			//시즌게임 시작
		TRY_PLAY_HRSINGGLE,				//홈런 싱글모드 시작
		TRY_PLAY_HRBATTLE,				//홈런 배틀모드 시작
		TRY_HRBATTLE_CWIN,				//홈런 배틀모드  이긴 횟수
		TRY_HRBATTLE_LEAGUE,			//홈런 배틀모드에서 리그 통과한 횟수
		TRY_PLAY_CB,					//배틀  시작
		TRY_CB_CWIN,					//배틀  이긴 횟수
		TRY_CB_LEAGUE,					//배틀 리그 통과한 횟수
		GET_CHALLENGE_STAR,				//챌린지 별 획득
		TRY_CHALLENGE_STAGECLEAR,		//챌린지 스테이지클리어
		GET_CURRENT_GUNNY,				//건니 소유량
		GET_CURRENT_MAGUBALL,			//마구볼 소유량
		GET_CURRENT_FRIENDPOINT,		//우정지 소유량
		TRY_PLAY_CHANLLENGE,			//챌린지 시작
		TRY_PLAYER_LEVELUP_NORMAL,		//선수 강화
		TRY_PLAYER_LEVELUP_SPECIAL,		//선수 강화
		TRY_PLAYER_LEVELUP_RARE,		//선수 강화
		TRY_PLAYER_LEVELUP_PLATINUM,	//선수 강화
		TRY_PLAYER_LEVELUP_ELITE,		//선수 강화
		TRY_PLAYER_LEVELUP_LEGEND,		//선수 강화
		TRY_PLAYER_GRADEUP_NORMAL,		//선수 승급
		TRY_PLAYER_GRADEUP_SPECIAL,		//선수 승급
		TRY_PLAYER_GRADEUP_RARE,		//선수 승급
		TRY_PLAYER_GRADEUP_PLATINUM,	//선수 승급
		TRY_PLAYER_GRADEUP_ELITE,		//선수 승급
		TRY_PLAYER_EVOLUTION_NORMAL,	//선수 진화
		TRY_PLAYER_EVOLUTION_SPECIAL,	//선수 진화
		TRY_PLAYER_EVOLUTION_RARE,		//선수 진화
		TRY_PLAYER_EVOLUTION_PLATINUM,	//선수 진화
		TRY_PLAYER_EVOLUTION_ELITE,		//선수 진화
		TRY_COLLECT_GUNNY,				//건니 모으기
		COMPLETE_DAILY_MISSION,			//일일미션 완료
		REACH_TEAM_POWER,				//팀파워 해당 수치이상
		REACH_HR_SINGLE_SCORE,			//홈런싱글 기록
		REACH_SINGLE_WIN_SCORE,			//11+ win 싱글 기록
		COMPLETE_PLAYER_SET_DECK,		//셋팅 완료
		ACTIVE_PLAYER_POTENTIALITY_RARE,		//잠재력 선수활성 rare
		ACTIVE_PLAYER_POTENTIALITY_PLATINUM,		//잠재력 선수활성 plat
		ACTIVE_PLAYER_POTENTIALITY_ELITE,		//잠재력 선수활성 elit
		ACTIVE_PLAYER_POTENTIALITY_LEGEND,		//잠재력 선수활성 leg
		REACH_CHALLENGE_HOMERUN_STAGE,	//홈런 챌린지 스테이지
		REACH_CHALLENGE_SINGLE_STAGE,	//단판 챌린지 스테이지
		REACH_CHALLENGE_BATTLE_STAGE,	//베틀 챌린지 스테이지
		EQUIP_ITEM_NORMAL,		//장비획득
		EQUIP_ITEM_SPECIAL,		//장비획득
		EQUIP_ITEM_RARE,		//장비획득
		EQUIP_ITEM_PLATINUM,	//장비획득
		EQUIP_ITEM_ELITE,		//장비획득
		EQUIP_ITEM_LEGEND,		//장비획득
		CHANGE_PLAYER_TEAM_RARE,	//선수팀변경
		CHANGE_PLAYER_TEAM_PLATINUM,//선수팀변경
		CHANGE_PLAYER_TEAM_ELITE,	//선수팀변경
		CHANGE_PLAYER_TEAM_LEGEND,	//선수팀변경
		COLLECT_EQUIPMENT_GRADE1,	//1등급장비
		COLLECT_EQUIPMENT_GRADE2,	//2등급장비
		COLLECT_EQUIPMENT_GRADE3,	//3등급장비
		COLLECT_EQUIPMENT_GRADE4,	//4등급장비
		COLLECT_EQUIPMENT_GRADE5,	//5등급장비
		COLLECT_EQUIPMENT_GRADE6,	//6등급장비
		EQUIPMENT_GRADEUP,		//장비 승급
		EQUIPMENT_EVOLUTION,	//장비 진화
		EQUIPMENT_EXCHANGE,		//장비 교환
		HOMERUN_HIT_AIRSHIP,	//홈런풍선 명중
		ITEM_COMPOSE_PURCHASE,	//수집쿠폰 구매
		ITEM_COMPOSE_COMBINE,	//수집쿠폰으로 뽑기 cnt
		REALTIME_SINGLE_PLAY,	//실시간 대전
		REALTIME_SINGLE_WIN,	//실시간 대전 승리
		REALTIME_SINGLE_CWIN,	//실시간 대전 연승
		ONEDAY_CHALLENGE_PLAY,	//원데이 대전
		ONEDAY_CHALLENGE_SUCCESS,	//원데이 대전 성공
		HOMERUN_USE_BUFF_COMBO,		//홈런풍선 콤보 아이템 사용
		HOMERUN_USE_BUFF_MISS,	//홈런풍선 미스헛스윙/ 아이템 사용
		HOMERUN_USE_BUFF_POWER,	//홈런풍선 강타 아이템 사용
		HOMERUN_USE_BUFF_CRITICAL,	//홈런풍선 치명타 아이템 사용
		HOMERUN_HIT_3DIRECTION,	//홈런풍선 세방향 타격 cnt
		HOMERUN_HIT_COMBO,	//홈런풍선 콤보 타격
		HOMERUN_HIT_JUMBOTRON,	//홈런풍선 스코어보드 타격
		HOMERUN_USE_ITEM,//홈런풍선 아이템 사용cnt

		VSHOMERUN_PLAY_RANDOMMATCH,	//랜던매치 플레이
		VSHOMERUN_PLAY_FRIENDMATCH,	//친구매치 플레이
		VSHOMERUN_CONTINUOUS_WINMATCH,	//홈런대격돌 승리
		VSHOMERUN_CONTINUOUS_WINFRIEND,	//친구매치 승리
		VSHOMERUN_INVITE_FRIEND,	//친구매치 요청
		VSHOMERUN_USE_ITEM,	//아이템 사용
		VSHOMERUN_USE_HALFSCORE,	//아이템 반토막
		VSHOMERUN_USE_RESETFIVER,	//아이템 리셋파이브
		VSHOMERUN_USE_EARTHQUAKE,	//아이템 지진
		VSHOMERUN_USE_BLINDSCREEN,	//아이템 블라인드 스크린
		VSHOMERUN_USE_SPEEDBALL,	//아이템 급속구
		VSHOMERUN_USE_CHANGECAMERA,	//아이템 체인지 카메라
		VSHOMERUN_USE_PLUSSCORE,	//아이템 플러스 스코어
		VSHOMERUN_USE_STEALSCORE,	//아이템 스틸 스코어
		VSHOMERUN_USE_STEALITEM,		//아이템 스틸 아이템
		VSHOMERUN_USE_HIDDENBALL,		//아이템 히든볼
		VSHOMERUN_USE_DEFENCE,		//아이템 뉴비방어
		VSHOMERUN_USE_RETURNATTACK,		//아이템 역전의 한방
		VSHOMERUN_SUCCESS_DEFENCE,		//아이템 뉴비방어 성공
		VSHOMERUN_SUCCESS_RETURNATTACK,		//아이템 역전의 한방 성공
		VSHOMERUN_NOITEM,		//보유하지 않을때 홈런타격
		VSHOMERUN_HIT_EARTHQUAKE,	//아이템 지진 타격당함
		VSHOMERUN_HIT_BLINDSCREEN,	//아이템 블라인드 스크린 타격당함
		VSHOMERUN_HIT_SPEEDBALL,	//아이템 급속구 타격당함
		VSHOMERUN_HIT_CHANGECAMERA,	//아이템 체인지 카메라 타격당함
		VSHOMERUN_HIT_HIDDENBALL,	//아이템 히든볼 타격당함
		VSHOMERUN_HIT_GREATE,		//그레이트 타격 cnt
		VSHOMERUN_HIT_PERFECT,		//퍼펙트 타격 cnt
		VSHOMERUN_HIT_CRITICAL,		//크리티컬 타격 cnt
		VSHOMERUN_CONTINUOUS_GREATE,	//그레이트 연타 cnt
		VSHOMERUN_CONTINUOUS_PERFECT,	//퍼펙트 연타 cnt
		VSHOMERUN_CONTINUOUS_CRITICAL,	//크리티컬 연타 cnt
		VSHOMERUN_EARN_LEDDERPOINT,	//사다리 획득 포인트
		VSHOMERUN_EARN_GOLD,	//홈런 대격동 승리 획득 건니
		VSHOMERUN_WIN_IN_SECOND,	//홈런 대격돌에서 전반전에 승리
		VSHOMERUN_REVERSAL_WIN,		//홈런 대격돌 역전 극복 승리
		VSHOMERUN_WIN_WITHOUT_ITEM,	//아이템없이 승리

		TRY_USE_ROULETTE,		//룰렛 도전 횟수
		TRY_USE_BAT,			//방망이 도전 횟수

		TRY_LEAVE_CHAT_MESSAGE,		//채팅 횟수
		TRY_OPEN_VIP_REWARD_WND,	//VIP 보상 보기
		TRY_OPEN_USERINFO_WND,		//마지막 대전 프로필 보기
		TRY_SWITCH_BATTLE_OPPONENT,	//배특 대전 상대 보기

		BATTLE_USE_BUFF_SPEEDUP,		//배특 배틀 속구 사용 횟수
		BATTLE_USE_BUFF_AUTO_SKILL,		//배특 배틀 자동 스킬 사용 횟수
		BATTLE_USE_BUFF_SKILL_NONSTOP,	//배특 배틀 스킬 쿨타임 제거 사용 횟수

		SINGLE_USE_BUFF_RECOVER,	//단판 회복 사용 횟수
		SINGLE_USE_BUFF_AUTOPLAY,	//단판 오토플레이 구매 사용 횟수
		SINGLE_USE_BUFF_CONTACT,	//단판 컨택 사용 횟수
		SINGLE_SWITCH_BATTER,		//단판 타자 교체 횟수
		SINGLE_SWITCH_PITCHER,		//단판 투수 교체 횟수
		SINGLE_TRY_PICKOFF_THROW,	//단판 견제 구사 횟수
		SINGLE_TRY_SAFE_HIT,		//단판 세이프 히트 횟수
		SINGLE_TRY_HOMERUN,			//단판 홈런 횟수

		PVP_SINGLE_USE_EMOTICON,	//파트너 감정표현 보내기(사용) 횟수

		SINGLE_MIDDLEANDGOLDEN,	//단판 보너스 타임에서 미들과 골든버튼 같이 클릭

		VSHOMERUN_DEFEAT,			//홈런 4쿼터 뉴비 3점지원 필요한 상황 패배
		USER_RATING,				//유저 레이팅 수치
		REALTIME_RATING,			//실시간 단판 대전 레이팅 수치

		COLLECT_BOOK_LIST,			//도감 모으기
		USE_CONSUMPTION_ITEM,		//소모품 사용횟수
		EXTEND_EQUIP_SLOT,			//장비 슬롯 개방 횟수

		SINGLE_STEAL_BASE,	//도루 횟수
		SINGLE_BUNT_HIT,	//번트 안타 횟수
		SINGLE_LONG_DRIVE,	//장타 횟수
		SINGLE_STRUCK_OUT,	//삼진 당한 횟수
		SINGLE_HITBYPITCHINGBALL,	//사구 당한 횟수
		SINGLE_TRAINING_CAMP,	//웨이트 후 경기 승리 횟수
		SINGLE_FULL_COUNT,	//풀카운트에서 승리 횟수

		HOMERUN_HIT_GREATE,		//홈런 그레이트 타격 cnt
		HOMERUN_HIT_PERFECT,		//홈런 퍼펙트 타격 cnt
		HOMERUN_HIT_CRITICAL,		//홈런 크리티컬 타격 cnt
		HOMERUN_CONTINUOUS_GREATE,	//홈런 그레이트 연타 cnt
		HOMERUN_CONTINUOUS_PERFECT,	//홈런 퍼펙트 연타 cnt
		HOMERUN_CONTINUOUS_CRITICAL,//홈런 크리티컬 연타 cnt
		MAX
	}

	// 서버와의 공지 url 분석 정보 리스트
	public enum eDBINFO_REQUEST_TYPES
	{
		eDBINFO_Attend, 
		eDBINFO_AttendEvent, 
		eDBINFO_TabBanner,
		eDBINFO_SlideBanner,
		eDBINFO_Event,
		eDBINFO_Report,
		eDBINFO_DayEvent,
		eDBINFO_ErrorMessage,
		eDBINFO_Warning,
		eDBINFO_GoldBox,
        eDBINFO_Expain,
        eDBINFO_Collection,

        eDBINFO_Max
    };


	/// <summary>
	/// NONE is -1 so the first correction type is 0.
	/// </summary>
	public enum eCORRECTION
	{
		NONE = -1,
		MERCENARY_EMPLOY,
		STADIUM_UP,
		HR_ENCHANT_UP,
		BATTLE_SKIL_UP,
	}

	/// <summary>
	/// Batter stats run 0 to 14 and pitcher stats 15 to 31; there is no MAX entry, so the count is
	/// PITCHER_AB plus 1. The other names after it are aliases the match code records under.
	/// </summary>
	public enum RECORDING
	{
		BATTER_1B,
		BATTER_2B,		
		BATTER_3B,		
		BATTER_HR,		
		BATTER_SB,		
		BATTER_K,		
		BATTER_HBP,		
		BATTER_BB,		
		BATTER_AB,		
		BATTER_RBI,		
		BATTER_RC,		
		BATTER_SHF,		
		BATTER_SHB,		
		BATTER_E,		
		BATTER_DP,		

		PITCHER_W,		
		PITCHER_L,		
		PITCHER_SV,		
		PITCHER_HR,		
		PITCHER_BB,		
		PITCHER_K,		
		PITCHER_R,		
		PITCHER_O,		
		PITCHER_HLD,		
		PITCHER_H,		
		PITCHER_P,
		PITCHER_HBP,		
		PITCHER_CG,		
		PITCHER_CB,		
		PITCHER_E,		
		PITCHER_DP,
		PITCHER_AB,		// batters faced

		PITCHER_LOSE = PITCHER_L,
		PITCHER_SO = PITCHER_K,
		PITCHER_ER = PITCHER_R,
		PITCHER_OUT = PITCHER_O,
		PITCHER_NUM = PITCHER_P,
		PITCHER_HP = PITCHER_HBP,
		PITCHER_GIDP = PITCHER_DP,
	}
}
