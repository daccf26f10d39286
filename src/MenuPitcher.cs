/*
 * Dresses and animates a menu pitcher model. It applies uniform, cap or helmet, face, hand and
 * glove textures to a fixed set of renderers, switches pairs of body meshes, and instantiates
 * goggle and leg guard meshes bound to the skeleton. The public Change_* entry points read the
 * team and mode from shared singletons, usually clear loaded gear through CallBackWearReflash2,
 * and then reapply it through CallBackWearReflash or CallBackWearReflash_Other, all of which go
 * through SetItemLoad. The m_SkinItem and m_loadItem tables record which item is loaded per item
 * type so SetItemLoad can skip, replace or destroy it. OnEnable must allocate those tables, and
 * m_MainPit must be set, before any equipment refresh runs; Update drives drag rotation and resets
 * the "Touch" animator parameter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuPitcher : MonoBehaviour
{
    /// <summary>
    /// Instantiated goggle and leg guard objects, indexed by [row, item type]; only row 1 is read
    /// or written here, and the 2 by 7 array is allocated in OnEnable.
    /// </summary>
    public GameObject[,] m_loadItem;
    /// <summary>
    /// Root bone given to the most recently instantiated item; SetItemLoad overwrites it before
    /// each assignment to rootBone.
    /// </summary>
    public Transform _Bip_transform;

    /// <summary>
    /// Scratch bone list, cleared and refilled each time SetItemLoad builds a goggle or leg guard,
    /// then copied into that item's SkinnedMeshRenderer.bones.
    /// </summary>
    public List<Transform> bones = new List<Transform>();


    /// <summary>
    /// Item index currently applied per [row, item type], with -1 meaning nothing applied;
    /// SetItemLoad compares against it to skip reloading and resets it when unloading.
    /// </summary>
    private int[,] m_SkinItem;


    /// <summary>
    /// Two glove objects; SetEquipHand activates entry 0 for hand values up to 6 and entry 1
    /// otherwise, always deactivating both first.
    /// </summary>
    public GameObject[] m_Glove;
    /// <summary>
    /// Skeleton transforms used as bones for attached gear: entry 2 carries the goggle, entry 6 is
    /// the leg guard root, and leg guard bones are picked through EnumList.legguardData.legBones.
    /// </summary>
    public Transform[] m_tPitchingBall;

    /// <summary>
    /// Renderer slots as used below: 0 uniform, 1 cap or helmet, 2 face, 3 hand, 4 and 5 gloves.
    /// </summary>
    public SkinnedMeshRenderer[] skinrenderer;
    /// <summary>
    /// Body meshes in pairs: even entries receive the uniform texture and odd entries receive the
    /// face offset, and body variant n shows entries 2n and 2n+1.
    /// </summary>
    public GameObject[] m_playerBody;
    private Animator m_Anim;
    /// <summary>
    /// Base controller captured in Awake so SpecialLoad always builds its override from the
    /// original controller instead of wrapping an earlier override.
    /// </summary>
    private RuntimeAnimatorController myController;

    /// <summary>
    /// Guards OnEnable so the item tables are allocated only on the first enable; later enables
    /// keep whatever gear is already loaded.
    /// </summary>
    private bool bStart = false;
    /// <summary>
    /// View mode cast to int, stored by Start outside the create-team flow; stays -1 otherwise.
    /// </summary>
    private int eMenu = -1;

    /// <summary>
    /// Drag state: m_bTouch is set on press and cleared on release, m_fTouchPos is the last mouse x
    /// read by Update, and m_fTouchBeforPos is the x at press, used to tell a tap from a drag.
    /// </summary>
    private bool m_bTouch = false;
    private float m_fTouchPos = 0f;
    private float m_fTouchBeforPos = 0f;


    /// <summary>
    /// Runs after Awake and before Start, so the tables exist before Start's create-team path or
    /// any later SetItemLoad call touches them.
    /// </summary>
    void OnEnable()
    {
        if (bStart)
        {
            return;
        }

        bStart = true;
        m_bHome = true;

        // Seven columns per row, one per item type cast to int; every slot starts at -1 so the
        // first SetItemLoad for a type always loads.
        m_SkinItem = new int[2, 7];
        m_loadItem = new GameObject[2, 7];

        for (int i = 0; i < 7; i++)
        {
            m_SkinItem[0, i] = -1;
            m_SkinItem[1, i] = -1;
        }
    }

    /// <summary>
    /// setHand and setFace declare parameters of the same name, which hide this field inside those
    /// methods.
    /// </summary>
    public int m_skinColor = 0;



    /// <summary>
    /// Caches the Animator and its base controller, then picks the first pitcher of the player's
    /// league team as the default model when a team index is set and the team exists; otherwise
    /// m_MainPit stays null until Change_Training, SetEquipModel or CallBackWearReflash_Other
    /// assign it.
    /// </summary>
    void Awake()
    {
        m_Anim = gameObject.GetComponent<Animator>();
        myController = m_Anim.runtimeAnimatorController;

        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx > -1 &&
            Data_Base.PlayerData.GetInstance().GetMyLeagueTeam() != null)
        {
            m_MainPit = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[0];
        }
    }

    /// <summary>
    /// Pitcher whose body variant and equipment CallBackWearReflash reads; it is dereferenced there
    /// without a null check.
    /// </summary>
    Data_Base.PitcherInfo m_MainPit = null;

    /// <summary>
    /// Chooses between home ("H") and away ("A") uniform textures in CallBackWearReflash and
    /// SetItemLoad; CallBackWearReflash_Other uses the opposite letter.
    /// </summary>
    bool m_bHome = true;

    /// <summary>
    /// In the create-team flow, shows the middle team of CreateTeamData in away colors; for
    /// example, with 5 entries the count halves to index 2, and that entry's m_TeamDBIdx becomes
    /// the team index passed on.
    /// </summary>
    void Start()
    {
        if (Network_Web.Net_Recv.GetInstance().m_bCreateTeam)
        {
            int nMiddleIdx = CreateTeamDataManager.instance.CreateTeamData.Count / 2;
            nMiddleIdx = CreateTeamDataManager.instance.CreateTeamData[nMiddleIdx].m_TeamDBIdx;
            Change_TeamImageCreate(nMiddleIdx, false);
        }
        else
            eMenu = (int)UIManager.ViewManager.GetInstance().m_eViewMode;

        
    }

    /// <summary>
    /// Resets the touch reaction once the animator starts moving into the UI_Batter1 state, and
    /// applies drag rotation each frame.
    /// </summary>
    void Update()
    {

        if (m_Anim != null)
        {
            if (m_Anim.GetNextAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.UI_Batter1"))
            {
                // Only resets the face on the first frame of the transition, while Touch still
                // holds a reaction value, so setFace is not called every frame after Touch is
                // already -1.
                if (m_Anim.GetInteger("Touch") != -1)
                    setFace(0);

                m_Anim.SetInteger("Touch", -1);
            }
        }

        if (m_bTouch)
        {
            // Horizontal mouse movement since the previous frame, negated so each pixel dragged
            // right lowers the yaw by one degree; moving 10 px right turns the model by -10
            // degrees.
            float tPos = Input.mousePosition.x - m_fTouchPos;
            setRotation(tPos * -1);
            m_fTouchPos = Input.mousePosition.x;
        }
    }

    public void PitchingEvent(int i)
    {

    }
  
    #region 이미지 교체 

    /// <summary>
    /// 팀 image Change
    /// </summary>
    public void Change_TeamImage()
    {
        // Home uses the player's team and away uses the CPU team, and the chosen side is stored in
        // m_bHome so later refreshes pick the same uniform letter.
        bool bHome = Director.MenuDirector.GetInstance().getHomeAway();
        int myTeam = Director.MenuDirector.GetInstance().m_myTeam;
        int CpuTeam = Director.MenuDirector.GetInstance().m_cpuTeam;

        Data_Base.TeamInfo _teaminfo = Data_Base.PlayerData.GetInstance().m_LeagueTeam[bHome ? myTeam : CpuTeam];
        m_bHome = bHome;
        string strType = bHome ? "H" : "A";

        // The home path sets team textures first and then reapplies equipment, which can overwrite
        // them. The away path clears gear first, because unloading a uniform rewrites renderers 0
        // and 1, and only then sets the away uniform, cap and the default glove texture (index 1).
        if (bHome)
        {
            skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(strType, _teaminfo.db_idx));
            skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(_teaminfo.db_idx));

            CallBackWearReflash();
        }
        else
        {
            CallBackWearReflash2();

            skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(strType, _teaminfo.db_idx));
            skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(_teaminfo.db_idx));

            skinrenderer[4].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
            skinrenderer[5].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
        }

        setFace(0);
    }

    /// <summary>
    /// 연습경기 이미지
    /// </summary>
    public void Change_Training(bool leagu = true)
    {
        // Picks the team to show: the rival team when challenge mode is on and the model is away
        // (flagged by isOther), otherwise the league team for the chosen side.
        bool bHome = Director.MenuDirector.GetInstance().getHomeAway();
        int myTeam = Director.MenuDirector.GetInstance().m_myTeam;
        int CpuTeam = Director.MenuDirector.GetInstance().m_cpuTeam;

        bool isOther = false;
        Data_Base.TeamInfo _teaminfo = null;

        if (Director.MenuDirector.GetInstance().m_bChallengeMode == true)
        {
            if (!bHome)
            {
                _teaminfo = Data_Base.PlayerData.GetInstance().m_RivalTeam;
                isOther = true;
            }
            else
            {
                _teaminfo = Data_Base.PlayerData.GetInstance().m_LeagueTeam[bHome ? myTeam : CpuTeam];
            }
        }
        else
        {
            _teaminfo = Data_Base.PlayerData.GetInstance().m_LeagueTeam[bHome ? myTeam : CpuTeam];
        }

        if (leagu)
        {
            if (bHome)
            {
                // The home pitcher becomes the player's team pitcher in the starting slot, so the
                // later CallBackWearReflash uses that pitcher's body and gear.
                m_MainPit = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().PitcherStartingSlot];

                // Clear, then texture, then reapply: clearing first keeps uniform unloading from
                // overwriting the new textures, and the final refresh layers equipped items on
                // top.
                CallBackWearReflash2();

                skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture("H", _teaminfo.db_idx));
                skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(_teaminfo.db_idx));
                skinrenderer[4].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
                skinrenderer[5].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
                skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());

                CallBackWearReflash();


            }
            else
            {
                CallBackWearReflash2();

                skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture("A", _teaminfo.db_idx));
                skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(_teaminfo.db_idx));
                skinrenderer[4].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
                skinrenderer[5].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
                skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());

                // The rival gets a full refresh from rival data; any other opponent only gets its
                // away uniform on the body meshes and the body variant of its starting pitcher,
                // with no equipment.
                if (isOther)
                {
                    CallBackWearReflash_Other();
                }
                else
                {
                    var best = Util.Utility.GetInstance().Get_UniformTexture("A", _teaminfo.db_idx);
                    int length = m_playerBody.Length;
                    for (int i = 0; i < length; i += 2)
                    {
                        m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", best);
                    }

                    ApplyPlayerBody(_teaminfo.m_tblPI[_teaminfo.PitcherStartingSlot].player.body);
                }
            }
        }
        else
        {
            // Outside league mode the home uniform ("H") is applied for either side.
            CallBackWearReflash2();

            skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture("H", _teaminfo.db_idx));
            skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(_teaminfo.db_idx));
            skinrenderer[4].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
            skinrenderer[5].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
            skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());
        }

        setFace(0);
    }

    /// <summary>
    /// 시즌 투수 이미지
    /// </summary>
    public void Change_Season(bool bBattleJoin = false)
    {
        // A battle-join session takes the team index from the network join data and dresses the
        // model as the other side. Otherwise the player's team is used, and an equipped uniform
        // (index above 0) replaces the team uniform.
        int weraNum = 0, nTeamNum = 0;
        if (bBattleJoin == true)
        {
            weraNum = CNetworkManager.GetInstance().m_BattleJoin.nwearindex;
            nTeamNum = CNetworkManager.GetInstance().m_BattleJoin.byteamindex;


            string strType = "H";
            skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(strType, nTeamNum));
            skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(nTeamNum));
            skinrenderer[4].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
            skinrenderer[5].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
            skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());
            
           
            // Runs after the textures are set; it clears gear itself and then retextures the body
            // meshes from the rival or other team.
            CallBackWearReflash_Other();
        }
        else
        {
            nTeamNum = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().db_idx;
            // Equipped uniform index 0 or below means no uniform item, so the default home team
            // textures are applied before equipment is refreshed.
            if (Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[(int)EnumList.ITEM_TYPE.UNIFORM] <= 0)
            {
                CallBackWearReflash2();

                string strType = "H";
                skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(strType, nTeamNum));
                skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(nTeamNum));
                skinrenderer[4].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
                skinrenderer[5].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
                skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());
                
                CallBackWearReflash();
            }
            else
            {
                // Passes the equipped uniform index straight through, so SetItemLoad resolves
                // uniform and cap textures to index + 1. The refresh below forces a reload of
                // every equipped part, which can apply a different uniform.
                SetItemLoad(EnumList.ITEM_TYPE.UNIFORM, Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[(int)EnumList.ITEM_TYPE.UNIFORM]);

                skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(nTeamNum));
                skinrenderer[4].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
                skinrenderer[5].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(1));
                skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());
                
                CallBackWearReflash();
            }
        }

        setFace(0);
        setHand();
    }

    /// <summary>
    /// 홈 원정 전환 시 교체
    /// </summary>
    public void Change_BattleHomeAway(bool bOther = false, bool _ishome = true)
    {
        // Stores the side before refreshing, because both refresh methods derive the uniform
        // letter from m_bHome.
        m_bHome = _ishome;
        if (bOther)
        {
            CallBackWearReflash_Other();
        }
        else
        {
            CallBackWearReflash();
        }
    }

    /// <summary>
    /// 로비화면 이미지
    /// </summary>
    public void Change_MyTeamImage()
    {
        // Lobby view: the cap set first is replaced by the helmet texture for the team at the
        // user's team index, and equipment is refreshed afterwards.
        string strType = "H";
        skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(strType, Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().db_idx));
        skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().db_idx));
        skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());

        setFace(0);
        setHand();

        Data_Base.TeamInfo _teaminfo = Data_Base.PlayerData.GetInstance().m_LeagueTeam[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx];
        skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture("H", _teaminfo.db_idx));
        skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HelmetTexture(_teaminfo.db_idx));
        skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());

        CallBackWearReflash();

        // The event uniform and helmet are applied last so they win over anything
        // CallBackWearReflash set; a value of 0 or below means no event uniform.
        if (Data_Base.UserInfo.GetInstance().m_stUiConcept.uniform > 0)
        {
            skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_EventUniformTexture(Data_Base.UserInfo.GetInstance().m_stUiConcept.uniform));
            skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_EventHelmetTexture(Data_Base.UserInfo.GetInstance().m_stUiConcept.uniform));
        }
    }

    /// <summary>
    /// 착장 변경이 있을 경우 교체
    /// </summary>
    public void Change_Equip(bool bInit = false, bool bOneParte = false, bool _bHome = false, EnumList.ITEM_TYPE nFiler = EnumList.ITEM_TYPE.BAT, int nIndex = 0)
    {
        // 전체 착장 변경
        if (bInit)
        {
            CallBackWearReflash();
        }
        // 부분 착장 교체
        else if (bOneParte != false)
        {
            SetItemLoad(nFiler, nIndex, true);
        }
        // 유니폼 교체
        else
        {
            // Uniform-only path: nIndex is used directly as the team index for the home or away
            // uniform texture, and the cap and body meshes are left unchanged.
            var best = Util.Utility.GetInstance().Get_UniformTexture(_bHome ? "H" : "A", nIndex);
            skinrenderer[0].material.SetTexture("_MainTex", best);
        }
    }


    /// <summary>
    /// 팀 변경하기
    /// </summary>
    public void Change_TeamImage(Data_Base.TeamInfo _teaminfo, bool _bHome)
    {
        // Sets only the renderer slots and resets the face and hand to default offsets; the body
        // meshes and equipment stay as they were.
        string strType = _bHome ? "H" : "A";
        skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(strType, _teaminfo.db_idx));
        skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(_teaminfo.db_idx));
        skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());

        setFace(0);
        setHand();
    }

    /// <summary>
    /// Used by the create-team screen: textures the slots and the even body meshes with the given
    /// team, shows body variant 0 and, when _Setdeck is set, clears and reapplies the player's
    /// equipment.
    /// </summary>
    public void Change_TeamImageCreate(int _teamidx, bool _bHome, bool _Setdeck = false)
    {
        string strType = _bHome ? "H" : "A";
        skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(strType, _teamidx));
        skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(_teamidx));
        skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());

        setFace(0);
        setHand();

        {
            var best = Util.Utility.GetInstance().Get_UniformTexture(strType, _teamidx);
            int length = m_playerBody.Length;
            for (int i = 0; i < length; i += 2)
            {
                m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", best);
            }

            ApplyPlayerBody(0);
        }

        if(_Setdeck)
        {
            CallBackWearReflash2();
            CallBackWearReflash();
        }
    }


    #region hand 변경

    /// <summary>
    /// The hand texture is an atlas of 2 by 2 skin tones, chosen by offsetting the UV. Color c maps
    /// to x = (c % 2) * 0.5 and y = (c / 2) * -0.5, so color 3 gives (0.5, -0.5) and color 0 gives
    /// (0, 0).
    /// </summary>
    public void setHand(int m_skinColor = 0)
    {
        // Loads the hand texture only when the slot has none, so a texture set earlier is kept and
        // only the offset changes.
        if (skinrenderer[3].material.mainTexture == null)
        {
            skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());
        }

        float x = (m_skinColor % 2) * 0.5f;
        float y = (m_skinColor / 2) * -0.5f;

        skinrenderer[3].material.mainTextureOffset = new Vector2(x, y);
    }
    #endregion

    #region 얼굴정보 변경

    /// <summary>
    /// Index 0 gives the default face offset (0, 0). Any other index picks a random cell, with Type
    /// from Random.Range(0, 4), an exclusive integer range giving 0 to 3, and m_custom 0 or 1. The
    /// offset is (m_custom * 0.25, -Type * 0.125), so Type 2 with m_custom 1 gives (0.25, -0.25).
    /// </summary>
    public void setFace(int index, int m_skinColor = 0)
    {
        int m_custom = 0;
        int Type = 0;
        if (index != 0)
        {
            int[] arrNUm = { 0, 1, 2, 3, 4 };
            int randomIdx = UnityEngine.Random.Range(0, 4);

            Type = arrNUm[randomIdx];
            m_custom = UnityEngine.Random.Range(0, 2);
        }

        if (skinrenderer[2].material.mainTexture == null)
        {
            skinrenderer[2].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_FaceTexture());
        }

        skinrenderer[2].material.mainTextureOffset = new Vector2(m_custom * 0.25f, -(Type * 0.125f));

        var vOffset = new Vector2(m_custom * 0.25f, -(Type * 0.125f));

        // Odd body entries are the face-bearing meshes, so each one gets the same face offset as
        // slot 2.
        int length = m_playerBody.Length;
        for (int i = 1; i < length; i += 2)
        {
            m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.mainTextureOffset = vOffset;
        }

    }

    #endregion

    /// <summary>
    /// 투수 정보 변경
    /// </summary>
    public void Change_Pitcher(bool bOther = false)
    {
        // Chooses between opponent and own-team equipment; neither path clears gear first, so
        // existing items are replaced only where the refresh forces a reload.
        if (bOther)
        {
            CallBackWearReflash_Other();
        }
        else
        {
            CallBackWearReflash();
        }
    }

    #endregion

	#region 아이템 변경시 처리
	
	// 초기화
	public void CallBackWearReflash()
	{
		// Applies the player's team uniform to every even body mesh, shows the body variant of
		// m_MainPit, then reloads each equipped part with the force flag so changed items replace
		// loaded ones.
		int eType;

        string strType = m_bHome ? "H" : "A";
        var best = Util.Utility.GetInstance().Get_UniformTexture(strType, Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().db_idx);

        int length = m_playerBody.Length;
        for (int i = 0; i < length; i += 2)
        {
            m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", best);
        }

        ApplyPlayerBody(m_MainPit.player.body);

        for (eType = 0; eType < 6; eType++)
        {
            // With new_equip on, type 5 comes from team equipment (part - 1, or the user's team
            // index - 1 when nothing is equipped), and types 0 to 2 come from the pitcher's own
            // m_equipData_new mapped to goggle, leg guard and gloves. Types 3 and 4 are not loaded
            // in this mode.
            if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
            {
                if (eType == 5)
                {
                    if (Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[eType] != 0)
                    {
                        SetItemLoad((EnumList.ITEM_TYPE)eType, Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nParts[eType] - 1, true);
                    }
                    else
                    {
                        if (Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[eType] == 0)
                        {
                            SetItemLoad((EnumList.ITEM_TYPE)eType, Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex - 1, true);
                        }
                    }
                }
                else
                {
                    if (eType < 3)
                    {
                        if (m_MainPit.m_equipData_new.nIndex[eType] != 0)
                        {
                            if (eType == 0)
                            {
                                // In new_equip mode the part value is passed without subtracting
                                // 1, unlike the team-equipment calls, which pass nParts - 1.
                                SetItemLoad(EnumList.ITEM_TYPE.GOGGLE, m_MainPit.m_equipData_new.nParts[eType], true);
                            }
                            else if (eType == 1)
                            {
                                SetItemLoad(EnumList.ITEM_TYPE.LEGGUARD, m_MainPit.m_equipData_new.nParts[eType], true);
                            }
                            else if (eType == 2)
                            {
                                SetItemLoad(EnumList.ITEM_TYPE.GLOVES, m_MainPit.m_equipData_new.nParts[eType], true);
                            }
                        }

                    }
                }
            }
            else
            {
                // Without new_equip, every team item with a nonzero index loads as part - 1; an
                // empty uniform slot falls back to the user's team index - 1, so SetItemLoad's + 1
                // lands back on that team index.
                if (Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[eType] != 0)
                {
                    SetItemLoad((EnumList.ITEM_TYPE)eType, Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nParts[eType] - 1, true);
                }
                else if (Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().nIndex[eType] == 0 && eType == (int)EnumList.ITEM_TYPE.UNIFORM)
                {
                    SetItemLoad((EnumList.ITEM_TYPE)eType, Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIndex - 1, true);
                }
            }
        }
	}

    // 넷디용 착장
    public void CallBackWearReflash_Other()
    {
        // Same refresh as CallBackWearReflash but for the opponent: clears gear first and takes
        // the pitcher from the rival team, falling back to the other team when the rival's first
        // pitcher is null.
        int eType;

        Data_Base.TeamInfo info = Data_Base.PlayerData.GetInstance().m_RivalTeam;

        CallBackWearReflash2();

        m_MainPit = Data_Base.PlayerData.GetInstance().m_RivalTeam.m_tblPI[0];
        if(m_MainPit == null)
        {
            m_MainPit = Data_Base.PlayerData.GetInstance().m_OtherTeam.m_tblPI[0];
            info = Data_Base.PlayerData.GetInstance().m_OtherTeam;
        }

        // The letter is inverted here, so the opponent wears away colors while m_bHome is true.
        string strType = m_bHome ? "A" : "H";
        var best = Util.Utility.GetInstance().Get_UniformTexture(strType, info.db_idx);

        int length = m_playerBody.Length;
        for (int i = 0; i < length; i += 2)
        {
            m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", best);
        }

        ApplyPlayerBody(m_MainPit.player.body);

        for (eType = 0; eType < 6; eType++)
        {
            if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
            {
                if (eType == 5)
                {
                    if (Data_Base.PlayerData.GetInstance().m_RivalTeam.Get_Equip().nIndex[eType] != 0)
                    {
                        SetItemLoad((EnumList.ITEM_TYPE)eType, Data_Base.PlayerData.GetInstance().m_RivalTeam.Get_Equip().nParts[eType] - 1, true);
                    }
                    else
                    {
                        if (Data_Base.PlayerData.GetInstance().m_RivalTeam.Get_Equip().nIndex[eType] == 0)
                        {
                            // With no uniform equipped, the opponent's own team index - 1 is used,
                            // which SetItemLoad turns back into that index by adding 1.
                            SetItemLoad((EnumList.ITEM_TYPE)eType, Data_Base.PlayerData.GetInstance().m_RivalTeam.db_idx - 1, true);
                        }
                    }
                }
                else
                {
                    if (eType < 3)
                    {
                        if (m_MainPit.m_equipData_new.nIndex[eType] != 0)
                        {
                            if (eType == 0)
                            {
                                SetItemLoad(EnumList.ITEM_TYPE.GOGGLE, m_MainPit.m_equipData_new.nParts[eType], true);
                            }
                            else if (eType == 1)
                            {
                                SetItemLoad(EnumList.ITEM_TYPE.LEGGUARD, m_MainPit.m_equipData_new.nParts[eType], true);
                            }
                            else if (eType == 2)
                            {
                                SetItemLoad(EnumList.ITEM_TYPE.GLOVES, m_MainPit.m_equipData_new.nParts[eType], true);
                            }
                        }

                    }
                }
            }
            else
            {
                if (Data_Base.PlayerData.GetInstance().m_RivalTeam.Get_Equip().nIndex[eType] != 0)
                {
                    SetItemLoad((EnumList.ITEM_TYPE)eType, Data_Base.PlayerData.GetInstance().m_RivalTeam.Get_Equip().nParts[eType] - 1, true);
                }
                else if (Data_Base.PlayerData.GetInstance().m_RivalTeam.Get_Equip().nIndex[eType] == 0 && eType == (int)EnumList.ITEM_TYPE.UNIFORM)
                {
                    SetItemLoad((EnumList.ITEM_TYPE)eType, Data_Base.PlayerData.GetInstance().m_RivalTeam.db_idx - 1, true);
                }
            }
        }
    }

	// 초기화
	public void CallBackWearReflash2()
	{
        // Unloads the four visual item types: goggles and leg guards are destroyed, while gloves
        // and uniform return to default textures, and only if something is recorded as loaded.
        SetItemLoad(EnumList.ITEM_TYPE.LEGGUARD, -1);
        SetItemLoad(EnumList.ITEM_TYPE.GOGGLE, -1);
        SetItemLoad(EnumList.ITEM_TYPE.GLOVES, -1);
        SetItemLoad(EnumList.ITEM_TYPE.UNIFORM, -1);
	}

    /// <summary>
    /// Central loader for one item type. An index of -1 unloads it; any other index loads it unless
    /// the same type is already recorded, and _bchange forces a reload. Goggles and leg guards
    /// become instantiated skinned meshes; gloves and uniform are texture swaps.
    /// </summary>
    public void SetItemLoad(EnumList.ITEM_TYPE _index, int _itemIndex, bool _bchange = false)
    {
        if (_index == EnumList.ITEM_TYPE.LEGGUARD || _index == EnumList.ITEM_TYPE.GOGGLE)
        {
            if (_itemIndex == -1)
            {
                // Destroys only when both the index record and the object are present, and then
                // resets both so the next load starts from empty.
                if (m_SkinItem[1, (int)_index] > -1 && m_loadItem[1, (int)_index] != null)
                {
                    Destroy(m_loadItem[1, (int)_index]);
                    m_loadItem[1, (int)_index] = null;
                    m_SkinItem[1, (int)_index] = -1;
                }
            }
            else
            {
                // Cleared before any early exit check so the list never carries bones from a
                // previous item.
                bones.Clear();
                // Skips the load when an item of this type is already present, unless _bchange
                // forces a replacement, in which case the old object is destroyed first.
                if ((m_SkinItem[1, (int)_index] == -1 && m_loadItem[1, (int)_index] == null) || _bchange)
                {
                    if (_bchange)
                    {
                        if (m_SkinItem[1, (int)_index] > -1 && m_loadItem[1, (int)_index] != null)
                        {
                            Destroy(m_loadItem[1, (int)_index]);
                            m_loadItem[1, (int)_index] = null;
                            m_SkinItem[1, (int)_index] = -1;
                        }
                    }
                    if (_index == EnumList.ITEM_TYPE.GOGGLE)
                    {
                        if(Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
                        {
                            // In new_equip mode the prefab number and texture name come from the
                            // equip table entry of the pitcher's equipped goggle, and _itemIndex
                            // does not choose the asset.
                            m_loadItem[1, (int)_index] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_playeritem/goggle{0:D2}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[0]].image_3d_type)), new Vector3(0f, 0f, 0f), Quaternion.identity);
                            m_loadItem[1, (int)_index].GetComponent <SkinnedMeshRenderer>().material.SetTexture("_MainTex", AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_equip_image3d/{0}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[0]].image_3d)));
                        }
                        else
                        {
                            // The prefab number is _itemIndex + 1 in two digits, so index 0 loads
                            // "goggle01".
                            m_loadItem[1, (int)_index] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_playeritem/goggle{0:00}", _itemIndex + 1)), new Vector3(0f, 0f, 0f), Quaternion.identity);
                        }
                        
                        // Layer 9 is the layer these items keep until ChangeDefaultLayer moves
                        // them to Default.
                        m_loadItem[1, (int)_index].layer = 9;

                        _Bip_transform = m_tPitchingBall[2];
                        // The goggle mesh is skinned to a single bone, so its bones array has
                        // exactly one entry.
                        bones.Add(m_tPitchingBall[2].transform);
                        m_loadItem[1, (int)_index].GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
                    }
                    else if (_index == EnumList.ITEM_TYPE.LEGGUARD)
                    {
                        if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
                        {
                            m_loadItem[1, (int)_index] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_playeritem/legguard{0:D2}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[1]].image_3d_type)), new Vector3(0f, 0f, 0f), Quaternion.identity);
                            m_loadItem[1, (int)_index].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_equip_image3d/{0}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[1]].image_3d)));
                        }
                        else
                        {
                            m_loadItem[1, (int)_index] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_playeritem/legguard{0:00}", _itemIndex + 1)), new Vector3(0f, 0f, 0f), Quaternion.identity);
                        }

                        m_loadItem[1, (int)_index].layer = 9;

                        // Leg guards use entry 6 as root and six bones taken from the legBones row
                        // for _itemIndex. Unity matches SkinnedMeshRenderer.bones to mesh bone
                        // weights by position, so the order of that row must follow the prefab's
                        // bone order.
                        _Bip_transform = m_tPitchingBall[6];

                        for (int i = 0; i < 6; i++)
                        {
                            bones.Add(m_tPitchingBall[EnumList.legguardData.legBones[_itemIndex, i]].transform);
                        }
                        m_loadItem[1, (int)_index].GetComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
                    }
                    // Parenting under this object keeps the item with the model when setRotation
                    // turns it.
                    m_loadItem[1, (int)_index].transform.parent = this.transform ;
                    m_loadItem[1, (int)_index].GetComponent<SkinnedMeshRenderer>().rootBone = _Bip_transform;
                    // Records the index so a later call without _bchange is skipped and an unload
                    // call knows something is present.
                    m_SkinItem[1, (int)_index] = _itemIndex;
                }
            }
        }
        else
        {
            if (_itemIndex == -1)
            {
                // Unload only rewrites textures if something was recorded, so clearing twice is
                // harmless and does not overwrite textures set in between.
                if (m_SkinItem[1, (int)_index] > -1)
                {
                    if (_index == EnumList.ITEM_TYPE.GLOVES)
                    {
                        // With _itemIndex at -1 this requests glove texture 1, the same default
                        // the Change_* methods use.
                        skinrenderer[4].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(_itemIndex + 2));
                        skinrenderer[5].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(_itemIndex + 2));
                        skinrenderer[3].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_HandTexture());
                    }
                    else if (_index == EnumList.ITEM_TYPE.UNIFORM)
                    {
                        // The uniform restore starts from the user's team index, replaces the
                        // WHITE and RED basic teams with 15 and 22, and adds 2 before the lookup;
                        // WHITE therefore ends on texture index 17.
                        int idx = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
                        if (idx == (int)EnumList.BASIC_TEAM.WHITE)
                        {
                            idx = 15;
                        }
                        else if (idx == (int)EnumList.BASIC_TEAM.RED)
                        {
                            idx = 22;
                        }
                        skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(m_bHome ? "H" : "A", idx + 2));
                        skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(idx + 2));
                    }

                    // Other item types such as the bat have no visual change here and only have
                    // their record reset.
                    m_SkinItem[1, (int)_index] = -1;
                }
            }
            else
            {
                if (m_SkinItem[1, (int)_index] == -1 || _bchange)
                {
                    if (_index == EnumList.ITEM_TYPE.GLOVES)
                    {
                        if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
                        {
                            // In new_equip mode both gloves take the texture named by the equip
                            // table entry of the pitcher's equipped gloves.
                            skinrenderer[4].material.SetTexture("_MainTex", AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_equip_image3d/{0}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[2]].image_3d)));
                            skinrenderer[5].material.SetTexture("_MainTex", AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_equip_image3d/{0}", Data_Base.PlayerData.GetInstance().m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[2]].image_3d)));
                        }
                        else
                        {
                            skinrenderer[4].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(_itemIndex + 1));
                            skinrenderer[5].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_GloveTexture(_itemIndex + 1));
                        }
                    }
                    else if (_index == EnumList.ITEM_TYPE.UNIFORM)
                    {
                        int length = m_playerBody.Length;

                        // With no body meshes assigned, the uniform goes to renderer slot 0;
                        // otherwise it goes to every even body mesh. Texture and cap indices are
                        // _itemIndex + 1, so index 4 loads team 5.
                        if (length == 0)
                        {
                            skinrenderer[0].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(m_bHome ? "H" : "A", _itemIndex + 1));
                        }
                        else
                        {
                            for (int i = 0; i < length; i += 2)
                            {
                                m_playerBody[i].GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_UniformTexture(m_bHome ? "H" : "A", _itemIndex + 1));
                            }
                        }
                        skinrenderer[1].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_CapTexture(_itemIndex + 1));
                    }

                    m_SkinItem[1, (int)_index] = _itemIndex;
                }
            }
        }		
    }
	#endregion

	#region -- 처음 만들기 페이지에서 필요한 함수 --
    
    

    /// <summary>
    /// Keeps only the yaw: pitch and roll are reset to 0 and pos degrees are added to the current y
    /// angle.
    /// </summary>
    public void setRotation(float pos)
    {
        this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y + pos, 0);
    }
    public void CallBackTouchBatter1()
    {
		
		// Both values start at the press position; Update then moves m_fTouchPos each frame while
		// m_bTouch is set.
		m_fTouchPos = Input.mousePosition.x;
		m_fTouchBeforPos = m_fTouchPos;
        m_bTouch = true;
    }

    public void CallBackTouchBatter2()
    {
        m_bTouch = false;
        // Absolute distance between press x and the last x seen by Update; under 20 px counts as a
        // tap.
        float tPos = m_fTouchBeforPos - m_fTouchPos;
        if (tPos < 0)
            tPos *= -1;

        if(tPos < 20f && m_Anim != null)
        {
            // A random face is shown only when no touch reaction is already playing, and Touch
            // gets a random reaction from 0 to 5 because the upper bound of the integer
            // Random.Range is exclusive.
            if (m_Anim.GetInteger("Touch") == -1)
                setFace(1);

            m_Anim.SetInteger("Touch", UnityEngine.Random.Range(0, 6));
        }

        // The lobby is notified on every release in lobby mode, whether or not the release counted
        // as a tap.
        if (UIManager.ViewManager.GetInstance().m_eViewMode == MainLobbyPage.VIEWMODE.MAINLOBBY)
            MainLobbyPage.GetInstance().Set_ChrTouch();
    }

    /// <summary>
    /// Tap reaction without drag tracking: same face and random Touch value as a short tap.
    /// </summary>
    public void TouchMaguDole()
    {
        if (m_Anim != null)
        {
            if (m_Anim.GetInteger("Touch") == -1)
                setFace(1);

            m_Anim.SetInteger("Touch", UnityEngine.Random.Range(0, 6));
        }
    }

    /// <summary>
    /// Ends dragging without triggering a reaction.
    /// </summary>
    public void CallBackTouchBatter3()
    {
        m_bTouch = false;
    }

	#endregion

	#region 에디터 도우미 ( 메뉴에서 사용하는 스크립트는 필요없음 )

    public void SetEquipModel(Data_Base.PitcherInfo pPit)
    {
        // A null pitcher resets form, hand, skin and face to defaults, stops the pitching
        // animation and unloads gear. Otherwise the pitcher becomes m_MainPit and its skin value
        // minus 1 picks the atlas cell, so skin 1 maps to cell 0.
        if(pPit == null)
        {
            SpecialFormManager(0);
            SetEquipHand(0);
            SetEquipSkinHand(0);
            setEquipFace(0);
            m_Anim.SetBool("isPitching", false);
            CallBackWearReflash2();
        }
        else
        {
            m_MainPit = pPit;
            SpecialFormManager(pPit.form);
            SetEquipHand(pPit.hand1);
            SetEquipSkinHand(pPit.player.skin - 1);
            setEquipFace(pPit.player.skin - 1);
            m_Anim.SetBool("isPitching", true);

            CallBackWearReflash2();
            CallBackWearReflash();
        }
    }

    /// <summary>
    /// Hand values up to 6 select glove 0, animator blend 0 and a 200 degree yaw; larger values
    /// select glove 1, blend 1 and 160 degrees. The local position is the same in both cases.
    /// </summary>
    void SetEquipHand(int nHand = 0)
    {
        int nPos = 0;
        if (nHand <= 6)
            nPos = 0;
        else
            nPos = 1;

        m_Glove[0].SetActive(false);
        m_Glove[1].SetActive(false);

        if (nPos == 0)
        {
            m_Glove[0].SetActive(true);
            m_Anim.SetFloat("hand", 0f);
            this.transform.localPosition = new Vector3(-70, -60, 0);
            this.transform.localRotation = Quaternion.Euler(new Vector3(0, 200, 0));
        }
        else
        {
            m_Glove[1].SetActive(true);
            m_Anim.SetFloat("hand", 1f);
            this.transform.localPosition = new Vector3(-70, -60, 0);
            this.transform.localRotation = Quaternion.Euler(new Vector3(0, 160, 0));
        }
    }

    /// <summary>
    /// Same 2 by 2 skin atlas layout as setHand, but the hand texture is assigned through
    /// mainTexture when missing.
    /// </summary>
    void SetEquipSkinHand(int skinColor)
    {
        float u = (skinColor % 2) * 0.5f;
        float v = (skinColor / 2) * -0.5f;

        if (skinrenderer[3].material.mainTexture == null)
        {
            skinrenderer[3].material.mainTexture = Util.Utility.GetInstance().Get_HandTexture();
        }

        skinrenderer[3].material.mainTextureOffset = new Vector2(u, v);
    }

    /// <summary>
    /// The face type is fixed at 0, so the offset only selects the skin quadrant; skin 2 gives (0,
    /// -0.5) and skin 3 gives (0.5, -0.5).
    /// </summary>
    void setEquipFace(int _skin)
    {
        int _facetype = 0;
        float u = (_skin % 2) * 0.5f + (_facetype % 2) * 0.25f;
        float v = (_skin / 2) * -0.5f - (_facetype / 2) * 0.125f;

        if (skinrenderer[2].material.mainTexture == null)
        {
            skinrenderer[2].material.SetTexture("_MainTex", Util.Utility.GetInstance().Get_FaceTexture());
        }

        skinrenderer[2].material.mainTextureOffset = new Vector2(u, v);
    }

    /// <summary>
    /// A form above 0 loads its special clips and sets the specialForm blend to 1; 0 or below sets
    /// the blend to 0 without changing the controller.
    /// </summary>
    void SpecialFormManager(int _form)
    {
        if (_form > 0)
        {
            SpecialLoad(_form);
            m_Anim.SetFloat("specialForm", 1f);
        }
        else
            m_Anim.SetFloat("specialForm", 0f);
    }

    void SpecialLoad(int index)
    {
        //로드 특수 폼
        AnimationClip newClipPosition = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_pitcher/{0}_ToSetPosition", index));
        // Six clips per form, a normal set and a "_Q" set, named from the form number in the
        // pitcher special asset path.
        AnimationClip newClipSet = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_pitcher/{0}_SetPosition", index));
        AnimationClip newClipPitching = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_pitcher/{0}_Pitching", index));

        AnimationClip newClipPositionQ = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_pitcher/{0}_ToSetPosition_Q", index));
        AnimationClip newClipSetQ = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_pitcher/{0}_SetPosition_Q", index));
        AnimationClip newClipPitchingQ = AssetBundleManager.GetInstance().LoadAsset_AnimationClip(string.Format("g_playerspecial_kr_pitcher/{0}_Pitching_Q", index));

        // Building on myController rather than the current controller keeps overrides from
        // stacking when forms change.
        AnimatorOverrideController overrideController = new AnimatorOverrideController();
        overrideController.runtimeAnimatorController = myController;

        overrideController["ToSetPosition_Sp"] = newClipPosition;
        overrideController["SetPosition_Sp"] = newClipSet;
        overrideController["SpecialPitching"] = newClipPitching;

        overrideController["ToSetPosition_Sp_Q"] = newClipPositionQ;
        overrideController["SetPosition_Sp_Q"] = newClipSetQ;
        overrideController["SpecialPitching_Q"] = newClipPitchingQ;

        m_Anim.runtimeAnimatorController = overrideController;
    }

    //카메라 안나오게.
    public void ChangeDefaultLayer()
    {
        
        // Moves every loaded item from layer 9 to Default; Unity's implicit bool on a GameObject
        // is false for null or destroyed entries, so those are skipped.
        for (int i = 0; i < 7; i++)
        {
            if (m_loadItem[1, i])
            {
                m_loadItem[1, i].layer = LayerMask.NameToLayer("Default");
            }
        }
    }

    /// <summary>
    /// Shows exactly one body pair. A variant whose pair would run past the array is ignored and
    /// leaves the current meshes visible; with 6 meshes, variant 2 shows entries 4 and 5, while
    /// variant 3 would need entry 7 and returns early.
    /// </summary>
    private void ApplyPlayerBody(int idxBody)
    {
        if (idxBody * 2 + 1 >= m_playerBody.Length)
            return;

        // Every mesh is hidden first so the previously shown pair does not stay visible next to
        // the new one.
        for (int i = 0; i < m_playerBody.Length; i++)
            m_playerBody[i].SetActive(false);

        idxBody = idxBody * 2;
        m_playerBody[idxBody].SetActive(true);
        m_playerBody[idxBody + 1].SetActive(true);
    }
    #endregion
}
