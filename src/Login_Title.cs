/*
 * Drives the login scene. Start prepares sound, text and the network key, then builds the login
 * title at once or, on Android and iPhone, asks the account manager to initialize first.
 * SetLoginTitle shows the agree page and a hidden dialog unless auto-login is set; with
 * auto-login, FinishKakaoLogin sends a version check at once. Other scripts reach the public
 * methods through the lazily found singleton to hide the dialog, flash the title, load game data
 * and send the login request. m_bLoginCheck and m_bLoginVersionCheck stop repeated calls from
 * sending duplicate requests.
 */
using UnityEngine;
using Data_Base;

/// <summary>
/// Login_Title 컴포넌트
/// </summary>
public class Login_Title : MonoBehaviour
{
    // 싱글톤
    static Login_Title pInstance = null;
    /// <summary>
    /// Finds the scene instance on the first call and caches it. It returns null if none exists.
    /// </summary>
    public static Login_Title GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = FindObjectOfType(typeof(Login_Title)) as Login_Title;
        }
        return pInstance;
    }

    /// <summary>
    /// Clears the cache so a later GetInstance searches the scene again instead of returning a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        if (pInstance != null)
        {
            pInstance = null;
        }
    }

    //  Local Phase
    GameObject _KakaoScript;

    //  Public Phase
    public Transform m_panel;
    public GameObject m_KakaoScript;     // 카카오 대화상자
    public GameObject m_MaguTitleEffect; // 마구리 점멸 이펙트
    public GameObject m_gBackManager;
    /// <summary>
    /// Login_KakaoBtn sets this when it sends a sign-in request, and while it is true further
    /// sign-in presses are ignored.
    /// </summary>
    public bool m_bLoginCheck;
    private GameObject _PopupPrefab;
    /// <summary>
    /// Makes FinishKakaoLogin run only once per scene load, and Start resets it.
    /// </summary>
    private bool    m_bLoginVersionCheck;

    void OnDisable()
    {
    }

    // 일시정지 호출
    void OnApplicationPause( bool paused )
    {
        // These two calls run on both pause and resume, before the early return below.
        Indicator.GetInstance().setOnApplicationPause(paused);
        Indicator.GetInstance().setMainVisible(false);

        // 오픈 마켓인 경우 배제
        if (Util.Utility.GetInstance().PauseTimeCheck(paused))
        {
            return;
        }

        // About one second after pausing, SetLoginFlag clears m_bLoginCheck so the sign-in button
        // responds again.
        if (paused == true)
        {
            Invoke("SetLoginFlag", 1f);
        }
    }

    /// <summary> 
    /// 로글인 콜플래그 설정
    /// </summary>
    public void SetLoginFlag()
    {
        //  로그인 체크 해재
	    m_bLoginCheck = false;
    }

	// Use this for initialization
	void Start ()
	{
        //  Start에서 설정해야 하는 값들
        m_bLoginVersionCheck = false;
        
        UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOGIN;
        // The option value is a percentage, so 80 gives a volume of 0.8.
        GetComponent<AudioSource>().volume = Database.GetInstance().m_stOption.nBackSound / 100.0f;

        //  XML로 텍스트 가져오기
        Database.GetInstance().m_isXmlTextRoad = BpTextResourceManager.GetInstance().LoadWithInAssetBundleXMLFile("c_dbfile/magutext", "kr");

		SetLoginSplash();

        //  백 키/버튼 구현 부분
        if (!Game_Setting.Get_Local().Equals("kr"))
        {

			// Locales other than "kr" get a back manager instance.
			Instantiate(m_gBackManager, UnityEngine.Vector3.zero, new Quaternion(1,1,1,1));
        }
	}
	
	
	/// <summary>
	/// 업데이트
	/// </summary>
	void Update ()
    {
	    if( Input.GetKeyUp( KeyCode.Escape ) == true )
	    {
            // Escape on the login screen opens the exit view for "kr" and the native exit dialog
            // for any other locale.
            if (Game_Setting.Get_Local().Equals("kr"))
            {
                SeldeTraMarblePop.SeldeTraMarblePopManager.GetInstance().ShowExitView();
		    }
		    else
		    {
			    BpSystem.BpSystemManager.GetInstance().ShowNativeExitDialog();
		    }
	    }
	}


    /// <summary>
    /// 로그인 타이틀 설정
    /// </summary>
    void SetLoginSplash()
    {
        Network_Web.Net_Data.GetInstance().m_nLoginData.Clear();
        WWWNetworkManager.SetKey(Network_Web.Net_Data.GetInstance().m_strEncrytionKey);

        // Any platform other than Android and iPhone goes straight to the title. Those two first
        // initialize the account manager.
        if (Application.platform != RuntimePlatform.Android &&
            Application.platform != RuntimePlatform.IPhonePlayer)
        {
            SetLoginTitle();
        }
        else
        {
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_Initialize();
        }
    }

    public void SetLoginTitle()
    {
        //  게임 데이타 로드 체크
        if (Director.MenuDirector.GetInstance().m_bAutoLogin == false)
        {
            // The dialog is created hidden. SetKakaoBtnVisible later shows or hides it and removes
            // the agree page.
            _KakaoScript = Instantiate(m_KakaoScript, transform.position, transform.rotation);
            _KakaoScript.transform.localScale = new Vector3(1, 1, 1);
            _KakaoScript.transform.localPosition = Vector3.zero;
            _KakaoScript.SetActive(false);

            SetAgree();
        }
        else
        {
            FinishKakaoLogin();
        }
    }

    /// <summary>
    /// 데이터 초기화
    /// </summary>
    void InitData()
    {
        // Only the first call loads the tables. After that m_bDataLoad is true and later calls
        // skip everything.
        Database   db   = Database.GetInstance();

        // XML 파일에 데이타가 로딩된 이후에만 초기화 가능.
        if (db.m_bDataLoad == false)
        {
            UserInfo.GetInstance().m_stUserInfo.Clear();

            //* PlayerData 초기화 *//
            PlayerData.GetInstance().SetSingleRewardData();
            PlayerData.GetInstance().SetSeasonRewardData();

            //* item 초기화 *//
            db.DB_Load_DBInfoEquipItem();

            //* Parameter 초기화 *//
            db.DB_Load_DBInfoParameter();
            db.DB_Load_DBInfoHackingList();

            //* Attend 초기화 *//
            db.DB_Load_DBInfoAttendCheck();
            
            db.DB_Load_GoldenGloveRewardList();
            db.DB_Load_ReadNoticeList();
			db.DB_Load_ReadTodayNotice();
			db.DB_Check_ReadTodayNotice();
			
			db.DB_Load_GamePlayCount();
			db.DB_Load_DBInfoParameter2();
			
			db.DB_Load_GoldenGloveRewardListNormal();
			db.DB_Load_GoldenGloveRewardListEasy();
			db.DB_Load_InviteReset();
			db.DB_Load_GoldBox();
			db.DB_Load_PurchasePackageList();
			db.DB_Load_ItemPackageList();
			db.DB_Load_PurchasePackageCancle();
			
			db.DB_Load_SkillUpgradeFail();
			
             db.DB_Load_EmblemData();

            // v1.4.2 Club 추가	
            db.DB_Load_ClubHouseLevelUpData();
            db.DB_Load_ClubLevelUpData();
            db.DB_Load_ClubUserLevelUpData();
            db.DB_Load_ClubLevelUpTable();
            db.DB_Load_ClubUserLevelUpTable();
            db.DB_Load_ClubHouseLevelUpTable();
            
            db.m_bDataLoad = true;
        }
    }

    /// <summary>
    /// 배경 깜박임 처리
    /// </summary>
    public void ChangeBG()
    {
        Indicator.GetInstance().setMainVisible(false);
        m_MaguTitleEffect.SetActive(true);
        // The title page is built half a second after the effect is switched on.
        Invoke("SetNextPage", 0.5f);
    }

    /// <summary>
    /// 다음로그인 페이지 설정
    /// </summary>
    void SetNextPage()
    {
	    GameObject title = Instantiate(Resources.Load("Title")) as GameObject;
	    title.transform.parent = this.m_panel;
	    title.transform.localScale = new UnityEngine.Vector3(1,1,1);
        title.transform.localPosition = Vector3.zero;

        // The Title prefab must contain a child named "2.version" with a UILabel.
        ObjectTools.findChild<UILabel>(title, "2.version").text = Game_Setting.Get_VersionText(1);

	    // One popup is queued per entry in m_stPopupInfo, and each uses the same header text.
	    for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_stPopupInfo.Length; ++i)
	    {
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(
                BpTextResourceManager.GetInstance().GetStringWithKey("Login_Title_text0"), Network_Web.Net_Data.GetInstance().m_stPopupInfo[i].strDesc, "common2_icon_nono");
        }
    }

    /// <summary>
    /// 다운로드 종료
    /// </summary>
    public void FinishDownloadContents()
    {
        // Data tables load before PlayerData.InitLoad and before any login request is sent.
        InitData();

        PlayerData.GetInstance().InitLoad();

        //  로그인 체크
        if( Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer    )
        {
            // Android and iPhone request a certificate token, and other platforms send the plain
            // login request.
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_GETCERTTOKEN);
        }
        else
        {
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN);
        }
    }

    /// <summary>
    /// 로그인 동의 설정
    /// </summary>
    public void SetAgree()
    {
		_PopupPrefab = (GameObject)Instantiate(Resources.Load("Menu/AgreePage"));
		_PopupPrefab.transform.parent        = m_panel;
		_PopupPrefab.transform.localScale    = new Vector3(1, 1, 1);
        // Unlike the other instantiated pages, this one is placed at z -550 relative to m_panel.
        _PopupPrefab.transform.localPosition = new Vector3(0, 0, -550);
    }

    /// <summary>
    /// 대화상자버튼 액티브 설정
    /// </summary>
    public void SetKakaoBtnVisible(bool value)
    {
        // Any visibility change removes the agree page. The title effect turns on only when the
        // page existed and value is true.
        if( _PopupPrefab != null )
        {
            Destroy( _PopupPrefab );
            
            if( value == true ) {
                m_MaguTitleEffect.SetActive(true);
            }
        }

        if (_KakaoScript != null)
        {
            _KakaoScript.SetActive(value);
            _KakaoScript.GetComponent<Login_Kakao>().SetKakaoBtnVisible(value);
        }
    }

    /// <summary>
    /// 카카오 로그인 종료
    /// </summary>
    public void FinishKakaoLogin()
    {
        // Later calls do nothing until Start runs again.
        if (m_bLoginVersionCheck == false)
        {
            m_bLoginVersionCheck = true;
		
	        SetKakaoBtnVisible(false);

            // Sets the encryption key again, as in SetLoginSplash, before the version check
            // request.
            WWWNetworkManager.SetKey( Network_Web.Net_Data.GetInstance().m_strEncrytionKey );
            Network_Web.Net_Data.GetInstance().m_nLoginData.SetKakaoID();

	        // 로그인하고 바로 버전체크해서 마켓으로 보냄
	        UIManager.ViewManager.GetInstance().m_nMainPrevView = UIManager.eMANU.LOGIN;
	        Indicator.GetInstance().setMainVisible(true);
	        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_CHECKVER);
        }
    }

	//  Sound 처리
	public void setSound(bool _flag)
	{
        // Toggles the AudioSource component itself, so the volume set in Start is kept.
        gameObject.GetComponent<AudioSource>().enabled = _flag;
	}
}
