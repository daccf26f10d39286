/// <summary>
/// Drives the top bar of the menu screens: bat, gold, cash and social counters, the profile
/// picture, grade and VIP badges, the title sprite and the back button. Callers pick a screen with
/// InitFrameTop, which sets the title and one of two layouts for the counter areas, and sets the
/// stadium background through SetBackGround. returnButton later reads the stored m_nMainType to
/// leave that screen. Mail and option frames sit on top of a screen because m_nMailOptionType is
/// kept apart from m_nMainType. Update ticks the bat refill timer once a second, and the Reflash
/// callbacks redraw counters from the shared user data singletons.
/// </summary>
public class Frame_Top : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Cached instance. Only GetInstance fills it and OnDestroy clears it; nothing assigns it on
    /// Awake, so it stays null until something asks for it.
    /// </summary>
    public static Frame_Top pInstance = null;
    public static Frame_Top GetInstance()
    {
        if (pInstance == null)
        {
            // FindObjectOfType returns only active objects, so this gives null while the bar is
            // inactive and nothing is cached yet. Once found, the reference is kept even if the
            // object is later deactivated.
            pInstance = FindObjectOfType(typeof(Frame_Top)) as Frame_Top;
        }
        return pInstance;
    }

    void OnEnable()
    {
        // m_bStart limits FrameTop_Init to the first enable. Later enables only refresh the
        // picture below.
        if (!m_bStart)
        {
            FrameTop_Init();
            m_bStart = true;
            if (Director.MenuDirector.GetInstance().m_nLobbyPage == 0)
            {
            }
        }

        // Guests get the empty texture. Other users get the cached texture for their image URL. On
        // a cache miss the empty texture is shown at once, and DownloadKakaoImage swaps in the
        // loaded one when its coroutine ends.
        if (Director.MenuDirector.GetInstance().m_bGuest)
        {
            myKakaoPic.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
        }
        else
        {
            if (myKakaoPic != null)
            {
                string kakaopicstr = SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo.ImageURL;
                myKakaoPic.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(kakaopicstr);
                if (myKakaoPic.mainTexture == null)
                {
                    myKakaoPic.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                    StartCoroutine(DownloadKakaoImage(kakaopicstr, myKakaoPic));
                }
            }
        }
    }

    private void OnDestroy()
    {
        // Clearing the static reference lets GetInstance search the scene again instead of handing
        // out a destroyed component.
        if (pInstance != null)
        {
            pInstance = null;
        }
    }

    public void FrameTop_Init()
    {
        // Puts the bar at z = -450 in local space and fills every counter once, before any screen
        // has been chosen.
        this.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -450f);
        CallBackAllReflash();

        // These three badge positions are the base that SetGoogle offsets by 40 units. SetGoogle
        // always works from these copies, so calling it again does not push the badges further
        // down. They must be captured before the first SetGoogle call.
        m_vDownPos[0] = m_VIP.transform.localPosition;
        m_vDownPos[1] = m_MissionNewUser.transform.localPosition;
        m_vDownPos[2] = m_MissionReturnUser.transform.localPosition;

        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.LOBBY || UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SINGLE)
        {
            return;
        }
    }

    /// <summary>
    /// Selectors for layout and frame. TYPE_0 picks the four-area layout in Type_0_Pos and frame
    /// index 0 in FrameType. TYPE_1 picks the three-area layout and frame index 1.
    /// </summary>
    private const int TYPE_0 = 0;
    private const int TYPE_1 = 1;
    /// <summary>
    /// Local position that SetGoogle gives to m_gGooglePlay.
    /// </summary>
    private UnityEngine.Vector3 m_vGooglePlayPos = new UnityEngine.Vector3(-60f, -80f, 0f); 
    public UIPanel m_Frame_Top;
    public UnityEngine.GameObject[] m_FrameType;
    /// <summary>
    /// nBatPoint, nGuny and nCash each hold two labels, at indexes 0 and 1, and both get the same
    /// text. Null entries are skipped on every refresh.
    /// </summary>
    public UILabel[] nBatPoint;
    public UILabel[] nGuny;
    public UILabel[] nCash;
    public UILabel nSocialPoint;
    public UnityEngine.GameObject[] m_MailNewIcon;
    public UISprite[] m_pSetDeck;
    public UILabel m_Grade;
    public UILabel m_strName;
    public UnityEngine.GameObject m_LogoChild;
    /// <summary>
    /// SetPvpHideIcon grays these icons and makes them untappable. mHideIcon and mHideIconCollider
    /// are walked separately, so their lengths need not match.
    /// </summary>
    public UISprite[] mHideIcon;
    public UnityEngine.BoxCollider[] mHideIconCollider;
    public UISprite m_TitleName;
    /// <summary>
    /// Area pairs moved by Type_0_Pos and Type_1_Pos. Type_1_Pos addresses index 3 directly, so
    /// both arrays need at least four entries. Type_0_Pos indexes m_Type_0_Pos and m_AreaTopRight
    /// by m_AreaTop's index, so m_AreaTop may hold at most four entries and m_AreaTopRight at least
    /// as many.
    /// </summary>
    public UnityEngine.GameObject[] m_AreaTop;
    public UnityEngine.GameObject[] m_AreaTopRight;
    /// <summary>
    /// Positions for the four-area layout, indexed like m_AreaTop. All share y = -6.5 and sit about
    /// 130 units apart.
    /// </summary>
    private UnityEngine.Vector3[] m_Type_0_Pos = new UnityEngine.Vector3[4] { new UnityEngine.Vector3(-157f,  -6.5f, 0f), 
                                                                              new UnityEngine.Vector3( -26f,  -6.5f, 0f), 
                                                                              new UnityEngine.Vector3( 107f,  -6.5f, 0f), 
                                                                              new UnityEngine.Vector3( 239f,  -6.5f, 0f) };
    /// <summary>
    /// Positions for the three-area layout used by Type_1_Pos, which hides the fourth area.
    /// </summary>
    private UnityEngine.Vector3[] m_Type_1_Pos = new UnityEngine.Vector3[3] { new UnityEngine.Vector3(-121f,  -6.5f, 0f), 
                                                                              new UnityEngine.Vector3(   8f,  -6.5f, 0f), 
                                                                              new UnityEngine.Vector3( 139f,  -6.5f, 0f) };
    public UITexture myKakaoPic;
    public UILabel m_HonorGrade;
    public UISprite[] m_GradeIcon;
    public UISprite m_VIP;
    public UnityEngine.GameObject m_VIP_Effect;
    /// <summary>
    /// Digit sprites for the VIP grade. Index 0 alone shows grades below 10; two-digit grades use
    /// index 0 for tens and index 1 for ones.
    /// </summary>
    public UISprite[] m_Num;
    public UISprite m_MissionNewUser;
    public UISprite m_MissionNewUserRewardMark;
    public UISprite m_MissionReturnUser;
    public UISprite m_MissionReturnUserRewardMark;
    private UnityEngine.GameObject Logo;
    /// <summary>
    /// _nextTime is the Time.time after which Update may take its next one-second tick.
    /// </summary>
    private float _nextTime = 0;
    /// <summary>
    /// Set while a countdown runs. It lets Update send the energy check only once when the timer
    /// reaches zero.
    /// </summary>
    private bool bBatCnt;
    /// <summary>
    /// Set decks of the user's team. initFrameTopLobby reads them and CallBackSetDeck hands them to
    /// the set-deck popup. Null until the lobby frame has been built.
    /// </summary>
    private Data_Base.setDeckInfo[] m_setdeckData;
    public UnityEngine.GameObject[] m_setDeckEffect;
    public UnityEngine.GameObject m_gBg;
    public UnityEngine.GameObject m_gGooglePlay;
    /// <summary>
    /// Let Type_0_Pos and Type_1_Pos return early when their layout is already applied. Each method
    /// clears the other's flag.
    /// </summary>
    private bool m_bType_0_Pos;
    private bool m_bType_1_Pos;
    /// <summary>
    /// Holds MAIL or OPTION while one of those frames is shown over a screen, and -1 otherwise.
    /// returnButton and the mail and option buttons branch on it.
    /// </summary>
    private int m_nMailOptionType = -1;
    /// <summary>
    /// Counts timer ticks. When it passes 3 it is reset and bCount flips.
    /// </summary>
    private float nextTime;
    /// <summary>
    /// When true the bat labels show the countdown; when false they show count over slots.
    /// </summary>
    private bool bCount;
    /// <summary>
    /// Becomes true after the first lobby build, so the logo is instantiated, and the name and
    /// grade text set, only once.
    /// </summary>
    private bool bCreate;
    private bool m_bStart;
    /// <summary>
    /// Screen type, cast from EnumList.eFRAME_TOP_TYPE and last set through InitFrameTop. Mail and
    /// option frames do not overwrite it, so returnButton can restore the screen under them.
    /// </summary>
    public int m_nMainType;
    /// <summary>
    /// Written only through SetPopupKey in this class; starts at -1.
    /// </summary>
    public int m_nPopupKey = -1;
    /// <summary>
    /// Receives the previous m_nMainType each time a frame other than mail or option is set up.
    /// </summary>
    private int m_nPrevType = 0;

    /// <summary>
    /// Base positions of the VIP badge and the two mission badges, captured in FrameTop_Init.
    /// </summary>
    private UnityEngine.Vector3[] m_vDownPos = new UnityEngine.Vector3[3];

    /// <summary>
    /// Popup created from the asset bundle on first use and reused afterwards.
    /// </summary>
    private Mission_NewReturnUser m_MissionNewReturnUser = null;

    /// <summary>
    /// 메인 로비 상단 메뉴
    /// </summary>
    public void InitFrameTop(int mainType)
    {

        // mainType is an EnumList.eFRAME_TOP_TYPE value. Mail and option frames go through
        // SetMailMenu and leave m_nMainType and the background unchanged. Every other type becomes
        // the new m_nMainType and picks a title sprite, a layout and a background.
        EnumList.eFRAME_TOP_TYPE
            nTypeIsStateMailOrOption = (EnumList.eFRAME_TOP_TYPE)mainType;

        // The object is activated first so the label and sprite changes below land on a visible
        // bar. SetMailMenu raises the render queue set here from 3055 to 3270 for mail and option
        // frames.
        this.gameObject.SetActive(true);
        m_Frame_Top.startingRenderQueue = 3055;
        CallBackAllReflash();

        if (nTypeIsStateMailOrOption == EnumList.eFRAME_TOP_TYPE.OPTION)
        {
            SetMailMenu(mainType, "top_txt_14");
        }
        else if (nTypeIsStateMailOrOption == EnumList.eFRAME_TOP_TYPE.MAIL)
        {
            SetMailMenu(mainType, "top_txt_20");
        }
        else
        {
            // Leaving a mail or option frame clears the overlay marker, so the next returnButton
            // takes the per-screen path.
            m_nMailOptionType = -1;
            m_nPrevType = m_nMainType;
            m_nMainType = mainType;

            switch (mainType)
            {
                //홈런 퀴즈
                case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNQUIZ:
                    // The last argument tells setFrameTopSprite to redraw the gold labels too.
                    // Only the quiz, derby and two of the mode-select entries pass true.
                    setFrameTopSprite("top_txt_16", TYPE_1, true);
                    break;
                //홈런 퀴즈 - 아이템
                case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNQUIZ_ITEM:
                    setFrameTopSprite("top_txt_02", TYPE_1, true);
                    break;
                //홈런 더비
                case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNDERBY:
                //홈런 더비 - 아이템
                case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNDERBY_ITEM:
                    // Both derby types share this branch. The title depends on whether the
                    // director is in challenge mode.
                    if (Director.MenuDirector.GetInstance().m_bChallengeMode)
                    {
                        setFrameTopSprite("top_txt_25", TYPE_1, true);
                    }
                    else
                    {
                        setFrameTopSprite("top_txt_19", TYPE_1, true);
                    }
                    break;
                //홈런 배틀 - 기존
                case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE:
                    setFrameTopSprite("top_txt_27", TYPE_1, false);
                    break;
                //홈런 배틀 - 신
                case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE_NEW:
                case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE_NEW_NEW:
                    setFrameTopSprite("top_txt_13", TYPE_1, false);
                    break;
                //홈런 배틀 - 랭킹
                case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE_RANKING:
                    // The ranking title follows the view mode. In any view other than HOMERUN,
                    // BATTLE or LOBBY, the title sprite and layout stay as they were.
                    UIManager.eMANU nMod = UIManager.ViewManager.GetInstance().m_eViewMode;
                    if (nMod == UIManager.eMANU.HOMERUN)
                    {
                        setFrameTopSprite("top_txt_19", TYPE_1, false);
                    }
                    else if (nMod == UIManager.eMANU.BATTLE || nMod == UIManager.eMANU.LOBBY)
                    {
                        setFrameTopSprite("top_txt_13", TYPE_1, false);
                    }
                    break;
                //일일 챌린지
                case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNCHALLENGE:
                    setFrameTopSprite("top_txt_25", TYPE_1, false);
                    break;
                //내 아이템
                case (int)EnumList.eFRAME_TOP_TYPE.MYITEM:
                    setGuestFrameTopSprite("top_txt_09");
                    break;
                //팀 매니지먼트
                case (int)EnumList.eFRAME_TOP_TYPE.TEAMMANAGER:
                    setFrameTopSprite("top_txt_04", TYPE_1, false);
                    break;
                //플레이어
                case (int)EnumList.eFRAME_TOP_TYPE.PLAYER:
                    setFrameTopSprite("top_txt_05", TYPE_1, false);
                    break;
                //정보 카드
                case (int)EnumList.eFRAME_TOP_TYPE.INFOCARD:
                    setFrameTopSprite("top_txt_07", TYPE_1, false);
                    break;
                //shop
                case (int)EnumList.eFRAME_TOP_TYPE.SHOP:
                    setGuestFrameTopSprite("top_txt_01");
                    break;
                //equip
                case (int)EnumList.eFRAME_TOP_TYPE.EQUIP:
                    setGuestFrameTopSprite("top_txt_24");
                    break;
                //stadium
                case (int)EnumList.eFRAME_TOP_TYPE.STADIUM:
                    setFrameTopSprite("top_txt_18", TYPE_0, false);
                    break;
                //Mission
                case (int)EnumList.eFRAME_TOP_TYPE.MISSION:
                    // The mission title depends on m_nAchieveListNextSequence being exactly 1.
                    if (Network_Web.Net_Data.GetInstance().m_nAchieveListNextSequence == 1)
                    {
                        setFrameTopSprite("top_txt_15", TYPE_1, false);
                    }
                    else
                    {
                        setFrameTopSprite("top_txt_08", TYPE_1, false);                
                    }
                    break;
                //mail
                case (int)EnumList.eFRAME_TOP_TYPE.MAIL:
                    break;
                case (int)EnumList.eFRAME_TOP_TYPE.OPTION:
                    break;
                //lobby
                case (int)EnumList.eFRAME_TOP_TYPE.LOBBY:
                    // The lobby build returns here, so SetBackGround and the reset of
                    // m_bMenu_Btn_Flag below are skipped for it.
                    initFrameTopLobby();
                    return;
                case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_HRQUIZ:
                    {
                        setFrameTopSprite("top_txt_13", TYPE_1, true);
                    }
                    break;
                case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_HRDERBY:
                    {
                        setFrameTopSprite("top_txt_match", TYPE_1, true);
                    }
                    break;
                case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_24H:
                    {
                        setFrameTopSprite("top_txt_27", TYPE_1, false);
                    }
                    break;
                case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_RANKMATCH:
                    {
                        setFrameTopSprite("top_txt_match", TYPE_1, false);
                    }
                    break;
                case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_DERBYUSER:
                    {
                        setFrameTopSprite("top_txt_28", TYPE_1, false);
                    }
                    break;
                case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_TEAM:
                    {
                        setFrameTopSprite("top_txt_04", TYPE_1, false);
                    }
                    break;
                case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_TELEPORT:
                    {
                        // The teleport screen saves the current view as the previous one. Its
                        // returnButton branch reads that value to decide whether to restart the
                        // lobby stadium animation.
                        UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.ViewManager.GetInstance().m_eViewMode;
                        setFrameTopSprite("top_txt_29", TYPE_1, false);
                    }
                    break;
                case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_SINGLE:
                    {
                        setFrameTopSprite("top_txt_04", TYPE_1, false);
                    }
                    break;
                case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_DUNGEON:
                    {
                        setFrameTopSprite("top_txt_04", TYPE_1, false);
                    }
                    break;
                default:
                    break;
            }

            // Runs after the title switch so it sees the m_nMainType just stored. Clearing
            // m_bMenu_Btn_Flag afterwards lets CallBackTeamInfo accept a press again.
            SetBackGround();
            Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
        }
    }

    /// <summary>
    /// Chooses the scene behind the current screen from m_nMainType. A type either gets a
    /// background asset with the lobby camera flag off, or no background with the flag on and a
    /// stadium animation index. Types without a case, such as HOMERUNDERBY, STADIUM or MISSION,
    /// fall to default and get animation 6. The quiz and derby mode-select types leave the scene
    /// untouched.
    /// </summary>
    private void SetBackGround()
    {
        MainMenu menu = MainMenu.GetInstance();

        switch (m_nMainType)
        {
            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNQUIZ:
                menu.Set_BackGround(LoadAssetStr.BG_HOMERUN, false, false);
                menu.SetMainLobbyCameraFlag(false);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNDERBY_ITEM:
                menu.off_BackGround();
                menu.SetMainLobbyCameraFlag(true);
                menu.SetStadiumAni(8);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE:
                menu.off_BackGround();
                menu.SetMainLobbyCameraFlag(true);
                menu.SetStadiumAni(7);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE_NEW_NEW:
                menu.Set_BackGround(LoadAssetStr.BG_MATCH, false, false);
                menu.SetMainLobbyCameraFlag(false);
                break;
            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE_RANKING:
                // Same view-mode split as the ranking title in InitFrameTop. HOMERUN keeps the
                // stadium; BATTLE or LOBBY show BG_HOMERUN; any other view changes nothing.
                UIManager.eMANU nMod = UIManager.ViewManager.GetInstance().m_eViewMode;

                if (nMod == UIManager.eMANU.HOMERUN)
                {
                    menu.off_BackGround();
                    menu.SetMainLobbyCameraFlag(true);
                }
                else if (nMod == UIManager.eMANU.BATTLE || nMod == UIManager.eMANU.LOBBY)
                {
                    menu.Set_BackGround(LoadAssetStr.BG_HOMERUN, false, false);
                    menu.SetMainLobbyCameraFlag(false);
                }
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNCHALLENGE:
                menu.Set_BackGround(LoadAssetStr.BG_HOMERUN, false, false);
                menu.SetMainLobbyCameraFlag(false);
                break;
            case (int)EnumList.eFRAME_TOP_TYPE.TEAMMANAGER:
                menu.Set_BackGround(LoadAssetStr.BG_HOMERUN, false, false);
                menu.SetMainLobbyCameraFlag(false);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.PLAYER:
            case (int)EnumList.eFRAME_TOP_TYPE.INFOCARD:
                menu.Set_BackGround(LoadAssetStr.BG_HOMERUN, false, false);
                menu.SetMainLobbyCameraFlag(false);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.SHOP:
            case (int)EnumList.eFRAME_TOP_TYPE.EQUIP:
                menu.Set_BackGround(LoadAssetStr.BG_HOMERUN, false, false);
                menu.SetMainLobbyCameraFlag(false);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.LOBBY:
                menu.SetChangeStadiumAni(0);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_HRQUIZ:
            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_HRDERBY:
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_24H:
                menu.off_BackGround();
                menu.SetMainLobbyCameraFlag(true);
                menu.SetStadiumAni(7);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_RANKMATCH:
                menu.Set_BackGround(LoadAssetStr.BG_LIVEMODE, false, false);
                menu.SetMainLobbyCameraFlag(false);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_DERBYUSER:
                menu.Set_BackGround(LoadAssetStr.BG_SINGLEMODE, false, false);
                menu.SetMainLobbyCameraFlag(false);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_TEAM:
                menu.Set_BackGround(LoadAssetStr.BG_SINGLEMODE, false, false);
                menu.SetMainLobbyCameraFlag(false);

                break;

            default:
                MainMenu.GetInstance().SetMainLobbyCameraFlag(true);
                MainMenu.GetInstance().SetStadiumAni(6);
                break;
        }
    }

    /// <summary>
    /// Shows a mail or option frame over the current screen. It records the overlay type, sets the
    /// title sprite, uses the three-area layout and frame 0, refreshes only gold and raises the
    /// render queue to 3270. m_nMainType is left as it is.
    /// </summary>
    private void SetMailMenu(int menuType, string setTextSprite)
    {
        m_nMailOptionType = menuType;
        // With no format arguments, string.Format passes the sprite name through unchanged as long
        // as the name has no braces.
        MakePixelperfect(string.Format(setTextSprite));
        Type_1_Pos();
        FrameType(TYPE_0);
        CallBackGunyReflash();
        m_Frame_Top.startingRenderQueue = 3270;
    }

    /// <summary>
    /// Sets the title sprite. TYPE_0 gets the four-area layout and any other value gets the
    /// three-area layout. Frame 0 is shown, and the gold labels are redrawn when refreshGold is
    /// true.
    /// </summary>
    private void setFrameTopSprite(string sprite, int menuType, bool refreshGold)
    {
            MakePixelperfect(string.Format(sprite));
        
            if(menuType == TYPE_0)
            {
                Type_0_Pos();
            }
            else
            {
                Type_1_Pos();
    }
    
            FrameType(TYPE_0);
        if (refreshGold) CallBackGunyReflash();
    }

    /// <summary>
    /// Guest users get the three-area layout and everyone else the four-area layout. Used for the
    /// item, shop and equip screens.
    /// </summary>
    private void setGuestFrameTopSprite(string sprite)
    {
        MakePixelperfect(string.Format(sprite));
        if (Director.MenuDirector.GetInstance().m_bGuest){ Type_1_Pos();}
        else { Type_0_Pos(); }
        FrameType(TYPE_0);
    }

    /// <summary>
    /// Builds the lobby variant: mission badge, frame 1, the one-time name, grade and logo setup,
    /// both set-deck boxes, counters, the VIP badge, m_gGooglePlay and the grade icons. Set_VIP and
    /// ShowNewReturnUserMission run before SetGoogle so that SetGoogle sees which badges are active
    /// when it decides whether to move them down.
    /// </summary>
    private void initFrameTopLobby()
    {
        Data_Base.UserInfo mUInfo = Data_Base.UserInfo.GetInstance();
        BpTextResourceManager textRes = BpTextResourceManager.GetInstance();
        AssetBundleManager bundle = AssetBundleManager.GetInstance();
        Data_Base.PlayerData Pld = Data_Base.PlayerData.GetInstance();


        // The badge is shown only when the achievement manager reports a new or returning user.
        // Nothing here hides it; HideNewReturnUserMission does that.
        if (AchieveManager.instance.IsNewReturnMissionUser())
        {
            ShowNewReturnUserMission((Mission_NewReturnUserMgr.eMissionUserType)AchieveManager.instance.userType);
        }

        // Frame index 1 is used by the lobby. Every other screen uses frame 0.
        FrameType(TYPE_1);

        bool isFirstInitial = !bCreate;
        if (isFirstInitial)
        {
            // The grade and honor strings are looked up by level index and written back into the
            // shared user info, so other readers of strGrade and strHonorGrade see them.
            mUInfo.m_stUserInfo.strGrade = textRes.GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", mUInfo.m_stUserInfo.nLevel);
            mUInfo.m_stUserInfo.strHonorGrade = textRes.GetStringIndexWithKey("usergrade_text1", mUInfo.m_stUserInfo.nHonorLevel);

            m_strName.text = mUInfo.m_stUserInfo.strNickName;
            m_Grade.text = mUInfo.m_stUserInfo.strGrade;

            // The logo prefab path is built from the team index. The instance is parented under
            // m_LogoChild, offset slightly and scaled to half size.
            Logo = Instantiate(bundle.LoadAsset_GameObject(string.Format("c_teamlogo/{0}", CB_Util.GetInstance().Get_TeamLogoName(mUInfo.m_stUserInfo.nTeamIdx))));
            Logo.transform.parent = m_LogoChild.transform;
            Logo.transform.localPosition = new UnityEngine.Vector3(-0.54f, -0.16f, -0.5f);
            Logo.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 0.5f);

            bCreate = true;
        }

        // Needs at least two set-deck entries for the user's team index, each with a non-empty
        // team array. Both boxes are rebuilt on every lobby build.
        m_setdeckData = Pld.m_LeagueTeam[mUInfo.m_stUserInfo.nTeamIdx].Get_SetDeck();
        Pld.CreateSetDeckBox(m_pSetDeck[0], m_setdeckData[0].idx, m_setdeckData[0].team[0], m_setdeckData[0].year, 0);
        Pld.CreateSetDeckBox(m_pSetDeck[1], m_setdeckData[1].idx, m_setdeckData[1].team[0], m_setdeckData[1].year, 1);

        // The glow effect follows the box sprite. It is hidden when CreateSetDeckBox left the null
        // background and shown otherwise.
        if (m_pSetDeck[0].spriteName == "common_SD_null_bg")
        {
            m_setDeckEffect[0].SetActive(false);
        }
        else
        {
            m_setDeckEffect[0].SetActive(true);
        }

        if (m_pSetDeck[1].spriteName == "common_SD_null_bg")
        {
            m_setDeckEffect[1].SetActive(false);
        }
        else
        {
            m_setDeckEffect[1].SetActive(true);
        }

        CallBackAllReflash();
        Set_VIP();
        SetGoogle();

        // 유저 등급
        m_GradeIcon[0].spriteName = string.Format("PlayerGrade_{0:00}", (Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel + 1));

        // 유저 명예 등급
        m_HonorGrade.gameObject.SetActive(true);
        // Levels are zero-based while sprite names start at 01. nLevel 4 gives PlayerGrade_05
        // above, and nHonorLevel 0 gives HonorGrade_01 below; {0:00} pads single digits with a
        // zero.
        m_HonorGrade.text = textRes.GetStringIndexWithKey("usergrade_text1", Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel);
        m_GradeIcon[1].spriteName = string.Format("HonorGrade_{0:00}", (Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel + 1));
    }

    public void Show_FrameTop()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide_framTop()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing when stUseVip.nVersion is -1, and the badge keeps its previous state. Otherwise
    /// the badge is shown. An active VIP gets white sprites, the effect and the grade digits; a
    /// non-VIP gets a gray badge with the 0 digit.
    /// </summary>
    public void Set_VIP()
    {
        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1)
        {
            if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bVip)
            {
                m_VIP.gameObject.SetActive(true);
                m_VIP_Effect.SetActive(true);

                m_VIP.color = UnityEngine.Color.white;
                m_Num[0].color = UnityEngine.Color.white;

                // Grades 0 to 9 use one centered digit. From 10 on, the grade is split into tens
                // and ones: 12 gives vip_num_1 at x -12.6 and vip_num_2 at x 13.3.
                if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade < 10)
                {
                    m_Num[0].transform.localPosition = new UnityEngine.Vector3(0, -12, 0);
                    m_Num[0].spriteName = string.Format("vip_num_{0}", Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade);
                    m_Num[0].gameObject.SetActive(true);
                    m_Num[1].gameObject.SetActive(false);

                    // The 0.7 scale is applied after MakePixelPerfect has resized the sprite, so
                    // the resize does not override it.
                    m_Num[0].MakePixelPerfect();
                    m_Num[0].transform.localScale = new UnityEngine.Vector3(0.7f, 0.7f, 0.7f);
                }
                else
                {
                    m_Num[0].transform.localPosition = new UnityEngine.Vector3(-12.6f, -12, 0);
                    m_Num[1].transform.localPosition = new UnityEngine.Vector3(13.3f, -12, 0);
                    m_Num[0].spriteName = string.Format("vip_num_{0}", (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade / 10));
                    m_Num[1].spriteName = string.Format("vip_num_{0}", (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade % 10));
                    m_Num[0].gameObject.SetActive(true);
                    m_Num[1].gameObject.SetActive(true);

                    m_Num[0].MakePixelPerfect();
                    m_Num[1].MakePixelPerfect();
                    m_Num[1].transform.localScale = m_Num[0].transform.localScale = new UnityEngine.Vector3(0.7f, 0.7f, 0.7f);
                }
            }
            else
            {
                m_VIP.gameObject.SetActive(true);
                m_VIP_Effect.SetActive(false);

                m_Num[0].transform.localPosition = new UnityEngine.Vector3(0, -12, 0);
                m_Num[0].spriteName = string.Format("vip_num_0", Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade);
                m_Num[0].gameObject.SetActive(true);
                m_Num[1].gameObject.SetActive(false);

                m_Num[0].MakePixelPerfect();
                m_Num[0].transform.localScale = new UnityEngine.Vector3(0.7f, 0.7f, 0.7f);

                m_VIP.color = UnityEngine.Color.gray;
                m_Num[0].color = UnityEngine.Color.gray;
            }
        }
    }

    /// <summary>
    /// Both new-mail icons follow the shared m_bNewIcon_Mail flag. MailNewIcon does the same with a
    /// value the caller passes in.
    /// </summary>
    public void MailCheck()
    {
        m_MailNewIcon[0].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_Mail);
        m_MailNewIcon[1].SetActive(Network_Web.Net_Data.GetInstance().m_bNewIcon_Mail);
    }

    /// <summary>
    /// Runs the bat refill display while nBatPoint is assigned. Below the slot limit with time
    /// left, fRemainingTime drops by 1 each time Time.time passes _nextTime, which is one second
    /// apart. Meanwhile the labels alternate between countdown and count/slots. When the time runs
    /// out after a countdown, the labels switch back and one GAME_ENERGYCHECK request is sent. At
    /// or above the limit, count/slots is redrawn every frame.
    /// </summary>
    private void Update()
    {
        if (nBatPoint != null)
        {
            if (Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount < Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot)
            {
                if (Data_Base.MaguBallData.GetInstance().m_stMaguBat.fRemainingTime > 0)
                {
                    // Tick trace: nextTime goes 1, 2, 3, 4. On the fourth tick it exceeds 3, so
                    // bCount flips and nextTime restarts at 0, which makes each display last four
                    // ticks.
                    if (UnityEngine.Time.time > _nextTime)
                    {
                        _nextTime = UnityEngine.Time.time + 1;
                        Data_Base.MaguBallData.GetInstance().m_stMaguBat.fRemainingTime -= 1;
                        nextTime += 1;
                        if (nextTime > 3)
                        {
                            bCount = bCount ? false : true;
                            nextTime = 0;
                        }
                    }

                    // Records that a countdown ran, which arms the one-time energy check in the
                    // else branch below.
                    bBatCnt = true;

                    if (bCount)
                    {
                        if (nBatPoint[1] != null)
                        {
                            nBatPoint[1].text = string.Format("{0:D2}:{1:D2}",
                                Data_Base.MaguBallData.GetInstance().m_stMaguBat.fRemainingTime / 60,
                                Data_Base.MaguBallData.GetInstance().m_stMaguBat.fRemainingTime % 60);
                        }
                        
                        if (nBatPoint[0] != null)
                        {
                            nBatPoint[0].text = string.Format("{0:D2}:{1:D2}",
                                Data_Base.MaguBallData.GetInstance().m_stMaguBat.fRemainingTime / 60,
                                Data_Base.MaguBallData.GetInstance().m_stMaguBat.fRemainingTime % 60);
                        }
                        
                    }
                    else
                    {
                        if (nBatPoint[0] != null)
                        {
                            nBatPoint[0].text = string.Format("{0}/{1}",
                                Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount,
                                Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
                        }

                        if (nBatPoint[1] != null)
                        {
                            nBatPoint[1].text = string.Format("{0}/{1}",
                                Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount,
                                Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
                        }
                    }
                }
                else
                {
                    // bBatCnt is cleared before the request, so the check goes out once per
                    // countdown. CallBackBatReflash also clears it, and a refresh that comes first
                    // cancels the pending check.
                    if (bBatCnt)
                    {
                        bCount = false;
                        bBatCnt = false;

                        if (nBatPoint[1] != null)
                        {
                            nBatPoint[1].text = string.Format("{0}/{1}",
                                Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount,
                                Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
                        }

                        if (nBatPoint[0] != null)
                        {
                            nBatPoint[0].text = string.Format("{0}/{1}",
                                Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount,
                                Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
                        }

                        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_ENERGYCHECK);
                    }
                    
                }
                
            }
            else
            {
                // At or above the slot limit, the countdown view is turned off and the count is
                // redrawn every frame.
                bCount = false;
                if (nBatPoint[1] != null)
                {
                    nBatPoint[1].text = string.Format("{0}/{1}",
                        Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount,
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
                }
                if (nBatPoint[0] != null)
                {
                    nBatPoint[0].text = string.Format("{0}/{1}",
                        Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount,
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
                }
            }
        }
    }

    public void SetPopupKey(int nKey)
    {
        m_nPopupKey = nKey;
    }

    /// <summary>
    /// Opens the set-deck popup with the decks cached by the last lobby build.
    /// </summary>
    public void CallBackSetDeck()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        Util.PopupBox.GetInstance().SetSetDeckPopupBox(m_setdeckData);
    }
    /// <summary>
    /// Shows exactly one entry of m_FrameType. Every entry is deactivated, then the one at index is
    /// activated; an index outside the array throws.
    /// </summary>
    private void FrameType(int index = TYPE_0)
    {
        for (int i = 0; i < m_FrameType.Length; i++)
        {
            m_FrameType[i].SetActive(false);
        }

        m_FrameType[index].SetActive(true);
    }

    /// <summary>
    /// 프레임을 띄워야하는 쪽에서 호출하여, UI 위치조정
    /// </summary>
    private void Type_0_Pos()
    {
        // When the layout is already applied nothing moves. Otherwise each area is shown at its
        // position from m_Type_0_Pos, and the right-side partner at the same index is hidden.
        if (m_bType_0_Pos)
        {
            return;
        }

        m_bType_0_Pos = true;
        m_bType_1_Pos = false;

        for (int i = 0; i < m_AreaTop.Length; i++)
        {
            m_AreaTop[i].SetActive(true);
            m_AreaTop[i].transform.localPosition = m_Type_0_Pos[i];
            m_AreaTopRight[i].SetActive(false);
        }
    }

    /// <summary>
    /// 프레임을 띄워야하는 쪽에서 호출하여, UI 위치조정
    /// </summary>
    private void Type_1_Pos()
    {
        if (m_bType_1_Pos)
        {
            return;
        }

        m_bType_1_Pos = true;
        m_bType_0_Pos = false;

        // Only the first three areas are repositioned, and each gets its right-side partner shown.
        // The fourth area and its partner are hidden.
        for (int i = 0; i < m_Type_1_Pos.Length; i++)
        {
            m_AreaTop[i].transform.localPosition = m_Type_1_Pos[i];
            m_AreaTopRight[i].SetActive(true);
        }

        m_AreaTop[3].SetActive(false);
        m_AreaTopRight[3].SetActive(false);
    }

    /// <summary>
    /// Hides every area pair, for screens that show no counters. The loop runs over m_AreaTop's
    /// length, so m_AreaTopRight must be at least as long.
    /// </summary>
    public void Type_2_Pos()
    {
        for (int i = 0; i < m_AreaTop.Length; i++)
        {
            m_AreaTopRight[i].SetActive(false);
            m_AreaTop[i].SetActive(false);
        }
    }

    /// <summary>
    /// Sets the title sprite and resizes it to the sprite's native size, so titles of different
    /// widths are not stretched.
    /// </summary>
    public void MakePixelperfect(string strName)
    {
        m_TitleName.spriteName = strName;
        m_TitleName.MakePixelPerfect();
    }

    /// <summary>
    /// Back-button handler; the loading indicator is switched on first. When a mail or option frame
    /// is on top, the frame for m_nMainType is rebuilt and the overlay page is told to close.
    /// Otherwise the PvP icons are re-enabled and the branch for m_nMainType runs that screen's own
    /// return steps, usually a sound plus SetPrevView, and the indicator is then disabled.
    /// </summary>
    public void returnButton()
    {
        Indicator.GetInstance().Active();

        // 메일이나 옵션이면.. 다르게 처리
        if (m_nMailOptionType == (int)EnumList.eFRAME_TOP_TYPE.OPTION || m_nMailOptionType == (int)EnumList.eFRAME_TOP_TYPE.MAIL)
        {
            // In the CHALLENGE view, an existing Challenge_Single is moved to local position (1,
            // 1, 1) before the frame is rebuilt.
            if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.CHALLENGE)
            {
                if (FindObjectOfType(typeof(Challenge_Single)) != null)
                {
                    Challenge_Single.GetInstance().gameObject.transform.localPosition = UnityEngine.Vector3.one;
                }
            }

            // Rebuilds the title, layout and background of the screen under the overlay.
            InitFrameTop(m_nMainType);
            if (m_nMailOptionType == (int)EnumList.eFRAME_TOP_TYPE.OPTION)
            {
                OptionPage_New.GetInstance().CallBackReturnBtn();
            }
            else
            {
                MailPage.GetInstance().CallBackReturnBtn();
            }

            return;
        }

        // Every return that is not from an overlay re-enables the PvP icons before the per-screen
        // branch runs.
        GetInstance().SetPvpHideIcon(false);

        // Read before any branch runs, because several branches overwrite m_nMainPrevView or call
        // SetPrevView.
        UIManager.eMANU nPrevMod = UIManager.ViewManager.GetInstance().m_nMainPrevView;
        MainMenu menu = MainMenu.GetInstance();
        switch (m_nMainType)
        {
            //홈런 퀴즈
            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNQUIZ:
                SingleModePage.GetInstance().CallBackReturnBtn();

                break;

            //홈런 퀴즈 - 아이템
            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNQUIZ_ITEM:
                {
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
                    UIManager.ViewManager.GetInstance().SetPrevView();
                }
                break;

            //홈런 더비
            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNDERBY:
            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNDERBY_ITEM:
                HomerunPage.GetInstance().CallBackReturnBtn();
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE:
                // Old battle screen: whichever of the two battle pages exists takes the back
                // press, and the gold labels are redrawn afterwards.
                if (HomerunBattleModePage.GetInstance())
                {
                    HomerunBattleModePage.GetInstance().Callback_PrevBtn();
                }
                else if (HRBattleOnline_Menu.GetInstance())
                {
                    HRBattleOnline_Menu.GetInstance().Click_PrevBtn();
                }
                CallBackGunyReflash();
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE_NEW:
            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE_NEW_NEW:
                // The gold labels are redrawn, and the current item state is saved for the
                // CARDBATTLE mode before the battle menu closes.
                CallBackGunyReflash(true);

                {
                    Util.PlayerPrefabsDada.GetInstance().Set_GameItem(EnumList.GAMEMODE.CARDBATTLE, Director.MenuDirector.GetInstance().m_nUseitem_state);
                    Menu_Battle.GetInstance().CallBack_BackBtn();
                }

                break;

            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE_RANKING:
            {
                // Before the ranking page closes, m_nMainType is switched to the screen the
                // ranking came from, picked by the current view mode. In other view modes it stays
                // HOMERUNBATTLE_RANKING.
                UIManager.eMANU mod = UIManager.ViewManager.GetInstance().m_eViewMode;
                if (mod == UIManager.eMANU.HOMERUN)
                {
                    m_nMainType = (int)EnumList.eFRAME_TOP_TYPE.HOMERUNDERBY_ITEM;
                }
                else if (mod == UIManager.eMANU.HOMERUN_BATTLE || mod == UIManager.eMANU.NEW_HOMERUN_BATTLE)
                {
                    m_nMainType = (int)EnumList.eFRAME_TOP_TYPE.HOMERUNBATTLE;
                }
                else if (mod == UIManager.eMANU.NEW_SEASON_BATTLE)
                {
                    m_nMainType = (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_24H;
                }

                RankingPage.GetInstance().CallBackReturn();
            }
                break;

            //일일 챌린지
            case (int)EnumList.eFRAME_TOP_TYPE.HOMERUNCHALLENGE:
                Challenge_Mode.GetInstance().CallBack_ReturnBtn();
                break;

            //내 아이템
            case (int)EnumList.eFRAME_TOP_TYPE.MYITEM:
                HaveItemPage.GetInstance().CallBackReturn();
                break;

            //팀 매니지먼트
            case (int)EnumList.eFRAME_TOP_TYPE.TEAMMANAGER:
                {
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

                    // The team manager always goes back to the lobby. The previous view is forced
                    // to LOBBY, and a direct move to menu type 1 is queued.
                    if (nPrevMod != UIManager.eMANU.LOBBY)
                    {
                        UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;
                    }

                    SetMainMenuDirectType(1, 0);
                    UIManager.ViewManager.GetInstance().SetPrevView();
                    break;
                }

            //플레이어
            case (int)EnumList.eFRAME_TOP_TYPE.PLAYER:
                // Inside the team view, the team page is moved back to the origin, its info is
                // reloaded and the frame is rebuilt with type 10. Then the enchant popup and the
                // popup one key above it are deleted. The popup key is the enchant popup's object
                // name, which int.Parse requires to be a plain integer.
                if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.TEAM)
                {
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
                    TeamManagerment.GetInstance().m_TeamPage.transform.localPosition = UnityEngine.Vector3.zero;
                    CallBackAllReflash();
                    TeamManagerment.GetInstance().SetPlayerInfo();

                    InitFrameTop(10);

                    if (CardEnchantPopup.GetInstance().gameObject != null)
                    {
                        int nIndex = int.Parse(CardEnchantPopup.GetInstance().name);
                        Util.PopupBox.GetInstance().DeletePopup(nIndex);
                        Util.PopupBox.GetInstance().DeletePopup(nIndex + 1);
                    }
                }
                else
                {
                    if (CardEnchantPopup.GetInstance().gameObject != null)
                    {
                        // Outside the team page the enchant popup was opened by the player-select
                        // popup, the key before it; both close and a new select popup opens below.
                        int nIndex = int.Parse(CardEnchantPopup.GetInstance().name);
                        Util.PopupBox.GetInstance().DeletePopup(nIndex);
                        Util.PopupBox.GetInstance().DeletePopup(nIndex - 1);
                    }

                    if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.TEAM)
                    {
                        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
                        TeamManagerment.GetInstance().m_TeamPage.transform.localPosition = UnityEngine.Vector3.zero;
                        CallBackAllReflash();
                        TeamManagerment.GetInstance().SetPlayerInfo();

                        InitFrameTop(10);
                    }
                    else
                    {
                        // Outside the team view, the player-select popup opens again and the lobby
                        // becomes the return target before going back.
                        Util.PopupBox.GetInstance().SetSelectPlayerBox();
                        UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;
                        SetMainMenuDirectType(1, 0);
                        UIManager.ViewManager.GetInstance().SetPrevView();
                    }
                }

                break;

            //정보 카드
            case (int)EnumList.eFRAME_TOP_TYPE.INFOCARD:
                {
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

                    // The frame is rebuilt with type 19 and every mix-card entry is cleared. The
                    // direct move to menu type 1 is queued only when the screen was entered from
                    // the lobby. That check uses nPrevMod, read before m_nMainPrevView is
                    // overwritten here.
                    GetInstance().InitFrameTop(19);

                    UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;

                    if ( Network_Web.Net_Data.GetInstance().m_stMixCardInfo != null)
                    {
                        int nArrayLength = Network_Web.Net_Data.GetInstance().m_stMixCardInfo.Length;
                        for (int i = 0; i < nArrayLength; ++i)
                        {
                            Network_Web.Net_Data.GetInstance().m_stMixCardInfo[i].Clear();
                        }
                    }

                    if (nPrevMod == UIManager.eMANU.LOBBY)
                    {
                        SetMainMenuDirectType(1, 0);
                    }

                    UIManager.ViewManager.GetInstance().SetPrevView();
                }

                break;

            //shop
            case (int)EnumList.eFRAME_TOP_TYPE.SHOP:
                NewShopPage.GetInstance().CallBackReturnBtn();
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.EQUIP:
                // The equip page handles the back press only when the new_equip concept flag is 1;
                // otherwise this type does nothing.
                if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
                {
                    EquipPage_new.GetInstance().CallBackReturn();
                }
                break;

            //스타디움 선택
            case (int)EnumList.eFRAME_TOP_TYPE.STADIUM:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
                UIManager.ViewManager.GetInstance().SetPrevView();
                MainMenu.GetInstance().SetStadiumAni(0);
                break;

            //미션
            case (int)EnumList.eFRAME_TOP_TYPE.MISSION:
                {
                    // The mission page may already be gone, hence the null check before its back
                    // button is reset.
                    MissionPage page = MissionPage.GetInstance();
                    if(page != null)
                    {
                        page.ResetBackButton();
                    }

                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
                    UIManager.ViewManager.GetInstance().SetPrevView();
                    MainMenu.GetInstance().SetStadiumAni(0);
                }
                break;

            //우편
            case (int)EnumList.eFRAME_TOP_TYPE.MAIL:
            //설정
            case (int)EnumList.eFRAME_TOP_TYPE.OPTION:
                break;

            //로비로 돌아가기
            case (int)EnumList.eFRAME_TOP_TYPE.LOBBY:
                break;

            // The mix formula page (opened from the lobby, the team page or the book page) goes back
            // to the lobby, and invites are possible again.
            case (int)EnumList.eFRAME_TOP_TYPE.MIX_FORMULA:
                Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.MIX_FORMULA);
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
                UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;
                UIManager.ViewManager.GetInstance().SetPrevView();
                MainMenu.GetInstance().SetStadiumAni(0);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.CLUB_HOUSE:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
                UIManager.ViewManager.GetInstance().SetPrevView();
                MainMenu.GetInstance().SetStadiumAni(0);
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_HRQUIZ:
            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_HRDERBY:
                ModeSelectPage.GetInstance().CallBackReturnBtn();
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_24H:
                SeasonBattleModePage.GetInstance().CallBackReturnBtn();
                break;

            //랭크 매치
            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_RANKMATCH:
                {
                    UIManager.ViewManager.GetInstance().SetPrevView();

                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

                    MainMenu.GetInstance().SetMainLobbyCameraFlag(true);
                    MainMenu.GetInstance().SetChangeStadiumAni(0);

                    Director.MenuDirector.GetInstance().m_nModeSelectPage = 0;
                }
                break;
            //홈런더비 대전
            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_DERBYUSER:
                {
                    UIManager.ViewManager.GetInstance().SetPrevView();
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

                    MainMenu.GetInstance().SetMainLobbyCameraFlag(true);
                    MainMenu.GetInstance().SetChangeStadiumAni(0);
                }
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_TEAM:
                {
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

                    // Only when m_nTeamPage is not 5 is it set to 5 and the lobby forced as the
                    // return target. If it is already 5, the stored previous view is used.
                    if (Util.Card_Utill.GetInstance().m_nTeamPage != 5)
                    {
                        Util.Card_Utill.GetInstance().m_nTeamPage = 5;
                        UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;
                    }

                    UIManager.ViewManager.GetInstance().SetPrevView();
                    MainMenu.GetInstance().SetChangeStadiumAni(0);
                    MainMenu.GetInstance().SetMainLobbyCameraFlag(true);
                }
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_TELEPORT:
                {
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

                    // The previous view is read before SetPrevView and reset to LOBBY afterwards,
                    // so the stadium animation restarts only when this screen was opened from the
                    // lobby. The single and dungeon branches below follow the same steps.
                    UIManager.eMANU mod = UIManager.ViewManager.GetInstance().m_nMainPrevView;
                    UIManager.ViewManager.GetInstance().SetPrevView();
                    if (mod == UIManager.eMANU.LOBBY)
                    {
                        MainMenu.GetInstance().SetStadiumAni(0);
                    }

                    UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;
                }
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_SINGLE:
                {                    
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

                    UIManager.eMANU mod = UIManager.ViewManager.GetInstance().m_nMainPrevView;
                    UIManager.ViewManager.GetInstance().SetPrevView();
                    if (mod == UIManager.eMANU.LOBBY)
                    {
                        MainMenu.GetInstance().SetStadiumAni(0);
                    }

                    UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;
                }
                break;

            case (int)EnumList.eFRAME_TOP_TYPE.MODESELECT_DUNGEON:
                {
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

                    UIManager.eMANU mod = UIManager.ViewManager.GetInstance().m_nMainPrevView;
                    UIManager.ViewManager.GetInstance().SetPrevView();
                    if (mod == UIManager.eMANU.LOBBY)
                    {
                        MainMenu.GetInstance().SetStadiumAni(0);
                    }

                    UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOBBY;
                }
                break;

            default:

                break;

        }

        // Switches off the indicator that was activated at the start of this handler.
        Indicator.GetInstance().Disabled();
    }


    /// <summary>
    /// Turns the lobby camera on and queues a direct move by leaving directMoveOhterMenu and
    /// directMenuType in the shared net data. A mainMenuAniType of 0 goes through
    /// SetChangeStadiumAni(0); any other value goes straight to SetStadiumAni.
    /// </summary>
    public void SetMainMenuDirectType(int type, int mainMenuAniType = 0)
    {
        Network_Web.Net_Data web = Network_Web.Net_Data.GetInstance();
        MainMenu menu = MainMenu.GetInstance();

        menu.SetMainLobbyCameraFlag(true);
        if (0 == mainMenuAniType)
        {
            menu.SetChangeStadiumAni(0);
        }
        else
        {
            menu.SetStadiumAni(mainMenuAniType);
        }

        web.directMoveOhterMenu = true;
        web.directMenuType = type;
    }

    /// <summary>
    /// 자구구매버튼.
    /// </summary>
    public void CallBackBatBuy()
    {
        // Bat purchase from the top bar. In the shop, the bat section opens inside the shop page,
        // unless a detail panel is showing, in which case a notice popup appears instead. In the
        // item view the web view is disabled first. Outside the shop, the price-buy popup opens on
        // tab 2 with the carrier ID reset to NotDefined.
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
        {
            // The detail check applies only while top panel 0 is hidden and middle panel 6 is
            // active. The gold and cash buttons use panels 5 and 4.
            if (NewShopPage.GetInstance().m_TopPanel[0].activeSelf == false)
            {
                if (NewShopPage.GetInstance().m_MiddlePanel[6].activeSelf)
                {
                    // 팜프렛 상세 정보 on 상태
                    string strText1 = BpTextResourceManager.GetInstance().GetStringWithKey("pagePopup_text01");
                    Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText1, null, -1, 3300, -500);

                    return;
                }
            }
            NewShopPage.GetInstance().WebViewDisable(1);
            NewShopPage.GetInstance().bWebCheck = true;
            NewShopPage.GetInstance().TopPanelChange(2, 6);

            NewShopPage.GetInstance().MiddlePanel_Bat();
        }
        else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
        {
            HaveItemPage.GetInstance().WebDisableEvent(1);
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

            Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 2;
            Network_Web.Net_Data.GetInstance().m_eInappMarketID = EnumList.BpSystem_CarrierID.NotDefined;
            PopupCtrl.GetInstance().PriceBuyEvent(1);
        }
        else
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

            Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 2;
            Network_Web.Net_Data.GetInstance().m_eInappMarketID = EnumList.BpSystem_CarrierID.NotDefined;
            PopupCtrl.GetInstance().PriceBuyEvent(1);
        }
    }

    /// <summary>
    /// Same flow as CallBackBatBuy, with shop panel 5, MiddlePanel_Gold and price-buy tab 1.
    /// </summary>
    public void CallBackGunyBuy()
    {
        
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
        {
            if (NewShopPage.GetInstance().m_TopPanel[0].activeSelf == false)
            {
                if (NewShopPage.GetInstance().m_MiddlePanel[5].activeSelf)
                {
                    // 팜프렛 상세 정보 on 상태
                    string strText1 = BpTextResourceManager.GetInstance().GetStringWithKey("pagePopup_text01");
                    Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText1, null, -1, 3300, -500);

                    return;
                }
            }

            NewShopPage.GetInstance().WebViewDisable(1);
            NewShopPage.GetInstance().bWebCheck = true;
            NewShopPage.GetInstance().TopPanelChange(2, 5);
            NewShopPage.GetInstance().MiddlePanel_Gold();
        }
        else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
        {
            HaveItemPage.GetInstance().WebDisableEvent(1);
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
            Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 1;
            Network_Web.Net_Data.GetInstance().m_eInappMarketID = EnumList.BpSystem_CarrierID.NotDefined;
            PopupCtrl.GetInstance().PriceBuyEvent(1);
        }
        else
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
            Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 1;
            Network_Web.Net_Data.GetInstance().m_eInappMarketID = EnumList.BpSystem_CarrierID.NotDefined;
            PopupCtrl.GetInstance().PriceBuyEvent(1);
        }
    }

    /// <summary>
    /// Same flow with shop panel 4 and tab 0. Here the shop branch clears m_bNetCheck[3] and opens
    /// MiddlePanel_MaguBall without calling TopPanelChange.
    /// </summary>
    public void CallBackCashBuy()
    {

        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
        {
            if (NewShopPage.GetInstance().m_TopPanel[0].activeSelf == false)
            {
                if (NewShopPage.GetInstance().m_MiddlePanel[4].activeSelf)
                {
                    // 팜프렛 상세 정보 on 상태
                    string strText1 = BpTextResourceManager.GetInstance().GetStringWithKey("pagePopup_text01");
                    Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText1, null, -1, 3300, -500);

                    return;
                }
            }

            NewShopPage.GetInstance().WebViewDisable(1);
            NewShopPage.GetInstance().bWebCheck = true;
            NewShopPage.GetInstance().m_bNetCheck[3] = false;
            NewShopPage.GetInstance().MiddlePanel_MaguBall();
        }
        else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
        {
            HaveItemPage.GetInstance().WebDisableEvent(1);

            Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 0;
            Network_Web.Net_Data.GetInstance().m_eInappMarketID = EnumList.BpSystem_CarrierID.NotDefined;
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
            PopupCtrl.GetInstance().PriceBuyEvent(1);
        }
        else
        {
            Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 0;
            Network_Web.Net_Data.GetInstance().m_eInappMarketID = EnumList.BpSystem_CarrierID.NotDefined;
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
            PopupCtrl.GetInstance().PriceBuyEvent(1);
        }
    }

    /// <summary>
    /// Already in friend management, the notice popup is shown. Guests get a fixed popup and cannot
    /// enter. Other users see the indicator while the friend-management menu is requested.
    /// </summary>
    public void CallBackSocial()
    {
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.FRIENDMANAGE)
        {
            string strText1 = BpTextResourceManager.GetInstance().GetStringWithKey("pagePopup_text01");
            Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText1, null, -1, 3300, -500);
        }
        else
        {
            if (Director.MenuDirector.GetInstance().m_bGuest)
            {
                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "게스트 유저는\n친구관리를 이용하실 수 없습니다.", "common2_icon_nono", string.Empty, null);
            }
            else
            {
                Indicator.GetInstance().Active();

                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
                Network_Web.Net_FriendManagement.GetInstance().GoToFriendManagementMenu();
            }
        }
    }

    /// <summary>
    /// Ignored while the option view is open or while m_bOption_Btn_Flag is set; the flag is set
    /// before the later checks, so repeated taps are dropped. An open mail overlay is closed first.
    /// In online HOMERUN play the indicator is only hidden again. For guests, the item or shop web
    /// view is turned off before the option box opens.
    /// </summary>
    public void CallBackOption()
    {
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.OPTION)
        {
            return;
        }

        if (Network_Web.Net_Data.GetInstance().m_bOption_Btn_Flag)
        {
            return;
        }

        Network_Web.Net_Data.GetInstance().m_bOption_Btn_Flag = true;

        Indicator.GetInstance().setMainVisible(true);

        if (m_nMailOptionType == (int)EnumList.eFRAME_TOP_TYPE.MAIL)
        {
            if (FindObjectOfType(typeof(MailPage)) != null)
            {
                MailPage.GetInstance().CallBackReturnBtn();
            }
        }

        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.HOMERUN && Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.ONLINE)
        {
            Indicator.GetInstance().setMainVisible(false);
            return;
        }

        if (Director.MenuDirector.GetInstance().m_bGuest)
        {
            if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
            {
                HaveItemPage.GetInstance().WepView_Disable();
            }
            else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
            {
                NewShopPage.GetInstance().WebViewDisable(1);
                NewShopPage.GetInstance().bWebCheck = true;
            }
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        Util.PopupBox.GetInstance().SetOptionBox();


    }

    /// <summary>
    /// Mail counterpart of CallBackOption, guarded by m_bMail_Btn_Flag. An open option overlay is
    /// closed, and instead of opening a popup directly, the message list is requested starting at
    /// page 1.
    /// </summary>
    public void CallBackMail()
    {
        if(UIManager.ViewManager.GetInstance().m_eViewMode  == UIManager.eMANU.MAIL)
        {
            return;
        }
        if (Network_Web.Net_Data.GetInstance().m_bMail_Btn_Flag)
        {
            return;
        }

        Network_Web.Net_Data.GetInstance().m_bMail_Btn_Flag = true;

        Indicator.GetInstance().setMainVisible(true);

        if (m_nMailOptionType == (int)EnumList.eFRAME_TOP_TYPE.OPTION)
        {
            if (FindObjectOfType(typeof(OptionPage_New)) != null)
            {
                OptionPage_New.GetInstance().CallBackReturnBtn();
            }
        }

        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.HOMERUN && Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.ONLINE)
        {
            Indicator.GetInstance().setMainVisible(false);
            return;
        }
        if (Director.MenuDirector.GetInstance().m_bGuest)
        {
            if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
            {
                HaveItemPage.GetInstance().WepView_Disable();
            }
            else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
            {
                NewShopPage.GetInstance().WebViewDisable(1);
                NewShopPage.GetInstance().bWebCheck = true;
            }
        }

        Network_Web.Net_Recv.GetInstance().m_nGiftPage = 1;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.MESSAGE_LIST);
    }

    /// <summary>
    /// Web views in the item and shop pages are disabled before the chat window toggles. The item
    /// page also clears its bWebCheck.
    /// </summary>
    public void CallBackChat()
    {
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
        {
            HaveItemPage.GetInstance().WepView_Disable();
            HaveItemPage.GetInstance().bWebCheck = false;
        }
        else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
        {
            NewShopPage.GetInstance().WebViewDisable(1);
        }

        Chat_Manager.GetInstance().Set_ChatWindowToggle();

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
    }

    /// <summary>
    /// Redraws the bat, gold, cash and social labels. bVirtual is passed on only to the gold
    /// refresh.
    /// </summary>
    public void CallBackAllReflash(bool bVirtual = false)
    {
        CallBackBatReflash();
        CallBackGunyReflash(bVirtual);
        CallBackCashReflash();
        CallBackSocialReflash();
    }

    /// <summary>
    /// Shows count over slots, so nCount 3 with nBatSlot 5 gives 3/5. It also clears bBatCnt, so a
    /// pending energy check in Update is not sent.
    /// </summary>
    public void CallBackBatReflash()
    {
        if (nBatPoint != null)
        {
            if (nBatPoint[0] != null)
            {
                nBatPoint[0].text = string.Format("{0}/{1}",
                    Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount,
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
            }
            if (nBatPoint[1] != null)
            {
                nBatPoint[1].text = string.Format("{0}/{1}",
                    Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount,
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.nBatSlot);
            }
        }
        bBatCnt = false;
    }

    /// <summary>
    /// Shows stored gold minus the amount held as virtual use: nGuny 12000 with nVirtualUseGuny
    /// 2000 passes 10000 to ChangeStringCommaFormat. Both labels get the same text.
    /// </summary>
    public void CallBackGunyReflash(bool bVirtual = false)
    {
        if (nGuny != null)
        {
            if (nGuny[0] != null)
            {
                nGuny[0].text = Util.Utility.ChangeStringCommaFormat((Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny).ToString());
            }
            if (nGuny[1] != null)
            {
                nGuny[1].text = Util.Utility.ChangeStringCommaFormat((Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny).ToString());
            }
        }
    }

    /// <summary>
    /// Same subtraction for cash, using nVirtualUseMagu. Label 1 is written before label 0.
    /// </summary>
    public void CallBackCashReflash(bool bVirtual = false)
    {
        if (nCash != null)
        {
            if (nCash[1] != null)
            {
                nCash[1].text = Util.Utility.ChangeStringCommaFormat((Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseMagu).ToString());
            }
            if (nCash[0] != null)
            {
                nCash[0].text = Util.Utility.ChangeStringCommaFormat((Data_Base.UserInfo.GetInstance().m_stUserInfo.nCash - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseMagu).ToString());
            }
        }
    }

    /// <summary>
    /// Shows available points over slots: nSocialPoint 30, nVirtualUseSocial 5 and nSocialSlot 50
    /// give 25/50.
    /// </summary>
    public void CallBackSocialReflash(bool bVirtual = false)
    {
        if (nSocialPoint != null)
        {
            nSocialPoint.text = string.Format("{0}/{1}",
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialPoint - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseSocial,
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nSocialSlot);
        }
    }

    public void MailNewIcon(bool bUpdate)
    {
        m_MailNewIcon[0].SetActive(bUpdate);
        m_MailNewIcon[1].SetActive(bUpdate);
    }


    /// <summary>
    /// m_bMenu_Btn_Flag blocks repeat presses until InitFrameTop clears it for a screen other than
    /// lobby, mail or option. Each accepted press also counts toward the TRY_OPEN_USERINFO_WND
    /// achievement.
    /// </summary>
    public void CallBackTeamInfo()
    {
        if (Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag)
        {
            return;
        }

        Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = true;

        Indicator.GetInstance().Active();

        Util.PopupBox.GetInstance().SetTeamInfoBox();

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

        AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_OPEN_USERINFO_WND, 1);
    }

    /// <summary>
    /// Acts only when a VIP version is set. The current grade is copied into stUseVip.value before
    /// the info popup opens, and the open counts toward TRY_OPEN_VIP_REWARD_WND.
    /// </summary>
    private void CallBack_VIPButton()
    {
        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1)
        {
            var nGrade = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
            Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.value = nGrade;

            Sound_Control.GetInstance().Stop_Sound();
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

            Util.PopupBox.GetInstance().SetPopupBox_VIP(EnumList.eVIP_POPUPBOX_TYPE.INFO, true);

            AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_OPEN_VIP_REWARD_WND, 1);
        }
    }

    /// <summary>
    /// Creates the popup from the asset bundle on first use and reuses it afterwards; InitInfos
    /// runs on every open so the data is current. If the cached popup has been destroyed, Unity's
    /// overloaded null check treats it as null and a new one is created.
    /// </summary>
    public void Click_MissionNewReturnUser()
    {
        if(m_MissionNewReturnUser == null)
        {
            var inst = ObjectTools.CreatePrefabs_AssetBundle("Panel", "m_popup/", "Mission_NewReturnUser");
            m_MissionNewReturnUser = inst.GetComponent<Mission_NewReturnUser>();
            m_MissionNewReturnUser.InitInfos();
            m_MissionNewReturnUser.gameObject.SetActive(true);
        }
        else
        {
            m_MissionNewReturnUser.InitInfos();
            m_MissionNewReturnUser.gameObject.SetActive(true);
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
    }

    /// <summary>
    /// Same create-or-reuse steps as Click_MissionNewReturnUser, without the sound.
    /// </summary>
    private void ActiveNewReturnUserMission()
    {
        if (m_MissionNewReturnUser == null)
        {
            var inst = ObjectTools.CreatePrefabs_AssetBundle("Panel", "m_popup/", "Mission_NewReturnUser");
            m_MissionNewReturnUser = inst.GetComponent<Mission_NewReturnUser>();
            m_MissionNewReturnUser.InitInfos();
            m_MissionNewReturnUser.gameObject.SetActive(true);
        }
        else
        {
            m_MissionNewReturnUser.InitInfos();
            m_MissionNewReturnUser.gameObject.SetActive(true);
        }
    }

    #region New Return User Mission

    public void ShowNewReturnUserMission(Mission_NewReturnUserMgr.eMissionUserType userType)
    {
        // A new_return_user value of 0 switches the feature off, and no badge is shown.
        if (Data_Base.UserInfo.GetInstance().m_stUiConcept.new_return_user.Equals(0))
        {
            return;
        }

        // New users and both return-user periods use separate badges. The reward mark is shown
        // through its alpha when Mission_NewReturnUserMgr reports rewards to collect. Other user
        // types show nothing.
        switch (userType)
        {
            case global::Mission_NewReturnUserMgr.eMissionUserType.eNewUser:
                if(m_MissionNewUser != null)
                {
                    m_MissionNewUser.gameObject.SetActive(true);

                    if (Mission_NewReturnUserMgr.instance.HaveToReward())
                    {
                        m_MissionNewUserRewardMark.alpha = 1f;
                    }
                    else
                    {
                        m_MissionNewUserRewardMark.alpha = 0f;
                    }
                }
                break;
            case global::Mission_NewReturnUserMgr.eMissionUserType.eReturnUser_ShortPeriod:
            case global::Mission_NewReturnUserMgr.eMissionUserType.eReturnUser_LongPeriod:
                if(m_MissionReturnUser != null)
                {
                    m_MissionReturnUser.gameObject.SetActive(true);

                    if (Mission_NewReturnUserMgr.instance.HaveToReward())
                    {
                        m_MissionReturnUserRewardMark.alpha = 1f;
                    }
                    else
                    {
                        m_MissionReturnUserRewardMark.alpha = 0f;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Hides the badge for the given user type, then destroys the current Mission_NewReturnUser
    /// popup, if any, at once rather than at the end of the frame.
    /// </summary>
    public void HideNewReturnUserMission(Mission_NewReturnUserMgr.eMissionUserType userType)
    {
        switch (userType)
        {
            case global::Mission_NewReturnUserMgr.eMissionUserType.eNewUser:
                if (m_MissionNewUser != null)
                {
                    m_MissionNewUser.gameObject.SetActive(false);
                }
                break;
            case global::Mission_NewReturnUserMgr.eMissionUserType.eReturnUser_ShortPeriod:
            case global::Mission_NewReturnUserMgr.eMissionUserType.eReturnUser_LongPeriod:
                if (m_MissionReturnUser != null)
                {
                    m_MissionReturnUser.gameObject.SetActive(false);
                }
                break;
        }

        if(Mission_NewReturnUser.instance != null)
        {
            DestroyImmediate(Mission_NewReturnUser.instance.gameObject);
        }
    }
    #endregion


    /// <summary>
    /// Waits for the picture pool to load the URL, then assigns what the pool returns for it,
    /// replacing the empty texture set in OnEnable.
    /// </summary>
    public System.Collections.IEnumerator DownloadKakaoImage(string _url, UITexture _target)
    {
        yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));

        _target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
    }

    /// <summary>
    /// Outside the kr locale and not on iPhone, m_gGooglePlay is shown at m_vGooglePlayPos. If any
    /// of the three badges is active, all three move 40 units below their base positions, so a base
    /// y of 20 becomes -20. m_bBuffPosDown records the move for other code.
    /// </summary>
    private void SetGoogle()
    {
        if (Game_Setting.Get_Local().Equals("kr") == false && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            m_gGooglePlay.SetActive(true);
            m_gGooglePlay.GetComponent<GooglePlay>().IconTextureSet();

            m_gGooglePlay.transform.localPosition = m_vGooglePlayPos;

            if (m_VIP.gameObject.activeSelf || m_MissionNewUser.gameObject.activeSelf || m_MissionReturnUser.gameObject.activeSelf)
            {
                Director.MenuDirector.GetInstance().m_bBuffPosDown = true;

                m_VIP.transform.localPosition = new UnityEngine.Vector3(m_vDownPos[0].x, m_vDownPos[0].y - 40.0f, m_vDownPos[0].z);
                m_MissionNewUser.transform.localPosition = new UnityEngine.Vector3(m_vDownPos[1].x, m_vDownPos[1].y - 40.0f, m_vDownPos[1].z);
                m_MissionReturnUser.transform.localPosition = new UnityEngine.Vector3(m_vDownPos[2].x, m_vDownPos[2].y - 40.0f, m_vDownPos[2].z);
            }
        }
    }

    /// <summary>
    /// ON/OFF 상태를 받아, PVP 관련 아이콘 Hide상태
    /// </summary>
    /// <param name="bHide"></param>
    public void SetPvpHideIcon(bool bHide)
    {
        // Passing true grays the icons and disables their colliders so they cannot be tapped;
        // passing false restores both.
        for (int i = 0; i < mHideIcon.Length; ++i)
        {
            mHideIcon[i].GrayScale(bHide);
        }

        for (int i = 0; i < mHideIconCollider.Length; ++i)
        {
            mHideIconCollider[i].enabled = !bHide;
        }
    }

    /// <summary>
    /// Grade and honor rewards share one box: true opens it for grade, and HonorRewardPopup passes
    /// false.
    /// </summary>
    public void GradeRewardPopup()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        Util.PopupBox.GetInstance().SetUserGradeRewardBox(true);
    }

    public void HonorRewardPopup()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        Util.PopupBox.GetInstance().SetUserGradeRewardBox(false);
    }

    #region Google Plus Icon/Level Send Function Add
    //googlePlus Icon 갱신
    public void refreshGooglePlusIcon()
    {
        // Re-initializes the icon on the GooglePlay component of m_gGooglePlay.
        m_gGooglePlay.GetComponent<GooglePlay>().InitIcon();
    }
    #endregion
}
