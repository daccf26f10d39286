/*
 * Runs the in-match layer of a two-player home-run battle, with index 0 for the local player and 1
 * for the opponent throughout. It keeps both totals, animates the gauges and labels toward them,
 * and plays item effects for either side. Score changes go through Set_TotalScoreList, which
 * writes HRBattleManager, appends history snapshots and starts the gauge animation. Offline,
 * Update drives a simulated opponent that rolls a score with Get_AiScore every couple of seconds,
 * sometimes picks an item, and feeds both through Plus_NowItemNScoreOffLine like any other score
 * event. Online, local score events are queued in battleScoreList and sent by position, while
 * opponent totals, items and the result arrive through the CallBack_ methods. Item use is split in
 * two: a Use_HBItem* method stores the id and schedules the effect by method name, and the effect
 * then schedules Finish/UnLock/Init callbacks about 2.8–3 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Network;
using Data_Base;
using Network_Web;
using EnumList;
using GameManager;
using Util;

/// <summary>
/// Lazily found singleton panel. Show_HRBattle resets all per-match state, and GetInstance either
/// finds the live panel or builds it from the asset bundle.
/// </summary>
public class HRBattleOnline_Game : MonoBehaviour
{
    [HideInInspector]
    public int battleSendCnt;
    /// <summary>
    /// One entry per local score event, holding the score delta and item id (-1 when none) written
    /// through Utility.G_SetInt. Entries are only appended, so their position is the send index.
    /// </summary>
    [HideInInspector] public List<HRScoreList> battleScoreList = new List<HRScoreList>();
    /// <summary>
    /// Snapshot of the local total taken after every Set_TotalScoreList call, starting with the
    /// value Init_TotalScoreList seeds. Both history lists are appended together, so they always
    /// have the same length.
    /// </summary>
    [HideInInspector] public List<int> battleTMyScoreList = new List<int>();
    [HideInInspector] public List<int> battleTOtherScoreList = new List<int>();

    /// <summary>
    /// Per-player UI arrays indexed by player: 0 is the local player, whose nickname and profile
    /// picture are filled in HRBattle_Initialize, and 1 is the opponent.
    /// </summary>
    public UIProgressBar[] m_scoregauge;
    public UITexture[] m_picture;
    public UILabel[] m_nickname;
    public UILabel[] m_socrelabel;

    /// <summary>
    /// Indexed by the player an item hits: [0] shows attacks landing on the local player, and [1]
    /// shows the local player's items landing on the opponent. Each slot's TweenScale is cached
    /// once in m_useitemtween.
    /// </summary>
    public UISprite[] m_useitemsprite;
    TweenScale[] m_useitemtween;

    /// <summary>
    /// Gauge effects used by Active_UseItemPaticle with indices 0, 1 and 2: 0 (lower) and 2 (upper)
    /// for the local player's items, and 1 for the opponent's. Finish_Other_UseItem turns off 0 and
    /// Finish_My_UseItem turns off 1.
    /// </summary>
    public GameObject[] m_gaugepaticle;
    /// <summary>
    /// Fifteen effect objects looked up by child name in HRBattle_Initialize and indexed by item
    /// id, so Set_Itemparticle(id) plays the effect for that item. Entry 14 is the "nothing to
    /// take" effect.
    /// </summary>
    GameObject[] m_itempaticle;

    /// <summary>
    /// Rest positions of the score gauges, captured once by Init_ShakGauge. Shaking adds a random
    /// offset to these, and stopping snaps the gauge back to them.
    /// </summary>
    Vector3[] m_gaugebasicpos;

    #region 아이템 슬롯
    public UISprite[] m_slot_useitem;
    /// <summary>
    /// Item id held by each of the two button slots, read by CallBack_UseItemBtn with the button's
    /// name as the index.
    /// </summary>
    int[] m_slot_useitem_idx = new int[2];
    #endregion

    //----------------------------

    [HideInInspector] public bool m_OnlineScoreSendReady = true; // 스코어 중복보냄을 방지하기위한 초기값조정
    /// <summary>
    /// Set by CallBack_GameEnd and cleared by HRBattle_Initialize. While it is true, both
    /// Plus_NowItemNScore* methods drop every score event and Send_BattleScore() sends nothing.
    /// </summary>
    [HideInInspector] public bool m_OnlineGameEnd;

    /// <summary>
    /// Overlay showing an item's effect on the opponent's side. If the inspector leaves it empty,
    /// HRBattle_Initialize finds it by scene object name.
    /// </summary>
    public HRBattleOnline_OtherView m_otehrview;

    //----------------------------

    public HRBattleOnline_Game() { }
    
    /// <summary>
    /// Cached instance. It matters because FindObjectOfType only returns active objects, and the
    /// panel is hidden right after creation.
    /// </summary>
    static HRBattleOnline_Game pInstance = null;
        
    /// <summary>
    /// Id of the most recent item the opponent used. It is overwritten by each Use_HBItem* call for
    /// player 1 and also drives ReturnAttack.
    /// </summary>
    public int GetOtherItemIdx()
    {
        return m_otheritemindex;
    }
    
    // ai
    float m_offlinedelaytime;
    /// <summary>
    /// Seconds between simulated opponent swings, set from the opponent's card grade by
    /// Init_AiTimeValue.
    /// </summary>
    float m_offlinedelayMaxtime;
    /// <summary>
    /// Item ids stored at use time and read later by the delayed effect methods. If a second item
    /// on the same side arrives before the delay elapses, both pending calls apply the newer id.
    /// </summary>
    int m_myitemindex;
    int m_myApplyValue; // 아이템 적용 수치    
    int m_otheritemindex;
    int m_otherApplyValue; // 아이템 적용 수치    
    /// <summary>
    /// Simulated opponent swings since it last picked an item. An item becomes possible only after
    /// it exceeds item_active_min, and picking one resets it to 0.
    /// </summary>
    int m_otheruseCnt;

    // 온라인게임모드용
    [HideInInspector]
    public bool m_ballFastBall;

    // 히든볼
    bool m_bHiddenBallMode;
    public bool isHiddenBallMode { get { return m_bHiddenBallMode; } }

    /// <summary>
    /// Number of PlusHiddenBallCount calls since hidden-ball mode was switched on. Reaching 2
    /// switches the mode off again.
    /// </summary>
    byte m_HiddenBallCount;

    // new ai
    Data_Base.Database.ST_HOMERUNAI m_homerunai;

    // viewscore
    int[] m_viewScore;
    /// <summary>
    /// Target totals for the gauges. m_viewScore is what is currently displayed, and
    /// m_isUpdateScore marks which side is still animating toward its target.
    /// </summary>
    int[] m_currentScore;
    bool[] m_isUpdateScore;
    /// <summary>
    /// Cleared per match and set when Update detects the offline score limit.
    /// </summary>
    bool m_isSendGameEnd;

    /// <summary>
    /// RealTime stamps used by OnApplicationPause to measure how long an offline match stayed in
    /// the background.
    /// </summary>
    float m_StartTime;
    float m_EndTime;

    /// <summary>
    /// Guards the one-time lookup of the item effect objects across repeated matches.
    /// </summary>
    bool m_bInitParticle;

    byte m_AirshipHitCount;
    /// <summary>
    /// Per-match counter, reset to 0 by HRBattle_Initialize and otherwise changed only from outside
    /// through this property.
    /// </summary>
    public byte airshipHitCount { get { return m_AirshipHitCount; } set { m_AirshipHitCount = value; } }

    bool m_IsEndPVP;
    /// <summary>
    /// Once set true from outside, the delayed item methods and their Finish_/UnLock callbacks
    /// return at once, so Invokes still pending when a match ends do nothing.
    /// </summary>
    public bool isEndPVP { set { m_IsEndPVP = value; } }

    /// <summary>
    /// Resolution runs in three steps: the cached static, then an active instance in the scene, and
    /// finally a new instance from the "g_game/" asset bundle prefab.
    /// </summary>
    public static HRBattleOnline_Game GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = FindObjectOfType(typeof(HRBattleOnline_Game)) as HRBattleOnline_Game;
            if (pInstance == null)
            {
                // 가비지 Hiddeflags로인해 파괴하면서 다시생성됨              
                pInstance = ObjectTools.CreatePrefabs_AssetBundle("Panel_Homerun", "g_game/", "HRBattleOnline_Game", null).GetComponent<HRBattleOnline_Game>();
                // A freshly created panel is hidden right away, which also stops its Update. It
                // stays idle until Show_HRBattle activates it and runs HRBattle_Initialize.
                pInstance.Hide_HrBattle(); // 에러잡을겸해서 다른곳에서는 같은함수사용

            }
        }
        return pInstance;
    }

    /// <summary>
    /// Clearing the static lets the next GetInstance search or create again instead of returning a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        if (pInstance != null)
        {
            pInstance = null;
        }
    }

    public void Show_HRBattle()
    {
        // The object must be active before initializing, because HRBattle_Initialize calls
        // StartCoroutine, which Unity refuses on an inactive GameObject.
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        HRBattle_Initialize();
    }

    public void Hide_HrBattle()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The indicator is always told about the pause, and a true result from PauseTimeCheck skips
    /// the rest. Offline only, a resume more than 10 seconds after the pause ends the match. For
    /// example, pausing at 100.0 and resuming at 112.5 gives 12.5 &gt; 10, so Set_GameConnectEnd
    /// runs.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
		Indicator.GetInstance().setOnApplicationPause(pauseStatus);                
		Indicator.GetInstance().setMainVisible(false);                
        if( Utility.GetInstance().PauseTimeCheck(pauseStatus) ) return;
        
        if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            if (pauseStatus)
            {
                m_StartTime = RealTime.time;                
                m_EndTime = m_StartTime;
            }
            else
            {
                m_EndTime = RealTime.time;
                
                if (m_EndTime - m_StartTime > 10.0f)
                {                    
                    Set_GameConnectEnd();
                }                
            }
        }
    }

    public void HRBattle_Initialize()
    {
        // Per-match reset. The order matters because later steps read state set by earlier ones,
        // such as the tween cache and effect array needed before Init_ItemPaticle.
        m_AirshipHitCount = 0; // 에어쉽

        if (m_otehrview == null)
            m_otehrview = GameObject.Find("10_other_view").GetComponent<HRBattleOnline_OtherView>();

        // The opponent overlay starts hidden. Item effects show it later through Show_OtherView.
        m_otehrview.gameObject.SetActive(false);

        Init_ViewSocre();

        Init_HrGamePaticle();

        // Zeroes both totals in HRBattleManager and clears the send queue and both histories, then
        // seeds each history with 0.
        Init_TotalScoreList(0);

        Set_BattleCnt(0);

        // 닉네임        
        m_nickname[0].text = CNetworkManager.GetInstance().Get_nickname();
        m_nickname[1].text = CNetworkManager.GetInstance().m_BattleJoin.strNickName;

        // 사진        
        string strURL = Net_Data.GetInstance().m_nLoginData.profile_url;

        // Uses a cached texture from PicturePool if there is one. Otherwise it shows the empty
        // placeholder and starts a download coroutine that swaps the real picture in when loading
        // ends.
        m_picture[0].mainTexture = PicturePool.GetInstance().GetRoadTexture( strURL );
        if( m_picture[0].mainTexture == null )
        {
            m_picture[0].mainTexture = PicturePool.GetInstance().GetEmptyTexture();            
            StartCoroutine( DownloadKakaoImage(strURL, m_picture[0]) );
        }

        if( Director.MenuDirector.GetInstance().m_bChallengeMode)
        {
            if (CNetworkManager.GetInstance().isChallengeHomerunBattle)
            {
                // In a challenge home-run battle the opponent's strPictureUrl holds a team logo
                // number, not a URL. int.Parse throws a FormatException if the string is not
                // numeric.
                m_picture[1].mainTexture = CB_Util.GetInstance().Get_UITeamLogoTexture(int.Parse(CNetworkManager.GetInstance().m_BattleJoin.strPictureUrl));
            }
            else
            {
                strURL = CNetworkManager.GetInstance().m_BattleJoin.strPictureUrl;
                m_picture[1].mainTexture = PicturePool.GetInstance().GetRoadTexture(strURL);
            }
        }
        else
        {
            strURL = CNetworkManager.GetInstance().m_BattleJoin.strPictureUrl;
            m_picture[1].mainTexture = PicturePool.GetInstance().GetRoadTexture(strURL);
        }

        if( m_picture[1].mainTexture == null )
        {
            m_picture[1].mainTexture = PicturePool.GetInstance().GetEmptyTexture();
            StartCoroutine( DownloadKakaoImage(strURL, m_picture[1]) );
        }        

        //스코어
        m_isSendGameEnd = false;
        Init_AiTimeValue();
        Init_AiValue();

        // Tweens are cached only on the first match. The sprites start invisible (alpha 0) and are
        // made visible only while an item effect plays.
        if (m_useitemtween == null)
        {
            m_useitemtween = new TweenScale[m_useitemsprite.Length];
            for (int i = 0; i < m_useitemsprite.Length; i++)
            {
                m_useitemtween[i] = m_useitemsprite[i].GetComponent<TweenScale>();
                m_useitemsprite[i].alpha = 0;
            }
        }

        m_OnlineGameEnd = false;
        m_OnlineScoreSendReady = true;

        // Child lookups run once per component lifetime. Slots 0 and 1 both resolve to the same
        // effect object.
        if (!m_bInitParticle && m_itempaticle == null)
        {
            m_itempaticle = new GameObject[15];
            // 선택맨뒤 Paticle_Attack     메지시공격, 타격불가                         
            m_itempaticle[0] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_5000", true);
            m_itempaticle[1] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_5000", true);   // 집중력강화
            m_itempaticle[2] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_FeverComboReset01", true); // 콤보 5연속 BREAK
            m_itempaticle[3] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_Camerashake01", true); // 카메라 흔들기
            m_itempaticle[4] = ObjectTools.findChild(gameObject, "Uifx_HB_ScreenObstruction01", true); // hbline
            m_itempaticle[5] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_Magu01", true); // 헬퍼 붉은 방해음악                        
            m_itempaticle[6] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_Camera01", true); // 월드시점변경
            m_itempaticle[7] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_Plus01", true); // 포인트            
            m_itempaticle[8] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_Minus10000_01", true); // 나의포인트                        
            m_itempaticle[9] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_ItemTakeaway01", true); // 아이템 뺏기                        
            m_itempaticle[10] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_MaguOutbreak01", true); // 방해우세 그래서 잘못된 목적의 홈런
            m_itempaticle[11] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_AttackDefence01", true); // 공격방어
            m_itempaticle[12] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_AttackReflect01", true); //공격반사            
            m_itempaticle[13] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_Minus10000_02", true); // 상대포인트 감소
            m_itempaticle[14] = ObjectTools.findChild(gameObject, "Uifx_BT_Skill_NoItem01", true); // 도둑질할 아이템없음

            m_bInitParticle = true;
        }
        // Turns off every item effect and clears the fast-ball flag, so nothing carries over from
        // the previous match.
        Init_ItemPaticle();

        //
        m_homerunai.Clear(); // AI 초기화
        HRBattleManager hrmanager = HRBattleManager.GetInstance();

        // Provisional result: winner id 0 and a win flag, kept until CallBack_GameEnd writes the
        // real outcome.
        if (hrmanager != null)
        {
            hrmanager.m_battlewinid = 0; // 배틀매칭이 없다.. -> 따라서 이겻다 혹은 졌다 없음
            hrmanager.m_isbattlewinlose = true; // 매칭부재시 이겻다고 처리해주어 낙관적인 마음으로(?)
            hrmanager.hrFinalBall.Active_FinalBall(false);
            hrmanager.hrItemSlot.Initialize();
        }

        m_IsEndPVP = false;
    }

    //
    void Init_AiTimeValue()
    {
        // Restarts the opponent's swing timer and chooses its interval from the card grade. NONE,
        // NORMAL, SPEACIAL and any unlisted grade get 2.5 s, RARE and PLATINUM get 2.4 s, and
        // ELITE, CHANGEABLE, PROMOTION and LEGEND get 2.3 s. Update calls it after every swing, so
        // the interval is re-read each time.
        m_offlinedelaytime = 0;
        eCARD_GRADE ncardgread = (eCARD_GRADE)CB_Util.GetInstance().Get_PlayerGread(CNetworkManager.GetInstance().m_BattleJoin.ncardindex);

        switch (ncardgread)
        {
            default:
            case eCARD_GRADE.NONE:
            case eCARD_GRADE.NORMAL:
            case eCARD_GRADE.SPEACIAL:
                m_offlinedelayMaxtime = 2.5f;
                break;

            case eCARD_GRADE.ELITE:
            case eCARD_GRADE.CHANGEABLE:
            case eCARD_GRADE.PROMOTION:
            case eCARD_GRADE.LEGEND:
                m_offlinedelayMaxtime = 2.3f;
                break;

            case eCARD_GRADE.RARE:
            case eCARD_GRADE.PLATINUM:
                m_offlinedelayMaxtime = 2.4f;
                break;
        }

    }
    /// <summary>
    /// Resets the simulated opponent between matches: no combo, no fever and no forced-miss swings.
    /// </summary>
    void Init_AiValue()
    {
        m_homerunai.aiCombo = 0;
        Init_AiTimeValue();
        Init_AiFiver(false);
        Init_AiUserItem(false);
    }
    /// <summary>
    /// Arming fever sets a counter of 3. Get_AiScore decrements it on every swing and doubles the
    /// score while it stays at 0 or above, so the swing that arms it plus the next two are doubled.
    /// The fourth swing drops it to -1 and turns fever off without doubling.
    /// </summary>
    void Init_AiFiver(bool _isActive)
    {
        if (_isActive)
        {
            m_homerunai.isaiFiver = true;
            m_homerunai.aiFiverCnt = 3; // 3회
        }
        else
        {
            m_homerunai.isaiFiver = false;
            m_homerunai.aiFiverCnt = 0;
        }
    }
    /// <summary>
    /// Number of upcoming simulated swings that get a chance to be forced into a miss. It is set to
    /// 2 whenever the local player's item hits the opponent.
    /// </summary>
    void Init_AiUserItem( bool _isActive )
    {
        if( _isActive )
            m_homerunai.aiUserItemCnt = 2;      // 2회
        else
            m_homerunai.aiUserItemCnt = 0;      
    }
    /// <summary>
    /// Rolls one simulated swing. The outcome is 0–2 for hit grades and 3 for a miss, chosen by
    /// comparing a roll in 0..100 inclusive against rising thresholds. For a NORMAL card with combo
    /// 0: p0 = 60, p1 = 60 + 40/2 = 80, p2 = 80 + (int)(20 × 0.7) = 94, p3 = 100. Rolls 0–59 give
    /// 0, 60–79 give 1, 80–93 give 2, and 94–100 give 3.
    /// </summary>
    int Get_AiScore()
    {
        int totalscore = 0, comboscore = 0, state = 0;

        int randscore = 100; // 100퍼

        int random = UnityEngine.Random.Range(0, randscore + 1); // 정확하게 하려면 +1 이 필요        
        eCARD_GRADE ncardgread = (eCARD_GRADE)CB_Util.GetInstance().Get_PlayerGread(CNetworkManager.GetInstance().m_BattleJoin.ncardindex);

        // The base threshold for outcome 0 depends on the opponent's card grade: 60, 70 or 65.
        switch (ncardgread)
        {
            default:          
            case eCARD_GRADE.NONE:
            case eCARD_GRADE.NORMAL:
            case eCARD_GRADE.SPEACIAL:
                 m_homerunai.aiPerBasic[0] = 60;
                break;

            case eCARD_GRADE.ELITE:
            case eCARD_GRADE.CHANGEABLE:
            case eCARD_GRADE.PROMOTION:
            case eCARD_GRADE.LEGEND:
                 m_homerunai.aiPerBasic[0] = 70;
                break;

            case eCARD_GRADE.RARE:
            case eCARD_GRADE.PLATINUM:
                 m_homerunai.aiPerBasic[0] = 65;
                break;
        }

        // Each combo step subtracts aicombostatevlaue from the base threshold. Each later
        // threshold takes a share of the remaining range up to randscore, so the four thresholds
        // never decrease.
        m_homerunai.aiPercent[0] = m_homerunai.aiPerBasic[0] - m_homerunai.aiCombo * m_homerunai.aicombostatevlaue;
        m_homerunai.aiPercent[1] = m_homerunai.aiPercent[0] + (randscore - m_homerunai.aiPercent[0]) / 2f;
        m_homerunai.aiPercent[2] = m_homerunai.aiPercent[1] + (int)((randscore - m_homerunai.aiPercent[1]) * 0.7f);
        m_homerunai.aiPercent[3] = randscore;       

        // A roll of exactly 100 passes no threshold, because the comparison is strict, and so
        // stays a miss.
        state = 3; // miss default                                
        for (int i = 0; i < m_homerunai.aiPercent.Length; i++)
        {
            if (random < m_homerunai.aiPercent[i])
            {
                state = i;
                break;
            }
        }

        // 플레이어 아이템 2회 사용가능
        if (m_homerunai.aiUserItemCnt > 0)
        {
            // While forced-miss swings remain, a second roll below 100 × aiuseritemvlaue turns the
            // outcome into a miss. The counter drops on every such swing whether or not the miss
            // is forced.
            random = UnityEngine.Random.Range(0, randscore + 1); // 정확하게 하려면 +1 이 필요
            if (random < (randscore * m_homerunai.aiuseritemvlaue))
                state = 3;

            m_homerunai.aiUserItemCnt--;
        }
        
        m_homerunai.aiState = state;

        if(m_homerunai.aiState < 3)
        {                        
            // Combo bonus per step grows by 10 for each point of hr_pvp_cwin and is capped at 350.
            // With the cap in effect, the third hit in a row adds (3 − 1) × 350 = 700 to the
            // outcome's base score.
            int combovalue = m_homerunai.aicomboscorevlaue + Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_cwin * 10;

            if (combovalue > 350)
                combovalue = 350;

            m_homerunai.aiCombo++;
            comboscore = (m_homerunai.aiCombo - 1) * combovalue;
        }
        else
        {
            m_homerunai.aiCombo = 0; // result miss...                
            comboscore = 0;
        }

        // A miss still adds aiscore[3], the table entry for outcome 3, but with no combo bonus,
        // because the combo was reset above.
        totalscore = m_homerunai.aiscore[m_homerunai.aiState] + comboscore;

        // cri
        random = UnityEngine.Random.Range(0, randscore + 1);
        // A critical roll below 100 × aicriticalvlaue doubles the total. Fever can double it again
        // afterwards, up to four times the pre-critical value.
        if (random < (randscore * m_homerunai.aicriticalvlaue))
        {
            totalscore *= 2;
        }

        // fiver
        if (m_homerunai.aiCombo >= 5 && !m_homerunai.isaiFiver)
        {
            Init_AiFiver(true);
        }

        if (m_homerunai.isaiFiver)
        {
            m_homerunai.aiFiverCnt--;
            if (m_homerunai.aiFiverCnt < 0)
            {
                Init_AiFiver(false);
            }
            else
            {
                totalscore *= 2;
            }
        }

        return totalscore;
    }
    /// <summary>
    /// _combocnt is not read. Each call adds exactly one to the simulated combo.
    /// </summary>
    void Plus_AiValue( int _combocnt )
    {
        // combo만 든다
        m_homerunai.aiCombo++;
    }

    void Update()
    {
        // The simulated opponent only acts during offline play. Score animation and gauge shaking
        // below run every frame in all modes.
        if (HRBattleManager.GetInstance().Get_MainState() == HR_STATE.HR_STATE_PLAY && Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            m_offlinedelaytime += Time.deltaTime;

            if (m_offlinedelaytime > m_offlinedelayMaxtime)
            {
                // Reset before scoring, so the next swing is timed from this one.
                Init_AiTimeValue();

                int useritem = -1;
                int otherscore = Get_AiScore();
                m_otheruseCnt++;

                // result            
                if (m_otheruseCnt > m_homerunai.item_active_min && otherscore > 0 )
                {                    
                    if (UnityEngine.Random.Range(m_homerunai.item_rand1, m_homerunai.item_rand2) <
                        (CNetworkManager.GetInstance().m_BattleJoin.bycontact * m_homerunai.contact_item))
                    {                        
                        m_otheruseCnt = 0;                        
                        // The integer Random.Range excludes its upper bound, so the item id is
                        // 1..12.
                        useritem = UnityEngine.Random.Range(1, 13); // 1~12
                    }
                }

                // action
                Plus_NowItemNScoreOffLine(1, otherscore, useritem);
            }

            if (HRBattleManager.GetInstance().bInitOfflineMaxScore)
            {
                // If either total has reached m_gameMaxscore, the match ends through
                // Set_OFFLineGameEnd. It is checked only after bInitOfflineMaxScore is set.
                if (HRBattleManager.GetInstance().Get_BattleScore(0) >= CNetworkManager.GetInstance().m_gameMaxscore ||
                    HRBattleManager.GetInstance().Get_BattleScore(1) >= CNetworkManager.GetInstance().m_gameMaxscore)
                {
                    m_isSendGameEnd = true;
                    Set_OFFLineGameEnd();
                }
            }
        }

        Update_GameScore();

        Update_ShakeGauge();
    }

    /// <summary>
    /// Applies one score event for a player. In order, it checks the game connection (online only),
    /// drops the event once the match has ended, passes positive deltas through Check_UseItemScore,
    /// and clamps so the total never goes below 0. For example, a total of 3000 with delta −5000
    /// becomes delta −3000.
    /// </summary>
    public void Plus_NowItemNScoreOffLine(int _index, int _score, int _useitem)
    {
        if( Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.ONLINE)
            if (!CNetworkManager.GetInstance().IsConnect(E_SOCKETTYPE.GAME))
                Set_GameConnectEnd();

        if (m_OnlineGameEnd)
            return;

        if (_score > 0)
        {
            _score = HRBattleManager.GetInstance().hrScore.Check_UseItemScore(_score);
        }

        if (HRBattleManager.GetInstance().Get_BattleScore(_index) + _score < 0)
        {
            _score = -HRBattleManager.GetInstance().Get_BattleScore(_index);
        }

        // Only offline play writes the new total here. Online, local events are recorded and sent,
        // and totals come back through the callbacks.
        if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            Set_TotalScoreList(_index, HRBattleManager.GetInstance().Get_BattleScore(_index) + _score);
        }
        
        // Local events are queued in battleScoreList even offline. Online, they are also pushed to
        // the server at once.
        if (_index == 0)
        {
            HRScoreList scorelist;
            scorelist.nScore = new stDATAINT();
            scorelist.nUseitem = new stDATAINT();

            Utility.G_SetInt(scorelist.nScore, _score);
            Utility.G_SetInt(scorelist.nUseitem, _useitem);
		    battleScoreList.Add(scorelist);

            if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.ONLINE)
                Send_BattleScore();
        }
        else if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            // Offline, an item the simulated opponent rolled is placed in its item slot rather
            // than applied immediately.
            if (_useitem > -1)
            {
                HRItemSlot.instance.SetOtherItemOffLine(_useitem);
            }
        }
    }

    /// <summary>
    /// Starts an offline item use. State END ignores it, and an id of −1 means no item. The effect
    /// runs after 1.1 s for the local player or 1.2 s for the opponent. Ids 7, 11 and 12 light the
    /// upper gauge effect (2), and the local player's other ids light the lower one (0).
    /// </summary>
    public void Use_HBItemOffLine(int _useer, int _itemindex)
    {
        if (HRBattleManager.GetInstance().Get_MainState() == HR_STATE.HR_STATE_END)
            return;

        // The first call records the gauge rest positions that the shake effects need.
        Init_ShakGauge();

        if (_itemindex > -1)
        {
            if (_useer == 0)
            {
                m_myitemindex = _itemindex;
                Invoke("My_UseItemOffLine", 1.1f);

                if (m_myitemindex == 7 || m_myitemindex == 11 || m_myitemindex == 12)
                {
                    // upper
                    Active_UseItemPaticle(2);
                }
                else
                {
                    // lower
                    Active_UseItemPaticle(0);
                }
            }
            else
            {
                m_otheritemindex = _itemindex;
                Invoke("Other_UseItemOffLine", 1.2f);
                Active_UseItemPaticle(1);
            }
        }
    }

    /// <summary>
    /// Delayed offline effect of the local player's item. The first switch reads the id as
    /// HR_DIRECTION_ITEMKIND_TABLE for presentation, and the second reads it as
    /// HR_DIRECTION_MYITEMKIND_TABLE for the gameplay effect.
    /// </summary>
    void My_UseItemOffLine()
    {
        if (m_IsEndPVP)
            return;

        switch ( (HR_DIRECTION_ITEMKIND_TABLE)m_myitemindex)
        {
            case HR_DIRECTION_ITEMKIND_TABLE.HR_DIRIITEMKIND_CONCENTRATION_TABLE:
                Set_Itemparticle(m_myitemindex);
                // Concentration adds 10000 to the local total through the normal score path, so
                // Check_UseItemScore can still change it.
                Plus_NowItemNScoreOffLine(0, 10000, m_myitemindex);

                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
                Invoke("UnLockMyItemOffLine", 2.8f);

                break;

            default:
                if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE && m_myitemindex == 1)
                {
                    // Offline id 1 halves the opponent's total through a negative delta. For 9001
                    // the delta is −(int)4500.5 = −4500, leaving 4501. No item event is recorded
                    // in this branch.
                    Plus_NowItemNScoreOffLine(1, -(int)(HRBattleManager.GetInstance().Get_BattleScore(1) * 0.5f), -1);
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
                }
                else
                    Plus_NowItemNScoreOffLine(0, 0, m_myitemindex);

                // Ids 11 and 12 show nothing on the opponent's side. The others flash the item
                // sprite, shake the opponent's gauge and open the overlay.
                if (m_myitemindex != 11 && m_myitemindex != 12)
                {
                    m_useitemsprite[1].alpha = 1f;
                    m_useitemsprite[1].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_myitemindex);
                    m_useitemtween[1].ResetToBeginning();
                    m_useitemtween[1].PlayForward();
                    Set_ShakGauge(1, true);

                    if (Director.MenuDirector.GetInstance().m_bChallengeMode)
                    {
                        m_otehrview.Show_OtherView(m_myitemindex);
                    }
                    else
                    {
                        m_otehrview.Show_OtherView(m_myitemindex);
                    }
                }
                // Arms two forced-miss chances on the simulated opponent. The opponent-side
                // display clears after 2.8 s.
                Init_AiUserItem(true);
                Invoke("Finish_Other_UseItem", 2.8f);
                break;
        }

        HRItemSlot hrItemSlot = HRItemSlot.instance;
        switch ((HR_DIRECTION_MYITEMKIND_TABLE)m_myitemindex)
        {
            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_MSCORE_TABLE:
                int myscore = HRBattleManager.GetInstance().Get_BattleScore(0);
                int otherscore = HRBattleManager.GetInstance().Get_BattleScore(1);

                // Moves up to 10000 from the opponent to the local player. With the opponent at
                // 15000, the totals change by −10000 and +10000. With the opponent at 6000, the
                // opponent drops to 0 and the local player gains 6000.
                if (otherscore > 10000)
                {
                    Set_TotalScoreList(0, myscore + 10000);
                    Set_TotalScoreList(1, otherscore - 10000);

                }
                else
                {
                    Set_TotalScoreList(1, 0);
                    Set_TotalScoreList(0, myscore + otherscore);
                    
                }
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
                break;

            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_NO_OTHERITEM:// 상대방 아이템 없애기
                
	            bool b_finditem = false;
                // Removes the opponent's first slot whose index is −1 or more and refreshes that
                // slot's sprite. Only one item is removed per use.
                for( byte i = 0; i < hrItemSlot.otherItems.Count; i++ )
	            {
                    if( hrItemSlot.otherItems[i].index > -1 )
		            {
			            // equal othermidelslot..                
			            hrItemSlot.SetItemSlotSprite(hrItemSlot.otherItems[i].index, true);

			            HRItemSlot.instance.DeleteOtherItemOffLine(i);
			            b_finditem = true;
			            break;
                    }
	            }

	            // If no slot qualified, the "nothing to take" effect (entry 14) plays, except in a
	            // challenge home-run battle.
	            if( !b_finditem )
	            {
                    // 상대오른쪽 아이템없음 표시
                    if (Director.MenuDirector.GetInstance().m_bChallengeMode)
                    {
                        if (!CNetworkManager.GetInstance().isChallengeHomerunBattle)
                        {
                            Set_Itemparticle(14);
                        }
                    }
                    else
                    {
                        Set_Itemparticle(14);
                    }
	            }

                break;

            // Both buffs show on the local side and call ActiveBuff with first argument true. The
            // second argument tells the defence buff (true) from the hit buff (false). The display
            // and slot lock release 2.8 s later.
            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_HIT_DEFENCE: // 피격무효 - 버프10초
                m_useitemsprite[0].alpha = 1f;
                m_useitemsprite[0].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_myitemindex);
                m_useitemtween[0].ResetToBeginning();
                m_useitemtween[0].PlayForward();
                Set_ShakGauge(0, true);

                HRItemSlot.instance.m_Buff.ActiveBuff(true, true);

                Invoke("Finish_My_UseItem", 2.8f);
                Invoke("UnLockMyItemOffLine", 2.8f);
                break;

            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_HIT_BUFF: // 찬스상황에서 홈런을 만들즉시 타격불가
                m_useitemsprite[0].alpha = 1f;
                m_useitemsprite[0].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_myitemindex);
                m_useitemtween[0].ResetToBeginning();
                m_useitemtween[0].PlayForward();
                Set_ShakGauge(0, true);
                
                HRItemSlot.instance.m_Buff.ActiveBuff(true, false);

                Invoke("Finish_My_UseItem", 2.8f);
                Invoke("UnLockMyItemOffLine", 2.8f);

                break;
        }
    }

    /// <summary>
    /// Delayed offline effect of the opponent's item on the local player. It returns early after
    /// the match ends, before the tween cache exists, or when an active defence buff absorbs the
    /// attack. In that last case no cleanup Invokes are scheduled either.
    /// </summary>
    void Other_UseItemOffLine()
    {
        if (m_IsEndPVP)
            return;

        if ( m_useitemsprite == null || m_useitemtween == null)
        {
            return;
        }

        if (HRItemSlot.instance.m_Buff.DefenceOtherAttack())
        {            
            return;
        }

        HRItemSlot hrItemSlot;
        
        // First switch: presentation, plus the two contact buffs, which call ActiveBuff with first
        // argument false. Any other id flashes the local-side sprite, shakes the local gauge and
        // plays the item's own effect.
        switch ((HR_DIRECTION_ITEMKIND_ONLINE_TABLE)m_otheritemindex)
        {
            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CONCENTRATION_TABLE:

                if (Director.MenuDirector.GetInstance().m_bChallengeMode)
                {
                    if (!CNetworkManager.GetInstance().isChallengeHomerunBattle)
                    {
                        m_otehrview.Show_OtherView(m_otheritemindex);
                    }
                }
                else
                {
                    m_otehrview.Show_OtherView(m_otheritemindex);
                }

                Invoke("Finish_Other_UseItem", 2.8f);
                break;
            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CONTACT_DEFENCE:
                HRItemSlot.instance.m_Buff.ActiveBuff(false, true);
                break;
            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CONTACT_BUFF:
                HRItemSlot.instance.m_Buff.ActiveBuff(false, false);
                break;
            default:
                m_useitemsprite[0].alpha = 1f;
                m_useitemsprite[0].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_otheritemindex);
                m_useitemtween[0].ResetToBeginning();
                m_useitemtween[0].PlayForward();
                Set_ShakGauge(0, true);

                Set_Itemparticle(m_otheritemindex);
                break;
        }

        switch ((HR_DIRECTION_ITEMKIND_ONLINE_TABLE)m_otheritemindex)
        {
            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_MSCORE_TABLE:
                // Halves the local total through the score path. For 9001 the delta is −4500. The
                // event is recorded with item id 0.
                Plus_NowItemNScoreOffLine(0, -(int)(HRBattleManager.GetInstance().Get_BattleScore(0) * 0.5f), 0);
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_COMBOFIVER_TABLE:
                HRBattleManager.GetInstance().hrCombo.ComboPlusCheck(HR_JUDGMENT.HR_JUDGMENT_MISS);
                HRBattleManager.GetInstance().hrPiver.PiverOff();
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF106);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_SHAKE_TABLE:
                CameraManager.GetInstance().Set_ShakeCamera(true, 0.5f, 0.5f, 5f);
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF106);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BLIND_TABLE:
                // 암막
                // 효과음
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF101);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BSPEED_TABLE:
                // 빠른공
                m_ballFastBall = true;
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CAMERA_TABLE:
                // 시점유도
                Invoke("Set_ReturnCamera", 3f);
                CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.PITCHER, null);
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
                baseBallManager.CDEFENDER(DEF_TYPE.C).setVisible(true);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_PLSCORE_TABLE:
                // 포인트 획득
                int offlinemyscore = HRBattleManager.GetInstance().Get_BattleScore(1);
                // Adds 10000 to the opponent directly through Set_TotalScoreList, without
                // Check_UseItemScore.
                Set_TotalScoreList(1, offlinemyscore + 10000);
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);

                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_SCORE:
                int myscore = HRBattleManager.GetInstance().Get_BattleScore(0);
                int otherscore = HRBattleManager.GetInstance().Get_BattleScore(1);

                // Mirror of the local MSCORE transfer. Up to 10000 moves from the local player to
                // the opponent, and a local total of 10000 or less is taken entirely.
                if (myscore > 10000)
                {
                    Set_TotalScoreList(0, myscore - 10000);
                    Set_TotalScoreList(1, otherscore + 10000);
                }
                else
                {
                    Set_TotalScoreList(0, 0);
                    Set_TotalScoreList(1, otherscore + myscore);
                    
                }
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_ITEM:
                hrItemSlot = HRItemSlot.instance;
                bool b_finditem = false;

                // Moves the local player's first slot whose index is −1 or more into the
                // opponent's slots, then deletes it locally.
                for( byte i = 0; i < hrItemSlot.items.Count; i++ )
	            {
                    if( hrItemSlot.items[i].index > -1 )    
		            {
                        hrItemSlot.SetOtherItemOffLine(hrItemSlot.items[i].index);
                        HRItemSlot.instance.DeleteItem(i);
                        b_finditem = true;
                        break;
                    }
	            }

                // With nothing to take, the overlay shows entry 14, except in a challenge home-run
                // battle, and the achievement counter advances by one.
                if( !b_finditem )
	            {
                    if (Director.MenuDirector.GetInstance().m_bChallengeMode)
                    {
                        if (!CNetworkManager.GetInstance().isChallengeHomerunBattle)
                        {
                            m_otehrview.Show_OtherView(14);
                        }
                    }
                    else
                    {
                        m_otehrview.Show_OtherView(14);
                    }
                    // 없으면
                    AchieveManager.instance.UpdateProgress(eACHIEVE.VSHOMERUN_NOITEM, 1, 0); // 뺐기지 않은 VSHR 아이템 22개
	            }


                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_HIDDEN_BALL:
                {
                    // 히든볼 ON
                    foreach (var ball in baseBallManager.BBMANAGER.m_ScBall)
                    {
                        if (ball == null)
                            break;

                        ObjectTools.SetLayer(ball.gameObject, "GAMEOBJECT_HIDDEN_BALL", true);
                    }

                    m_HiddenBallCount = 0;
                    m_bHiddenBallMode = true;

                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
                }
                break;

        }

        // For every id except 7, effects are turned off at 3.0 s and the local-side display clears
        // at 2.8 s. Id 7 schedules neither here.
        if (m_otheritemindex != 7)
        {
            Invoke("Init_ItemPaticle", 3.0f);
            Invoke("Finish_My_UseItem", 2.8f);
        }
    }

    /// <summary>
    /// The local player is checked first, so if both totals reach the limit in the same frame the
    /// local player wins. An opponent win passes winner id 0, which CallBack_GameEnd compares with
    /// the local game id.
    /// </summary>
    public void Set_OFFLineGameEnd()
    {
        if (HRBattleManager.GetInstance().Get_BattleScore(0) >= CNetworkManager.GetInstance().m_gameMaxscore)
        {
            CallBack_GameEnd(CNetworkManager.GetInstance().Get_GameID());
        }
        else if (HRBattleManager.GetInstance().Get_BattleScore(1) >= CNetworkManager.GetInstance().m_gameMaxscore)
        {
            CallBack_GameEnd(0);
        }
    }

    //--------------------------------------------------------------------------------
    public void Plus_NowItemNScoreOnline(int _index, int _score, int _useitem)
    {
        // Score event for the newer flow. It has the same connection, end, Check_UseItemScore and
        // clamp steps as the offline version, with the differences commented below.
        if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.ONLINE)
            if (!CNetworkManager.GetInstance().IsConnect(E_SOCKETTYPE.GAME))
                Set_GameConnectEnd();

        if (m_OnlineGameEnd)
            return;

        if (_score > 0)
        {
            _score = HRBattleManager.GetInstance().hrScore.Check_UseItemScore(_score);
        }

        if (HRBattleManager.GetInstance().Get_BattleScore(_index) + _score < 0)
        {
            _score = -HRBattleManager.GetInstance().Get_BattleScore(_index);
        }

        // Outside offline play, a negative delta sets that player's displayed total to 0 locally.
        if (_score < 0 && Director.MenuDirector.GetInstance().m_networkGame != HR_ONLINEGAME.OFFLINE)
        {
            Set_TotalScoreList(_index, 0);
        }

        if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            Set_TotalScoreList(_index, HRBattleManager.GetInstance().Get_BattleScore(_index) + _score);
        }

        // 홈런 래더랭킹 점수로 도전 미션 수정
        if (Net_Data.GetInstance().m_nChallengeWorldIdx == 5)
        {
            if (_index == 0)
            {
                ChallengeData.GetInstance().SetChallengeMission(eCHALLENGE_TYPE.HOMERUN_SCORE, HRBattleManager.GetInstance().Get_BattleScore(_index) + _score);
            }
        }

        if (_index == 0)
        {
            HRScoreList scorelist;
            scorelist.nScore = new stDATAINT();
            scorelist.nUseitem = new stDATAINT();

            Utility.G_SetInt(scorelist.nScore, _score);
            Utility.G_SetInt(scorelist.nUseitem, _useitem);
            battleScoreList.Add(scorelist);

            if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.ONLINE)
                Send_BattleScore();
        }
        else if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            // Offline, an opponent item is used immediately through Use_HBItem instead of going to
            // its item slot.
            Use_HBItem(_index, _useitem);
        }
    }

    /// <summary>
    /// Same scheduling as Use_HBItemOffLine, but only id 7 lights the upper gauge effect. The
    /// delayed methods are named My_UseItem and Other_UseItem.
    /// </summary>
    public void Use_HBItem(int _useer, int _itemindex)
    {
        if (HRBattleManager.GetInstance().Get_MainState() == HR_STATE.HR_STATE_END)
            return;

        Init_ShakGauge();

        if (_itemindex > -1)
        {
            if (_useer == 0)
            {
                m_myitemindex = _itemindex;
                Invoke("My_UseItem", 1.1f);

                if (m_myitemindex == 7)
                {
                    // upper
                    Active_UseItemPaticle(2);
                }
                else
                {
                    Active_UseItemPaticle(0);

                    // lower
                }
            }
            else
            {
                m_otheritemindex = _itemindex;
                Invoke("Other_UseItem", 1.2f);
                Active_UseItemPaticle(1);
            }
        }
    }
    /// <summary>
    /// Same as Use_HBItemOffLine, but it also stores the apply value for the side using the item,
    /// and the delayed methods are the *New variants.
    /// </summary>
    public void Use_HBItemNew(int _useer, int _itemindex, int _ApplyValue )
    {
        if (HRBattleManager.GetInstance().Get_MainState() == HR_STATE.HR_STATE_END)
            return;

        Init_ShakGauge();

        if (_itemindex > -1)
        {
            if (_useer == 0)
            {
                m_myitemindex = _itemindex;
                m_myApplyValue = _ApplyValue;
                Invoke("My_UseItemNew", 1.1f);

                if (m_myitemindex == 7 || m_myitemindex == 11 || m_myitemindex == 12)
                {
                    // upper
                    Active_UseItemPaticle(2);
                }
                else
                {
                    // lower
                    Active_UseItemPaticle(0);
                }
            }
            else
            {
                m_otheritemindex = _itemindex;
                m_otherApplyValue = _ApplyValue;

                Invoke("Other_UseItemNew", 1.2f);
                Active_UseItemPaticle(1);
            }
        }
    }

    /// <summary>
    /// Clears the local-side item display (sprite 0) and gauge effect 1. The item slots unlock only
    /// when the overlay is closed and the slot panel is active.
    /// </summary>
    public void Finish_My_UseItem()
    {
        if (m_IsEndPVP)
            return;

        m_useitemsprite[0].alpha = 0f;

        Init_HrGamePaticle(1);

        if (!m_otehrview.gameObject.activeSelf && HRBattleManager.GetInstance().hrItemSlot.gameObject.activeSelf)
        {
            HRBattleManager.GetInstance().hrItemSlot.UnLockSlots();
        }
    }

    /// <summary>
    /// Unlocks only if the item currently locked in the slot panel is 7, 11 or 12. Other items
    /// unlock through Finish_My_UseItem.
    /// </summary>
    public void UnLockMyItemOffLine()
    {
        if (m_IsEndPVP)
            return;

        if (HRBattleManager.GetInstance().hrItemSlot.lockedItem == 7 ||
            HRBattleManager.GetInstance().hrItemSlot.lockedItem == 11 ||
            HRBattleManager.GetInstance().hrItemSlot.lockedItem == 12)
        {
            if (HRBattleManager.GetInstance().hrItemSlot.gameObject.activeSelf)
            {
                HRBattleManager.GetInstance().hrItemSlot.UnLockSlots();
            }
        }
    }

    /// <summary>
    /// Online counterpart of UnLockMyItemOffLine. It tests the stored m_myitemindex rather than the
    /// slot panel's locked item.
    /// </summary>
    public void UnLockMyItemOnLine()
    {
        if (m_IsEndPVP)
            return;

        if (m_myitemindex == 7 || m_myitemindex == 11 || m_myitemindex == 12)
        {
            if (HRBattleManager.GetInstance().hrItemSlot.gameObject.activeSelf)
            {
                HRBattleManager.GetInstance().hrItemSlot.UnLockSlots();
            }
        }
    }

    /// <summary>
    /// Clears the opponent-side item display (sprite 1) and gauge effect 0.
    /// </summary>
    public void Finish_Other_UseItem()
    {
        if (m_IsEndPVP)
            return;

        m_useitemsprite[1].alpha = 0f;

        Init_HrGamePaticle(0);
    }

    /// <summary>
    /// Local-only variant of the score path. It has no connection or match-end check and never
    /// sends, but it still clamps, writes the offline total and queues the event.
    /// </summary>
    public void Plus_MyNowItemNScoreOFFLine(int _score, int _useitem)
    {
        if (_score > 0)
        {
            _score = HRBattleManager.GetInstance().hrScore.Check_UseItemScore(_score);
        }

        if (HRBattleManager.GetInstance().Get_BattleScore(0) + _score < 0)
        {
            _score = -HRBattleManager.GetInstance().Get_BattleScore(0);
        }

        if (_score < 0 && Director.MenuDirector.GetInstance().m_networkGame != HR_ONLINEGAME.OFFLINE)
        {
            Set_TotalScoreList(0, 0);
        }

        if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            Set_TotalScoreList(0, HRBattleManager.GetInstance().Get_BattleScore(0) + _score);
        }

        HRScoreList scorelist;
        scorelist.nScore = new stDATAINT();
        scorelist.nUseitem = new stDATAINT();

        Utility.G_SetInt(scorelist.nScore, _score);
        Utility.G_SetInt(scorelist.nUseitem, _useitem);
        battleScoreList.Add(scorelist);
    }

    /// <summary>
    /// Plays the opponent-side presentation of the local player's item and arms two forced-miss
    /// chances on the simulated opponent. The display clears after 2.8 s.
    /// </summary>
    void ShowUsingItem()
    {
        m_useitemsprite[1].alpha = 1f;
        m_useitemsprite[1].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_myitemindex);
        m_useitemtween[1].ResetToBeginning();
        m_useitemtween[1].PlayForward();
        Set_ShakGauge(1, true);

        if (Director.MenuDirector.GetInstance().m_bChallengeMode)
        {
            if (!CNetworkManager.GetInstance().isChallengeHomerunBattle)
            {
                m_otehrview.Show_OtherView(m_myitemindex);
            }
        }
        else
        {
            m_otehrview.Show_OtherView(m_myitemindex);
        }

        Init_AiUserItem(true);
        Invoke("Finish_Other_UseItem", 2.8f);
    }

    /// <summary>
    /// Delayed local item effect for the newer flow. Unlike the offline version, concentration adds
    /// no score here, and offline id 1 halves the opponent without recording an item event.
    /// </summary>
    void My_UseItemNew()
    {
        if (m_IsEndPVP)
            return;

        switch ((HR_DIRECTION_ITEMKIND_TABLE)m_myitemindex)
        {
            case HR_DIRECTION_ITEMKIND_TABLE.HR_DIRIITEMKIND_CONCENTRATION_TABLE:
                Set_Itemparticle(m_myitemindex);

                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
                Invoke("UnLockMyItemOnLine", 2.8f);

                break;

            default:                
                if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE && m_myitemindex == 1)
                {
                    int opponentscore = HRBattleManager.GetInstance().Get_BattleScore(1);
                    // An opponent total of 0 is left unchanged. Otherwise it is halved with
                    // truncation, so 9001 becomes 4500.
                    if (opponentscore > 0) // 따라잡힘을 방지
                        Set_TotalScoreList(1, (int)(opponentscore * 0.5f));

                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
                }

                if (m_myitemindex != 11 && m_myitemindex != 12)
                {
                    m_useitemsprite[1].alpha = 1f;
                    m_useitemsprite[1].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_myitemindex);
                    m_useitemtween[1].ResetToBeginning();
                    m_useitemtween[1].PlayForward();
                    Set_ShakGauge(1, true);

                    if (Director.MenuDirector.GetInstance().m_bChallengeMode)
                        m_otehrview.Show_OtherView(m_myitemindex);
                    else
                        m_otehrview.Show_OtherView(m_myitemindex);
                }
                
                Init_AiUserItem(true);
                Invoke("Finish_Other_UseItem", 2.8f);
                break;
        }

        HRItemSlot hrItemSlot;
        switch ((HR_DIRECTION_MYITEMKIND_TABLE)m_myitemindex)
        {
            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_NO_OTHERITEM:// 상대방 아이템 없애기
                hrItemSlot = HRItemSlot.instance;
                bool b_finditem = false;
                // Here slots with an index of 0 or below count as empty. The first slot above 0 is
                // removed, and the "nothing to take" effect plays without the challenge-mode
                // check.
                for (byte i = 0; i < hrItemSlot.otherItems.Count; i++)
                {
                    if (hrItemSlot.otherItems[i].index > 0)
                    {
                        // equal othermidelslot..                
                        hrItemSlot.SetItemSlotSprite(hrItemSlot.otherItems[i].index, true);

                        HRItemSlot.instance.DeleteOtherItemOffLine(i);
                        b_finditem = true;
                        break;
                    }
                }

                if (!b_finditem)
                {
                    Set_Itemparticle(14);
                }

                break;

            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_HIT_DEFENCE: // 피격무효 - 버프10초
                m_useitemsprite[0].alpha = 1f;
                m_useitemsprite[0].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_myitemindex);
                m_useitemtween[0].ResetToBeginning();
                m_useitemtween[0].PlayForward();
                Set_ShakGauge(0, true);

                HRItemSlot.instance.m_Buff.ActiveBuff(true, true);
                Invoke("Finish_My_UseItem", 2.8f);
                Invoke("UnLockMyItemOnLine", 2.8f);
                break;

            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_HIT_BUFF: // 찬스상황에서 홈런을 만들즉시 타격불가
                m_useitemsprite[0].alpha = 1f;
                m_useitemsprite[0].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_myitemindex);
                m_useitemtween[0].ResetToBeginning();
                m_useitemtween[0].PlayForward();
                Set_ShakGauge(0, true);
                
                HRItemSlot.instance.m_Buff.ActiveBuff(true, false);

                Invoke("Finish_My_UseItem", 2.8f);
                Invoke("UnLockMyItemOnLine", 2.8f);
                break;
        }
    }
   
    /// <summary>
    /// Newer-flow counterpart of Other_UseItemOffLine. It has the same guards and presentation, but
    /// the sprite name comes from Get_SlotItemSpriteName, and several effects change only the local
    /// side.
    /// </summary>
    void Other_UseItemNew()
    {
        if (m_IsEndPVP)
            return;

        if (m_useitemsprite == null || m_useitemtween == null)
        {
            return;
        }

        if (HRItemSlot.instance.m_Buff.DefenceOtherAttack())
        {
            return;
        }

        switch ((HR_DIRECTION_ITEMKIND_ONLINE_TABLE)m_otheritemindex)
        {
            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CONCENTRATION_TABLE:
                if (Director.MenuDirector.GetInstance().m_bChallengeMode)
                {
                    if (!CNetworkManager.GetInstance().isChallengeHomerunBattle)
                    {
                        m_otehrview.Show_OtherView(m_otheritemindex);
                    }
                }
                else
                {
                    m_otehrview.Show_OtherView(m_otheritemindex);
                }

                Invoke("Finish_Other_UseItem", 2.8f);
                break;
            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CONTACT_DEFENCE:
                HRItemSlot.instance.m_Buff.ActiveBuff(false, true);
                break;
            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CONTACT_BUFF:
                HRItemSlot.instance.m_Buff.ActiveBuff(false, false);                
                break;
            default:
                m_useitemsprite[0].alpha = 1f;
                m_useitemsprite[0].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_SlotItemSpriteName(m_otheritemindex);
                m_useitemtween[0].ResetToBeginning();
                m_useitemtween[0].PlayForward();
                Set_ShakGauge(0, true);

                Set_Itemparticle(m_otheritemindex);
                break;
        }

        switch ((HR_DIRECTION_ITEMKIND_ONLINE_TABLE)m_otheritemindex)
        {
            // Only the sound plays here, and no local score changes in this method.
            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_MSCORE_TABLE:
                // 점수 절반 탈취
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_COMBOFIVER_TABLE:
                // 무차별 타격
                HRBattleManager.GetInstance().hrCombo.ComboPlusCheck(HR_JUDGMENT.HR_JUDGMENT_MISS);
                HRBattleManager.GetInstance().hrPiver.PiverOff();
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF106);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_SHAKE_TABLE:
                // 심바
                CameraManager.GetInstance().Set_ShakeCamera(true, 0.5f, 0.5f, 5f);
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF106);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BLIND_TABLE:
                // 암막
                // SOUND
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF101);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BSPEED_TABLE:
                
                // 빠른공
                m_ballFastBall = true;
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CAMERA_TABLE:
                // 시점유도
                Invoke("Set_ReturnCamera", 3f);
                CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.PITCHER, null);
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
                baseBallManager.CDEFENDER(DEF_TYPE.C).setVisible(true);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_SCORE:
                int myscore = HRBattleManager.GetInstance().Get_BattleScore(0);
            
                // Only the local total drops, by 10000 or to 0, and the opponent's total is not
                // changed here.
                if (myscore > 10000)                
                    Set_TotalScoreList(0, myscore - 10000);                
                else
                    Set_TotalScoreList(0, 0);
                
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_ITEM: // 뺏기
                HRItemSlot hrItemSlot = HRItemSlot.instance;                

                bool b_finditem = false;

                // Takes the first local slot whose index is above 0, so index 0 counts as empty.
                // The overlay is not shown when nothing is found.
                for (byte i = 0; i < hrItemSlot.items.Count; i++)
                {
                    if (hrItemSlot.items[i].index > 0)
                    {
                        hrItemSlot.SetOtherItemOffLine(hrItemSlot.items[i].index);                        

                        HRItemSlot.instance.DeleteItem(i);
                        b_finditem = true;
                        break;
                    }
                }

                if (!b_finditem)
                {
                    // 없으면
                    AchieveManager.instance.UpdateProgress(eACHIEVE.VSHOMERUN_NOITEM, 1, 0); // 뺐기지 않은 VSHR 아이템 22개
                }
                break;

            case HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_HIDDEN_BALL:
                // 상대방 투구자 / 볼은 바라볼수없다......
                {
                    // 히든볼 ON
                    foreach (var ball in baseBallManager.BBMANAGER.m_ScBall)
                    {
                        if (ball == null)
                            break;

                        ObjectTools.SetLayer(ball.gameObject, "GAMEOBJECT_HIDDEN_BALL", true);
                    }

                    m_HiddenBallCount = 0;
                    m_bHiddenBallMode = true;

                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
                }
                break;
        }

        if (m_otheritemindex != 7)
        {
            Invoke("Init_ItemPaticle", 3.0f);
            Invoke("Finish_My_UseItem", 2.8f);
        }
    }
    
    /// <summary>
    /// Invoked 3 s after the camera item: hides the catcher again and returns to the batter view.
    /// </summary>
    void Set_ReturnCamera()
    {
        baseBallManager.CDEFENDER(DEF_TYPE.C).setVisible(false);
        CameraManager.GetInstance().SetViewCamera(VIEW_TYPE.BATTER_HR, null);
    }

    /// <summary>
    /// Ids beyond the array are ignored. An effect that is already playing is switched off and on
    /// again so it restarts from the beginning.
    /// </summary>
    public void Set_Itemparticle( int _index )
    {        
        if(  m_itempaticle.Length > _index)
        {
            // downer    
            if (m_itempaticle[_index].activeSelf)
                m_itempaticle[_index].SetActive(false);

            m_itempaticle[_index].SetActive(true);
        }
    }

    void Init_OnlineValue()
    {
        m_ballFastBall = false;
    }

    void Init_HrGamePaticle()
    {
        for (int i = 0; i < m_gaugepaticle.Length; i++)
        {
            Init_HrGamePaticle(i);
        }
    }

    /// <summary>
    /// Only switches an effect off. Active_UseItemPaticle turns it on again.
    /// </summary>
    void Init_HrGamePaticle(int _index)
    {
        if (m_gaugepaticle[_index].activeSelf)
            m_gaugepaticle[_index].SetActive(false);
    }

    /// <summary>
    /// Also clears the fast-ball flag, so fast-ball mode ends when this scheduled effect reset
    /// runs.
    /// </summary>
    void Init_ItemPaticle()
    {
        for (int i = 0; i < m_itempaticle.Length; i++)
        {
            if (m_itempaticle[i].activeSelf)
                m_itempaticle[i].SetActive(false);
        }

        Init_OnlineValue();
    }

    /// <summary>
    /// Toggling off then on restarts an effect that is still playing.
    /// </summary>
    void Active_UseItemPaticle(int _index)
    {
        if (m_gaugepaticle[_index].activeSelf)
            m_gaugepaticle[_index].SetActive(false);

        m_gaugepaticle[_index].SetActive(true);
    }

    /// <summary>
    /// Runs its body only once per component. It records each gauge's rest position and snaps the
    /// gauge to it.
    /// </summary>
    public void Init_ShakGauge()
    {
        if (m_gaugebasicpos == null)
        {
            m_gaugebasicpos = new Vector3[m_scoregauge.Length];
            for (int i = 0; i < m_scoregauge.Length; i++)
            {
                m_gaugebasicpos[i] = m_scoregauge[i].transform.localPosition;
                Set_ShakGauge(i, false);
            }
        }
    }
    void Set_ShakGauge(int _index, bool _isActive)
    {
        // Turning a shake off snaps the gauge back to its rest position, so it never stays
        // displaced.
        m_isgaugeshake[_index] = _isActive;
        if (!m_isgaugeshake[_index])
        {
            m_scoregauge[_index].transform.localPosition = m_gaugebasicpos[_index];
        }
    }

    /// <summary>
    /// Per-gauge shake state for the two players. A shake lasts 1.5 s and picks a new offset every
    /// 0.03 s.
    /// </summary>
    bool[] m_isgaugeshake = new bool[2];
    float[] m_gaugeshake_time = new float[2];
    float[] m_gaugeshake_timeIdle = new float[2];
    float m_gaugeshake_timeMax = 1.5f;
    float m_gaugeshake_IdleMax = 0.03f;
    /// <summary>
    /// While shaking, a gauge jumps to a new offset each time 0.03 s has passed, at most once per
    /// frame. X moves by −0.5..0.5 and y by an integer −4..3, because the integer Random.Range
    /// excludes 4. Reactivating a running shake continues its timer rather than restarting the 1.5
    /// s.
    /// </summary>
    void Update_ShakeGauge()
    {
        for (int i = 0; i < m_isgaugeshake.Length; i++)
        {
            if (m_isgaugeshake[i])
            {
                m_gaugeshake_timeIdle[i] += Time.deltaTime;
                if (m_gaugeshake_timeIdle[i] > m_gaugeshake_IdleMax)
                {
                    m_gaugeshake_timeIdle[i] = 0f;
                    m_scoregauge[i].transform.localPosition = m_gaugebasicpos[i] + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-4, 4), 0f);
                }

                m_gaugeshake_time[i] += Time.deltaTime;
                if (m_gaugeshake_time[i] > m_gaugeshake_timeMax)
                {
                    m_gaugeshake_time[i] = 0f;
                    Set_ShakGauge(i, false);
                }
            }
        }
    }

    public void Set_BattleCnt(int _index)
    {
        battleSendCnt = _index;
    }

    public int Get_SendBattleCnt()
    {
        return battleSendCnt;
    }

    //--------------------------------------------------------------    
    public bool Send_BattleScore()
    {
        // Returns false after the match ends, while sending is not ready, or when the entry at
        // battleSendCnt has not been recorded yet. It does not advance battleSendCnt.
        if (m_OnlineGameEnd || !m_OnlineScoreSendReady)
            return false;

        if (Send_BattleScore(Get_SendBattleCnt()))
        {
            return true;
        }
        return false;
    }

    bool Send_BattleScore(int _index)
    {
        // An index at or beyond the queue length sends nothing. The entry is sent together with
        // its position.
        if (battleScoreList.Count > _index)
        {
            CNetworkManager.GetInstance().m_netsend.Send_BattleObtainScore(_index, battleScoreList[_index]);

            return true;
        }
        return false;
    }

    void Init_TotalScoreList(int _score)
    {
        // Clears the queue and both histories, sets both HRBattleManager totals to the given
        // value, and seeds each history with it.
        battleScoreList.Clear();
        battleTMyScoreList.Clear();
        battleTOtherScoreList.Clear();

        for (int i = 0; i < 2; i++)
            HRBattleManager.GetInstance().Set_BattleScore(i, _score);
        
		battleTMyScoreList.Add(_score);
        battleTOtherScoreList.Add(_score);
    }

    /// <summary>
    /// Single write path for a total. For example, Set_TotalScoreList(1, 5000) with a local total
    /// of 2000 stores 5000, appends 2000 and 5000 to the two histories, and animates the opponent
    /// gauge toward 5000.
    /// </summary>
    public void Set_TotalScoreList(int _index, int _totalscore)
    {
        HRBattleManager.GetInstance().Set_BattleScore(_index, _totalscore);

        // Snapshots are read back from HRBattleManager, so they hold whatever the manager stored.
        battleTMyScoreList.Add(HRBattleManager.GetInstance().Get_BattleScore(0));
        battleTOtherScoreList.Add(HRBattleManager.GetInstance().Get_BattleScore(1));

        Set_CurrentSocre(_index, _totalscore);
    }

    public int Get_BattleScoreListCnt()
    {
        return battleScoreList.Count;
    }

    //------------------------------------------------------------------------
    void Init_ViewSocre()
    {
        // Arrays are created on first use. Every match then resets both sides to 0, stops
        // animation and redraws the gauges.
        if (m_viewScore == null)
        {
            m_isUpdateScore = new bool[2];
            m_viewScore = new int[2];
            m_currentScore = new int[2];
        }

        for (int i = 0; i < m_viewScore.Length; i++)
        {
            m_isUpdateScore[i] = false;
            m_viewScore[i] = 0;
            m_currentScore[i] = 0;
            View_ScoreGauge(i);
        }        
    }
    void Set_CurrentSocre(int _index, int _score)
    {
        // Set_TotalScoreList can run before any initialization, so the arrays are created on
        // demand.
        if (m_currentScore == null || m_isUpdateScore == null)
        {
            Init_ViewSocre();
        }
        m_currentScore[_index] = _score;
        m_isUpdateScore[_index] = true;

        // Every new local total is also reported to the in-game ladder-point mission.
        if (_index == 0)
        {
            AchieveManager.instance.SetInGameHR_Mission(eHR_INGAME_MISSION_INT.EARN_LEDDERPOINT, _score);
        }
    }
    /// <summary>
    /// Moves the displayed value 300 per frame toward the target and snaps when it passes it. From
    /// 0 to 1000 it shows 300, 600, 900 and then 1000 on the fourth frame. Equal values add 300 and
    /// snap back within the same frame.
    /// </summary>
    void Update_ViewScore(int _index)
    {        
        if (m_isUpdateScore[_index])
        {
            if (m_viewScore[_index] <= m_currentScore[_index])
            {
                m_viewScore[_index] += 300;
                if (m_viewScore[_index] >= m_currentScore[_index])
                {
                    m_viewScore[_index] = m_currentScore[_index];
                    m_isUpdateScore[_index] = false;
                }
            }
            else
            {
                m_viewScore[_index] -= 300;
                if (m_viewScore[_index] <= m_currentScore[_index])
                {
                    m_viewScore[_index] = m_currentScore[_index];
                    m_isUpdateScore[_index] = false;
                }
            }
            View_ScoreGauge(_index);
        }
    }
    /// <summary>
    /// Both players advance one step per frame, independently of Time.timeScale.
    /// </summary>
    void Update_GameScore()
    {
        for (int i = 0; i < 2; i++)
        {
            Update_ViewScore(i);
        }
    }
    void View_ScoreGauge(int _index)
    {
        // The gauge fill is the displayed value over m_gameMaxscore; for example, 25000 of 100000
        // gives 0.25. The label shows the plain number.
        if (m_viewScore[_index] <= 0)
        {
            m_scoregauge[_index].value = 0;
        }
        else
        {
            m_scoregauge[_index].value = (float)m_viewScore[_index] / CNetworkManager.GetInstance().m_gameMaxscore;
        }
        m_socrelabel[_index].text = string.Format("{0}", m_viewScore[_index]);
    }
   
    //-------------결과저장
    public void CallBack_OtherScore(int _totalscore)
    {
        // The opponent total reported by the server replaces the local value as is.
        Set_TotalScoreList(1, _totalscore); // other score
    }
    public void CallBack_OtherItem(int _otheritem)
    {
        // An opponent item received online starts at once through Use_HBItem for player 1.
        Use_HBItem(1, _otheritem);
    }

    public void CallBack_GameEnd(long _nWinnerid)
    {
        // From here on, score events are dropped and nothing more is sent.
        m_OnlineGameEnd = true;

        if (_nWinnerid == CNetworkManager.GetInstance().Get_GameID())
        {
            //current->win
            HRBattleManager.GetInstance().m_isbattlewinlose = true;
        }
        else
        {
            HRBattleManager.GetInstance().m_isbattlewinlose = false;
        }

        HRBattleManager.GetInstance().m_battlewinid = _nWinnerid;

        // 에러 로그남기기
        if (HRBattleManager.GetInstance().m_isbattlewinlose)
        {
            if (HRBattleManager.GetInstance().Get_BattleScore(0) < HRBattleManager.GetInstance().Get_BattleScore(1))
            {
                Net_Data.GetInstance().m_sendparam[(int)ePARAM_INDEX.COMMON_11] = System.Convert.ToString(0);
                Net_Data.GetInstance().m_sendparam[(int)ePARAM_INDEX.COMMON_12] = string.Format("ID_{0}|MY_{1}|OTHER_{2}|WIN_{3}",
                    CNetworkManager.GetInstance().Get_GameID(),
                    HRBattleManager.GetInstance().Get_BattleScore(0),
                    HRBattleManager.GetInstance().Get_BattleScore(1),
                    HRBattleManager.GetInstance().m_battlewinid);
                Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_CLIENTERRORLOG);
            }
        }
        else if (HRBattleManager.GetInstance().m_isbattlewinlose == false &&
            HRBattleManager.GetInstance().Get_BattleScore(0) > HRBattleManager.GetInstance().Get_BattleScore(1))
        {
            Net_Data.GetInstance().m_sendparam[(int)ePARAM_INDEX.COMMON_11] = System.Convert.ToString(1);
            Net_Data.GetInstance().m_sendparam[(int)ePARAM_INDEX.COMMON_12] = string.Format("ID_{0}|MY_{1}|OTHER_{2}|WIN_{3}",
                    CNetworkManager.GetInstance().Get_GameID(),
                    HRBattleManager.GetInstance().Get_BattleScore(0),
                    HRBattleManager.GetInstance().Get_BattleScore(1),
                    HRBattleManager.GetInstance().m_battlewinid);
            Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_CLIENTERRORLOG);
        }
    }

    //------------------------------------
    public void Send_BattleLoadingFinish()
    {
        // Reports that loading finished. If the game socket is down, the match is force-ended
        // instead.
        if (CNetworkManager.GetInstance().IsConnect(E_SOCKETTYPE.GAME))
            CNetworkManager.GetInstance().m_netsend.Send_Battle(E_TCPPACKET.COMM_CS_BATTLELOADING);
        else
            Set_GameConnectEnd();
    }
    //--------------------------------------
    // 컨넥트 강제종료
    public void Set_GameConnectEnd()
    {
        // Time.timeScale 0 freezes everything driven by scaled time here: the opponent swing
        // timer, gauge shaking and pending Invokes. The per-frame score animation still runs.
        HRBattleManager.GetInstance().CallBack_CONNECTEND();
        Time.timeScale = 0f;
    }

    public void CallBack_ChangeState(int _state)
    {
        // Server state changes: 1 moves to INDEMNIFY_END after 1.5 s, but only from PLAY. 4 moves
        // to PLAYREADY after 1 s in any state. Other values are ignored.
        switch (_state)
        {
            case 1: //FIRSTPICTURE_END -> INDEMNIFY_END
                    if( HRBattleManager.GetInstance().mMainState == HR_STATE.HR_STATE_PLAY )
                        HRBattleManager.GetInstance().ChangeState(HR_STATE.HR_STATE_INDEMNIFY_END, 1.5f);
                break;

            case 4: //INDEMNIFY_END ->PLAYREADY
                HRBattleManager.GetInstance().ChangeState(HR_STATE.HR_STATE_PLAYREADY, 1f);
                break;
        }
    }

    /// <summary>
    /// Waits for PicturePool to finish loading the URL, then assigns the loaded texture or the
    /// empty one.
    /// </summary>
    IEnumerator DownloadKakaoImage(string _url, UITexture _target)
    {
        yield return StartCoroutine(PicturePool.GetInstance().load(_url) );
        _target.mainTexture = PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
    }

    public void CallBack_UseItemBtn(GameObject obj)
    {
        // The button's GameObject name must parse as its slot number, 0 or 1 for the two-entry
        // arrays. The slot's sprite name is cleared after use.
        int nSlot = int.Parse(obj.name);
        Use_HBItem(0, m_slot_useitem_idx[nSlot]);
        m_slot_useitem[nSlot].spriteName = string.Format("");
    }

    /// <summary>
    /// The layer switches back once the count reaches 2. Balls after the first null entry are not
    /// changed, the same as when the mode was turned on.
    /// </summary>
    public void PlusHiddenBallCount()
    {
        m_HiddenBallCount += 1;

        // 히든 볼 OFF
        if (m_HiddenBallCount >= 2)
        {
            foreach (var ball in baseBallManager.BBMANAGER.m_ScBall)
            {
                if (ball == null)
                    break;

                // "GAMEOBJECT_HIDDEN_BALL" layer를 변경 해 주어야 함
                ObjectTools.SetLayer(ball.gameObject, "GAMEOBJECT_BALL", true);
            }

            m_bHiddenBallMode = false;
        }
    }

    /// <summary>
    /// Applies the opponent's last item id back against the opponent, as if the local player had
    /// used it, reading the id through the local-item enums. A concentration id does nothing. No
    /// slot-unlock callbacks are scheduled here.
    /// </summary>
    public void ReturnAttack()
    {
        // 리턴해준다!
        switch ((HR_DIRECTION_ITEMKIND_TABLE)m_otheritemindex)
        {
            case HR_DIRECTION_ITEMKIND_TABLE.HR_DIRIITEMKIND_CONCENTRATION_TABLE:
                return;

            default:
                // Recorded as a zero-score local event carrying the reflected item id.
                Plus_NowItemNScoreOffLine(0, 0, m_otheritemindex);

                if (m_otheritemindex != 11 && m_otheritemindex != 12)
                {
                    m_useitemsprite[1].alpha = 1f;
                    m_useitemsprite[1].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_otheritemindex);
                    m_useitemtween[1].ResetToBeginning();
                    m_useitemtween[1].PlayForward();
                    Set_ShakGauge(1, true);

                    if (Director.MenuDirector.GetInstance().m_bChallengeMode)
                    {
                        m_otehrview.Show_OtherView(m_otheritemindex);
                    }
                    else
                    {
                        m_otehrview.Show_OtherView(m_otheritemindex);
                    }
                }
                Init_AiUserItem(true);
                Invoke("Finish_Other_UseItem", 2.8f);
                break;
        }

        HRItemSlot hrItemSlot = HRItemSlot.instance;
        switch ((HR_DIRECTION_MYITEMKIND_TABLE)m_otheritemindex)
        {
            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_MSCORE_TABLE:
                int myscore = HRBattleManager.GetInstance().Get_BattleScore(0);
                int otherscore = HRBattleManager.GetInstance().Get_BattleScore(1);

                if (otherscore > 10000)
                {
                    Set_TotalScoreList(0, myscore + 10000);
                    Set_TotalScoreList(1, otherscore - 10000);

                }
                else
                {
                    Set_TotalScoreList(1, 0);
                    Set_TotalScoreList(0, myscore + otherscore);

                }
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
                break;

            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_NO_OTHERITEM:// 상대방 아이템 없애기
                
                // Only the opponent's first slot is checked. An index of 0 or below shows the
                // "nothing to take" effect, and otherwise that slot is removed.
                if (hrItemSlot.otherItems[0].index <= 0)
                {
                    Set_Itemparticle(14);
                }
                else
                {
                    hrItemSlot.SetItemSlotSprite(hrItemSlot.otherItems[0].index, true);
                    HRItemSlot.instance.DeleteOtherItemOffLine(0);
                }

                break;

            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_HIT_DEFENCE: // 피격무효 - 버프10초
                m_useitemsprite[0].alpha = 1f;
                m_useitemsprite[0].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_otheritemindex);
                m_useitemtween[0].ResetToBeginning();
                m_useitemtween[0].PlayForward();
                Set_ShakGauge(0, true);

                HRItemSlot.instance.m_Buff.ActiveBuff(true, true);
                Invoke("Finish_My_UseItem", 2.8f);
                
                break;

            case HR_DIRECTION_MYITEMKIND_TABLE.HR_DIRMITEMKIND_HIT_BUFF: // 찬스상황에서 홈런을 만들즉시 타격불가
                m_useitemsprite[0].alpha = 1f;
                m_useitemsprite[0].spriteName = HRBattleManager.GetInstance().hrHitDirection.Get_ItemSpriteName(m_otheritemindex);
                m_useitemtween[0].ResetToBeginning();
                m_useitemtween[0].PlayForward();
                Set_ShakGauge(0, true);

                HRItemSlot.instance.m_Buff.ActiveBuff(true, false);
                Invoke("Finish_My_UseItem", 2.8f);
                
                break;
        }
    }
}
