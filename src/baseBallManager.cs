/*
 * Builds and runs one baseball match scene and gives the rest of the game static access to its
 * players, balls, officials and effects through the BBMANAGER instance. Awake first fills in
 * MenuDirector defaults when no teams were chosen. It then either creates every prefab in one pass
 * (m_loadType 0) or leaves creation to loadingUpdate, which is called once per stage number. After
 * that it builds the stadium and sky. Start hands control to MatchManager, and Update, LateUpdate
 * and FixedUpdate forward to it each frame and run the crowd animation. loadGameSet picks the
 * match type and builds the per-team texture atlases once loading is done.
 */
using UnityEngine;
using System.Collections.Generic;
using Data_Base;
using GameManager;
using Network;
using Director;
using Util;

/// <summary>
/// The fields below are filled by Awake, Set_Stadium or loadingUpdate, and the static accessors
/// read them through BBMANAGER.
/// </summary>
public class baseBallManager : MonoBehaviour
{
    // 인스턴스
    public static baseBallManager BBMANAGER;

    public Transform UICameraTran;
    public Transform GameUITran;

    // 그라운드 펜스 포지션
    public Vector3[] m_stadiumFence;

    // 게임 오브젝트들
    [HideInInspector]
    public List<GameObject> m_gameObject;

    // 하늘
    GameObject m_Sky;

    // 타자
    [HideInInspector]
    public BatterCtrl m_ScBatter;

    // 투수
    [HideInInspector]
    public PitcherCtrl m_ScPitcher;

    // 볼
    [HideInInspector]
    public BallCtrl[] m_ScBall;

    //현재 몇번째 공이 사용되는 공인지.
    int m_MutiBall_Index;
    /// <summary>
    /// The number of ball instances created: 1 by default and 5 in HOMERUNBATTLE. m_MutiBall_Index
    /// picks the ball CBALL() returns and wraps back to 0 when it reaches this count.
    /// </summary>
    int m_MutiBall_Max;

    // 수비수들
    [HideInInspector]
    public DefenderCtrl[] m_ScDefender = new DefenderCtrl[10];

    // 주자들
    [HideInInspector]
    public RunnerCtrl[] m_ScRunner = new RunnerCtrl[4];

    // 심판들
    [HideInInspector]
    public RefereeCtrl[] m_ScReferee = new RefereeCtrl[4];

    // 네이밍
    [HideInInspector]
    public NamingScript m_namingScript;

    /// <summary>
    /// Stays null unless the HitEffect asset loads; CHITEFFECT returns it as it is.
    /// </summary>
    [HideInInspector]
    public HitEffectCtrl m_HitEffectScript;

    // 구장 오브젝트
    public GameObject m_stadiumObj;

    // 포수 콜라이더
    public GameObject m_catcherColl;

    /// <summary>
    /// Start sets hard shadows or none from the bShadow option; a null light is skipped.
    /// </summary>
    public UnityEngine.Light m_MainLight;

    //현재 경기의 플레이어 타입
    public bool m_PvpNetwork;//네트웍상 플레이어여부.

    /// <summary>
    /// Read only in Awake's fallback block and only while m_Single_Pvp_Mode is true. True makes the
    /// local side team 0 at home; false makes it team 1 away.
    /// </summary>
    public bool m_Pvp_client_Home = false;//로컬의 home away

    // 게임 매니저
    public bool m_bDebug;

    /// <summary>
    /// In Awake's fallback block this forces setHomeAway(true) after the team choice, overriding
    /// the away setting picked just before.
    /// </summary>
    public bool m_bDebug_pitchingBall = false;

    public int m_bDebug_pitchingBall_index = 0;

    public UILabel m_HITDebug__SS;
    
    /// <summary>
    /// Set_Stadium finds the renderer on the object named Spman_01; spectatorUpdate switches its
    /// texture offset to animate the crowd.
    /// </summary>
    private MeshRenderer spectator;
    /// <summary>
    /// Set_Stadium replaces this with seven objects found by name, in this order: two strike
    /// markers, three ball markers, then two out markers.
    /// </summary>
    public GameObject[] countInfo;

    /// <summary>
    /// Set_Stadium replaces this with the object named FX_Camera_Flash. SetSpectator dereferences
    /// it, so Start's SetSpectator(0) relies on Set_Stadium having found it during Awake.
    /// </summary>
    public GameObject stadiumFlash;

    /// <summary>
    /// Set_Stadium switches this off, then turns it on again only for a clear night sky.
    /// </summary>
    public GameObject stadiumLight;

    /// <summary>
    /// Seconds of crowd animation left. SetSpectator sets it and spectatorUpdate counts it down.
    /// </summary>
    private float SpectatorMoveTime;

    /// <summary>
    /// While true, spectatorUpdate animates the crowd and counts down SpectatorMoveTime.
    /// </summary>
    public bool bUseSpectator;

    /// <summary>
    /// Counts physics steps while the crowd animates. It is never reset, so the starting phase of
    /// the flip depends on earlier runs.
    /// </summary>
    private int SpectatorMoveCnt;

    /// <summary>
    /// When true, Update drains the network judgment and defender queues each frame. Awake sets it
    /// for SINGLEBATTLE, and so does loadGameSet.
    /// </summary>
    public bool m_Single_Pvp_Mode = false;

    // 디버그용 InGame 바로 들어가기
    public bool m_Debug_IngameStart = false;

    public bool m_Debug_Result_Direct = false;

    /// <summary>
    /// Start resets this to false, so a value set in the Inspector does not survive into play.
    /// </summary>
    public bool m_debug_skip_Ingame = false;

    public int m_skip_inning = 0;

    /// <summary>
    /// Set to true by testHit.
    /// </summary>
    public bool TestHitDebug;

    // 로드타입
    public int m_loadType;

    // 합성된 텍스쳐
    public Texture2D[] combinedTexture;

    // face 텍스쳐
    public Texture2D faceTexture;

    // 장갑 텍스쳐
    public Texture2D handTexture;

    // 로드 오브젝트 프리팹 이름
    string[] _objprefabname = { "Batter_low_ingame01",
                              "Pitcher_low_ingame01",
                              "Ball",
                              "Fielder_R_L_new",
                              "Runner_R_L_new",
                              "Chief_umpire_low",
                              "assistance_Referee1",
                              "Catcher_low",
                              "CharItemManager"
                            };

    // 로드되는 프리팹
    List<GameObject> m_gameObjectPrefab;


    // 오브젝트
    public static GameObject OBJECT(int i)
    {
        // The index follows creation order in m_gameObject, which depends on prefab order and game
        // mode, not on a fixed role slot.
        return BBMANAGER.m_gameObject[i];
    }

    // 구장
    public static GameObject CSTADIUM()
    {
        return BBMANAGER.m_stadiumObj;
    }

    // 타자
    public static BatterCtrl CBATTER()
    {
        return BBMANAGER.m_ScBatter;
    }

    // 투수
    public static PitcherCtrl CPITCHER()
    {
        return BBMANAGER.m_ScPitcher;
    }

    // 볼
    public static BallCtrl CBALL()
    {
        if (BBMANAGER != null)
        {
            // Returns the ball at the current multi-ball index. This is the only accessor that
            // returns null instead of failing once BBMANAGER is cleared.
            return BBMANAGER.m_ScBall[BBMANAGER.m_MutiBall_Index];
        }
        else
            return null;
    }
    public static BallCtrl CBALL(int index)
    {
        // No wrap or null check. m_ScBall has 10 slots but only the first m_MutiBall_Max are
        // filled, so a higher index returns null.
        return BBMANAGER.m_ScBall[index];
    }

    //몇번째 볼을 사용할건지.
    public static int CBALL_INDEX()
    {
        return BBMANAGER.m_MutiBall_Index;
    }
    /// <summary>
    /// Stores the value as given with no range check; values at or above m_MutiBall_Max make
    /// CBALL() return null or fail.
    /// </summary>
    public static void CBALL_INDEX_SET(int _index)
    {
        BBMANAGER.m_MutiBall_Index = _index;
    }
    public static void CBALL_INDEX_INCREASE()
    {
        // Steps to the next ball and wraps. For example, with a max of 5 the index goes 4 → 5, and
        // 5 is reset to 0; with a max of 1 it stays 0.
        BBMANAGER.m_MutiBall_Index++;
        if (BBMANAGER.m_MutiBall_Index >= BBMANAGER.m_MutiBall_Max)
        {
            BBMANAGER.m_MutiBall_Index = 0;
        }
    }

    // 수비수들
    public static DefenderCtrl CDEFENDER(int i)
    {
        // Slot 0 is never filled. Slot 1 holds the catcher and slots 2 to 9 the fielders, matching
        // the DEF_TYPE values used in Setting.
        return BBMANAGER.m_ScDefender[i];
    }
    public static DefenderCtrl CDEFENDER(EnumList.DEF_TYPE i)
    {
        // Casts the enum to an array slot, so the DEF_TYPE value must lie between 0 and 9.
        return BBMANAGER.m_ScDefender[(int)i];
    }

    // 주자들
    public static RunnerCtrl CRUNNER(int i)
    {
        // Slots 0 to 3 exist; each runner was set up with its own slot number.
        return BBMANAGER.m_ScRunner[i];
    }
    public static RunnerCtrl CRUNNER(EnumList.BASE_TYPE i)
    {
        return BBMANAGER.m_ScRunner[(int)i];
    }

    // 심판들
    public static RefereeCtrl CREFEREE(int i)
    {
        // Slot 0 is the main umpire and slots 1 to 3 the assistants.
        return BBMANAGER.m_ScReferee[i];
    }


    // 러너
    public static GameManager.RunnerAi CRUNNERAI()
    {
        return GameManager.RunnerAi.GetInstance();
    }

    // 수비
    public static GameManager.DefenceAi CDEFENDAI()
    {
        return GameManager.DefenceAi.GetInstance();
    }

    // 타격
    public static HitEffectCtrl CHITEFFECT()
    {
        return BBMANAGER.m_HitEffectScript;
    }

    public static CharItemManager CITEMMANAGER()
    {
        // The item manager is instantiated at the origin without a parent, so it is not part of
        // this object's hierarchy.
        return BBMANAGER.m_ScItemManager;
    }
    [HideInInspector]
    public CharItemManager m_ScItemManager;

    /// <summary>
    /// Clears the static reference so that CBALL() returns null once this instance is gone.
    /// combinedTexture only loses its array reference here.
    /// </summary>
    void OnDestroy()
    {
        if (BBMANAGER != null)
        {
            BBMANAGER = null;

            // 텍스쳐 생성지워버리기
            combinedTexture = null;
        }
    }
    /// <summary>
    /// Order matters here: debug defaults, then BBMANAGER, then object creation, then the stadium,
    /// then MatchManager.BasicInit. Later steps read MenuDirector values set by earlier ones.
    /// </summary>
    void Awake()
    {
        // Starts at the first ball; m_loadType 1 routes object creation to the staged
        // loadingUpdate path.
        m_MutiBall_Index = 0;
        m_loadType = 1;

        // 게임 유아이 찾아서 넣어 바로 들어가면 에러 방지용
        if (MenuDirector.GetInstance().m_myTeam < 0 || MenuDirector.GetInstance().m_cpuTeam < 0)
        {
            // A negative team index means the match scene was entered without a team choice. This
            // block flags a debug start and fills in every setting the match needs.
            m_Debug_IngameStart = true;

            if (m_Single_Pvp_Mode == true)
            {
                // In single PvP the home client plays team 0 at home and the other client plays
                // team 1 away.
                if (m_Pvp_client_Home == true)
                {
                    MenuDirector.GetInstance().m_myTeam = 0;
                    MenuDirector.GetInstance().m_cpuTeam = 1;
                    MenuDirector.GetInstance().setHomeAway(true);
                }
                else
                {
                    MenuDirector.GetInstance().m_myTeam = 1;
                    MenuDirector.GetInstance().m_cpuTeam = 0;
                    MenuDirector.GetInstance().setHomeAway(false);
                }
            }
            else
            {
                // Outside single PvP the player is team 1 and plays away against the CPU as team
                // 0.
                MenuDirector.GetInstance().m_myTeam = 1;
                MenuDirector.GetInstance().m_cpuTeam = 0;
                MenuDirector.GetInstance().setHomeAway(false);
            }
            // Fixed fallback stadium and inning count; Set_Stadium later uses the stadium number
            // to pick its assets.
            MenuDirector.GetInstance().m_Stadium = 1;
            MenuDirector.GetInstance().m_Inning = 6;
            // Automatic running and defending are turned on, so the fallback game needs no manual
            // input for those.
            Database.GetInstance().m_stOption.bAutoRunning = true;
            Database.GetInstance().m_stOption.bAutoDefending = true;

            if (m_bDebug_pitchingBall == true)
            {
                MenuDirector.GetInstance().setHomeAway(true);
            }
            MenuDirector.GetInstance().m_bFullCount = false;
            MenuDirector.GetInstance().m_bLeague = false;
            MenuDirector.GetInstance().m_bPostSeason = false;
            MenuDirector.GetInstance().m_Weather = 1;

            // 씬을 보고 게임모드 셋팅
            MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.SINGLEGAME;

            // The scene name overrides the SINGLEGAME default set just above. For example,
            // Game_HomerunBattle switches to HOMERUNBATTLE, which in turn sets the ball count to
            // 5.
            if (Application.loadedLevelName == "Game_CardBattle")
                MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.CARDBATTLE;
            else if (Application.loadedLevelName == "Game_HomerunBattle")
                MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.HOMERUNBATTLE;

            // 튜토리얼 스킵 유무
            MenuDirector.GetInstance().m_nTutorialSkip = 0;

            //독스쿨 문장 로드
            PlayerData.GetInstance().InitLoad();

            //파라메터 데이터 클리어
            Database.GetInstance().m_stParameter.Clear();
            // Both parameter stores are cleared before the match fills them.
            Database.GetInstance().m_stParameter2.Clear();

            //문자 셋팅
            if (Database.GetInstance().m_isXmlTextRoad == false)
            {
                // The text XML is loaded only once. The flag stores the load result, so after a
                // success later scene loads skip it.
                Database.GetInstance().m_isXmlTextRoad = BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");
            }

            // 튜토리얼 데이터 초기화
            Database.GetInstance().m_stTutorial.Clear();
            // The skip value was set to 0 just above, so this check passes here and every tutorial
            // entry up to TUTO_TOTAL is marked true.
            if (MenuDirector.GetInstance().m_nTutorialSkip != -1)
            {
                for (int i = 0; i < Database.GetInstance().TUTO_TOTAL; i++)
                {
                    Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
                }
            }
        }
        // Ten slots, although at most five balls are created (in HOMERUNBATTLE); unused slots stay
        // null.
        m_ScBall = new BallCtrl[10];

        // Assigned before any object creation, so code that runs later in Awake can already reach
        // this instance through the static accessors.
        BBMANAGER = this;
        // Restores normal game speed; OnApplicationPause skips its pause handling while the time
        // scale is 0.
        Time.timeScale = 1;

        // 오브젝트 초기화
        m_namingScript = null;
        m_HitEffectScript = null;

        // Load type 0 creates everything in one pass here. Otherwise loadingUpdate creates the
        // same objects stage by stage, using the _objprefabname list.
        if (m_loadType == 0)
        {
            // 오브젝트 로드
            string[] load_obj_prefabname = { "Batter_low",
                              "Pitcher_low",
                              "Ball",
                              "Fielder_R_L",
                              "Runner1", 
                              "Chief_umpire_low", 
                              "assistance_Referee1", 
                              "Catcher_low",
                              "CharItemManager"}; 

            m_gameObjectPrefab = new List<GameObject>();
            for (int i = 0; i < load_obj_prefabname.Length; i++)
            {
                // Each prefab is loaded from the g_prefabs path of the asset bundle, in list
                // order.
                m_gameObjectPrefab.Add(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", load_obj_prefabname[i])));
                
            }


                // Each prefab is tested against every role tag. The tag, not the list position,
                // decides what gets created, and a prefab with no matching tag is skipped.
                int pcount = m_gameObjectPrefab.Count;
                // 테마적용-1127...//테마적용된 체형.
                for (int i = 0; i < pcount; i++)
                {
                    GameObject tempobj = null;
                    if (m_gameObjectPrefab[i].CompareTag("Tbatter"))
                    {
                        // The batter is placed on the field at a fixed spot, facing 0 degrees,
                        // with its bat effect off.
                        tempobj = Instantiate(m_gameObjectPrefab[i], new Vector3(-1.3f, 0f, 0.48f), Quaternion.AngleAxis(0f, Vector3.up));
                        tempobj.transform.parent = transform;
                        m_ScBatter = tempobj.GetComponent<BatterCtrl>();
                        m_gameObject.Add(tempobj);
                        m_ScBatter.BatEffect(false, 0);
                    }

                    if (m_gameObjectPrefab[i].CompareTag("Tpitcher"))
                    {
                        // The pitcher takes the position from formation row 4, column 9, turned
                        // 180 degrees to face home plate.
                        tempobj = Instantiate(m_gameObjectPrefab[i], Database.defenser_formation[4, 9], Quaternion.AngleAxis(180f, Vector3.up));
                        tempobj.transform.parent = transform;
                        m_ScPitcher = tempobj.GetComponent<PitcherCtrl>();
                        m_gameObject.Add(tempobj);
                    }
                    if (m_gameObjectPrefab[i].CompareTag("Tball"))
                    {
                        // Homerun battle creates five ball instances; other modes create one.
                        // m_MutiBall_Max records the count for the wrap in CBALL_INDEX_INCREASE.
                        int multiBall_Count = 1;
                        if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.HOMERUNBATTLE)
                        {
                            multiBall_Count = 5;
                        }
                        m_MutiBall_Max = multiBall_Count;
                        for (int a = 0; a < multiBall_Count; a++)
                        {
                            // Each ball copies the prefab's own position and rotation and is
                            // stored in m_ScBall in creation order.
                            tempobj = Instantiate(m_gameObjectPrefab[i],m_gameObjectPrefab[i].transform.position,m_gameObjectPrefab[i].transform.rotation);
                            tempobj.transform.parent = transform;
                            m_ScBall[a] = tempobj.GetComponent<BallCtrl>();
                            m_gameObject.Add(tempobj);
                        }
                    }


                    {
                        // Defenders, catcher, runners and referees exist only in SINGLEGAME and
                        // CARDBATTLE here; in HOMERUNBATTLE those arrays stay null.
                        if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME || MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE)
                        {
                            if (m_gameObjectPrefab[i].CompareTag("TDefender"))
                            {
                                // The loop counter doubles as the DEF_TYPE value, so slots 2 to 9
                                // each get their own position from formation row 4. Slot 1 is left
                                // for the catcher.
                                for (int x = 2; x < 10; x++)
                                {
                                    tempobj = Instantiate(m_gameObjectPrefab[i], Database.defenser_formation[4, x], Quaternion.AngleAxis(180f, Vector3.up));
                                    tempobj.transform.parent = transform;
                                    m_ScDefender[x] = tempobj.GetComponent<DefenderCtrl>();
                                    m_ScDefender[x].Setting((EnumList.DEF_TYPE)x);
                                    m_gameObject.Add(tempobj);
                                    m_ScDefender[x].setVisible(true);
                                    // Only the pitcher-position fielder gets its capsule collider
                                    // switched on.
                                    if (x == (int)EnumList.DEF_TYPE.P)
                                        m_ScDefender[x].GetComponent<CapsuleCollider>().enabled = true;
                                }
                            }

                            if (m_gameObjectPrefab[i].CompareTag("TCatcher"))
                            {
                                // The catcher faces 0 degrees, the opposite way from the fielders'
                                // 180.
                                Quaternion _quaternionF = Quaternion.AngleAxis(0, Vector3.up);

                                tempobj = Instantiate(m_gameObjectPrefab[i], Database.defenser_formation[4, 1], _quaternionF);
                                tempobj.transform.parent = transform;
                                m_ScDefender[1] = tempobj.GetComponent<DefenderCtrl>();
                                m_ScDefender[1].Setting(EnumList.DEF_TYPE.C);
                                m_gameObject.Add(tempobj);
                                m_ScDefender[1].setVisible(true);
                            }

                            if (m_gameObjectPrefab[i].CompareTag("TRunner"))
                            {
                                // Four runners are created from one prefab; Setting receives the
                                // slot number 0 to 3.
                                for (int x = 0; x < 4; x++)
                                {
                                    tempobj = Instantiate(m_gameObjectPrefab[i], m_gameObjectPrefab[i].transform.position, m_gameObjectPrefab[i].transform.rotation);
                                    tempobj.transform.parent = transform;
                                    m_ScRunner[x] = tempobj.GetComponent<RunnerCtrl>();
                                    m_ScRunner[x].Setting(x);
                                    m_gameObject.Add(tempobj);
                                }
                            }

                            if (m_gameObjectPrefab[i].CompareTag("TMReferee"))
                            {
                                // The main umpire takes formation and rotation entry 0.
                                tempobj = Instantiate(m_gameObjectPrefab[i], Database.referee_formation[0], Database.referee_rotation[0]);
                                tempobj.transform.parent = transform;
                                m_ScReferee[0] = tempobj.GetComponent<RefereeCtrl>();
                                m_ScReferee[0].Setting(0);
                                m_gameObject.Add(tempobj);
                            }

                            if (m_gameObjectPrefab[i].CompareTag("TAReferee"))
                            {
                                // The assistant referees take entries 1 to 3 of the referee
                                // formation and rotation tables.
                                for (int x = 1; x < 4; x++)
                                {
                                    tempobj = Instantiate(m_gameObjectPrefab[i], Database.referee_formation[x], Database.referee_rotation[x]);
                                    tempobj.transform.parent = transform;
                                    m_ScReferee[x] = tempobj.GetComponent<RefereeCtrl>();
                                    m_ScReferee[x].Setting(x);
                                    m_gameObject.Add(tempobj);
                                }
                            }
                        }
                    }

                    if (m_gameObjectPrefab[i].CompareTag("TItemManager"))
                    {
                        // Created at the origin and not parented to this object, unlike the
                        // players.
                        tempobj = Instantiate(m_gameObjectPrefab[i], Vector3.zero, Quaternion.identity);
                        m_ScItemManager = tempobj.GetComponent<CharItemManager>();
                    }

                }



            {
                if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME ||
                    MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE)
                {
                    // 네이밍 로드
                    GameObject namingObj = AssetBundleManager.GetInstance().LoadAsset_GameObject("g_game/NamingPanel");
                    // The naming panel is optional; when the asset is missing, m_namingScript
                    // stays null.
                    if (namingObj != null)
                    {
                        GameObject tempobj = Instantiate(namingObj, namingObj.transform.position, Quaternion.identity);
                        // Parented under the UI camera. Setting the parent keeps the world scale,
                        // so the local scale is reset to 1 to take on the camera hierarchy's
                        // scale.
                        tempobj.transform.parent = UICameraTran;
                        tempobj.transform.localScale = new Vector3(1, 1, 1);
                        m_namingScript = tempobj.GetComponent<NamingScript>();
                    }
                }
            }

            // 타격 이펙트 로드
            GameObject HitObj = AssetBundleManager.GetInstance().LoadAsset_GameObject("g_game/HitEffect");
            // The hit effect is optional; when the asset is missing, m_HitEffectScript stays null.
            if (HitObj != null)
            {
                GameObject tempobj = Instantiate(HitObj, HitObj.transform.position, Quaternion.identity);
                tempobj.transform.parent = transform;
                m_HitEffectScript = tempobj.GetComponent<HitEffectCtrl>();
            }

            // 게임 구질 로드
            string _pathname = string.Empty;
            // For each pitch name, path points, speed and spin are read from a PichingPath prefab
            // in Resources. Every named resource is expected to exist.
            for (int i = 0; i < Database.pitchball_Name.Length; i++)
            {
                _pathname = Database.pitchball_Name[i];

                GameObject _object = (GameObject)Resources.Load(string.Format("g_ballquality/{0}", _pathname));
                PichingPathData _tempdata = new PichingPathData();
                _tempdata.data = _object.GetComponent<PichingPath>().Get_Pathpos();
                _tempdata.maxAngularVelocity = _object.GetComponent<PichingPath>().Get_BallSpeed();
                _tempdata.torque = _object.GetComponent<PichingPath>().Get_BallRotation();
                // Entries are appended, so a pitch's position in m_BallData matches its position
                // in pitchball_Name only if the list was empty beforehand.
                Database.GetInstance().m_BallData.Add(_tempdata);
            }

        

            // 게임 mode별로 필요한 리스트들
            {
                // The scoreboard spot prefab is created only for SINGLEGAME and CARDBATTLE.
                if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME ||
                    MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE)
                {
                    // 전광판 AssetBundle Load
                    ObjectTools.CreatePrefabs_AssetBundle("BaseBallManager", "g_game/",
                        "Sta_CharSpot", null);
                }
            }

            // 매치 매니저 초기화
            MatchManager.GetInstance().Init();

            // 매치 매니저 게임 타입에 따라
            // 필요한 매니저들 모음
            if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME)
            {
                // 일단 게임매니저도 여기서 세팅함.
                if (MenuDirector.GetInstance().m_bLeague == true)
                {
                    // League play chooses between the post-season and regular match types; any
                    // non-league single game becomes an exercise game.
                    if (MenuDirector.GetInstance().m_bPostSeason == true)
                    {
                        MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON, EnumList.MATCH_SUBTYPE.NONE);
                    }
                    else
                    {
                        MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
                    }
                }
                else
                {
                    MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.EXERCISE_GAME, EnumList.MATCH_SUBTYPE.NONE);
                }
            }
            else if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE)
            {
                //카드배틀 게임셋팅
                MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.CARDBATTLE, EnumList.MATCH_SUBTYPE.NONE);
            }
            else if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.HOMERUNBATTLE)
            {
                //홈런더비
                MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.HOMERUN_BATTLE, EnumList.MATCH_SUBTYPE.NONE);
            }
        }
        
          
        //라이브 상태를 여기서 Set 한다.//Gameset절대 하지말것.
        MatchManager.GetInstance().m_bPvp_Live_Play = MenuDirector.GetInstance().m_bPvPLive;

       
        //아래 if문이 이렇게 위치 해 있는 이유 : 게임셋에서 위의 문은 무조건 타기때문에 
        //같은 게임인데도 불구하고 다른 게임으로 인식할 수 있어 아래 문이 적용되지 않음.
        if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEBATTLE)
        {
            //이제 분리되었다.
            m_Single_Pvp_Mode = true;

            // SINGLEBATTLE turns on the single PvP flag, which makes Update drain the network
            // queues. The tutorial is turned off for that mode.
            MenuDirector.GetInstance().m_bTutorial = false;
        }

        // 구장 30가지 에셋번들
        Set_Stadium(MenuDirector.GetInstance().m_Stadium, MenuDirector.GetInstance().m_Weather);

        // Runs after the stadium is built, so MatchManager's basic setup can use the objects
        // Set_Stadium found.
        MatchManager.GetInstance().BasicInit();
    }

    /// <summary>
    /// Runs after every Awake in the scene, so BBMANAGER and the stadium objects already exist
    /// here.
    /// </summary>
    void Start()
    {
        m_debug_skip_Ingame = false;

        // Turns off the crowd animation and the camera flash at start. This needs stadiumFlash,
        // which Set_Stadium found during Awake.
        SetSpectator(0);

        //여기서 데이터 받아서 오는것들을 초기화 한다.
        if (m_loadType == 0)
        {
            // With load type 0 the match starts directly, in challenge or normal form; otherwise
            // MatchManager begins the staged loading that calls loadingUpdate.
            if (MenuDirector.GetInstance().m_bChallengeMode)
            {
                MatchManager.GetInstance().StartState_Challenge();
            }
            else
            {
                MatchManager.GetInstance().StartState();
            }
        }
        else
        {
            MatchManager.GetInstance().StartLoading();
        }
        // Balls on the GAMEOBJECT_BALL layer pass through each other, which matters when homerun
        // battle has five balls in play.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("GAMEOBJECT_BALL"), LayerMask.NameToLayer("GAMEOBJECT_BALL"));

        if (m_MainLight != null)
        {
            if (Database.GetInstance().m_stOption.bShadow == true)
                m_MainLight.shadows = LightShadows.Hard;
            else
                m_MainLight.shadows = LightShadows.None;
        }

        //캐릭터 아이템 초기 세팅.
        RequestChars.GetInstance().Set_Start();

        // Resets the TootaManager state to NONE at match start.
        GameManager.TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.NONE, true);
    }

    /// <summary>
    /// Network data is moved into MatchManager before its update, so anything dequeued is visible
    /// in the same frame.
    /// </summary>
    void Update()
    {
        if (m_Single_Pvp_Mode == true)
        {
            // Applies relayed battle data first. Each of the two queues then moves at most one
            // item per frame into its current slot, and only while that slot's flag is false.
            Network.CPacketProcessFunction.GetInstance().UpdateNotiBattleDataRelay();

            // 이벤트 판정 입력 큐 입력에 값이 있을시에 날림.
            if (MatchManager.GetInstance().m_Queue_recv_jugment_set.Count > 0)
            {
                //현재 동기화 데이터가 처리되지 않았을때는 하지 않는다.
                if (MatchManager.GetInstance().m_recv_jugment_set.m_recv_jugment_set_flag == false)
                    MatchManager.GetInstance().m_recv_jugment_set = MatchManager.GetInstance().m_Queue_recv_jugment_set.Dequeue();
            }

            // 수비 입력 큐 입력에 값이 있을시에 날림.
            if (MatchManager.GetInstance().m_Queue_recv_Defender_data.Count > 0)
            {
                if (MatchManager.GetInstance().m_recv_Defender_data.m_recv_Defender_data_flag == false)

                    MatchManager.GetInstance().m_recv_Defender_data = MatchManager.GetInstance().m_Queue_recv_Defender_data.Dequeue();
            }
        }

        // Advances the match state machine once per frame.
        MatchManager.GetInstance().update();
        // On Escape, the game pauses through the same handler the platform calls, except during a
        // tutorial.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // 튜토리얼 때는 적용 하지 말라고 하심!
            if(MenuDirector.GetInstance().m_bTutorial == false)
            {
                OnApplicationPause(true);
            }

            // With the kr locale the exit popup also appears, including during tutorials.
            if (Game_Setting.Get_Local() == "kr")
            {
                SeldeTraMarblePop.SeldeTraMarblePopManager.GetInstance().ShowExitView();
            }
        }
    }

    /// <summary>
    /// Runs the crowd animation at the physics rate. Inside FixedUpdate, Time.deltaTime returns the
    /// fixed step, so the countdown still runs in seconds.
    /// </summary>
    void FixedUpdate()
    {
        spectatorUpdate();        
    }

    void LateUpdate()
    {
        MatchManager.GetInstance().lateupdate();
    }
    
    /// <summary>
    /// Starts the crowd animation and camera flash for dur seconds. Zero or a negative value stops
    /// both at once; for example, SetSpectator(3) runs them for three seconds.
    /// </summary>
    public void SetSpectator(float dur)
    {
        if (dur > 0) 
        {
            bUseSpectator = true;
            SpectatorMoveTime = dur;
            StadiumFlash_Setting(true);
        }
        else
        {
            bUseSpectator = false;
            StadiumFlash_Setting(false);
        }
    }

    void spectatorUpdate()
    {
        if (bUseSpectator == true)
        {
            // Once the time left drops below zero, the flag and flash are turned off, but the
            // texture offset is still updated on that final step.
            SpectatorMoveTime -= Time.deltaTime;
            if (SpectatorMoveTime < 0f)
            {
                bUseSpectator = false;
                StadiumFlash_Setting(false);
            }

            SpectatorMoveCnt++;
            // Flips the offset every five steps. For example, counts 0 to 4 give 0/5 = 0, even, so
            // the offset is 0.5; counts 5 to 9 give 1, odd, so it is 0; counts 10 to 14 give 0.5
            // again.
            if ((SpectatorMoveCnt / 5) % 2 == 0)
                spectator.material.mainTextureOffset = new Vector2(0.5f, 0);
            else
                spectator.material.mainTextureOffset = new Vector2(0f, 0);

        }
    }

    /// <summary>
    /// Puts the match straight into the HIT state: defenders reset to the match formation, the
    /// current ball set up as a hit, outs cleared and the state timer set to 1 second.
    /// </summary>
    public void testHit()
    {
        TestHitDebug = true;

        // 디버그
        CDEFENDAI().Defender_Initialize(MatchManager.GetInstance().matchInfo.m_formation);
        CBALL().Ball_initialize(BALL_TYPE.HIT);
        MatchManager.GetInstance().SetOutConut(0);
        MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.HIT, 0, true);
        MatchManager.GetInstance().m_time = 1.0f;
    }

    /// <summary>
    /// Dereferences stadiumFlash, so it can only be called after Set_Stadium has found that object.
    /// </summary>
    public void StadiumFlash_Setting(bool _flag)
    {
        stadiumFlash.SetActive(_flag);
    }

    /// <summary>
    /// The stadium number picks the field asset (g_stadium3/&lt;number&gt;_FL) and the sky
    /// rotation; the weather number picks cloudy or clear.
    /// </summary>
    void Set_Stadium(int _stadium, int _weather)
    {
        // 잔디 로드
        m_stadiumObj = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_stadium3/{0}_FL", _stadium)));
        m_stadiumObj.transform.parent = transform;
        // The field sits slightly below y = 0 at the world origin.
        m_stadiumObj.transform.position = new Vector3(0, -0.03f, 0);
        // The fence point array is replaced with the path points from the field's stadiumFence
        // component.
        m_stadiumFence = m_stadiumObj.GetComponent<stadiumFence>().Get_Pathpos();

        // 하늘 로드
        if (m_Sky == null)
        {
            // The sky object is created only once per manager and reused if Set_Stadium runs
            // again.
            m_Sky = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_skybox2/Sky_object")));
        }

        if (m_Sky != null)
        {
            // The stadium number indexes Database.Stadium_sky directly, so it must lie inside that
            // table.
            m_Sky.transform.rotation = Database.Stadium_sky[_stadium];
            m_Sky.transform.localPosition = new Vector3(0, -2, 0);
        }

        // GameObject.Find returns only active objects, so the crowd, count markers, flash and
        // light must be active in the loaded stadium when this runs.
        GameObject SpectTator = GameObject.Find("Spman_01");
        spectator = SpectTator.GetComponent<MeshRenderer>();

        countInfo = new GameObject[7];
        countInfo[0] = GameObject.Find("strike01");
        countInfo[1] = GameObject.Find("strike02");
        countInfo[2] = GameObject.Find("ball01");
        countInfo[3] = GameObject.Find("ball02");
        countInfo[4] = GameObject.Find("ball03");
        countInfo[5] = GameObject.Find("out01");
        countInfo[6] = GameObject.Find("out02");

        stadiumFlash = GameObject.Find("FX_Camera_Flash");
        stadiumLight = GameObject.Find("SM_Light");
        // The stadium light starts off and is switched on only in the clear night case below.
        stadiumLight.SetActive(false);

        int skyType = 3;
        // The sky follows the device's local clock. For example, hour 20 or hour 5 gives night
        // (3), hour 10 gives day (1), and hour 17 gives sunset (2).
        if (System.DateTime.Now.Hour >= 19 || System.DateTime.Now.Hour < 6)
        {
            skyType = 3;
        }
        else if (System.DateTime.Now.Hour < 16)
        {
            skyType = 1;
        }
        else
        {
            skyType = 2;
        }

        // GetComponentsInChildren includes the sky root's own renderer, and index 1 is the
        // renderer whose texture is swapped below.
        MeshRenderer[] skybox_mesh = m_Sky.GetComponentsInChildren<MeshRenderer>();
        bool cloudyFlag = false;
        // Weather 2, 3 and 4 count as cloudy; any other value keeps a clear sky that follows the
        // time of day.
        switch (_weather)
        {
            case 2: cloudyFlag = true; break;
            case 3: cloudyFlag = true; break;
            case 4: cloudyFlag = true; break;
            default: break;
        }

        //시간에 따른 날씨 변화(낮, 노을, 밤) 및 경기 중 기상변화(맑음, 흐림) 설정
        if (cloudyFlag == true)
        {
            //sky_cloudy
            skybox_mesh[1].material.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("g_skybox2/Sky_cloudy");
        }
        else
        {
            if (skyType == 1) //낮
            {
                skybox_mesh[1].material.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("g_skybox2/Sky_day");
            }
            else if (skyType == 2) //노을
            {
                skybox_mesh[1].material.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("g_skybox2/Sky_sunset");
            }
            else if (skyType == 3) //밤
            {
                skybox_mesh[1].material.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("g_skybox2/Sky_night");

                // Only the clear night sky turns on the stadium light; a cloudy sky leaves it off
                // at any hour.
                stadiumLight.SetActive(true);
            }
        }
    }

    public void loadingStart()
    {
    }


    /// <summary>
    /// 로딩 업데이트
    /// </summary>
    /// <param name="_loading_cnt">로딩이 진행되는 카운트 = 진행단계 </param>
    public void loadingUpdate(int _loading_cnt)
    {

        // Each stage number creates one group of objects. Most are placed far below or beside the
        // field, at y = -100, and stay out of view until the match moves them into place.
        GameObject tempobj = null;
        GameObject load_object = null;

        // Stage -1 creates only the item manager, from the last name in _objprefabname, and only
        // if the prefab carries the TItemManager tag.
        if (_loading_cnt == -1)
        {
            //프리팹 생성
            load_object = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", _objprefabname[8]));
            if (load_object.CompareTag("TItemManager"))
            {
                tempobj = Instantiate(load_object, Vector3.zero, Quaternion.identity);
                m_ScItemManager = tempobj.GetComponent<CharItemManager>();
            }
        }
        else if (_loading_cnt == 0)
        {
            //프리팹 생성
            load_object = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", _objprefabname[_loading_cnt]));
            // 테마 적용된 장비 착용됨.
            tempobj = Instantiate(load_object, new Vector3(-1.3f, -100f, 0.48f), Quaternion.AngleAxis(0f, Vector3.up));
            // The batter goes under the field at y = -100 with its bat effect off.
            tempobj.transform.parent = transform;
            m_ScBatter = tempobj.GetComponent<BatterCtrl>();
            m_gameObject.Add(tempobj);
            m_ScBatter.BatEffect(false, 0);
        }
        else if (_loading_cnt == 1)
        {
            //프리팹 생성
            load_object = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", _objprefabname[_loading_cnt]));
            // 테마 적용된 장비 착용됨.
            tempobj = Instantiate(load_object, new Vector3(300f, -100f, 0.48f), Quaternion.AngleAxis(180f, Vector3.up));
            tempobj.transform.parent = transform;
            m_ScPitcher = tempobj.GetComponent<PitcherCtrl>();
            // The pitcher is placed off to the side and below the field, and is hidden until the
            // match shows it.
            m_ScPitcher.setVisble(false);
            m_gameObject.Add(tempobj);
        }
        else if (_loading_cnt == 2)
        {
            //프리팹 생성
            load_object = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", _objprefabname[_loading_cnt]));
            // As in Awake, five balls in homerun battle and one otherwise; the count sets the wrap
            // limit for CBALL_INDEX_INCREASE.
            int multiBall_Count = 1;
            if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.HOMERUNBATTLE)
            {
                multiBall_Count = 5;
            }
            m_MutiBall_Max = multiBall_Count;
            for (int a = 0; a < multiBall_Count; a++)
            {
                //테마 적용.
                tempobj = Instantiate(load_object, load_object.transform.position, load_object.transform.rotation);
                tempobj.transform.parent = transform;
                m_ScBall[a] = tempobj.GetComponent<BallCtrl>();
                m_gameObject.Add(tempobj);
            }
        }
        else if (_loading_cnt == 3)
        {
            {
                // Unlike the one-pass path in Awake, these stages also create defenders, runners
                // and referees for SINGLEBATTLE.
                if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME ||
                    MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE ||
                    MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEBATTLE)
                {
                    //프리팹 생성
                    load_object = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", _objprefabname[_loading_cnt]));
                    for (int x = 2; x < 10; x++)
                    {
                        // All eight fielders start at the same hidden spot; Setting receives the
                        // slot number as DEF_TYPE.
                        tempobj = Instantiate(load_object, new Vector3(-1.3f, -100f, 0.48f), Quaternion.AngleAxis(180f, Vector3.up));
                        tempobj.transform.parent = transform;
                        m_ScDefender[x] = tempobj.GetComponent<DefenderCtrl>();
                        m_ScDefender[x].Setting((EnumList.DEF_TYPE)x);
                        m_gameObject.Add(tempobj);
                        m_ScDefender[x].setVisible(true);
                        // As in Awake, only the pitcher-position fielder has its capsule collider
                        // turned on.
                        if (x == (int)EnumList.DEF_TYPE.P)
                            m_ScDefender[x].GetComponent<CapsuleCollider>().enabled = true;
                    }
                }
            }

        }
        else if (_loading_cnt == 4)
        {
            {
                {
                    if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME ||
                        MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE ||
                        MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEBATTLE)
                    {
                        //프리팹 생성
                        load_object = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", _objprefabname[_loading_cnt]));
                        // Four runners are created at the prefab's own position, each set up with
                        // its slot number.
                        for (int x = 0; x < 4; x++)
                        {
                            tempobj = Instantiate(load_object, load_object.transform.position, load_object.transform.rotation);
                            tempobj.transform.parent = transform;
                            m_ScRunner[x] = tempobj.GetComponent<RunnerCtrl>();
                            m_ScRunner[x].Setting(x);
                            m_gameObject.Add(tempobj);
                        }
                    }
                }
            }
        }
        else if (_loading_cnt == 5)
        {
            {
                {
                    if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME ||
                        MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE ||
                        MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEBATTLE)
                    {
                        //프리팹 생성
                        load_object = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", _objprefabname[_loading_cnt]));
                        // The main umpire uses rotation entry 0 but the shared hidden position
                        // instead of the referee formation.
                        tempobj = Instantiate(load_object, new Vector3(-1.3f, -100f, 0.48f), Database.referee_rotation[0]);
                        tempobj.transform.parent = transform;
                        m_ScReferee[0] = tempobj.GetComponent<RefereeCtrl>();
                        m_ScReferee[0].Setting(0);
                        m_gameObject.Add(tempobj);
                    }
                }
            }
        }
        else if (_loading_cnt == 6)
        {
            {
                {
                    if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME ||
                        MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE ||
                        MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEBATTLE)
                    {
                        //프리팹 생성
                        load_object = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", _objprefabname[_loading_cnt]));
                        for (int x = 1; x < 4; x++)
                        {
                            // The assistants in slots 1 to 3 share the hidden position and take
                            // their own rotation entries.
                            tempobj = Instantiate(load_object, new Vector3(-1.3f, -100f, 0.48f), Database.referee_rotation[x]);
                            tempobj.transform.parent = transform;
                            m_ScReferee[x] = tempobj.GetComponent<RefereeCtrl>();
                            m_ScReferee[x].Setting(x);
                            m_gameObject.Add(tempobj);
                        }
                    }
                }
            }
        }
        else if (_loading_cnt == 7)
        {
            //프리팹 생성
            load_object = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("g_prefabs/{0}", _objprefabname[_loading_cnt]));
            // The catcher is created only if the loaded prefab has the TCatcher tag; it is placed
            // behind home plate below the field.
            if (load_object.CompareTag("TCatcher"))
            {
                Quaternion _quaternionF = Quaternion.AngleAxis(0, Vector3.up);
                tempobj = Instantiate(load_object, new Vector3(0f, -100f, -2.2f), _quaternionF);
                tempobj.transform.parent = transform;
                m_ScDefender[1] = tempobj.GetComponent<DefenderCtrl>();
                m_ScDefender[1].Setting(EnumList.DEF_TYPE.C);
                m_gameObject.Add(tempobj);
                m_ScDefender[1].setVisible(true);
            }
        }
        else if (_loading_cnt == 8)
        {
        }
        else if (_loading_cnt == 9)
        {
        }
        else if (_loading_cnt == 10)
        {
            // The naming panel is created for the same three modes as the players above.
            if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME ||
                MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE ||
                MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEBATTLE)
            {
                // 네이밍 로드
                GameObject namingObj = AssetBundleManager.GetInstance().LoadAsset_GameObject("g_game/NamingPanel");
                if (namingObj != null)
                {
                    GameObject tempobj2 = Instantiate(namingObj, namingObj.transform.position, Quaternion.identity); ;
                    tempobj2.transform.parent = UICameraTran;
                    tempobj2.transform.localScale = new Vector3(1, 1, 1);
                    m_namingScript = tempobj2.GetComponent<NamingScript>();
                }
            }
        }
        else if (_loading_cnt == 11)
        {
            {
                {

                    // 타격 이펙트 로드
                    GameObject HitObj = AssetBundleManager.GetInstance().LoadAsset_GameObject("g_game/HitEffect");
                    if (HitObj != null)
                    {
                        GameObject tempobj3 = Instantiate(HitObj, HitObj.transform.position, Quaternion.identity);
                        tempobj3.transform.parent = transform;
                        // The hit effect is moved to the GAMEOBJECT_BATTER layer, which the
                        // one-pass path in Awake does not do.
                        ObjectTools.SetLayer(tempobj3.gameObject, "GAMEOBJECT_BATTER", true);
                        m_HitEffectScript = tempobj3.GetComponent<HitEffectCtrl>();
                    }
                }
            }
        }
        else if (_loading_cnt == 12)
        {
            // 게임 구질 로드
            string _pathname = string.Empty;
            // Same pitch data load as in Awake, appended to m_BallData in name order.
            for (int i = 0; i < Database.pitchball_Name.Length; i++)
            {
                _pathname = Database.pitchball_Name[i];

                GameObject _object = (GameObject)Resources.Load(string.Format("g_ballquality/{0}", _pathname));
                PichingPathData _tempdata = new PichingPathData();
                _tempdata.data = _object.GetComponent<PichingPath>().Get_Pathpos();
                _tempdata.maxAngularVelocity = _object.GetComponent<PichingPath>().Get_BallSpeed();
                _tempdata.torque = _object.GetComponent<PichingPath>().Get_BallRotation();
                Database.GetInstance().m_BallData.Add(_tempdata);
            }
        }
        else if (_loading_cnt == 13)
        {
            // Starts matchmaking only when the mode is SINGLEGAME and the single PvP flag is
            // already set.
            if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME)
            {
                if (m_Single_Pvp_Mode == true)
                {
                    //홈런더비 모드에 대한 네트워킹(테스트 코드임) - gamekey < 0 => 테스트 모드
                    CNetworkManager.GetInstance().m_gamekey = -1;
                    CNetworkManager.GetInstance().MatchNetworking(E_SOCKETTYPE.GAME, E_PVPGAME_TYPE.PVPGAME_HOMERUN, E_PVPMATCH_TYPE.PVPMATCH_FRIENDS);
                }
            }
        }
        else if (_loading_cnt == 14)
        {
            {
                // The scoreboard spot prefab for the three team modes.
                if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME ||
                MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE ||
                MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEBATTLE)
                {
                    // 전광판 AssetBundle Load
                    ObjectTools.CreatePrefabs_AssetBundle("BaseBallManager", "g_game/",
                        "Sta_CharSpot", null);
                }
            }


            // 홈런더비의 경우 풍선의 에셋'번들'을 다시 한번 불러옴 : 왜? 그 전에는 풍선이 없었으니까.
            if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.HOMERUNBATTLE)
            {
                // The airship is created without a parent. Its fire effect child is moved 20 units
                // up in local space.
                GameObject tempobj3 = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("g_stadium3/HR_Airship01"));
                GameObject tempobj2 = ObjectTools.findChild(tempobj3, "SM_Homerun_Airship01");
                GameObject firesmoke = ObjectTools.findChild(tempobj2, "FX_AirshipFire01");
                firesmoke.transform.localPosition = new Vector3(0.0f, 20f, 0f);
            }
        }
        else if (_loading_cnt == 15)
        {
        }
    }


    /// <summary>
    /// Called after staged loading. It runs the same match-type choice as Awake, adds SINGLEBATTLE
    /// as a PvP league, then shows the strike zone and builds the team textures.
    /// </summary>
    public void loadGameSet()
    {
        MatchManager.GetInstance().Init();

        // 매치 매니저 게임 타입에 따라
        // 필요한 매니저들 모음
        if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEGAME)
        {
            // 일단 게임매니저도 여기서 세팅함.
            if (MenuDirector.GetInstance().m_bLeague == true)
            {
                if (MenuDirector.GetInstance().m_bPostSeason == true)
                {
                    MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON, EnumList.MATCH_SUBTYPE.NONE);
                }
                else
                {
                    MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.TEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
                }
            }
            else
            {
                MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.EXERCISE_GAME, EnumList.MATCH_SUBTYPE.NONE);
            }
        }
        else if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.SINGLEBATTLE)
        {
            //싱글의 연습경기기 1 : 1 pvp.
            BBMANAGER.m_Single_Pvp_Mode = true;
            // SINGLEBATTLE also sets the single PvP flag, through the static instance, so Update
            // starts draining the network queues.
            MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.PVPTEAMLEAGUE, EnumList.MATCH_SUBTYPE.NONE);
        }


        else if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.CARDBATTLE)
        {
            //카드배틀 게임셋팅
            MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.CARDBATTLE, EnumList.MATCH_SUBTYPE.NONE);
        }
        else if (MenuDirector.GetInstance().m_nGameMode == EnumList.GAMEMODE.HOMERUNBATTLE)
        {
            //홈런더비
            MatchManager.GetInstance().GameSet(EnumList.MATCH_TYPE.HOMERUN_BATTLE, EnumList.MATCH_SUBTYPE.NONE);
        }

        MatchManager.GetInstance().s_strikezone.m_bVisible = true;
        // Runs after GameSet, because the texture build reads matchInfo.teamInfo for both teams.
        combine_Texture();
    }

    /// <summary>
    /// Called by the platform when the app pauses or resumes, and by Update on Escape with true.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        // The indicator is updated before the early return below, so it gets the pause state even
        // when nothing else happens.
        Indicator.GetInstance().setOnApplicationPause(pause);
        Indicator.GetInstance().setMainVisible(false);

        // 일시정지 돌릴 필요 없을 때
        if (Utility.GetInstance().PauseTimeCheck(pause) == true)
            return;

        // 게임 타임 스케일이 0이 아님 && 게임 로딩 중이 아닐 때
        if (Time.timeScale != 0 && MatchManager.GetInstance().GetState() != EnumList.MATCH_STATE.LOADING)
        {
            // 게임 일시정지 플래그가 true
            if (pause == true)
            {
                // 튜토리얼 아닐 때
                if (MenuDirector.GetInstance().m_bTutorial == false)
                {
                    // 카드배틀 타입에서 UI_game 띄워진 경우
                    if (MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
                    {
                        // In card battle, pause is clicked only while the simulation state has not
                        // passed SIMUL_CONTINUE_GAME in enum order, and only if its UI exists.
                        if (CB_Manager.GetInstance().Get_CurrentSimulState() <= CB_Manager.SIMUL_STATE.SIMUL_CONTINUE_GAME)
                        {
                            if (CB_Manager.GetInstance().m_uigame != null)
                            {
                                CB_Manager.GetInstance().m_uigame.Click_pause_btn();
                            }
                        }
                    }
                    // 홈런더비 타입에서 게임진행 준비 btn 출력된 경우
                    else if(MatchManager.GetInstance().ui_InMenuinfo != null && MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
                    {
                        // Homerun battle triggers the button handler only when it is not a network
                        // game and the first go button is active.
                        if (MenuDirector.GetInstance().m_networkGame == 0 && HRBattleManager.GetInstance().goButtonOut[0].activeSelf)
                        {
                            GUIManager.Instance.testBtnClick();
                        }
                    }
                    // PVP 리그가 아닌 경우 메뉴가 보이면 일시정지 처리
                    else if (MatchManager.GetInstance().matchInfo.type != EnumList.MATCH_TYPE.PVPTEAMLEAGUE)
                    {
                        // Any other type except the PvP league triggers the button handler when
                        // menu panel 0 is visible; PvP league matches are not paused here.
                        if (MatchManager.GetInstance().ui_InMenuinfo != null && MatchManager.GetInstance().ui_InMenuinfo.GetVisible(0))
                        {
                            GUIManager.Instance.testBtnClick();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one 512x512 RGB24 texture per team, without mipmaps, by copying five source textures
    /// into fixed regions.
    /// </summary>
    public void combine_Texture()
    {
        combinedTexture = new Texture2D[2];
        for (int i = 0; i < 2; i++)
        {
            //HANDS,CAP,HELMET,(FACE)

            TeamInfo _temInfo = MatchManager.GetInstance().matchInfo.teamInfo[i];
            // The uniform texture is looked up with H or A, depending on the team's home or away
            // side.
            string _av = MatchManager.GetInstance().Match_isAWAYHOME_TEAM(i) ? "H" : "A";

            //for texture
            combinedTexture[i] = new Texture2D(512, 512, TextureFormat.RGB24, false);

            // The team's database index is the default. When the unit equipment slot has an index
            // above 0, its parts value replaces it for the texture lookups.
            int _idx = _temInfo.db_idx;

            if (_temInfo.Get_Equip().nIndex[(int)EnumList.EQUIP_TYPE.UNIT] > 0)
            {
                _idx = _temInfo.Get_Equip().nParts[(int)EnumList.EQUIP_TYPE.UNIT];
            }

            // Copies each part into its own region: uniform at (0,256), cap at (256,384), helmet
            // at (256,256), face across the bottom, glove at (384,0).
            for (int j = 0; j < 5; j++)
            {
                Texture2D tempTexture;
                switch (j)
                {
                    case 0:
                        tempTexture = (Texture2D)Utility.GetInstance().Get_UniformTexture(_av, _idx);
                        // SetPixels uses the source's own size, so each source must fit within 512
                        // from its corner. For example, a 256x256 uniform fills the upper left
                        // quarter.
                        combinedTexture[i].SetPixels(0, 256, tempTexture.width, tempTexture.height, tempTexture.GetPixels());
                        break;
                    case 1:
                        tempTexture = (Texture2D)Utility.GetInstance().Get_CapTexture(_idx);
                        // Starting at (256,384), the cap has room for at most 256 by 128 pixels.
                        combinedTexture[i].SetPixels(256, 384, tempTexture.width, tempTexture.height, tempTexture.GetPixels());
                        break;
                    case 2:
                        tempTexture = (Texture2D)Utility.GetInstance().Get_HelmetTexture(_idx);
                        combinedTexture[i].SetPixels(256, 256, tempTexture.width, tempTexture.height, tempTexture.GetPixels());
                        break;
                    case 3:
                        faceTexture = (Texture2D)Utility.GetInstance().Get_FaceMapTexture();
                        // This region is fixed at 512x256, so the face map must have exactly
                        // 512*256 pixels for GetPixels to fill it.
                        combinedTexture[i].SetPixels(0, 0, 512, 256, faceTexture.GetPixels());
                        break;
                    case 4:
                        // The glove lookup always uses index 1, whatever the team.
                        tempTexture = (Texture2D)Utility.GetInstance().Get_GloveTexture(1);// 텍스쳐 로드시 인덱스는 어차피 1로끝...수비는 0번으로 하나.
                        // Starting at (384,0), the glove region overlaps the face band written
                        // just before, so the glove pixels replace that corner of the face.
                        combinedTexture[i].SetPixels(384, 0, tempTexture.width, tempTexture.height, tempTexture.GetPixels());
                        break;
                }
            }

            // Apply uploads the copied pixels; until then, materials using the texture do not show
            // the changes.
            combinedTexture[i].Apply();
            // Both fields are cleared after each team, so faceTexture holds a value only while one
            // atlas is being built.
            handTexture = null;
            faceTexture = null;
        }
    }
}
