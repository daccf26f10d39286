/*
 * Drives the lobby scene behind the menus: it owns the stadium animator, the main cameras and
 * light, the background texture and the lobby character objects, and other screens reach it
 * through GetInstance. On Start it either waits two seconds for the intro or plays the first loop
 * at once, then SetMainMenu routes to a screen from MenuDirector's challenge flag and result mode
 * and may queue a review, offer or achievement popup. Animation requests go through SetStadiumAni,
 * which maps layer constants to hashed state names built in Awake and skips replaying the current
 * state. Pause and resume clear shared Net_Data button flags, and after a resume the next Update
 * can request an energy check. A self-rescheduling Invoke fires the catcher's "change" trigger
 * every ten seconds.
 */
using UnityEngine;
using Director;
using Network_Web;
using Data_Base;
using Util;

// 메뉴에서 선택에 따라 캐릭터의 포지션과 unit.
public class MainMenu : MonoBehaviour
{
    //----애니메이션 이벤트 이후 되어야 할 Animation Layer넘버.----//
    public const int ANI_TO_MAIN            = 0;

    //----애니메이션 포즈상태.----//
    public const int OFF_ALL        = 0;
    public const int ON_STADIUM     = 1;
    public const int ON_BG          = 2;
    public const int ON_ALL         = 3;

    //----애니메이션 출력 레이어에 따른 상수.----//
    public const int ANI_BATTER_LOOP_1      = 0;
    public const int ANI_BATTER_LOOP_2      = 1;
    public const int ANI_PITCHER_LOOP_1     = 2;
    public const int ANI_PITCHER_LOOP_2     = 3;
    public const int ANI_LIVE_PLAY          = 4;
    public const int ANI_SINGLE_PLAY        = 5;
    public const int ANI_MENU               = 6;// main 추가.
    /// <summary>
    /// CARD shares its value with ANI_MENU, so it can be cast to int and passed as a layer number.
    /// </summary>
    public enum eBG_TYPE { CARD = ANI_MENU }   // the lobby stadium behind the item page
    public const int ANI_PVP_PAGE           = 7;
    public const int ANI_HOMERUN_PAGE       = 8;
    public const int ANI_SINGLE_PAGE        = 9;
    public const int ANI_BATTER_PAGE        = 10;
    /// <summary>
    /// Lazily finds the scene's MainMenu on the first call and caches it. OnDestroy clears the
    /// cache, so the next call searches again and returns null when no MainMenu exists.
    /// </summary>
    public static MainMenu GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = (MainMenu)FindObjectOfType(typeof(MainMenu));
        }

        return pInstance;
    }

    private static MainMenu pInstance = null;

    //Main camera setting.
    public UITexture        m_BackGround;
    public UISprite         blackBG;
    public GameObject[]     mainCamera;
    public GameObject       mainLight;
    //캐릭터 본체.
    public GameObject       objbatter;
    public GameObject       objPitcher;
    public GameObject       objDefender;

    //각캐릭터 마다에 animation.
    public Animator     stadiumAni;

    //포수 애니메이션.
    public Animator     catcherAni;

    //사쿠라 이펙트.
    public GameObject   m_Uifx_sakura;

    //PVP MID에 보여질 타자들을 설정.
    public MenuBatter   [] m_MiddleBatter;
    public MenuPitcher  [] m_MiddlePitcher;

    /// <summary>
    /// Full animator state paths, including the "Base Layer." prefix that Animator.StringToHash
    /// needs so Play can find the state. Order must match the ANI_ constants.
    /// </summary>
    string[] strStadiumAni = new string[] { "Base Layer.Anim_New_Lobby02_Looping",          //0
                                            "Base Layer.Anim_New_Lobby02_Looping02",        //1
                                            "Base Layer.Anim_New_Lobby02_Pitcher_Looping01",//2
                                            "Base Layer.Anim_New_Lobby02_Pitcher_Looping02",//3
                                            "Base Layer.Anim_New_Lobby03_Live",             //4
                                            "Base Layer.Anim_New_Lobby04_Single",           //5
                                            "Base Layer.Anim_New_Lobby08_ETC",              //6
                                            "Base Layer.Anim_New_Lobby10_VS01",             //7
                                            "Base Layer.Anim_New_Lobby11_HR",               //8
                                            "Base Layer.Anim_New_Lobby12_SingleVS01",       //9
                                            "Base Layer.Anim_New_Lobby13_BT01",             //10
                                            "Base Layer.Anim_New_Lobby13_BT02" };           //11
    /// <summary>
    /// Filled in Awake with one hash per entry of strStadiumAni, at the same index.
    /// </summary>
    int[]  stadiumAniHash;
    /// <summary>
    /// Index of the state last passed to Play. Start sets it to -1 so the first SetStadiumAni call
    /// always plays.
    /// </summary>
    int playAniNum;

    /// <summary>
    /// Set when the app pauses and consumed by the next Update, which then runs the energy check.
    /// </summary>
    bool    m_bPause    = false;
    /// <summary>
    /// Lobby page read from MenuDirector in OnEnable and sent to the animator as "startTarget".
    /// </summary>
    int     m_nPage     = 0;

    public GameObject getBatter() { return objbatter; }
    public GameObject getPitchar() { return objPitcher; }
    public GameObject getDefender() { return objDefender; }

	void OnDestroy()
	{
		m_BackGround = null;

        // Clears the static cache so GetInstance does not return this destroyed object.
        if (pInstance != null)
        {
            pInstance = null;
        }
	}

    void OnApplicationPause(bool paused)
    {
        // Any open cash, menu, option, mail or card-change button state is reset on both pause and
        // resume, so those buttons can be pressed again afterwards.
        Net_Data pNet = Net_Data.GetInstance();
        pNet.m_bCash_Btn_Flag = false;
        pNet.m_bMenu_Btn_Flag = false;
        pNet.m_bOption_Btn_Flag = false;
        pNet.m_bMail_Btn_Flag = false;
        pNet.m_bCard_Change_Flag = false;

        pNet.nGuerrillaCheck = -1;

        Indicator.GetInstance().setOnApplicationPause(paused);
        Indicator.GetInstance().setMainVisible(false);

        // When PauseTimeCheck returns true, the lobby page gets neither onPause nor onResume and
        // m_bPause stays as it was.
        if(Utility.GetInstance().PauseTimeCheck(paused) == true)
            return;

        if (paused == true)
        {
            // Update runs no frames while the app is paused, so this flag is acted on in the first
            // Update after resuming.
            m_bPause = true;

            MainLobbyPage lobbyPage = MainLobbyPage.GetInstance();
            if (lobbyPage != null) lobbyPage.onPause();
        }
        else
        {

            MainLobbyPage lobbyPage = MainLobbyPage.GetInstance();
            if (lobbyPage != null) lobbyPage.onResume();
        }
    }

    void Awake()
    {
        //서브ui에서 보내주는 page값에 따른 애니 스테이트 설정한다.
        stadiumAniHash = new int[strStadiumAni.Length];
        for (int ii = 0; ii < strStadiumAni.Length; ii++)
        {
            // Hashing once here lets every later SetStadiumAni call use Play with an int instead
            // of a string lookup.
            stadiumAniHash[ii] = Animator.StringToHash(strStadiumAni[ii]);
        }
    }

    void OnEnable()
    {
        // During team creation the animator starts on the batter page. Otherwise it starts on the
        // lobby page that MenuDirector remembers, and the team's potential is refreshed.
        if (Net_Recv.GetInstance().m_bCreateTeam == true)
        {
            stadiumAni.SetInteger("startTarget", ANI_BATTER_PAGE);
        }
        else
        {
            m_nPage = MenuDirector.GetInstance().m_nLobbyPage;
            stadiumAni.SetInteger("startTarget", m_nPage);
            PlayerData.GetInstance().GetMyLeagueTeam().setPotential();
        }

        // Resets the player boast cooldown each time the lobby is enabled, the same way
        // InvokeBoastPlayer does after 60 seconds.
        Net_Data.GetInstance().m_nBoast_Player_DelayTime = 0;

        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN, true);

        // Starts the catcher trigger cycle. catherAniControll then schedules itself again every
        // ten seconds.
        Invoke("catherAniControll", 10.0f);
    }

    void setMainCameraEnable(bool bEnable)
    {
        // stadiumAni is toggled together with the cameras so the stadium does not animate while it
        // is hidden.
        this.stadiumAni.enabled = bEnable;

        for (int ii = 0; ii < mainCamera.Length; ii++)
        {
            mainCamera[ii].SetActive(bEnable);
        }
    }

    /// <summary>
    /// Depth of field is enabled by default. On Android it stays on only for OpenGL ES above 2.0:
    /// for example "OpenGL ES 3.0" gives "3.0" from Substring(10), which parses to 3.0 and keeps it
    /// on, while "2.0" or any non-GLES device string turns it off. The user option bDof can then
    /// switch it off on any platform.
    /// </summary>
    public void setMainCameraDOF()
    {
        bool dofOn = true;

        if (Application.platform == RuntimePlatform.Android)
        {
            string graphicsDeviceVersion = SystemInfo.graphicsDeviceVersion.Substring(0, 13);

            if (graphicsDeviceVersion.Contains("OpenGL ES"))
            {
                float versionNum = float.Parse(graphicsDeviceVersion.Substring(10).Trim());

                if (versionNum > 2.0f)
                {
                    dofOn = true;
                }
                else
                {
                    dofOn = false;
                }
            }
            else
            {
                dofOn = false;
            }
        }

        

        if (!Database.GetInstance().m_stOption.bDof)
        {
            dofOn = false;
        }

        for (int i = 0; i < mainCamera.Length; i++)
            mainCamera[i].GetComponent<DepthOfField34>().enabled = dofOn;
    }

    // Use this for initialization
    void Start()
    {
        setMainCameraDOF();

        Net_Data pNet = Net_Data.GetInstance();

        //Load.
        pNet.nGuerrillaCheck = -1;

        // Forces the next SetStadiumAni call to play even when it asks for index 0.
        playAniNum = -1;

        //인트로.
        if (pNet.nDoNotShowIntro == 0)
        {
            pNet.nDoNotShowIntro = 1;
            //애니메이션 출력 완료 후에 메뉴화면으로 간다.
            Invoke("SetMainMenu", 2.0f);
        }
        else
        {
            SetStadiumAni(0);
            SetMainMenu();
        }

        //기력체크.
        if (Net_Recv.GetInstance().m_bCreateTeam == false)
        {
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_ENERGYCHECK);
        }

        //플레이어중간중간 팀감지를 위한 값 넣어주기-Equipment 7.
        if (Net_Recv.GetInstance().m_bCreateTeam == false)
        {
            // Team images are refreshed on the defender, pitcher and batter models unless
            // MenuDirector's m_bSetDeck is set. Wear and layer are refreshed on the batter
            // regardless.
            if (MenuDirector.GetInstance().m_bSetDeck == false)
            {
                this.objDefender.GetComponent<DefenderCtrl>().Change_MyTeamImage();
                this.objPitcher.GetComponent<MenuPitcher>().Change_MyTeamImage();
                this.objbatter.GetComponent<MenuBatter>().Change_MyTeamImage();
            }

            //웨어 갱신.
            this.objbatter.GetComponent<MenuBatter>().CallBackWearReflash();
            
            //사이즈 변경.
            this.objbatter.GetComponent<MenuBatter>().ChangeDefaultLayer();
        }
    }

    public void CreateTeam()
    {
        CreateTeamPageNew.GetInstance().Init();
    }

    public void SetMainMenu()
    {
        // Any value other than -1 marks every tutorial entry up to TUTO_TOTAL as done.
        if(MenuDirector.GetInstance().m_nTutorialSkip != -1)
        {
            for(int i = 0; i < Database.GetInstance().TUTO_TOTAL; i++)
            {
                Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
            }
        }

        RequestChars.GetInstance().Set_Start();

        PopupBox.GetInstance().DeletePopupAll();

        PlayerData.GetInstance().m_RivalTeam.Clear();
        MenuDirector.GetInstance().m_bTutorial = false;

        // Challenge mode goes back to the lobby and leaves challenge mode when tutorial
        // MENU_TEAM_15 is not active or the daily challenge asked to go home. Otherwise it stays
        // in challenge mode with the cameras off and the homerun background, and requests the
        // challenge info.
        if (MenuDirector.GetInstance().m_bChallengeMode)
        {
            bool backGo = false;
            if (Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_TEAM_15) == false)
            {
                backGo = true;
            }
            else if(Net_Data.GetInstance().m_DailyChallengeGoHome)
            {                
                backGo = true;
            }
            else
            {
                backGo = false;
            }

            if (backGo)
            {
                MenuDirector.GetInstance().m_bChallengeMode = false;
                Net_Data.GetInstance().m_strSend_OtherNick = null;
                UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
            }
            else
            {
                SetMainLobbyCameraFlag(false);
                Set_BackGround(LoadAssetStr.BG_HOMERUN);
                MenuDirector.GetInstance().m_bChallengeReturnStage = true;
                Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO);
            }
        }
        else
        {
            // Cameras are switched off first and only switched back on for team creation or the
            // BACK result. The single, shop and new-season branches and any unlisted result mode
            // keep them off.
            SetMainLobbyCameraFlag(false);
            if (Net_Recv.GetInstance().m_bCreateTeam == true)
            {
                SetMainLobbyCameraFlag(true);
                Invoke("CreateTeam", 1.5f);
            }
            else if (MenuDirector.GetInstance().m_nResultMode == (int)EnumList.RESULTSTATS.BACK)
            {
                SetMainLobbyCameraFlag(true);
                UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);;
            }
            else if (MenuDirector.GetInstance().m_nResultMode == 1)
            {
                UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SINGLE);
            }
            else if (MenuDirector.GetInstance().m_nResultMode == 2)
            {
                // Result mode 2 shows the match background for multiplayer homerun and the stadium
                // background otherwise, then requests homerun game info.
                if (MenuDirector.GetInstance().m_eSelectMode == eSELECTMODE_.MULTY_HOMRUN)
                {
                    Set_BackGround(LoadAssetStr.BG_MATCH);
                }
                else
                {
                    Set_BackGround(LoadAssetStr.BG_STADIUM);
                }   

                Indicator.GetInstance().setMainVisible(true);

                Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO);
            }
            else if (MenuDirector.GetInstance().m_nResultMode == 3)
            {
                Net_Data.GetInstance().m_strSend_OtherNick = null;
                Set_BackGround(LoadAssetStr.BG_HOMERUN);
                Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.BATTLE_MODE);
            }
            else if (MenuDirector.GetInstance().m_nResultMode == 6)
            {
                UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SHOP);
            }
            else if (MenuDirector.GetInstance().m_nResultMode == 7)
            {
                UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.NEW_SEASON_BATTLE);
            }
        }

        //튜토리얼이 아닐때.
        if (!MenuDirector.GetInstance().m_bTutorial)
        {
            bool bGiftPopup = false;

            //리뷰 요청 보상
           
            if (Net_Data.GetInstance().nFirstReview == 1 && UserInfo.GetInstance().m_stUserInfo.nBattleCount >= 1 && 
				UserInfo.GetInstance().m_stUserInfo.nRecvReviewReward > 0 
				&& MenuDirector.GetInstance().m_bInGameBattle 
                && BpCDNConfig.GetInstance().ReviewEnable)
            {
                Net_Data.GetInstance().nFirstReview = 0;
                PlayerPrefs.SetInt("nFirstReview", Net_Data.GetInstance().nFirstReview);
                MenuDirector.GetInstance().m_nTutorialReward = 100;
                SeldeTraCustomerSupport.SeldeTraCustomerSupportManager.GetInstance().ShowReview();
                // Marks that a popup is already showing, which keeps the offer request below from
                // opening a second one.
                bGiftPopup = true;
            }

            // m_nResultCount counts non-BACK returns. From the third one, a nonzero nForYouIdx
            // requests the goods purchase list. The achievement notice is checked only when that
            // offer is not requested.
            if(MenuDirector.GetInstance().m_nResultMode != (int)EnumList.RESULTSTATS.BACK)
            {
                MenuDirector.GetInstance().m_nResultCount ++;
                if (UserInfo.GetInstance().m_stUserInfo.nForYouIdx != 0 && bGiftPopup == false && MenuDirector.GetInstance().m_nResultCount >= 3)
                {
                    MenuDirector.GetInstance().m_nForYouCheck = true;
                    Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST);
                }
				else if (AchieveManager.instance.Check_AchieveSuccessView())
				{
					PopupBox.GetInstance().SetTutorialNoticeBox (EnumList.eTUTORIAL_NOTICE.POPUP_MENU_ACHEIVE);
				}
            }
        }
    }

    /// <summary>
    /// Popup callback. Any answer clears and saves nFirstReview so the prompt is not repeated, and
    /// only the value 1 grants the reward of 100 and opens the review view.
    /// </summary>
    void ReviewYes(int value)
    {
        Net_Data.GetInstance().nFirstReview = 0;
        PlayerPrefs.SetInt("nFirstReview", Net_Data.GetInstance().nFirstReview);

        if (value == 1)
        {
            MenuDirector.GetInstance().m_nTutorialReward = 100;

            SeldeTraCustomerSupport.SeldeTraCustomerSupportManager.GetInstance().ShowReview();
        }
    }

    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            // The back key opens the exit view only for the "kr" locale. Other locales ignore it
            // here.
            if(Game_Setting.Get_Local() == "kr")
            {
                SeldeTraMarblePop.SeldeTraMarblePopManager.GetInstance().ShowExitView();
            }
        }

        if (m_bPause == true)
        {
            m_bPause = false;

            if (Frame_Top.GetInstance().gameObject != null)
            {
                //정상 사용 가능.
                if (MaguBallData.GetInstance().m_stMaguBat.nCount < UserInfo.GetInstance().m_stUserInfo.nBatSlot)
                {
                    Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_ENERGYCHECK);
                }
            }
        }
    }

    void catherAniControll()
    {
        // Reads mainCamera[0] and mainCamera[1], so the array needs at least two entries. The
        // trigger fires only while one of those cameras is active and both the catcher and its
        // parent are active.
        if (mainCamera[0].activeSelf == true ||
            mainCamera[1].activeSelf == true)
        {
            //포수 캐릭터가 비활성일 때는 트리거하지 않는다.
            if (this.catcherAni.transform.parent.gameObject.activeSelf == true &&
                this.catcherAni.gameObject.activeSelf == true)
            {
                this.catcherAni.SetTrigger("change");
            }
        }

        // Reschedules itself whether or not the trigger fired, so the cycle continues for as long
        // as the component lives.
        Invoke("catherAniControll", 10.0f);
    }

    /// <summary>
    /// Does nothing when aniNum equals the last played index. For ANI_BATTER_PAGE (10) the screen
    /// aspect picks the state: 1920x1080 gives about 1.78, which is above 1.6 and plays state 10,
    /// while 1024x768 gives about 1.33 and plays state 11. playAniNum records the index actually
    /// played, so after state 11 a new request for 10 passes the check and plays again.
    /// </summary>
    public void SetStadiumAni(int aniNum)
    {
        if (playAniNum != aniNum)
        {
            if (aniNum == ANI_BATTER_PAGE)
            {
                float ratio = Database.GetInstance().m_DeviceScreenWidth / (float)Data_Base.Database.GetInstance().m_DeviceScreenHeight;

                if (ratio > 1.6)
                {
                    playAniNum = aniNum;
                    this.stadiumAni.Play(stadiumAniHash[aniNum]);
                }
                else
                {
                    aniNum += 1;
                    playAniNum = aniNum;
                    this.stadiumAni.Play(stadiumAniHash[aniNum]);
                }
            }
            else
            {
                playAniNum = aniNum;
                this.stadiumAni.Play(stadiumAniHash[aniNum]);
            }
        }
    }

    public void reSetRankingPage()
    {
        // Destroys the ranking page's parent object before a new one is built by
        // Init_RankingCheck.
        Destroy(RankingPage.GetInstance().transform.parent.gameObject);
        MenuDirector.GetInstance().m_bRankingPageReset = true;
        // m_sendparam[0] holds the mode as text: 1 is single, 2 and 6 are battle, 3 is homerun
        // single and 4 is homerun online. Any other value leaves the page destroyed and does not
        // build a new one.
        switch(int.Parse(Net_Data.GetInstance().m_sendparam[0]))
        {
            case 1:
                Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.SINGLE_MODE);
                break;
            case 2:
                Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.BATTLE_MODE);
                break;
            case 3:
                Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.HR_SINGLE_MODE);
                break;
            case 4:
                Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.HR_ONLINE_MODE);
                break;
            case 6:
                Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.BATTLE_MODE);
                break;
        }
    }
    
    public void Set_BackGround(string strBackGround, bool bHR = false, bool isChanllengeMode = false)
    {
        // In challenge mode strBackGround is ignored. The name comes from the world index and the
        // current stage minus one, so world 3 and stage 5 give "T_Map03_04". The texture is dimmed
        // to 40 percent gray and centered at 800x600.
        if (isChanllengeMode)
        {
            m_BackGround.gameObject.SetActive(true);

            string backName = string.Format("T_Map{0:00}_{1:00}",
                    Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx, (PlayerData.GetInstance().m_ChallengeStageList[
                    Network_Web.Net_Data.GetInstance().m_nChallengeCur].stage - 1));
            
            m_BackGround.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(
                string.Format("m_challenge_image/{0}", backName));

            m_BackGround.color = new Color(0.4f, 0.4f, 0.4f);
            m_BackGround.transform.localPosition = Vector3.zero;

            m_BackGround.width = 800;
            m_BackGround.height = 600;
        }
        else
        {
            m_BackGround.gameObject.SetActive(true);
            m_BackGround.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("m_image/{0}", strBackGround));

            // The homerun size is 860x640 and the color is left unchanged. The other case resets
            // the color to white but keeps the last width and height, so an earlier challenge or
            // homerun size can remain.
            if (bHR == true)
            {
                m_BackGround.width = 860;
                m_BackGround.height = 640;
            }
            else
                m_BackGround.color = new Color(1.0f, 1.0f, 1.0f);
        }
    }

    public void off_BackGround()
    {
        if (m_BackGround != null)
        {
            m_BackGround.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After 60 seconds the matching cooldown in Net_Data is reset to 0. Other type values schedule
    /// nothing.
    /// </summary>
    public void BoastPlayerDelay(EnumList.eBOAST_TYPE type)
    {
        if (type == EnumList.eBOAST_TYPE.BOAST_PLAYER)
        {
            Invoke("InvokeBoastPlayer", 60.0f);
        }
        else if (type == EnumList.eBOAST_TYPE.BOAST_STADIUM)
        {
            Invoke("InvokeBoastStadium", 60.0f);
        }
    }

    void InvokeBoastPlayer()
    {
        Network_Web.Net_Data.GetInstance().m_nBoast_Player_DelayTime = 0;
    }

    void InvokeBoastStadium()
    {
        Network_Web.Net_Data.GetInstance().m_nBoast_Stadium_DelayTime = 0;
    }

    //선수 상태 애니에 따른 대사변경.
    public void SetChangeStadiumAni(int nSubMenu)
    {
        // For sub menu 0, Random.Range(0, 2) returns 0 or 1, so lobby page 0 plays batter loop 0
        // or 1 and any other page plays pitcher loop 2 or 3. "subMenu" is then reset to 0.
        if (nSubMenu == 0)
        {
            int randNum = Random.Range(0, 2);
            if (MenuDirector.GetInstance().m_nLobbyPage == 0)
            {
                this.SetStadiumAni(ANI_BATTER_LOOP_1 + randNum);
            }
            else
            {
                this.SetStadiumAni(ANI_PITCHER_LOOP_1 + randNum);
            }
            this.stadiumAni.SetInteger("subMenu", 0);
        }
        else
        {
            this.stadiumAni.SetInteger("subMenu", nSubMenu);
        }
    }

    //배경판 보여줄지 정하는 visible 함수.
    public void SetCameraVisible(bool bShow)
    {
        this.m_BackGround.gameObject.SetActive(bShow);
    }

    //이펙트 온오프.
    public void SetEffectFlag(bool bShow)
    {
        if (this.m_Uifx_sakura != null)
        {
            this.m_Uifx_sakura.SetActive(bShow);
        }
    }

    //메인 카메라 온오프 플래그.
    public void SetMainLobbyCameraFlag(bool bOn)
    {
        // setMainCameraEnable sets stadiumAni.enabled as well. DOF is re-evaluated after the
        // cameras are toggled.
        this.stadiumAni.enabled = bOn;
        setMainCameraEnable(bOn);
        this.setMainCameraDOF();
        if (mainLight != null)
        {
            // The light is touched only when its state differs, and a missing light is skipped.
            if (mainLight.activeSelf != bOn)
            {
                mainLight.SetActive(bOn);
            }
        }
    }

    public MenuBatter GetMiddleBatter(int nIndex)
    {
        // Returns null for an index at or past the end of the array instead of throwing.
        if (this.m_MiddleBatter.Length > nIndex)
        {
            return this.m_MiddleBatter[nIndex];
        }

        return null;
    }

    public MenuPitcher GetMiddlePitcher(int nIndex)
    {
        // Returns null for an index at or past the end of the array, the same way GetMiddleBatter
        // does.
        if (this.m_MiddlePitcher.Length > nIndex)
        {
            return this.m_MiddlePitcher[nIndex];
        }

        return null;
    }
}
