/*
 * Keeps achievement progress in a singleton that is created on first use. LoadAchieves reads a
 * binary table from an asset bundle into three reused slots, which cover currentLevel and the next
 * two levels. SerServerInfo and InitAchieve seed the current slot from a server value.
 * UpdateProgress and the event handlers for cards, equipment, decks and skills then advance it.
 * Most handlers first forward the event to Mission_NewReturnUserMgr (when userType is 1–3) and to
 * MissionData, and only then touch the slot whose level equals currentLevel. Separate counter
 * arrays for home-run, single and PVP-single games are cleared, bumped and read by enum index.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 도전과제 관리 싱글톤
/// </summary>

public sealed class AchieveManager
{
    /// <summary>
    /// Number of AchieveInfo slots the constructor creates, and the width of the level window
    /// LoadAchieves fills. The slots hold levels startIdx through startIdx+2, and the first record
    /// at startIdx + ACHIEVE_SLOT or beyond ends the scan.
    /// </summary>
    public static readonly byte ACHIEVE_SLOT = 3;
    /// <summary>
    /// Asset-bundle path of the binary achievement table. Both LoadAchieves overloads load it
    /// through AssetBundleManager.
    /// </summary>
    private static readonly string ACHIEVE_FILE = "c_dbfile/achieve_data";

    /// <summary>
    /// Set on the first read of instance. IsNewReturnMissionUser reads userType through this
    /// object, so even a separately constructed manager consults the singleton's value.
    /// </summary>
    private static AchieveManager m_Instance;
    /// <summary>
    /// Holds the ACHIEVE_SLOT entries made in the constructor. LoadAchieves clears and refills
    /// these same objects in place instead of replacing the list, so references handed out through
    /// achieves stay valid across reloads.
    /// </summary>
    private List<AchieveInfo> m_Achieves;
    /// <summary>
    /// Level of the achievement in progress. GetCurrentAchieve matches slots by this value,
    /// SerServerInfo and InitAchieve drop calls for any other index, and LoadAchieves uses it as
    /// the start of the loaded window.
    /// </summary>
    private ushort m_CurrentLevel;
    /// <summary>
    /// Record count read from the table header by LoadAchieves. It is also the count from which
    /// m_TotalLevel is derived.
    /// </summary>
    private ushort m_TotalIndex;
    /// <summary>
    /// Count of playable levels: m_TotalIndex minus the records whose flag byte is below
    /// ACHIEVE_HAVE_DATA_MAX. It stays 0 until LoadAchieves runs, so SerServerInfo ignores every
    /// index before a load.
    /// </summary>
    private ushort m_TotalLevel;
    /// <summary>
    /// When true, UpdateProgress and the card and deck handlers return right after forwarding to
    /// the mission systems, and the slots are left untouched.
    /// </summary>
    private bool m_IsAllComplete;
    /// <summary>
    /// A value of -1 turns the cheat off. Any other value is a level threshold that SerServerInfo
    /// applies on TEST and QA servers only.
    /// </summary>
    private short m_CheatLevel;
    /// <summary>
    /// Values 1, 2 and 3 make IsNewReturnMissionUser true, which sends each progress event to
    /// Mission_NewReturnUserMgr as well.
    /// </summary>
    private byte m_UserType;
    /// <summary>
    /// Starts false and is read and written by callers through isShowCompEff. InitAchieve can reset
    /// it to false when it seeds a slot.
    /// </summary>
    private bool m_IsShownCompEff;
    /// <summary>
    /// UpdateProgress sets this to true just before each GAME_MISSIONANDACHIEVESAVE request.
    /// Callers read and write it through isAchieveSave.
    /// </summary>
    private bool m_isAchieveSave;

    /// <summary>
    /// Per-game home-run counters indexed by (int)eHR_INGAME_MISSION_BYTE. Enum values must stay
    /// below 16, or the indexing throws IndexOutOfRangeException.
    /// </summary>
    private byte[] m_nInGameHR_MissionByte = new byte[16];
    /// <summary>
    /// Home-run counters wide enough for amounts, indexed by eHR_INGAME_MISSION_INT. Only indices 0
    /// and 1 exist.
    /// </summary>
    private int[] m_nInGameHR_MissionInt = new int[2];

    /// <summary>
    /// Single-mode counters: five entries indexed by eSINGLE_INGAME_MISSION_BYTE.
    /// </summary>
    private byte[] m_nInGameSingle_MissionByte = new byte[5];
    /// <summary>
    /// PVP single counters. There is one entry, so only an enum value of 0 can be used.
    /// </summary>
    private byte[] m_nInGamePVPSingle_MissionByte = new byte[1];


    public static AchieveManager instance
    {
        get
        {
            // A plain null check builds the manager on the first read; later reads return that
            // same object.
            if (null == m_Instance) { m_Instance = new AchieveManager(); }

            return m_Instance;
        }
    }

    /// <summary>
    /// Fills the slot list with empty AchieveInfo objects and switches the cheat off. No table is
    /// read here, so GetCurrentAchieve has nothing meaningful to match until currentLevel is set
    /// and LoadAchieves has run.
    /// </summary>
    public AchieveManager()
    {
        m_Achieves = new List<AchieveInfo>();
        AchieveInfo achieve = null;
        for (byte idx = 0; idx < ACHIEVE_SLOT; idx++)
        {
            achieve = new AchieveInfo();
            m_Achieves.Add(achieve);
        }

        m_CurrentLevel = 0;
        m_TotalIndex = 0;
        m_TotalLevel = 0;
        m_IsAllComplete = false;
        // With -1, SerServerInfo routes every accepted index to InitAchieve until cheatLevel is
        // assigned.
        m_CheatLevel = -1;
        m_IsShownCompEff = false;
    }

    /// <summary>
    /// 도전 과제 리스트
    /// </summary>
    public List<AchieveInfo> achieves
    {
        // Returns the live list, so any change a caller makes alters the slots that
        // GetCurrentAchieve searches.
        get { return m_Achieves; }
    }

    /// <summary>
    /// 도전 과제 현재 레벨
    /// </summary>
    public ushort currentLevel
    {
        get { return m_CurrentLevel; }
        // Setting the level does not reload the slots. Once the new level is outside the loaded
        // window, GetCurrentAchieve returns null until LoadAchieves runs again.
        set { m_CurrentLevel = value; }
    }

    /// <summary>
    /// 도전 과제 전체 목록
    /// </summary>
    public ushort totalIndex
    {
        get { return m_TotalIndex; }
    }

    /// <summary>
    /// 도전 과제 S/S에서 받은 목록
    /// </summary>
    public ushort totalLevel
    {
        // Zero until LoadAchieves has computed it.
        get { return m_TotalLevel; }
    }

    /// <summary>
    /// 도전 과제 완료 여부
    /// </summary>
    public bool isAllComplete
    {
        get { return m_IsAllComplete; }
    }

    /// <summary>
    /// 도전 과제 치트 설정 설정
    /// </summary>
    public short cheatLevel
    {
        // Write-only; assign -1 to turn the threshold off again.
        set { m_CheatLevel = value; }
    }

    public byte userType
    {
        get { return m_UserType; }
        set { m_UserType = value; }
    }

    public bool isShowCompEff
    {
        get { return m_IsShownCompEff; }
        set { m_IsShownCompEff = value; }
    }

    public bool isAchieveSave
    {
        get { return m_isAchieveSave; }
        set { m_isAchieveSave = value; }
    }


    /// <summary>
    /// Reads the table asset, then fills the slot window starting at currentLevel. Set currentLevel
    /// before calling this.
    /// </summary>
    public void LoadAchieves()
    {
        TextAsset textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset(ACHIEVE_FILE);
        int sIdx = 0;

        short totalIndex = Util.Utility.GetInstance().ByteToShort(textAsset.bytes, sIdx);

        LoadAchieves(currentLevel);
    }

    /// <summary>
    /// Zeroes all 16 byte counters and both int home-run counters.
    /// </summary>
    public void ClearInGameHR_Mission()
    {
        int nMAX = 16;
        for (int i = 0; i < nMAX; ++i)
            m_nInGameHR_MissionByte[i] = 0;

        nMAX = 2;
        for (int i = 0; i < nMAX; ++i)
            m_nInGameHR_MissionInt[i] = 0;
    }

    public void AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE type)
    {
        // Adds one to the counter. In C#'s default unchecked context, a count of 255 wraps to 0.
        m_nInGameHR_MissionByte[(int)type]++;
    }

    public void AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_INT type, int amount)
    {
        // Adds amount, which may be negative, to the int counter.
        m_nInGameHR_MissionInt[(int)type] += amount;
    }

    public void SetInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE type, byte amount)
    {
        // Overwrites the counter instead of adding to it.
        m_nInGameHR_MissionByte[(int)type] = amount;
    }

    public void SetInGameHR_Mission(EnumList.eHR_INGAME_MISSION_INT type, int amount)
    {
        m_nInGameHR_MissionInt[(int)type] = amount;
    }

    public byte GetInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE type)
    {
        return m_nInGameHR_MissionByte[(int)type];
    }

    public int GetInGameHR_Mission(EnumList.eHR_INGAME_MISSION_INT type)
    {
        return m_nInGameHR_MissionInt[(int)type];
    }

    /// <summary>
    /// Zeroes the five single-mode counters.
    /// </summary>
    public void ClearInGameSingle_Mission()
    {
        for (int i = 0, nMAX = 5; i < nMAX; ++i)
            m_nInGameSingle_MissionByte[i] = 0;
    }

    public void AddInGameSingle_Mission(EnumList.eSINGLE_INGAME_MISSION_BYTE type)
    {
        // Adds one, with the same byte wrap at 255 as the home-run counters.
        m_nInGameSingle_MissionByte[(int)type]++;
    }

    public byte GetInGameSingle_Mission(EnumList.eSINGLE_INGAME_MISSION_BYTE type)
    {
        return m_nInGameSingle_MissionByte[(int)type];
    }

    public void ClearInGamePVPSingle_Mission()
    {
        // Zeroes the one PVP single counter.
        for (int i = 0, nMAX = 1; i < nMAX; ++i)
            m_nInGamePVPSingle_MissionByte[i] = 0;
    }

    public void AddInGamePVPSingle_Mission(EnumList.ePVPSINGLE_INGAME_MISSION_BYTE type)
    {
        m_nInGamePVPSingle_MissionByte[(int)type]++;
    }

    public byte GetInGamePVPSingle_Mission(EnumList.ePVPSINGLE_INGAME_MISSION_BYTE type)
    {
        return m_nInGamePVPSingle_MissionByte[(int)type];
    }


    /// <summary>
    /// 도전과제 정보 설정하기
    /// </summary>
    /// <param name="index">도전과제 인덱스</param>
    /// <param name="currentValue">도전과제 현재 수치</param>
    public void SerServerInfo(ushort index, int currentValue, bool _check = false)
    {
        // 레벨 유효성 체쿠
        if (index >= m_TotalLevel)
        {
            // m_TotalLevel is 0 before any load, and no ushort is below 0, so every call returns
            // here until LoadAchieves runs. This check also drops the closing placeholder level
            // that LoadAchieves puts at m_TotalLevel.
            return;
        }

        // 요청레벨이 아닌경우 처리 유보
        if (!index.Equals(currentLevel)) { return; }

        // TEST, QA 서버에서만 치트 유효 설정
        if (Game_Setting.Get_Server().Equals(SERVER_TYPE.TEST) || Game_Setting.Get_Server().Equals(SERVER_TYPE.QA))
        {
            // Example: with cheatLevel 5 and currentLevel 3, index 3 goes to EndProgress and shows
            // as finished at once. With currentLevel 5 or 7, the matching index goes through
            // InitAchieve with the server value.
            if (!m_CheatLevel.Equals(-1))
            {
                if (index >= m_CheatLevel)
                {
                    InitAchieve(index, currentValue, _check);
                }
                else
                {
                    // EndProgress checks for a TEST or QA server again on its own, then sets the
                    // current slot to its target.
                    EndProgress();
                }
            }
            else
            {
                InitAchieve(index, currentValue, _check);
            }
        }
        else
        {
            // Live servers ignore m_CheatLevel entirely and always seed the slot from the server
            // value.
            InitAchieve(index, currentValue, _check);
        }
    }

    /// <summary>
    /// 도전 과제 초기화
    /// </summary>
    /// <param name="index">인덱스</param>
    /// <param name="currentValue">현재값</param>
    private void InitAchieve(ushort index, int currentValue, bool _check = false)
    {
        // 요청레벨이 아닌경우 처리 유보
        if (!index.Equals(currentLevel)) { return; }

        // 진행 가능한 도전과제 가져오기
        AchieveInfo achieve = GetCurrentAchieve();

        // 도전과제 정보 없을다면 처리 유보
        if (achieve == null) { return; }
        if (achieve.currentValue != m_CurrentLevel)
        {
            m_IsShownCompEff = false;
        }

        // 전달받은 값 (-1인경우 진행안된 도전과제임)
        achieve.currentValue = currentValue;

        // 현재 진행값이 타겟값 이상인 경우 수치 보정
        if (achieve.currentValue > achieve.targetValue)
        {
            // Example: with target 10, a server value of 15 becomes 10, so later deltas from
            // UpdateProgress start from a finished value and are clamped again.
            achieve.currentValue = achieve.targetValue;
        }

        // 현재 진행값이 -1인 경우 수치 보정
        if (achieve.currentValue < 0)
        {
            // A server value of -1 becomes 0, so comparisons against targetValue never see a
            // negative here.
            achieve.currentValue = 0;
        }

        // With _check set, the current type triggers either a web request or a recount from local
        // data. Types with no case below do nothing more.
        if (_check)
        {
            switch (achieve.type)
            {
                case EnumList.eACHIEVE.BUY_SLOT_SCOUT:
                    Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SCOUTREPORTADDSLOT);
                    break;
                case EnumList.eACHIEVE.SOCIAL_GROUND_UPGRADE:
                    Network_Web.Net_FriendManagement.GetInstance().m_stStadiumInfo.RequestStadiumLevel();
                    break;
                case EnumList.eACHIEVE.BUY_SLOT_PLAYER:
                    // Slot-purchase types pass the local slot count as totalValue with a zero
                    // delta, so UpdateProgress overwrites the stored progress instead of adding to
                    // it.
                    UpdateProgress(EnumList.eACHIEVE.BUY_SLOT_PLAYER, 0, Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot);
                    break;
                case EnumList.eACHIEVE.BUY_SLOT_BAT:
                    UpdateProgress(EnumList.eACHIEVE.BUY_SLOT_BAT, 0, Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
                    break;
                case EnumList.eACHIEVE.BUY_SLOT_FRIENDPOINT:
                    UpdateProgress(EnumList.eACHIEVE.BUY_SLOT_FRIENDPOINT, 0, Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot);
                    break;
                case EnumList.eACHIEVE.BUY_CB_SKILL:
                    Network_Web.Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_BASICINFO();
                    break;
                case EnumList.eACHIEVE.TRY_PLAY_SINGLEYEAR:
                    // The season type passes myYear from the pennant schedule as an absolute
                    // value.
                    UpdateProgress(EnumList.eACHIEVE.TRY_PLAY_SINGLEYEAR, 0, Data_Base.PennantData.GetInstance().m_stSchedule.myYear);
                    break;
                case EnumList.eACHIEVE.GET_CHALLENGE_STAR:
                case EnumList.eACHIEVE.TRY_CHALLENGE_STAGECLEAR:
                case EnumList.eACHIEVE.REACH_CHALLENGE_HOMERUN_STAGE:
                case EnumList.eACHIEVE.REACH_CHALLENGE_SINGLE_STAGE:
                case EnumList.eACHIEVE.REACH_CHALLENGE_BATTLE_STAGE:
                    // All five challenge types share the one basic-info request.
                    Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO);
                    break;
                case EnumList.eACHIEVE.COLLECT_PLAYEREVENT:
                    Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_EVENTPLAYERBOOKLIST);
                    break;
                case EnumList.eACHIEVE.BUY_HR_WEAR:
                    Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_INFO);
                    break;
                case EnumList.eACHIEVE.COLLECT_TEAM_DECK:
                case EnumList.eACHIEVE.COLLECT_STAFF_DECK:
				case EnumList.eACHIEVE.COMPLETE_PLAYER_SET_DECK:
                    // The three deck types recount through CheckSetDeck, which also forwards the
                    // event to the mission systems.
                    CheckSetDeck();
                    break;
                case EnumList.eACHIEVE.TRY_HR_STRENGTHEN1:
                case EnumList.eACHIEVE.TRY_HR_STRENGTHEN2:
                case EnumList.eACHIEVE.TRY_HR_STRENGTHEN3:
                case EnumList.eACHIEVE.TRY_HR_STRENGTHEN4:
					// All four home-run strengthen types share the home-run game-info request.
					Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO);
                    break;
                case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN1:
                case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN2:
                case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN3:
                case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN4:
                case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN5:
                case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN6:
                case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN7:
                case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN8:
                    // The eight battle-skill strengthen types use the same BATTLE_BASICINFO post
                    // as BUY_CB_SKILL.
                    Network_Web.Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_BASICINFO();
                    break;
                case EnumList.eACHIEVE.REACH_TEAM_POWER:
                    // Team power is recalculated through the database from the user's league team.
                    Data_Base.Database.GetInstance().DB_Update_LineUp_TotalRating(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam());
                    break;
            }
        }
    }

    /// <summary>
    /// Re-checks the home-run strengthen achievements. It maps TRY_HR_STRENGTHEN1–4 to batterLevel
    /// indices 0–3 and, once that level reaches the target, passes the level as an absolute value.
    /// Example: for TRY_HR_STRENGTHEN3 with batterLevel[2] = 5 and target 5, it calls
    /// UpdateProgress(type, 0, 5), which completes the slot; a level of 4 reports nothing.
    /// </summary>
    void CheckHomerunSkill()
    {
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.CheckHomerunSkill();
        }

        Data_Base.MissionData.GetInstance().CheckHomerunSkill();

        bool bHomerun = false;
        int idx = 0;
        AchieveInfo achieve = GetCurrentAchieve();
        // The forwarding above has already run, so the mission systems are updated even when no
        // slot matches currentLevel.
        if (achieve == null)
        {
            return;
        }

        switch (achieve.type)
        {
            case EnumList.eACHIEVE.TRY_HR_STRENGTHEN1:
                idx = 0;
                bHomerun = true;
                break;
            case EnumList.eACHIEVE.TRY_HR_STRENGTHEN2:
                idx = 1;
                bHomerun = true;
                break;
            case EnumList.eACHIEVE.TRY_HR_STRENGTHEN3:
                idx = 2;
                bHomerun = true;
                break;
            case EnumList.eACHIEVE.TRY_HR_STRENGTHEN4: 
                idx = 3;
                bHomerun = true;
                break;
            default:
                break;
        }

        // Only levels at or above the target are reported, so a partial level never appears as
        // achievement progress from here.
        if (true == bHomerun && Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[idx] >= achieve.targetValue)
        {
            UpdateProgress(achieve.type, 0, Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[idx]);
        }
    }

    /// <summary>
    /// Same flow as CheckHomerunSkill for battle skills: TRY_CBSKILL_STRENGTHEN1–8 map to
    /// list_typeskilleffect indices 0–7, and a skill level at or above the target is passed as an
    /// absolute value.
    /// </summary>
    void CheckBattleSkill()
    {
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.CheckBattleSkill();
        }

        Data_Base.MissionData.GetInstance().CheckBattleSkill();

        bool bSkill = false;
        int idx = 0;
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return;
        }

        switch (achieve.type)
        {
            case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN1:
                idx = 0;
                bSkill = true;
                break;
            case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN2:
                idx = 1;
                bSkill = true;
                break;
            case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN3:
                idx = 2;
                bSkill = true;
                break;
            case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN4:
                idx = 3;
                bSkill = true;
                break;
            case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN5:
                idx = 4;
                bSkill = true;
                break;
            case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN6:
                idx = 5;
                bSkill = true;
                break;
            case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN7:
                idx = 6;
                bSkill = true;
                break;
            case EnumList.eACHIEVE.TRY_CBSKILL_STRENGTHEN8:
                idx = 7;
                bSkill = true;
                break;
            default:
                break;
        }

        if (true == bSkill)
        {
            // list_typeskilleffect needs at least idx+1 entries, or the lookup throws before the
            // comparison runs.
            if (CB_DataBase.GetInstance().list_typeskilleffect[idx].level >= achieve.targetValue)
            {
                UpdateProgress(achieve.type, 0, CB_DataBase.GetInstance().list_typeskilleffect[idx].level);
            }
        }
    }

    /// <summary>
    /// Returns false as soon as MissionData.Check_AllMissionComplete returns false. Otherwise the
    /// result is true, unless the current slot has the same type and falls short. A currentValue of
    /// 0 or more is compared with the target directly, the default -1 uses the stored progress, and
    /// any other negative leaves the result true. Example: target 10 with currentValue 7 gives
    /// false.
    /// </summary>
    public bool IsClearedMission(EnumList.eACHIEVE type, int currentValue = -1)
    {
        bool result = true;
        if (!Data_Base.MissionData.GetInstance().Check_AllMissionComplete(type, currentValue))
        {
            return false;
        }

        AchieveInfo achieve = GetCurrentAchieve();
        // A different type in the current slot, or no slot at all, leaves the result true.
        if (null != achieve && achieve.type == type)
        {
            if (currentValue >= 0)
            {
                if (achieve.targetValue > currentValue)
                {
                    result = false;
                }
            }
            // 현재 비교요소가 없을시에 현재 수행수치가 미션완료값보다 적을경우 false 리턴
            else if (currentValue == -1)
            {
                if (achieve.targetValue > achieve.currentValue )
                {
                    result = false;
                }
            }            
        }
       
        return result;
    }

    /// <summary>
    /// 진행중인경우 갱신하기
    /// </summary>
    /// <param name="type">업적 타입</param>
    /// <param name="currentValue">플레이어 진행값</param>
    public void UpdateProgress(EnumList.eACHIEVE type, int currentValue, int totalValue = 0)
    {
        // Forwarding happens before every gate below, so the other mission systems see the event
        // even while achievements are locked by the tutorial check or marked all complete.
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.UpdateProgress(type, currentValue, totalValue);
        }

        // TRY_LOGIN is the one type not passed on to MissionData.
        if (!type.Equals(EnumList.eACHIEVE.TRY_LOGIN))
        {
            Data_Base.MissionData.GetInstance().SetMission_Progress((int)type, currentValue, totalValue);
        }
        // Achievements change only after IsTutorial(MENU_TEAM_15) returns true. Before that, the
        // call ends here once the forwarding is done.
        if (!Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_TEAM_15)) return;
        if (isAllComplete) { return; }

        // 진행 가능한 도전과제 가져오기
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null) { return; }

        // 전달받은 타입과 현재 레벨이 동일한 경우에만 갱신
        if (achieve.type.Equals(type))
        {
            // 전달받은 값 + 기존 값
            if (currentValue > 0)
            {
                // A positive currentValue is a delta. Example: stored 8, target 10 and
                // UpdateProgress(type, 3) give 11, which the completion block below clamps to 10
                // while setting cheerGirlState to 1.
                achieve.currentValue += currentValue;
                isAchieveSave = true;
                Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE);
            }
            else
            {
                // With no positive delta, totalValue is an absolute count. For the two
                // consecutive-win types, a totalValue of 0 stores -1 when progress was positive
                // and 0 otherwise. A nonzero totalValue is stored as is.
                if (type.Equals(EnumList.eACHIEVE.TRY_HRBATTLE_CWIN) || type.Equals(EnumList.eACHIEVE.TRY_CB_CWIN))
                {
                    if (totalValue == 0)
                    {
                        if(achieve.currentValue > 0 )
                        {
                            achieve.currentValue = -1;
                        }
                        else
                        {
                            achieve.currentValue = totalValue;
                        }
                    }
                    else
                    {
                        achieve.currentValue = totalValue;
                    }
                }
                else
                {
                    // Other types store totalValue directly, so a lower count can reduce the
                    // stored progress.
                    achieve.currentValue = totalValue;
                }

                // Both branches set isAchieveSave and request the combined save, even when the
                // stored value ends up unchanged.
                isAchieveSave = true;
                Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE);

            }
            // 업적을 달성한 경우 치어걸 캐릭터는 편지를 가져옴
            if (achieve.currentValue >= achieve.targetValue)
            {
                // Clamps any overshoot, so after a completing update the stored value equals the
                // target exactly.
                achieve.currentValue = achieve.targetValue;

                // Moves the letter state from 0 to 1 only. Value 2, set by View_AchieveNotice, is
                // never lowered here, so one completion is announced once.
                if (achieve.cheerGirlState < 1)
                {
                    achieve.cheerGirlState = 1;
                }

                // 도전과제 액티브인 경우 UI 갱신
                if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.MiSSION)
                {
                    MissionPage.GetInstance().InitAchieve();
                }
            }

            // The lobby mini display refreshes for every matching update, complete or not. When no
            // lobby page exists, the refresh is skipped.
            if (null != MainLobbyPage.GetInstance())
            {
                MainLobbyPage.GetInstance().Init_MiniAchieveInfo();
            }
        }
    }

    /// <summary>
    /// 현재 진행 가능한 도전과제 가져오기
    /// </summary>
    /// <returns></returns>
    public AchieveInfo GetCurrentAchieve()
    {
        // Returns the first slot whose level equals m_CurrentLevel, or null when none does (for
        // example, after currentLevel moves past the loaded window). If two slots carry the same
        // level, the earlier one wins.
        foreach (AchieveInfo achieve in m_Achieves)
        {
            // 동일 레벨 반환
            if (!achieve.level.Equals(m_CurrentLevel)) { continue; }
            return achieve;
        }

        return null;
    }

    /// <summary>
    /// MainLobbyPage에서 팝업 편지 메시지 한번만 띄우고 끄도록
    /// </summary>
    /// <returns></returns>
    public bool View_AchieveNotice()
    {
        // Returns true once per completion: state 1 becomes 2, so later calls return false until a
        // reload resets the state to 0 and UpdateProgress completes the slot again.
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return false;
        }

        if (achieve.cheerGirlState.Equals(1))
        {
            achieve.cheerGirlState = 2;
            return true;
        }
        return false;
    }


    /// <summary>
    /// Makes the same check as View_AchieveNotice without consuming the state. It is true only when
    /// the slot is complete, the target is above 0 and the state is 1. A target of 0 is excluded
    /// here, though IsComplete treats 0 &gt;= 0 as complete.
    /// </summary>
    public bool Check_AchieveSuccessView()
    {
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return false;
        }

        if (achieve.currentValue >= achieve.targetValue && achieve.targetValue > 0)
        {
            if (achieve.cheerGirlState.Equals(1))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when stored progress has reached the target; a missing slot gives false. The closing
    /// placeholder from LoadAchieves has target 1 and value 0, so it reports incomplete.
    /// </summary>
    public bool IsComplete()
    {
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return false;
        }

        if (achieve.currentValue >= achieve.targetValue)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// One card acquisition makes up to four UpdateProgress calls, each adding 1: GET_CARD_PLAYER,
    /// the role-specific type, the grade type and the team type. Every call forwards to the mission
    /// systems, but the slot changes only for the call whose type matches the current achievement,
    /// and only that call requests a save.
    /// </summary>
    public void SetAchieve_GetPlayer(EnumList.PLAYER_TYPE _type, int _index)
    {
        EnumList.eCARD_GRADE gradeType = EnumList.eCARD_GRADE.NONE;
        EnumList.eTEAM_DB_INDEX teamType = EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_NONE;
        UpdateProgress(EnumList.eACHIEVE.GET_CARD_PLAYER, 1);

        if (_type == EnumList.PLAYER_TYPE.BATTER)
        {
            Data_Base.BatterInfo info = Data_Base.PlayerData.GetInstance().GetBatterByIndex(_index);
            gradeType = (EnumList.eCARD_GRADE)info.grade;
            teamType = (EnumList.eTEAM_DB_INDEX)info.team;
            UpdateProgress(EnumList.eACHIEVE.GET_CARD_BATTER, 1);
        }
        else if (_type == EnumList.PLAYER_TYPE.PITCHER)
        {
            Data_Base.PitcherInfo info = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(_index);
            gradeType = (EnumList.eCARD_GRADE)info.grade;
            teamType = (EnumList.eTEAM_DB_INDEX)info.team;
            UpdateProgress(EnumList.eACHIEVE.GET_CARD_PITCHER, 1);
        }
        else if (_type == EnumList.PLAYER_TYPE.COACH)
        {
            Data_Base.StaffInfo info = Data_Base.PlayerData.GetInstance().GetStaffByIndex(_index);
            gradeType = (EnumList.eCARD_GRADE)info.grade;
            teamType = (EnumList.eTEAM_DB_INDEX)info.team;
            UpdateProgress(EnumList.eACHIEVE.GET_CARD_COACH, 1);
        }
        else if (_type == EnumList.PLAYER_TYPE.CHEER)
        {
            Data_Base.CheerInfo info = Data_Base.PlayerData.GetInstance().GetCheerByIndex(_index);
            gradeType = (EnumList.eCARD_GRADE)info.grade;
            teamType = (EnumList.eTEAM_DB_INDEX)info.team;
            UpdateProgress(EnumList.eACHIEVE.GET_CARD_CHEER, 1);
        }

        // A _type other than the four roles leaves grade and team at NONE, so neither switch adds
        // anything.
        switch (gradeType)
        {
            case EnumList.eCARD_GRADE.PLATINUM:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_PLATINUM, 1);
                break;
            case EnumList.eCARD_GRADE.LEGEND:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_LEGEND, 1);
                break;
            case EnumList.eCARD_GRADE.ELITE:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_ELITE, 1);
                break;
            case EnumList.eCARD_GRADE.RARE:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_RARE, 1);
                break;
            case EnumList.eCARD_GRADE.SPEACIAL:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_SPECIAL, 1);
                break;
            case EnumList.eCARD_GRADE.NORMAL:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_NORMAL, 1);
                break;
            default:
                break;
        }

        // Team indices without a case add nothing.
        switch (teamType)
        {
            case EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_SAMSUNG:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_SAMSUNG, 1);
                break;
            case EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_DOOSAN:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_DOOSAN, 1);
                break;
            case EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_KIA:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_KIA, 1);
                break;
            case EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_SK:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_SK, 1);
                break;
            case EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_LG:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_LG, 1);
                break;
            case EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_HANHWA:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_HANHWA, 1);
                break;
            case EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_LOTTE:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_LOTTE, 1);
                break;
            case EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_NEXEN:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_NEXEN, 1);
                break;
            case EnumList.eTEAM_DB_INDEX.eTEAM_DB_INDEX_NC:
                UpdateProgress(EnumList.eACHIEVE.GET_CARD_NC, 1);
                break;
        }
    }

    /// <summary>
    /// Maps PushID to SeldeTraPushManager calls. IDs 0, 1 and 2 register slots 0–2, and 3, 4 and 5
    /// cancel those slots. IDs 6 and 8 register slots 3 and 4, and 7 and 9 cancel them. DelaySecond
    /// and Message are used only by the registering IDs.
    /// </summary>
    public void LocalPush(int PushID, int DelaySecond, string Message)
    {


        switch (PushID)
        {
                //존재하지 않는 푸쉬 ID로 호출하면 아무런 동작도 하지않음
            case 0:
                SeldeTraPush.SeldeTraPushManager.GetInstance().RegistLocalPush(0, DelaySecond, Message, 1);
                break;
            case 1:
                SeldeTraPush.SeldeTraPushManager.GetInstance().RegistLocalPush(1, DelaySecond, Message, 1);
                break;
            case 2:
                SeldeTraPush.SeldeTraPushManager.GetInstance().RegistLocalPush(2, DelaySecond, Message, 1);
                break;

            case 3:
                SeldeTraPush.SeldeTraPushManager.GetInstance().CancelRegistedLocalPush(0);
                break;
            case 4:
                SeldeTraPush.SeldeTraPushManager.GetInstance().CancelRegistedLocalPush(1);
                break;
            case 5:
                SeldeTraPush.SeldeTraPushManager.GetInstance().CancelRegistedLocalPush(2);
                break;
            case 6:
                SeldeTraPush.SeldeTraPushManager.GetInstance().RegistLocalPush(3, DelaySecond, Message, 1);
                break;
            case 7:
                SeldeTraPush.SeldeTraPushManager.GetInstance().CancelRegistedLocalPush(3);
                break;
            case 8:
                SeldeTraPush.SeldeTraPushManager.GetInstance().RegistLocalPush(4, DelaySecond, Message, 1);
                break;
            case 9:
                SeldeTraPush.SeldeTraPushManager.GetInstance().CancelRegistedLocalPush(4);
                break;
        }
    }

    /// <summary>
    /// The generic level-up type counts every level-up by one. The grade-specific types count only
    /// when the card grade matches and the second value from Set_CardData has reached the target.
    /// </summary>
    public void PlayerCardLevelUp()
    {
        // Set_CardData fills both entries. Index 0 is read as a card grade, and index 1 is
        // compared with targetValue.
        int[] stPlayerData = new int[2];
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.PlayerCardLevelUp();
        }
        Data_Base.MissionData.GetInstance().PlayerCardLevelUp();

        if (true == isAllComplete) return;

        // 진행 가능한 도전과제 가져오기
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return;
        }

        switch (achieve.type)
        {
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP:
                UpdateProgress(EnumList.eACHIEVE.TRY_PLAYER_LEVELUP, 1);
                break;
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_NORMAL:
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_SPECIAL:
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_RARE:
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_PLATINUM:
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_ELITE:
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_LEGEND:
                Util.Card_Utill.GetInstance().Set_CardData(stPlayerData);

                if (CheckValidGrade(achieve.type, (EnumList.eCARD_GRADE)stPlayerData[0]))
                {
                    if (stPlayerData[1] >= achieve.targetValue)
                    {
                        // Passes the target as a delta, so any earlier progress pushes past the
                        // target and UpdateProgress clamps it. Example: stored 5 and target 30
                        // give 35, stored as 30.
                        UpdateProgress(achieve.type, achieve.targetValue);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The generic type counts every grade-up by one. The grade-specific types count only when
    /// CheckValidGrade pairs the type with the grade passed in, which for grade-up is one step
    /// above the grade named in the type (TRY_PLAYER_GRADEUP_NORMAL matches SPEACIAL).
    /// </summary>
    public void PlayerCardGradeUp(EnumList.eCARD_GRADE grade)
    {
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.PlayerCardGradeUp(grade);
        }
        Data_Base.MissionData.GetInstance().PlayerCardGradeUp(grade);

        if (true == isAllComplete) return;

        // 진행 가능한 도전과제 가져오기
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return;
        }

        switch (achieve.type)
        {
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP:
                UpdateProgress(EnumList.eACHIEVE.TRY_PLAYER_GRADEUP, 1);
                break;
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_NORMAL:
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_SPECIAL:
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_RARE:
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_PLATINUM:
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_ELITE:
                if (CheckValidGrade(achieve.type, grade))
                {
                    UpdateProgress(achieve.type, 1);
                }
                break;
        }
    }

    /// <summary>
    /// Same pairing as grade-up: TRY_PLAYER_EVOLUTION_NORMAL counts for SPEACIAL, and so on up to
    /// ELITE counting for LEGEND.
    /// </summary>
    public void PlayerCardEvolution(EnumList.eCARD_GRADE grade)
    {
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.PlayerCardEvolution(grade);
        }

        Data_Base.MissionData.GetInstance().PlayerCardEvolution(grade);

        if (true == isAllComplete) return;

        // 진행 가능한 도전과제 가져오기
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return;
        }

        switch (achieve.type)
        {
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION:
                UpdateProgress(EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION, 1);
                break;
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_NORMAL:
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_SPECIAL:
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_RARE:
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_PLATINUM:
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_ELITE:
                if (CheckValidGrade(achieve.type, grade))
                {
                    UpdateProgress(achieve.type, 1);
                }
                break;
        }
    }

    /// <summary>
    /// The potential types count only for the grade named in their own type, RARE through LEGEND.
    /// </summary>
    public void PlayerPotential(EnumList.eCARD_GRADE grade)
    {
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.PlayerPotential(grade);
        }
        Data_Base.MissionData.GetInstance().PlayerPotential(grade);

        if (true == isAllComplete) return;

        // 진행 가능한 도전과제 가져오기
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return;
        }

        switch (achieve.type)
        {
            case EnumList.eACHIEVE.TRY_PLAYER_POTENTIAL:
                UpdateProgress(EnumList.eACHIEVE.TRY_PLAYER_POTENTIAL, 1);
                break;
            case EnumList.eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_RARE:
            case EnumList.eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_PLATINUM:
            case EnumList.eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_ELITE:
            case EnumList.eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_LEGEND:
                if (CheckValidGrade(achieve.type, grade))
                {
                    UpdateProgress(achieve.type, 1);
                }
                break;
        }
    }

    /// <summary>
    /// There is no generic case. Only the six grade-specific types count, each for its own grade,
    /// NORMAL through LEGEND.
    /// </summary>
    public void EquipItem(EnumList.eCARD_GRADE grade)
    {
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.EquipItem(grade);
        }

        Data_Base.MissionData.GetInstance().EquipItem(grade);

        if (true == isAllComplete) return;

        // 진행 가능한 도전과제 가져오기
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return;
        }

        switch (achieve.type)
        {
            case EnumList.eACHIEVE.EQUIP_ITEM_NORMAL:
            case EnumList.eACHIEVE.EQUIP_ITEM_SPECIAL:
            case EnumList.eACHIEVE.EQUIP_ITEM_RARE:
            case EnumList.eACHIEVE.EQUIP_ITEM_PLATINUM:
            case EnumList.eACHIEVE.EQUIP_ITEM_ELITE:
            case EnumList.eACHIEVE.EQUIP_ITEM_LEGEND:
                if (CheckValidGrade(achieve.type, grade))
                {
                    UpdateProgress(achieve.type, 1);
                }
                break;
        }
    }

    /// <summary>
    /// Team-change events count for the four grade-specific types, RARE through LEGEND, each
    /// matching its own grade.
    /// </summary>
    public void ChangeTeam(EnumList.eCARD_GRADE grade)
    {
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.ChangeTeam(grade);
        }
        Data_Base.MissionData.GetInstance().ChangeTeam(grade);

        if (true == isAllComplete) return;

        // 진행 가능한 도전과제 가져오기
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return;
        }

        switch (achieve.type)
        {
            case EnumList.eACHIEVE.CHANGE_PLAYER_TEAM_RARE:
            case EnumList.eACHIEVE.CHANGE_PLAYER_TEAM_PLATINUM:
            case EnumList.eACHIEVE.CHANGE_PLAYER_TEAM_ELITE:
            case EnumList.eACHIEVE.CHANGE_PLAYER_TEAM_LEGEND:
                if (CheckValidGrade(achieve.type, grade))
                {
                    UpdateProgress(achieve.type, 1);
                }
                break;
        }
    }

    /// <summary>
    /// Reads the set-deck array of the team at nTeamIdx and reports 1 as an absolute value when the
    /// relevant entry qualifies. When it does not qualify, progress is left as it was, not lowered.
    /// </summary>
    public void CheckSetDeck()
    {
        if (IsNewReturnMissionUser())
        {
            Mission_NewReturnUserMgr.instance.CheckSetDeck();
        }

        Data_Base.MissionData.GetInstance().CheckSetDeck();

        if (true == isAllComplete) return;

        // 진행 가능한 도전과제 가져오기
        AchieveInfo achieve = GetCurrentAchieve();
        if (achieve == null)
        {
            return;
        }

        switch (achieve.type)
        {
            case EnumList.eACHIEVE.COLLECT_TEAM_DECK:
			case EnumList.eACHIEVE.COMPLETE_PLAYER_SET_DECK:
				Data_Base.setDeckInfo[] stSD = Data_Base.PlayerData.GetInstance().m_LeagueTeam[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx].Get_SetDeck();
                // Entry 0 with an idx above 0 counts for both COLLECT_TEAM_DECK and
                // COMPLETE_PLAYER_SET_DECK.
                if (stSD[0].idx > 0)
                {
                    // COMPLETE_PLAYER_SET_DECK shares this branch and reports under the current
                    // achievement's own type, so UpdateProgress matches it.
                    UpdateProgress(achieve.type, 0, 1);
                }
                break;
            case EnumList.eACHIEVE.COLLECT_STAFF_DECK:
                Data_Base.setDeckInfo[] stSD1 = Data_Base.PlayerData.GetInstance().m_LeagueTeam[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx].Get_SetDeck();
                // Entry 1 must have an idx from 400 through 599 to count.
                if (stSD1[1].idx >= 400 && 
                    stSD1[1].idx < 600)
                {
                    UpdateProgress(EnumList.eACHIEVE.COLLECT_STAFF_DECK, 0, 1);
                }
                break;
        }
    }

	/// <summary>
	/// True for userType 1, 2 or 3. The value is read from the singleton instance, not necessarily
	/// from this object.
	/// </summary>
	public bool IsNewReturnMissionUser()
	{
		if( instance.userType == 1 ||
			instance.userType == 2 ||
			instance.userType == 3 )
		{
			return true;
		}
		
		return false;
	}

    /// <summary>
    /// TEST, QA 도전과제 완료 통합 처리
    /// </summary>
    public void EndProgress()
    {
        // Runs only on TEST and QA servers. Unlike UpdateProgress, it sets the value without
        // changing cheerGirlState and without requesting a save.
        if (Game_Setting.Get_Server().Equals(SERVER_TYPE.TEST) || Game_Setting.Get_Server().Equals(SERVER_TYPE.QA))
        {
            // 진행 가능한 도전과제 가져오기
            AchieveInfo achieve = GetCurrentAchieve();
            if (achieve == null) { return; }

            achieve.currentValue = achieve.targetValue;

            // 도전과제 액티브인 경우 UI 갱신
            if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.MiSSION)
            {
                MissionPage.GetInstance().InitAchieve();
            }
        }
    }

    /// <summary>
    /// 도전과제 불러오기
    /// </summary>
    /// <param name="startIdx">시작 인덱스</param>
    private void LoadAchieves(ushort startIdx)
    {
        // 텍스트 에셋 로드
        TextAsset textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset(ACHIEVE_FILE);
        int sIdx = 0;

		// The header is a 2-byte record count. Each record then starts with a 4-byte achieveIndex,
		// a 1-byte flag and a 2-byte level.
		short totalIndex = Util.Utility.GetInstance().ByteToShort(textAsset.bytes, sIdx);
        sIdx += 2;
        m_TotalIndex = (ushort)totalIndex;

        byte recordFlag = 0;
        byte cnt = 0;
        short level = 0;
        string value = string.Empty;
        int valueLength = 0;

        byte cheerGirlState = 0;

        ushort achieveIndex = 0;

        ushort maxIndex = 0;
        // Records whose flag byte is below this limit are counted in maxIndex and read past, and
        // m_TotalLevel later leaves them out.
        int last_AchieveIndex = Data_Base.AchieveData.GetInstance().ACHIEVE_HAVE_DATA_MAX;
        bool bLastable = false;

        // The slots are cleared first, so a slot not refilled below keeps cleared data instead of
        // values from the previous window.
        foreach (AchieveInfo achieve in m_Achieves)
        {
            achieve.Clear();
        }

        // Each record's widths must be consumed exactly. A miscount shifts every later read,
        // because the fields carry no separators.
        for (ushort i = 0; i < totalIndex; i++)
        {
            achieveIndex = (ushort)Util.Utility.GetInstance().ByteToInt(textAsset.bytes, sIdx);
            sIdx += 4;

            recordFlag = textAsset.bytes[sIdx++]; // 식별
			
			level = Util.Utility.GetInstance().ByteToShort(textAsset.bytes, sIdx);
            sIdx += 2;

            bLastable = false;
            if (recordFlag < last_AchieveIndex)
            {
                bLastable = true;
                maxIndex++;
            }

            // 범위 이내에 존재 하는 경우에만 리스트에 추가하고 초과하는경우 스킵함
            if (bLastable || level < startIdx)
            {
                //치어걸 편지 내용
                valueLength = Util.Utility.GetInstance().ByteToShort(textAsset.bytes, sIdx);
                // Flagged records and levels before startIdx are read past without storing
                // anything: two UTF-8 strings, each prefixed by a 2-byte length, then 1+4+2+4+4+1
                // bytes. These are the same widths the fill branch reads.
                sIdx += 2;
                value = Encoding.UTF8.GetString(textAsset.bytes, sIdx, valueLength);
                sIdx += valueLength;

                //도전 타이틀명
                valueLength = Util.Utility.GetInstance().ByteToShort(textAsset.bytes, sIdx);
                sIdx += 2;
                value = Encoding.UTF8.GetString(textAsset.bytes, sIdx, valueLength);
                sIdx += valueLength;

                //도전과제 UI이동 설정 타입
                valueLength = textAsset.bytes[sIdx++];

                //도전과제 목표치
                valueLength = Util.Utility.GetInstance().ByteToInt(textAsset.bytes, sIdx);
                sIdx += 4;

                //도전과제 목표 레벨
                valueLength = Util.Utility.GetInstance().ByteToShort(textAsset.bytes, sIdx);
                sIdx += 2;

                //ItemID OR PlayerID or MyCardID
                valueLength = Util.Utility.GetInstance().ByteToInt(textAsset.bytes, sIdx);
                sIdx += 4;

                //ItemValue OR PlayerGrade or MyCardGrade
                valueLength = Util.Utility.GetInstance().ByteToInt(textAsset.bytes, sIdx);
                sIdx += 4;

                //치어걸 편지 지급상태
                cheerGirlState = textAsset.bytes[sIdx++];
            }
            else
            {
                // 도전과제 정보 초과하는 경우 리스트 클리어
                if (level >= totalIndex)
                {
                    // A level at or above the header count clears slot cnt without moving cnt
                    // forward.
                    m_Achieves[cnt].Clear();
                }
                else if (level >= startIdx + AchieveManager.ACHIEVE_SLOT)
                {
                    // The first record at startIdx + ACHIEVE_SLOT or later ends the scan. Example:
                    // startIdx 4 fills levels 4, 5 and 6 into slots 0–2 and stops at level 7.
                    // Flagged records after the stop are not counted in maxIndex.
                    break;
                }
                else
                {
                    // 범위 이내에 있는 경우 초기화
                    m_Achieves[cnt].index = achieveIndex;
                    // Slots fill in record order, so at most three records may land in the window;
                    // a fourth would index past the list.
                    m_Achieves[cnt].level = (ushort)level;

                    //치어걸 편지 내용
                    valueLength = Util.Utility.GetInstance().ByteToShort(textAsset.bytes, sIdx);
                    sIdx += 2;
                    m_Achieves[cnt].title = Encoding.UTF8.GetString(textAsset.bytes, sIdx, valueLength);
                    sIdx += valueLength;

                    //도전 타이틀명
                    valueLength = Util.Utility.GetInstance().ByteToShort(textAsset.bytes, sIdx);
                    sIdx += 2;
                    m_Achieves[cnt].description = Encoding.UTF8.GetString(textAsset.bytes, sIdx, valueLength);
                    sIdx += valueLength;
                    // Turns each two-character backslash-n sequence from the table into a real
                    // line break for display.
                    m_Achieves[cnt].description = m_Achieves[cnt].description.Replace("\\n", "\n");

                    //도전과제 UI이동 설정 타입
                    m_Achieves[cnt].type = (EnumList.eACHIEVE)textAsset.bytes[sIdx++];

                    //도전과제 목표치
                    m_Achieves[cnt].targetValue = Util.Utility.GetInstance().ByteToInt(textAsset.bytes, sIdx);
                    sIdx += 4;

                    // Records whose achieveIndex is below currentLevel start at their target; the
                    // rest start at 0 until SerServerInfo supplies the server value.
                    if (achieveIndex < this.currentLevel) m_Achieves[cnt].currentValue = m_Achieves[cnt].targetValue; // 이미 클리어 한 경우
                    else m_Achieves[cnt].currentValue = 0;                           // 진행되지 않은 도전과제인 경우

                    //ItemID OR PlayerID or MyCardID
                    m_Achieves[cnt].rewardType = (EnumList.eREWARD_TYPE)Util.Utility.GetInstance().ByteToShort(textAsset.bytes, sIdx);
                    // The reward type is read as 2 bytes, while the reward value and reward count
                    // after it take 4 bytes each.
                    sIdx += 2;

                    //ItemValue OR PlayerGrade or MyCardGrade
                    m_Achieves[cnt].rewardValue = Util.Utility.GetInstance().ByteToInt(textAsset.bytes, sIdx);
                    sIdx += 4;
					
					//ItemCount
                    m_Achieves[cnt].rewardCount = Util.Utility.GetInstance().ByteToInt(textAsset.bytes, sIdx);
                    sIdx += 4;

                    //치어걸 편지 지급상태
                    m_Achieves[cnt].cheerGirlState = 0;

                    //도전과제 바로가기 버튼 종류타입
                    m_Achieves[cnt].shortcutType = textAsset.bytes[sIdx++];

                    //리스트 인덱스 증가
                    cnt++;
                }
            }
        }

        // 마지막 레벨 체크
        m_TotalLevel = (ushort)(m_TotalIndex - maxIndex);
        // Example: 120 records with 20 flagged give m_TotalLevel 100, and at currentLevel 100 slot
        // 0 becomes the closing placeholder below.
        if (m_CurrentLevel >= m_TotalLevel)
        {
            // The placeholder gets level m_TotalLevel, so GetCurrentAchieve finds it only when
            // currentLevel equals m_TotalLevel exactly. Type MAX matches none of the progress
            // events, and target 1 with value 0 keeps IsComplete false.
            m_Achieves[0].index = (ushort)(m_TotalLevel + 1);
            m_Achieves[0].level = m_TotalLevel;

			// Title and description come from the text resource table, not from the binary asset.
			m_Achieves[0].title = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text34");
			m_Achieves[0].description = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text35");

            m_Achieves[0].type = EnumList.eACHIEVE.MAX;
            m_Achieves[0].targetValue = 1;
            m_Achieves[0].currentValue = 0;

            m_Achieves[0].rewardType = EnumList.eREWARD_TYPE.eREWARD_TYPE_GUNY;
            m_Achieves[0].rewardValue = 0;
			m_Achieves[0].rewardCount = 0;
			
            m_Achieves[0].shortcutType = 0;
        }
    }

    /// <summary>
    /// Pairs each grade-specific achievement type with the card grade that counts for it. Level-up,
    /// potential, equip and team-change types need the grade in their own name. Grade-up and
    /// evolution types need the next grade in the order NORMAL, SPEACIAL, RARE, PLATINUM, ELITE,
    /// LEGEND. Any other type returns false.
    /// </summary>
    public bool CheckValidGrade(EnumList.eACHIEVE type, EnumList.eCARD_GRADE grade)
    {
        bool result = false;

        switch (type)
        {
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_NORMAL:               if (grade.Equals(EnumList.eCARD_GRADE.NORMAL))       result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_SPECIAL:              if (grade.Equals(EnumList.eCARD_GRADE.SPEACIAL))     result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_RARE:                 if (grade.Equals(EnumList.eCARD_GRADE.RARE))         result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_PLATINUM:             if (grade.Equals(EnumList.eCARD_GRADE.PLATINUM))     result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_ELITE:                if (grade.Equals(EnumList.eCARD_GRADE.ELITE))        result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_LEGEND:               if (grade.Equals(EnumList.eCARD_GRADE.LEGEND))       result = true; break;
            // From here through the evolution rows, each type is paired with the grade one step
            // above its name.
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_NORMAL:               if (grade.Equals(EnumList.eCARD_GRADE.SPEACIAL))     result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_SPECIAL:              if (grade.Equals(EnumList.eCARD_GRADE.RARE))         result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_RARE:                 if (grade.Equals(EnumList.eCARD_GRADE.PLATINUM))     result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_PLATINUM:             if (grade.Equals(EnumList.eCARD_GRADE.ELITE))        result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_GRADEUP_ELITE:                if (grade.Equals(EnumList.eCARD_GRADE.LEGEND))       result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_NORMAL:             if (grade.Equals(EnumList.eCARD_GRADE.SPEACIAL))     result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_SPECIAL:            if (grade.Equals(EnumList.eCARD_GRADE.RARE))         result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_RARE:               if (grade.Equals(EnumList.eCARD_GRADE.PLATINUM))     result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_PLATINUM:           if (grade.Equals(EnumList.eCARD_GRADE.ELITE))        result = true; break;
            case EnumList.eACHIEVE.TRY_PLAYER_EVOLUTION_ELITE:              if (grade.Equals(EnumList.eCARD_GRADE.LEGEND))       result = true; break;
            // From here on, each type is paired with the grade in its own name again.
            case EnumList.eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_RARE:         if (grade.Equals(EnumList.eCARD_GRADE.RARE))         result = true; break;
            case EnumList.eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_PLATINUM:     if (grade.Equals(EnumList.eCARD_GRADE.PLATINUM))     result = true; break;
            case EnumList.eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_ELITE:        if (grade.Equals(EnumList.eCARD_GRADE.ELITE))        result = true; break;
            case EnumList.eACHIEVE.ACTIVE_PLAYER_POTENTIALITY_LEGEND:       if (grade.Equals(EnumList.eCARD_GRADE.LEGEND))       result = true; break;
            case EnumList.eACHIEVE.EQUIP_ITEM_NORMAL:                       if (grade.Equals(EnumList.eCARD_GRADE.NORMAL))       result = true; break;
            case EnumList.eACHIEVE.EQUIP_ITEM_SPECIAL:                      if (grade.Equals(EnumList.eCARD_GRADE.SPEACIAL))     result = true; break;
            case EnumList.eACHIEVE.EQUIP_ITEM_RARE:                         if (grade.Equals(EnumList.eCARD_GRADE.RARE))         result = true; break;
            case EnumList.eACHIEVE.EQUIP_ITEM_PLATINUM:                     if (grade.Equals(EnumList.eCARD_GRADE.PLATINUM))     result = true; break;
            case EnumList.eACHIEVE.EQUIP_ITEM_ELITE:                        if (grade.Equals(EnumList.eCARD_GRADE.ELITE))        result = true; break;
            case EnumList.eACHIEVE.EQUIP_ITEM_LEGEND:                       if (grade.Equals(EnumList.eCARD_GRADE.LEGEND))       result = true; break;
            case EnumList.eACHIEVE.CHANGE_PLAYER_TEAM_RARE:                 if (grade.Equals(EnumList.eCARD_GRADE.RARE))         result = true; break;
            case EnumList.eACHIEVE.CHANGE_PLAYER_TEAM_PLATINUM:             if (grade.Equals(EnumList.eCARD_GRADE.PLATINUM))     result = true; break;
            case EnumList.eACHIEVE.CHANGE_PLAYER_TEAM_ELITE:                if (grade.Equals(EnumList.eCARD_GRADE.ELITE))        result = true; break;
            case EnumList.eACHIEVE.CHANGE_PLAYER_TEAM_LEGEND:               if (grade.Equals(EnumList.eCARD_GRADE.LEGEND))       result = true; break;
            default:
                break;
        }

        return result;
    }

    /// <summary>
    /// Levels 1–6 add one to the matching COLLECT_EQUIPMENT_GRADE type through UpdateProgress;
    /// other levels are ignored.
    /// </summary>
    public void CollectEquipment(int level)
    {
        switch (level)
        {
            case 1:
                UpdateProgress(EnumList.eACHIEVE.COLLECT_EQUIPMENT_GRADE1, 1, 0);
                break;
            case 2:
                UpdateProgress(EnumList.eACHIEVE.COLLECT_EQUIPMENT_GRADE2, 1, 0);
                break;
            case 3:
                UpdateProgress(EnumList.eACHIEVE.COLLECT_EQUIPMENT_GRADE3, 1, 0);
                break;
            case 4:
                UpdateProgress(EnumList.eACHIEVE.COLLECT_EQUIPMENT_GRADE4, 1, 0);
                break;
            case 5:
                UpdateProgress(EnumList.eACHIEVE.COLLECT_EQUIPMENT_GRADE5, 1, 0);
                break;
            case 6:
                UpdateProgress(EnumList.eACHIEVE.COLLECT_EQUIPMENT_GRADE6, 1, 0);
                break;
            default:
                break;
        }
    }
}
