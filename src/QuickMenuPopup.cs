/*
 * Drives an expandable quick-menu panel. Start adjusts tween targets, button positions and button
 * visibility from the locale and the CDN config flags. Button_Open toggles the open state and
 * plays the panel tweens forward or back, and the cb and Button handlers switch views, open popups
 * or send web requests. Most handlers share Net_Data's m_bMenu_Btn_Flag as a busy guard:
 * enableIndicator takes it and shows the loading indicator. Within this class, only
 * disableIndicator and the end of the web-view coroutine clear it. Update hides the web-view mask
 * whenever webUnit is null and the notice flag is off.
 */
using UnityEngine;
using System.Collections;

using Data_Base;
using Network_Web;
using Util;
using UIManager;
using Director;
using BpWebView;
using SeldeTraMarblePop;
using SeldeTraCoupon;

public class QuickMenuPopup : MonoBehaviour
{
    public UISprite     m_BackGround;
    public GameObject   btnOpenClose;
    public GameObject   btnRoot;
    /// <summary>
    /// Handed out through getNewIconObject, so other code can toggle these new markers.
    /// </summary>
    public GameObject[] objTopButtonsNew;
    public UILabel[]    lbTopButtons;           // 상위목록 label
    public GameObject   objMixFormula;
    public GameObject   bottomBtn;
    /// <summary>
    /// Indexed by slot in Start: 1, 3 and 5 follow GiftSocialPointEnable, 6 follows CouponEnable,
    /// and 4 and 6 can move into other buttons' slots, so the inspector order must match these
    /// indices.
    /// </summary>
    public GameObject[] btnQuickMenu;
    public GameObject[] m_bNewIcon;

    private Data_Base.setDeckInfo[]     m_setdeckData;
    /// <summary>
    /// Flipped by Button_Open; cbOpenAniEnd reads it to tell the end of a close animation from the
    /// end of an open one.
    /// </summary>
    private bool                        m_bOpen;                //  메뉴 close상태일때는 팝업이 open상잴때만 다시 닫히게 함
    private bool                        bScaleWindow;
    private bool                        bShowIcon;
    private bool                        bPlayOpenAni;
    /// <summary>
    /// Start rewrites the targets of elements 0 and 1, so the array needs at least two entries.
    /// </summary>
    public TweenPosition[] m_ButtonTween;
    public  TweenHeight                 m_BGHeight;
    public GameObject m_WebViewMask;
    /// <summary>
    /// Assigned in Coroutine_ShowFullSizeWebView and not reset in this class, so after the first
    /// web view opens, Update no longer hides the mask by itself.
    /// </summary>
    private BpWebViewUnit webUnit;

    private string[] topButtonTextInTextRes = new string[]
    {
        "Frame_Top_text02",
        "ChallengePopup_label0",
        "NewShopPage_text4",
        "NewShopPage_text2",
    };

    private string[] bottomButtonTextInTextRes = new string[]
    {
        "Frame_Top_text03",
        "TeamPage_label11",
        "TeamPage_label5",
        "Menu_Download_text0",
        "QuickMenuPopup_label_01",
        "QuickMenuPopup_label_02",
        "QuickMenuPopup_label_03",
    };
        
	// Use this for initialization
	void Start () { 
        BpTextResourceManager textResourceManager = BpTextResourceManager.GetInstance();

        // For the tw locale on this build, Start uses the compact layout: shorter tween targets
        // and background height, button 6 taking button 5's slot, button 5 moved to a fixed spot,
        // and the mix-formula button hidden.
        if (Game_Setting.Get_Local().Equals("tw") && GameVersion.version.Equals("2.0.3"))
        {
            m_ButtonTween[0].to = new Vector3(-705, 36.13f, 0);
            m_ButtonTween[1].to = new Vector3(-441, -87, 0);
            m_BGHeight.to = 155;

            btnQuickMenu[6].transform.localPosition = btnQuickMenu[5].transform.localPosition;
            btnQuickMenu[5].transform.localPosition = new Vector3(-103, 108, 0);
            objMixFormula.SetActive(false);
        }

        m_bOpen = false;
        bScaleWindow = false;
        bPlayOpenAni = false;

        //  Friend, Gift Event 선물팝업 오픈(이벤트 종료)
        if (!BpCDNConfig.GetInstance().GiftSocialPointEnable && !BpCDNConfig.GetInstance().CouponEnable)
        {
            // Both features off: Start uses the same short targets, and button 4 takes button 1's
            // x and z with y fixed at 107.
            m_ButtonTween[0].to = new Vector3(-705, 36.13f, 0);
            m_ButtonTween[1].to = new Vector3(-441, -87, 0);
            m_BGHeight.to = 155;

            btnQuickMenu[4].transform.localPosition = btnQuickMenu[1].transform.localPosition;
            btnQuickMenu[4].transform.localPosition = new Vector3(btnQuickMenu[4].transform.localPosition.x, 107, btnQuickMenu[4].transform.localPosition.z);
        }
        else if (!BpCDNConfig.GetInstance().GiftSocialPointEnable)
        {
            // The first branch already caught the case where both features are off, so reaching
            // here means gifts are off and coupons are on.
            m_ButtonTween[0].to = new Vector3(-705, 36.13f, 0);
            m_ButtonTween[1].to = new Vector3(-441, -87, 0);
            m_BGHeight.to = 155;

            //  친구 보유 하트 선물 이벤트 종료 시 코드
            if (BpCDNConfig.GetInstance().CouponEnable)
            {
                // Button 6 must copy button 4's position before button 4 moves on the next lines,
                // or it would land in button 1's slot.
                btnQuickMenu[6].transform.localPosition = btnQuickMenu[4].transform.localPosition;
            }
            btnQuickMenu[4].transform.localPosition = btnQuickMenu[1].transform.localPosition;
            btnQuickMenu[4].transform.localPosition = new Vector3(btnQuickMenu[4].transform.localPosition.x, 107, btnQuickMenu[4].transform.localPosition.z);
        }

        // Visibility is applied after all repositioning; with gifts off, buttons 1, 3 and 5 are
        // hidden, and 4 and 6 fill the freed slots.
        btnQuickMenu[1].SetActive(BpCDNConfig.GetInstance().GiftSocialPointEnable);
        btnQuickMenu[3].SetActive(BpCDNConfig.GetInstance().GiftSocialPointEnable);

        //웹 이벤트 받기
        btnQuickMenu[5].SetActive(BpCDNConfig.GetInstance().GiftSocialPointEnable);

        //Coupon
        btnQuickMenu[6].SetActive(BpCDNConfig.GetInstance().CouponEnable);

        // Gives the mask's collider a fixed 1600 by 1000 size, so it covers a wide area while it
        // is active.
        m_WebViewMask.GetComponent<BoxCollider>().size = new Vector3(1600, 1000, 0);
    }

    void OnDisable()
    {
    }       // end OnDisable()

    /// <summary>
    /// Opening plays the tweener forward and closing plays it in reverse; the tweener is enabled
    /// afterward, so it runs either way.
    /// </summary>
    void playMenuTween(UITweener root, bool bOpen)
    {
        if (bOpen)
        {
            root.PlayForward();
        }
        else
        {
            root.PlayReverse();
        }
        root.enabled = true;
    }       // end playMenuTween()

    void toggleBottomMenu(bool bOpen)
    {
    }       // end toggleBottomMenu()

    /// <summary>
    /// 메뉴 열기/닫기.
    /// </summary>
    /// <param name="bOpen">open:true/close:false</param>
    void OpenMenu(bool bOpen)
    {
        // All four tweens run in the same direction at once: the button root slides, the toggle
        // button rotates and slides, and the background height changes.
        playMenuTween(btnRoot.GetComponent<TweenPosition>(), bOpen);
        playMenuTween(btnOpenClose.GetComponent<TweenRotation>(), bOpen);
        playMenuTween(btnOpenClose.GetComponent<TweenPosition>(), bOpen);
        playMenuTween(m_BackGround.GetComponent<TweenHeight>(), bOpen);

        // 메뉴 열때는 바로하단 버튼 켜고 닫을때는 화면이 다 수축된 후 하단 버튼 끔을 가정하고 작성됨
        if (bOpen)
        {
            toggleBottomMenu(bOpen);
        }
    }

    /// <summary>
    /// メニューを開けて閉じるアニメション終了時
    /// </summary>
    public void cbOpenAniEnd()
    {
        // Runs when the animation ends in either direction; only the end of a close, when m_bOpen
        // is false, turns the bottom menu off.
        if (!m_bOpen)
        {
            toggleBottomMenu(false);
        }
    }       // end cbOpenAniEnd()

    public void Button_Open()
    {
        PlaySound(CM_SOUND.MEFF_2_24);

        // The state flips before the tweens start, so OpenMenu and the later cbOpenAniEnd both see
        // the new value.
        m_bOpen = !m_bOpen;
        OpenMenu(m_bOpen);
    }

    public void Button_Equip()
    {
        // If another menu action already holds the shared busy flag, the press is ignored. The
        // flag is set before any other work, so a second tap is dropped too.
        if (Net_Data.GetInstance().m_bMenu_Btn_Flag)
        {
            return;
        }

        Net_Data.GetInstance().m_bMenu_Btn_Flag = true;

        // When new_equip is 1, the button requests the book reward list with sequence 1, as
        // cbBookPage does, and returns without opening the equip view.
        if(Data_Base.UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
        {
            Indicator.GetInstance().setMainVisible(true);
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
            Network_Web.Net_Data.GetInstance().m_nAchieveListNextSequence = 1;
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST);
            return;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        ViewManager.GetInstance().ChangeView(eMANU.EQUIT);
    }       // end Button_Equip()

    public void Button_SetDeck()
    {
        if (Net_Data.GetInstance().m_bMenu_Btn_Flag)
        {
            return;
        }

        Net_Data.GetInstance().m_bMenu_Btn_Flag = true;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

        // The current team's deck is read on the first press and cached; later presses reuse that
        // array.
        if (m_setdeckData == null)
        {
            m_setdeckData = PlayerData.GetInstance().m_LeagueTeam[UserInfo.GetInstance().m_stUserInfo.nTeamIdx].Get_SetDeck();
        }

        PopupBox.GetInstance().SetSetDeckPopupBox(m_setdeckData, false, null);
    }       // end Button_SetDeck()

    void Update()
    {
        // Checked every frame: the mask stays up while a web view unit exists or the quick-menu
        // notice flag is set.
        if (webUnit == null && !Net_Data.GetInstance().m_QuickMenubNotice)
        {
            m_WebViewMask.SetActive(false);
        }
    }

    IEnumerator Coroutine_ShowFullSizeWebView (string sGameObjectName, string sURL)
    {
        // Builds a new GameObject with a web view unit. After a 0.2 second wait, it applies the
        // size, URL, close button and visibility one frame apart.
        GameObject webViewObject = new GameObject (sGameObjectName);
        webUnit = webViewObject.AddComponent<BpWebViewUnit>();
        yield return new WaitForSeconds (0.2f);

        // WebView 사이즈
        webUnit.SetRectWithFullSize ();
        yield return null;

        webUnit.SetURL (sURL);
        yield return null;

        webUnit.SetCloseButtonEnable (true);
        yield return null;

        // The close button's y is width*20 / (height*800); on a 1920 by 1080 screen that is 38400
        // / 864000, about 0.044.
        webUnit.SetCloseButtonPosition (0.95, ((float)Screen.width * 20) / ((float)Screen.height * 800));
        yield return null;

        webUnit.SetEnableWebView (true);

        // The coroutine shows the mask and clears the busy flag only after the web view is
        // enabled.
        m_WebViewMask.SetActive(true);

        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
    }

    ////////////////////////////////////////////////////////////////
    // 퀵 메뉴 버튼 콜백 함수

    void PlaySound(CM_SOUND sndtype)
    {
        Sound_Control.GetInstance().Play_MultySound (sndtype);
    }

    public GameObject[] getNewIconObject()
    {
        return objTopButtonsNew;
    }

    /// <summary>
    /// Acquire step for the cb handlers. When busy, it returns false and changes nothing; otherwise
    /// it takes the flag and shows the indicator. The caller then changes view, sends a request or
    /// calls disableIndicator.
    /// </summary>
    bool enableIndicator()
    {
        Net_Data nd = Net_Data.GetInstance();
        Indicator ind = Indicator.GetInstance();

        if (nd.m_bMenu_Btn_Flag)
        {
            return false;
        }

        nd.m_bMenu_Btn_Flag = true;
        ind.setMainVisible(true);

        return true;
    }       // end enableIndicator()

    /// <summary>
    /// Release step; in this class only the guest branch of cbFriendManagement calls it.
    /// </summary>
    void disableIndicator()
    {
        Indicator.GetInstance().setMainVisible(false);
        Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
    }       // end disableIndicator()

    public void cbFriendManagement()
    {
        if (!enableIndicator())
        {
            return;
        }

        // Guests get an info popup instead of the friend screen, and the flag is released at once
        // because no screen change follows.
        if (MenuDirector.GetInstance().m_bGuest)
        {
            BpTextResourceManager textResourceManager = BpTextResourceManager.GetInstance();
            PopupBox.GetInstance().SetPopupBox_TypeA(textResourceManager.GetStringWithKey("ui_itemTab_text8"), textResourceManager.GetStringWithKey("Net_Recv_text48"), "common2_icon_nono");
            this.disableIndicator();
        }
        else
        {
            Net_FriendManagement.GetInstance().GoToFriendManagementMenu();
        }

        PlaySound(CM_SOUND.MEFF_2_18);
    }       // end cbFriendManagement()

    public void cbMission()
    {
        if (!enableIndicator())
        {
            return;
        }

        Net_Data nd = Net_Data.GetInstance();
        nd.m_nAchieveListNextSequence = 0;  //  0은 업적페이지...기본
        nd.achieveListSubPage = 1;     //  0은 업적리스트 1은 미션리스트 워래는 업적먼저지만 vip로 인해 미션부터.. ㅠ
        ViewManager.GetInstance().ChangeView(eMANU.MiSSION);

        PlaySound(CM_SOUND.MEFF_2_18);
    }       // end cbMission()

    public void cbEquip()
    {
        if (!enableIndicator())
        {
            return;
        }

        ViewManager.GetInstance().ChangeView(eMANU.EQUIT);

        PlaySound(CM_SOUND.MEFF02);
    }       // end cbEquip()

    public void cbItemManagement()
    {
        if (!enableIndicator())
        {
            return;
        }

        ViewManager.GetInstance().ChangeView(eMANU.ITEM);

        PlaySound(CM_SOUND.MEFF_2_18);
    }       // end cbItemManagement()

    public void cbBookPage()
    {
        if (!enableIndicator())
        {
            return;
        }

        Net_Data.GetInstance().m_nAchieveListNextSequence = 1;  //  1은 도감페이지
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST);

        PlaySound(CM_SOUND.MEFF_2_18);
    }       // end cbBookPage()

    public void cbUpgrade()
    {
        if (!enableIndicator())
        {
            return;
        }

        MenuDirector.GetInstance().m_nLevelUpPage = 1;  //  팀페이지 하단의 레벨업버튼
        ViewManager.GetInstance().ChangeView(eMANU.TEAM);

        PlaySound(CM_SOUND.MEFF_2_18);
    }       // end cbUpgrade()

    public void cbCompose()
    {
        if (!enableIndicator())
        {
            return;
        }

        ViewManager.GetInstance().ChangeView(eMANU.CARDMIX);

        PlaySound(CM_SOUND.MEFF11);
    }       // end cbCompose()

    public void cbNotice()
    {
        // Setting this flag keeps Update from hiding the mask that opens on the next lines; the
        // notice button skips the busy flag.
        Net_Data.GetInstance().m_QuickMenubNotice = true;

        SeldeTraMarblePopManager.GetInstance().ShowNoticeView(eSELDETRAMarblePop_NoticeLocType.NoticeLocType_InGame, BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Download_text0"));
        m_WebViewMask.SetActive(true);

        PlaySound(CM_SOUND.MEFF_2_18);
    }       // end cbNotice()

    public void cbAttend()
    {
        if (!enableIndicator())
        {
            return;
        }

        if (Net_Data.GetInstance().nTodayCheck == 1) //출석체크 받았을 때
        {
            // nAttendType 1 shows the seven-day box, while 0 and 2 show the regular box. Any other
            // value shows no popup, but the sound still plays.
            switch(Data_Base.UserInfo.GetInstance().m_stUserInfo.nAttendType)
            {
            case 0:         //일반출석        
                PopupBox.GetInstance().SetAttendanceBox();
                break;
            case 1:         //7일출석
                PopupBox.GetInstance().SetSevenDayAttendBox();
                break;
            case 2:         //R7일출석
                PopupBox.GetInstance().SetAttendanceBox();
                break;
            default:
                break;
            }
        }
        else //출석체크 받지 않앗을 때, 아직 안 받은 것을 출력
        {
            switch(Data_Base.UserInfo.GetInstance().m_stUserInfo.nAttendType)
            {
            case 0:         //일반출석
                PopupBox.GetInstance().SetAttendanceBox();
                break;
            case 1:         //7일출석
                PopupBox.GetInstance().SetSevenDayAttendBox();
                break;
            case 2:         //R7일출석
                PopupBox.GetInstance().SetAttendanceBox();
                break;
            default:
                break;
            }
        }
        PlaySound (CM_SOUND.MEFF_2_18);
    }       // end cbAttend()

    public void cbHomePage()
    {
        Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_18);

        // The kr locale reads the page address from the text resources; every other locale uses a
        // fixed address.
        if (Game_Setting.Get_Local().Equals("kr"))
        {
            StartCoroutine(Coroutine_ShowFullSizeWebView ("WebView_HomePage", BpTextResourceManager.GetInstance().GetStringWithKey("cafe_url_text1")));
        }
        else
        {
            StartCoroutine(Coroutine_ShowFullSizeWebView ("WebView_HomePage", "https://community.example/gamepage"));
        }
    }       // end cbHomePage()

    /// <summary>
    /// Takes the busy flag inline like enableIndicator, then opens the mission view on sub page 0
    /// with missionForceChallenge set before the view change.
    /// </summary>
    public void cdMainMission()
    {
        if (Net_Data.GetInstance().m_bMenu_Btn_Flag)
        {
            return;
        }

        Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
        Indicator.GetInstance().setMainVisible(true);

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
               
        Network_Web.Net_Data.GetInstance().m_nAchieveListNextSequence = 0;
        Network_Web.Net_Data.GetInstance().achieveListSubPage = 0;

        Net_Data.GetInstance().missionForceChallenge = true;

        UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.MiSSION);
    }

    /// <summary>
    /// Shows the indicator, calls InitFrameTop with 26, requests the formula info, and starts the
    /// PvP-invite block for the mix formula; it does not take the busy flag.
    /// </summary>
    public void cbMixFormula()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        Indicator.GetInstance().setMainVisible(true);

        Frame_Top.GetInstance().InitFrameTop(26);
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO);

        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.MIX_FORMULA);
    }

    /// <summary>
    /// Opens the coupon view directly, without the busy flag or the indicator.
    /// </summary>
    public void cbCouPon()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
        SeldeTraCouponManager.GetInstance().ShowCouponView("쿠폰입력");
    }
}       // end class QuickMenuPopup
