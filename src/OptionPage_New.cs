/*
 * Runs an in-game options popup with sound sliders, on/off gauges grouped into tabs, a three-step
 * render quality, account logout or unlink buttons, and full-screen web views for help, policy,
 * FAQ and homepage. Start wires the slider and gauge callbacks, loads the sound tab, and snapshots
 * the current Database option values into m_nOptionCheck and m_bOptionCheck. Each edit writes
 * straight into Database.GetInstance().m_stOption and sets m_bChange. Closing with changes then
 * asks the user either to restore the snapshot or to save and report the options to the server.
 * Quality changes and web views run as delayed steps through Invoke and a coroutine, and Update
 * releases the web view guard once the view is gone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Data_Base;
using Util;
using Director;
using SeldeTraAccount;
using SeldeTraCustomerSupport;
using BpWebView;
using BpSystem;
using BpGooglePlayService;

// 인게임 옵션
public class OptionPage_New : MonoBehaviour
{
    /// <summary>
    /// Slider values run from 0 to 1 and map to integer volumes from 0 to 100 in the Database.
    /// CallBackOption divides by 100 when loading, and the drag-finished callbacks multiply by 100
    /// and truncate when storing, so a slider can only restore whole-percent positions.
    /// </summary>
    public UISlider             m_sound_bg;
    public UISlider             m_sound_effect;
    public UISlider             m_sound_cheer;

    /// <summary>
    /// Init_ChangeValue in CallBackOption tags each gauge with a Gauge_Option.OPTION_TYPE id. The
    /// gauge then reports (type, bool) through onGaugeOptionFinished to CallBack_ResultValue, which
    /// picks the Database field from that id, so a wrong id writes the wrong option.
    /// </summary>
    public Gauge_Option         m_opt_explain;   // 해설(음성)
    public Gauge_Option         m_opt_vib;       // 진동
    public Gauge_Option         m_opt_shadow;    // 그림자
    public Gauge_Option         m_opt_weather;   // 날씨
    public Gauge_Option         m_opt_dof;       // 피사체 심도 효과
    public Gauge_Option         m_opt_picture;   // 타유저 사진 비공개
    public Gauge_Option         m_opt_autorun;   // 달리기 자동으로 시작하기 (구버전)
    public Gauge_Option         m_opt_playername;// 플레이어 이름 보이기 (구버전)
    public Gauge_Option         m_opt_autodefense;  // 자동방어 (구버전)
    public Gauge_Option         m_opt_ingamechat;
    public Gauge_Option         m_opt_Event;     // 이벤트
    public Gauge_Option         m_opt_Gift;      // 선물
    public Gauge_Option         m_opt_Battle;    // 라이벌전
    public Gauge_Option         m_opt_Reset;     // 시즌 리셋
    public Gauge_Option         m_opt_CardMsg;   // 응원 메시지
    public Gauge_Option         m_opt_Message;   // 메시지
    public Gauge_Option         m_opt_FriendExplore;
    public Gauge_Option         m_opt_Scout;
    public Gauge_Option         m_opt_PvPInvite; // pvp 초대 허용

    /// <summary>
    /// LogoutBottonInit hides every entry first and then shows entries by index: 0 and 1 for the
    /// "kr" locale, 2 and 3 for "tw". The array therefore needs at least four entries whenever the
    /// locale is "tw".
    /// </summary>
    public GameObject[]         m_LogOutButton;
    /// <summary>
    /// Start fills the first four labels only when the array has more than three entries, so a
    /// shorter or null array is skipped rather than throwing.
    /// </summary>
    public UILabel[]            m_Iconlabel;
    public UILabel              m_leave;
    public UISprite[]           m_opt_Quality;

    /// <summary>
    /// CallBackTabButton indexes m_TabButton and m_Page together by tab number, so m_Page needs at
    /// least as many entries as m_TabButton.
    /// </summary>
    public UISprite[]           m_TabButton;
    /// <summary>
    /// Three entries are expected, for quality indices 0, 1 and 2. Start and CallBackQuality both
    /// loop over exactly three and then light one by index.
    /// </summary>
    public UISprite[]           m_QualityButton;
    public GameObject[]         m_Page;
    public GameObject           m_TabEffect;

    /// <summary>
    /// Holds the quality index chosen last in CallBackQuality. Set_Quality reads it after the
    /// Invoke delay: 0 is full resolution, 1 is three quarters capped at 1024 wide, and 2 is half.
    /// </summary>
    private int                 m_nQuality_Key;
    /// <summary>
    /// Set by any slider or gauge callback and never cleared here. CallBackReturnBtn uses it to
    /// choose between the save-or-restore popup and closing directly.
    /// </summary>
    private bool                m_bChange;

    /// <summary>
    /// Index 0 shows the sns_idx, or "-" for guests. Index 1 shows channel_id and is written only
    /// on the "tw" non-guest path.
    /// </summary>
    public UILabel[]            KakaoNumber;

    /// <summary>
    /// Start hides entry 1. Only the "tw" non-guest path in LogoutBottonInit shows it again, after
    /// moving entry 0 down by 5 units.
    /// </summary>
    public GameObject[]         UserNum;
    public GameObject[]         TwOffButton;

    public GameObject           m_HomepageButton;

    /// <summary>
    /// Snapshot of the 19 boolean options taken in Start. The index order, from 0 for explain voice
    /// through 18 for in-game chat, must match the write-back in CallBackOptionStateChange, or a
    /// discard restores values into the wrong options.
    /// </summary>
    private bool[] m_bOptionCheck = new bool[19];
    /// <summary>
    /// Snapshot of the background, effect and cheer volumes, each from 0 to 100, written back when
    /// the user discards changes.
    /// </summary>
    private int[] m_nOptionCheck = new int[3];

    /// <summary>
    /// Local positions for the tab highlight, one per tab index from 0 to 4, matching
    /// INGAMEOPTION_STATE. For example, a tab button named "3" moves the effect to (512, -12).
    /// </summary>
    private Vector3[] m_TabEffectPos = new Vector3[]{    new Vector3(55f, -12f, 0f),
                                                         new Vector3(208f, -12f, 0f),
                                                         new Vector3(361f, -12f, 0f),
                                                         new Vector3(512f, -12f, 0f),
                                                         new Vector3(664f, -12f, 0f)};

    public UILabel       m_Version;

    /// <summary>
    /// Shown as the last step of Coroutine_ShowFullSizeWebView and hidden by Update on each frame
    /// in which webUnit is null.
    /// </summary>
    public GameObject           m_WebViewMask;
    private BpWebView.BpWebViewUnit webUnit;                    // 웹뷰 유닛.

    /// <summary>
    /// Set before the web view coroutine starts and cleared only by Update once webUnit is null. A
    /// second open request while a view exists is therefore ignored.
    /// </summary>
    private bool                bWebViewOpenWorking = false;    // 웹뷰 재생성 방지.

    /// <summary>
    /// A new holder object is created on each web view open, and webUnit is the component added to
    /// it.
    /// </summary>
    private GameObject webViewObject;

    // 카카오톡 v2 적용되면서 팝업 메세지 수신 차단 대신 가문 초대장 받기를 받을 수 없음.
    private bool m_bKakaoMessage = true;

    #region SINGLETON
    /// <summary>
    /// Assigned in Start, found lazily by GetInstance while still null, and cleared in OnDestroy so
    /// that a destroyed page is not handed out.
    /// </summary>
    public static OptionPage_New pInstance = null;
    /// <summary>
    /// Returns the cached instance or, when none is cached, searches the scene with
    /// FindObjectOfType and caches the result. The result stays null if no OptionPage_New exists.
    /// </summary>
    static public OptionPage_New GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = GameObject.FindObjectOfType(typeof(OptionPage_New)) as OptionPage_New;
        }

        return pInstance;
    }
    
    void OnDestroy() 
    {
        pInstance = null;
    }
    #endregion

    /// <summary>
    /// Shows a close-only notice when Start has cleared m_bKakaoMessage for a blocked account, and
    /// otherwise does nothing.
    /// </summary>
    public void KakaoBlock()
    {        
        if (!m_bKakaoMessage)
        {
            string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text74");
            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText, null);
            return;
        }
        
    }
    /// <summary>
    /// The order matters. LogoutBottonInit sets m_bKakaoMessage to true for "kr" before the Block
    /// check can clear it. CallBackOption(0) loads the sound values before the thumb sprite checks
    /// read them. The snapshot is taken after bGift may already be forced to false, so a discard
    /// keeps that false.
    /// </summary>
    void Start()
    {
        UserNum[1].SetActive(false);

        

        // The PvP invite gauge is only ever switched on here. When PvP is inactive, it keeps
        // whatever active state it has in the scene.
        if (Network.CPacketProcessFunction.GetInstance().GetPvPActive())
        {
            m_opt_PvPInvite.gameObject.SetActive(true);
        }

        Utility.GetInstance().SetLabel(transform.parent.gameObject, "OptionPage_label_Blur", "OptionPage_label_Blur");

        if (m_Iconlabel != null && m_Iconlabel.Length>3 )
        {
            m_Iconlabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label31");            // help
            m_Iconlabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label32");            // policy
            m_Iconlabel[2].text = "FAQ";      // faq
            m_Iconlabel[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("QuickMenuPopup_label_02");        // inquiry btn
        }

        if (m_leave != null)
            m_leave.text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text12");

        UILabel labelCheer = ObjectTools.findChild<UILabel>(transform.parent.gameObject, "OptionPage_label_cheer");
        if (labelCheer != null)
        {
            labelCheer.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text09"); // 응원시
        }

        Utility.GetInstance().SetLabel(transform.parent.gameObject, "IngameChat_label", "IngameChat");

        Utility.GetInstance().SetLabel(transform.parent.gameObject, "GoogleLogOut", "GoogleLogOut");

        Utility.GetInstance().SetLabel(transform.parent.gameObject, "pvp_label_00", "Common_GameMode4");
        


        

        // m_bHaveWeb stays true while the popup is open, and DeleteOption sets it back to false.
        Network_Web.Net_Data.GetInstance().m_bHaveWeb = true;
        UIManager.ViewManager.GetInstance().m_ePopupViewMode = UIManager.eMANU.OPTION;

        m_Version.text = Game_Setting.Get_VersionText(0);   // Setting.cs에서 게임 노출 버젼 관리됩니다.

        LogoutBottonInit();

        // 홈페이지 버튼.
        m_HomepageButton.SetActive(BpCDNConfig.GetInstance().GiftSocialPointEnable);

        // A blocked non-guest account gets gift notices turned off and m_bKakaoMessage cleared.
        // That later disables the gift gauge on the NOTICE tab and makes KakaoBlock show its
        // notice.
        if( !MenuDirector.GetInstance().m_bGuest ) {
            if(SeldeTraAccountManager.GetInstance().MyUserInfo.Block) {
                Database.GetInstance().m_stOption.bGift = false;
                m_bKakaoMessage = false;
            }
        }

        // 그래픽 설정 인덱스.
        m_nQuality_Key = 0;

        CB_Util.GetInstance().LabelManegement(base.gameObject, "OptionPage_label0", 31);

        GameObject objMainBox = gameObject.transform.parent.gameObject;

        Utility.setOffsetForTw(ObjectTools.findChild(objMainBox, "OptionPage_label25").transform, 0.0f, -4.0f); // 켜짐.
        Utility.setOffsetForTw(ObjectTools.findChild(objMainBox, "OptionPage_label27").transform, 0.0f, -4.0f); // 꺼짐.

        // static 레퍼런스
        pInstance = this;

        // 한국 외에는 구글로그인
        if (Game_Setting.Get_Local().Equals("kr") == false)
            Utility.GetInstance().SetLabel(transform.parent.gameObject, "OptionPage_label28", "Login_Title_text1");

        // These handlers run when a slider drag ends, so each volume is stored and applied once
        // per drag rather than on every movement.
        m_sound_bg.onDragFinished      = CallBack_BgSound;         // 배경음
        m_sound_effect.onDragFinished  = CallBack_EffectSound;     // 효과음
        m_sound_cheer.onDragFinished   = CallBack_CheerSound;      // 응원음

        m_opt_explain.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_vib.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_shadow.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_weather.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_dof.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_picture.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_autorun.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_playername.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_autodefense.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_ingamechat.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_Event.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_Gift.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_Battle.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_Reset.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_CardMsg.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_Message.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_FriendExplore.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_Scout.onGaugeOptionFinished = CallBack_ResultValue;
        m_opt_PvPInvite.onGaugeOptionFinished = CallBack_ResultValue;
        
        SeldeTraAccountListener.GetInstance().SetEventDelegate( Utility.GetInstance().KakaoCallbackDelegate );
        
        // Loads the sound tab, page 0, so that the sliders and the explain and vibration gauges
        // show stored values before the snapshot below and the sprite checks.
        CallBackOption(0);

        m_nOptionCheck[0] = Database.GetInstance().m_stOption.nBackSound;   // 배경음
        m_nOptionCheck[1] = Database.GetInstance().m_stOption.nEffectSound; // 효과음
        m_nOptionCheck[2] = Database.GetInstance().m_stOption.nCheerSound;  // 응원음

        m_bOptionCheck[0] = Database.GetInstance().m_stOption.bExplainVoice;    // 해설
        m_bOptionCheck[1] = Database.GetInstance().m_stOption.bVibration;       // 진동
        m_bOptionCheck[2] = Database.GetInstance().m_stOption.bShadow;          // 그림자
        m_bOptionCheck[3] = Database.GetInstance().m_stOption.bWeather;         // 날씨
        m_bOptionCheck[4] = Database.GetInstance().m_stOption.bPhotoPublic;     // 타유저 사진 비공개
        m_bOptionCheck[5] = Database.GetInstance().m_stOption.bAutoRunning;     // 달리기 자동으로 시작하기 (대전전용)
        m_bOptionCheck[6] = Database.GetInstance().m_stOption.bPlayNameView;     // 플레이어 이름 보이기(대전전용)
        m_bOptionCheck[7] = Database.GetInstance().m_stOption.bAutoDefending;     // 자동 방어 (로컬전)

        m_bOptionCheck[8] = Database.GetInstance().m_stOption.bEvent;           // 이벤트
        m_bOptionCheck[9] = Database.GetInstance().m_stOption.bGift;            // 선물
        m_bOptionCheck[10] = Database.GetInstance().m_stOption.bBattle;          // 라이벌전
        m_bOptionCheck[11] = Database.GetInstance().m_stOption.bReset;           // 시즌 리셋
        m_bOptionCheck[12] = Database.GetInstance().m_stOption.bCardMsg;         // 응원 메시지
        m_bOptionCheck[13] = Database.GetInstance().m_stOption.bMessage;         // 메시지
        m_bOptionCheck[14] = Database.GetInstance().m_stOption.bfriendExplore;
        m_bOptionCheck[15] = Database.GetInstance().m_stOption.bScout;
        m_bOptionCheck[16] = Database.GetInstance().m_stOption.bPvPInvite;         // pvp 초대하기
        m_bOptionCheck[17] = Database.GetInstance().m_stOption.bDof;         // 피사체 심도 효과
        m_bOptionCheck[18] = Database.GetInstance().m_stOption.bInGameChat;          // 인게임 채팅

        #region 사운드 버튼.
        // The thumb sprite switches to the off image only at a volume of 0 or below. The drag
        // callbacks repeat the same check after each change.
        if( m_sound_bg.value <= 0.0f ) m_sound_bg.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
        else                           m_sound_bg.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";

        if( m_sound_effect.value <= 0.0f ) m_sound_effect.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
        else                               m_sound_effect.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";

        if( m_sound_cheer.value <= 0.0f ) m_sound_cheer.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
        else                              m_sound_cheer.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";
        #endregion

        // 그리기 속도.
        Indicator.GetInstance().Disabled();
        // Clears the three quality buttons, then lights the one at the stored nQuality, which must
        // be 0 to 2 or the index throws.
        for (int i = 0; i < 3; i++)
        {
            m_QualityButton[i].spriteName = "etc_cfg_off_btn";
        }
        m_QualityButton[Database.GetInstance().m_stOption.nQuality].spriteName = "etc_cfg_on_btn";

        Indicator.GetInstance().setMainVisible(false);

        Network_Web.Net_Data.GetInstance().m_bOption_Btn_Flag = false;
    }

    /// <summary>
    /// Tab indices. The numeric name of each tab button parses to one of these values, and
    /// CallBackOption switches on them.
    /// </summary>
    private enum INGAMEOPTION_STATE
    {
        SOUND,
        GRAPHIC,
        GAMESET,
        NOTICE,
        GAMEINFO,
    }

    // 탭버튼
    public void CallBackTabButton(GameObject _Button)
    {
        // Button names must be plain integers from 0 to 4, or int.Parse and the indexing throw.
        // For example, the name "2" shows page 2 and loads the GAMESET gauges.
        int nKey = int.Parse(_Button.name);

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);   // 클릭음.

        // Every page is hidden and every tab sprite is reset before the chosen one is shown, so
        // exactly one page stays active.
        for (int i = 0; i < m_TabButton.Length; i++)
        {
            m_Page[i].SetActive(false);
            m_TabButton[i].spriteName = "common_tab_btn_1";
        }

        m_Page[nKey].SetActive(true);
        m_TabButton[nKey].spriteName = "common_tab_btn_2";
        m_TabEffect.transform.localPosition = m_TabEffectPos[nKey];

        // Reloads that tab's controls from the Database, so values edited earlier in this session
        // reappear when the user returns to a tab.
        CallBackOption(nKey);
    }

    #region LOG_OUT_EVENT
    /// <summary>
    /// Guests and signed-in users get the same yes/no popup but with different text and different
    /// confirm handlers, GuestLogoutEvent or LogoutEvent.
    /// </summary>
    private void CallBackKakaoLogOut() 
    {
        Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02 );

        if (MenuDirector.GetInstance().m_bGuest)
        {
            string str = BpTextResourceManager.GetInstance().GetStringWithKey("CallBackKakaoLogOut");
            PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, "TeamPage_label32", str, new PopupCtrl.SelectIconDelegate( GuestLogoutEvent ), -1, 3330 );
        }
        else
        {
            string str = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_New_text0");
            PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, "TeamPage_label32", str, new PopupCtrl.SelectIconDelegate( LogoutEvent ), -1, 3330 );
        }
    }

    /// <summary>
    /// Popup handler where 0 means the user did not confirm. On confirm it stops music, resets the
    /// MenuDirector result mode, challenge flag and guest flag, clears the stored opponent nick,
    /// and loads the "Menu_Download" scene.
    /// </summary>
    private void GuestLogoutEvent( int value )
    {
        if( value == 0 ) return;

        Sound_Control.GetInstance().Stop_Music();

        MenuDirector.GetInstance().m_nResultMode = 0;
        MenuDirector.GetInstance().m_bChallengeMode = false;
        Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = null;
        MenuDirector.GetInstance().m_bGuest = false;

        Application.LoadLevel( "Menu_Download" );
    }

    /// <summary>
    /// Popup handler that returns at once on 0. On confirm it requests the account logout and then,
    /// if the chat socket is connected, disconnects it and reconnects it.
    /// </summary>
    private void LogoutEvent( int value )
    {
        if( value == 0 ) return;

        Sound_Control.GetInstance().Stop_Music();
        SeldeTraAccountManager.GetInstance().Request_Logout();

        CNetworkManager net = CNetworkManager.GetInstance();
        if (net.IsConnect(Network.E_SOCKETTYPE.CHAT))
        {
            net.Disconnect(Network.E_SOCKETTYPE.CHAT);
            net.ReconnectToChatServer();
        }
        
    }
    #endregion

    // 백 버튼
    public void CallBackReturnBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);    // 닫기.

        // Without changes, the popup closes straight away. With changes, the answer from the
        // yes/no popup goes to CallBackOptionStateChange.
        if (m_bChange)
        {
            string str = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_New_text1");
            PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, "TeamPage_label32", str, new PopupCtrl.SelectIconDelegate( CallBackOptionStateChange ) );
        }
        else
        {
            DeleteOption();
        }
    }

    // 변경된 옵션 되돌리기 또는 저장
    public void CallBackOptionStateChange(int value)
    {
        // A value of 0 discards the changes. The snapshot from Start is written back, the volumes
        // are pushed to Sound_Control again (a stored 50 becomes 0.5), and the popup closes. Any
        // other value saves instead.
        if(value == 0) {
            Database.GetInstance().m_stOption.nBackSound     = m_nOptionCheck[0];   // 배경음
            Database.GetInstance().m_stOption.nEffectSound   = m_nOptionCheck[1];   // 효과음
            Database.GetInstance().m_stOption.nCheerSound    = m_nOptionCheck[2];   // 응원음
            Sound_Control.GetInstance().Set_MusicVolume(m_nOptionCheck[0] / 100.0f);
            Sound_Control.GetInstance().Set_EffectVolume(m_nOptionCheck[1] / 100.0f);
            Sound_Control.GetInstance().Set_CheerVolume(m_nOptionCheck[2] / 100.0f);
            
            Database.GetInstance().m_stOption.bExplainVoice  = m_bOptionCheck[0];   // 해설
            Database.GetInstance().m_stOption.bVibration     = m_bOptionCheck[1];   // 진동
            Database.GetInstance().m_stOption.bShadow        = m_bOptionCheck[2];   // 그림자
            Database.GetInstance().m_stOption.bWeather       = m_bOptionCheck[3];   // 날씨
            Database.GetInstance().m_stOption.bPhotoPublic   = m_bOptionCheck[4];   // 타유저 사진 비공개
            Database.GetInstance().m_stOption.bAutoRunning   = m_bOptionCheck[5];   // 달리기 자동으로 시작하기 (대전전용)
            Database.GetInstance().m_stOption.bPlayNameView  = m_bOptionCheck[6];   // 플레이어 이름 보이기(대전전용)
            Database.GetInstance().m_stOption.bAutoDefending = m_bOptionCheck[7];   // 자동 방어 (로컬전)

            Database.GetInstance().m_stOption.bEvent         = m_bOptionCheck[8];   // 이벤트
            Database.GetInstance().m_stOption.bGift          = m_bOptionCheck[9];   // 선물
            Database.GetInstance().m_stOption.bBattle        = m_bOptionCheck[10];   // 라이벌전
            Database.GetInstance().m_stOption.bReset         = m_bOptionCheck[11];   // 시즌 리셋
            Database.GetInstance().m_stOption.bCardMsg       = m_bOptionCheck[12];   // 응원 메시지
            Database.GetInstance().m_stOption.bMessage       = m_bOptionCheck[13];   // 메시지

            Database.GetInstance().m_stOption.bfriendExplore       = m_bOptionCheck[14];
            Database.GetInstance().m_stOption.bScout      = m_bOptionCheck[15];

            Database.GetInstance().m_stOption.bPvPInvite = m_bOptionCheck[16];
            Database.GetInstance().m_stOption.bDof = m_bOptionCheck[17];

            Database.GetInstance().m_stOption.bInGameChat = m_bOptionCheck[18];

            DeleteOption();
        }
        else {


            // 옵션 자원 저장.
            Indicator.GetInstance().Active();
            // The save path persists the options locally, reapplies the camera depth of field so a
            // DOF change takes effect, and then sends LOGIN_OPTIONSTATECHANGE. This branch does
            // not call DeleteOption itself.
            Database.GetInstance().DB_Save_Option();
            
            MainMenu.GetInstance().setMainCameraDOF();

            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_OPTIONSTATECHANGE);                
        }
    }

    /// <summary>
    /// Closes this popup and clears the m_bHaveWeb flag set in Start. It is reached directly from
    /// the back button when nothing changed, or after a discard.
    /// </summary>
    public void DeleteOption()
    {

        // The parent object's name is parsed as the popup id, so it must be an integer string or
        // int.Parse throws.
        PopupBox.GetInstance().DeletePopup(int.Parse(transform.parent.name));
        Indicator.GetInstance().setMainVisible(false);

        Network_Web.Net_Data.GetInstance().m_bHaveWeb = false;

        // Refreshes the page underneath after closing: the weapon view in ITEM mode, or the shop
        // web view when m_TopPanel[0] and m_MiddlePanel[0] are both inactive.
        if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM ) {
            // 무기 갱신.
            HaveItemPage.GetInstance().WepView_Active();
        }
        else if ( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP ) {
            // 현재 보고 탭이 SNS 출력 탭이면.
            if( !NewShopPage.GetInstance().m_TopPanel[0].activeSelf && !NewShopPage.GetInstance().m_MiddlePanel[0].activeSelf ) {
                NewShopPage.GetInstance().WebViewEnable(1);
            }
        }
    }

    // 시즌 강제 리셋.
    public void CallBackSeasonReset()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        PopupBox.GetInstance().SetPopupBox_TypePree(0, 1000, -1,3330, BpTextResourceManager.GetInstance().GetStringWithKey("TeamPage_label32"), BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_New_text2"), "common2_ok_icon", new PopupCtrl.SelectIconDelegate(SeasonResetEvent));        
    }
    /// <summary>
    /// Returns on 0, and any other value sends GAME_SINGLE_SEASONRESET to the server.
    /// </summary>
    public void SeasonResetEvent(int value)
    {
        if (value == 0)
            return;
        
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET);
    }

    
	// 카카오 연동 아이디 혹은 페이스북 연동 해제 버튼.
    public void CallBackGameLeave()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        string str = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_New_text3");
        PopupBox.GetInstance().SetPopupBox_TypeFree( EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.OK, "TeamPage_label32", str, new PopupCtrl.SelectIconDelegate( LeaveEvent ), -1, 3330 );
    }
    /// <summary>
    /// Returns on 0. In the "tw" locale it sends Request_DisconnectChannel_forFB, and every other
    /// locale sends Request_Unregister_forKakao.
    /// </summary>
    private void LeaveEvent( int value )
    {
        if( value == 0 ) return;
        
        if (Game_Setting.Get_Local() == "tw")
        {
            // 대만일 경우 페이스북 연동해제.
            SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_DisconnectChannel_forFB();
        }
        else
        {
            SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_Unregister_forKakao();
        }
    }

    // 옵션에 대한 초기 컨트롤러
    public void CallBackOption(int nKey)
    {
        // Loads only the controls on the given tab. GAMEINFO loads nothing, and unknown keys match
        // no case and change nothing.
        switch(nKey) {
        case (int)INGAMEOPTION_STATE.SOUND:
            m_sound_bg.value     = Database.GetInstance().m_stOption.nBackSound   / 100.0f;
            m_sound_effect.value = Database.GetInstance().m_stOption.nEffectSound / 100.0f;
            m_sound_cheer.value  = Database.GetInstance().m_stOption.nCheerSound  / 100.0f;

            m_opt_explain.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.EXPLAIN, Database.GetInstance().m_stOption.bExplainVoice);
            m_opt_vib.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.VIBRATION, Database.GetInstance().m_stOption.bVibration);
            break;

        case (int)INGAMEOPTION_STATE.GRAPHIC:

            m_opt_shadow.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.SHADOW, Database.GetInstance().m_stOption.bShadow);
            m_opt_weather.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.WEATHER, Database.GetInstance().m_stOption.bWeather);
            m_opt_dof.Init_ChangeValue( (int)Gauge_Option.OPTION_TYPE.DOF, Database.GetInstance().m_stOption.bDof);
            break;

        case (int)INGAMEOPTION_STATE.GAMESET:
            
            m_opt_picture.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.PICTURE,      Database.GetInstance().m_stOption.bPhotoPublic);
            m_opt_autorun.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.AUTO_RUNNING,   Database.GetInstance().m_stOption.bAutoRunning);
            m_opt_playername.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.PLAYER_VIEW,     Database.GetInstance().m_stOption.bPlayNameView);
            m_opt_autodefense.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.AUTO_DEFENDING, Database.GetInstance().m_stOption.bAutoDefending);
            m_opt_ingamechat.Init_ChangeValue( (int)Gauge_Option.OPTION_TYPE.INGAMECHAT, Database.GetInstance().m_stOption.bInGameChat);
            break;

        case (int)INGAMEOPTION_STATE.NOTICE:
            m_opt_Event.Init_ChangeValue    ((int)Gauge_Option.OPTION_TYPE.EVENT,   Database.GetInstance().m_stOption.bEvent);
            m_opt_Gift.Init_ChangeValue     ((int)Gauge_Option.OPTION_TYPE.GIFT,    Database.GetInstance().m_stOption.bGift);
            m_opt_Battle.Init_ChangeValue   ((int)Gauge_Option.OPTION_TYPE.BATTLE,  Database.GetInstance().m_stOption.bBattle);
            m_opt_Reset.Init_ChangeValue    ((int)Gauge_Option.OPTION_TYPE.RESET,   Database.GetInstance().m_stOption.bReset);
            m_opt_CardMsg.Init_ChangeValue  ((int)Gauge_Option.OPTION_TYPE.CARDMSG, Database.GetInstance().m_stOption.bCardMsg);
            m_opt_Message.Init_ChangeValue  ((int)Gauge_Option.OPTION_TYPE.MESSAGE, Database.GetInstance().m_stOption.bMessage);
            m_opt_FriendExplore.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.FRIENDEXPLORE, Database.GetInstance().m_stOption.bfriendExplore);
            m_opt_Scout.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.SCOUT, Database.GetInstance().m_stOption.bScout);
            m_opt_PvPInvite.Init_ChangeValue((int)Gauge_Option.OPTION_TYPE.PVPINVITE, Database.GetInstance().m_stOption.bPvPInvite);

            // 가문 초대장 받기를 강제로 제거합니다. (수신 차단으로 인한 것.)
            if (false == m_bKakaoMessage)
            {
                // Runs after Init_ChangeValue, so the forced 0 value and the disabled slider and
                // gauge override the stored bGift each time the NOTICE tab opens.
                m_opt_Gift.GetComponent<UISlider>().value = 0;
                m_opt_Gift.GetComponent<UISlider>().enabled = false;
                m_opt_Gift.GetComponent<Gauge_Option>().enabled = false;
            }
            break;

        case (int)INGAMEOPTION_STATE.GAMEINFO:
            break;
        }
    }
    
    // 그리기 속도
    public void CallBackQuality(GameObject _Button)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);    // 토글음.

        // The button name gives the quality index from 0 to 2. It is stored both in the Database
        // option and in m_nQuality_Key for the delayed Set_Quality.
        int nKey = int.Parse(_Button.name);

        Database.GetInstance().m_stOption.nQuality = nKey;
        
        for (int i = 0; i < 3; i++)
        {
            m_QualityButton[i].spriteName = "etc_cfg_off_btn";
        }
        m_QualityButton[nKey].spriteName = "etc_cfg_on_btn";
        m_nQuality_Key = nKey;
        
        Indicator.GetInstance().Active();
        // Invoke calls the method by its name string, so Set_Quality must keep that name. The
        // indicator shown here is hidden later by Finished_Quality.
        Invoke("Set_Quality", 0.2f);
    }

    /// <summary>
    /// Called only through Invoke from CallBackQuality. It applies a full-screen resolution derived
    /// from the cached device size and records the choice in PlayerPrefs.
    /// </summary>
    private void Set_Quality()
    {
        #region 빌드된 폰의 원래 해상도와 저장해 둘 임시 변수 추가.
        // 빌드된 폰의 원래 해상도는 읽기전용이므로 임시 변수에 백해 둔다.
        if (Database.GetInstance().m_DeviceScreenWidth == 0)
        {
            // A value of 0 means not yet recorded. Once stored, every later quality change scales
            // from these cached values instead of rereading the screen.
            Database.GetInstance().m_DeviceScreenWidth = Screen.currentResolution.width;
        }

        if (Database.GetInstance().m_DeviceScreenHeight == 0)
        {
            Database.GetInstance().m_DeviceScreenHeight = Screen.currentResolution.height;
        }
        #endregion

        // Index 0 restores the full cached resolution.
        if (m_nQuality_Key == 0)       // 고화질
        {
           Screen.SetResolution( Database.GetInstance().m_DeviceScreenWidth, Database.GetInstance().m_DeviceScreenHeight, true );                       
        }
        else if (m_nQuality_Key == 1)  // 중간 화질
        {
            // Integer math runs before the float conversion. A 1920x1080 device gives 1440x810,
            // and because 1440 exceeds 1024 the ratio 1024/1920 yields 1024x576. A 1280x720 device
            // gets 960x540 with no cap.
            float FixWidth = Database.GetInstance().m_DeviceScreenWidth*3/4;
            float FixHeight = Database.GetInstance().m_DeviceScreenHeight*3/4;
            if (FixWidth>1024) { // width 1024 넘어가지 못하도록
                float ratio = 1024/(float)Database.GetInstance().m_DeviceScreenWidth;
                FixWidth = 1024;
                FixHeight = Database.GetInstance().m_DeviceScreenHeight*ratio;
            }
            Screen.SetResolution((int)FixWidth, (int)FixHeight, true);
        }
        else if (m_nQuality_Key == 2)  // 저화질
        {
            // Integer halving, so 1920x1080 becomes 960x540 and odd sizes round down.
            Screen.SetResolution(Database.GetInstance().m_DeviceScreenWidth/2, Database.GetInstance().m_DeviceScreenHeight/2, true);
        }

        // Saves nQuality under the key "Quality". Any value other than 0 or 1 is written as 2.
        if (Database.GetInstance().m_stOption.nQuality == 0)
        {
            PlayerPrefs.SetInt("Quality", 0);
        }
        else if (Database.GetInstance().m_stOption.nQuality == 1)
        {
            PlayerPrefs.SetInt("Quality", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Quality", 2);
        }


        // Also called by name, after a further 0.5 s, which is about 0.7 s after the click.
        Invoke("Finished_Quality", 0.5f);
    }

    void Finished_Quality()
    {
        // Reapplies the camera depth of field and then closes the indicator opened in
        // CallBackQuality.
        MainMenu.GetInstance().setMainCameraDOF();
        Indicator.GetInstance().Disabled();
    }

    #region SoundSetting
    void CallBack_BgSound()
    {
        // The cast truncates, so a slider at 0.555 stores 55. The volume applied is that stored
        // value over 100, not the raw slider value.
        Database.GetInstance().m_stOption.nBackSound = (int)(m_sound_bg.value * 100);
        Sound_Control.GetInstance().Set_MusicVolume(Database.GetInstance().m_stOption.nBackSound / 100.0f);
        m_bChange = true; 

        if( m_sound_bg.value <= 0.0f ) m_sound_bg.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
        else                           m_sound_bg.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";
    }

    void CallBack_EffectSound()
    {
        Database.GetInstance().m_stOption.nEffectSound = (int)(m_sound_effect.value * 100);
        Sound_Control.GetInstance().Set_EffectVolume(Database.GetInstance().m_stOption.nEffectSound /100.0f);
        // Plays a sample effect so the new level can be heard right away.
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF01);
        m_bChange = true; 

        if( m_sound_effect.value <= 0.0f ) m_sound_effect.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
        else                               m_sound_effect.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";
    }

    void CallBack_CheerSound()
    {
        Database.GetInstance().m_stOption.nCheerSound = (int)(m_sound_cheer.value * 100);
        Sound_Control.GetInstance().Set_CheerVolume(Database.GetInstance().m_stOption.nCheerSound /100.0f);
        // Plays a cheer sample at the new volume so the level can be heard.
        Sound_Control.GetInstance().Play_Cheer(4102, -1.0f);  // 응원음 효과음
        m_bChange = true;

        if( m_sound_cheer.value <= 0.0f ) m_sound_cheer.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
        else                              m_sound_cheer.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";
    }
    #endregion

    #region Result_value
    /// <summary>
    /// Every call sets m_bChange afterwards, including a type that matches no case.
    /// </summary>
    public void CallBack_ResultValue(int _type,  bool _isvalue)
    {
        switch(_type)
        {
        case (int)Gauge_Option.OPTION_TYPE.EXPLAIN:
            Database.GetInstance().m_stOption.bExplainVoice  = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.VIBRATION:  // 보류
            Database.GetInstance().m_stOption.bVibration     = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.SHADOW:
            Database.GetInstance().m_stOption.bShadow        = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.WEATHER:
            Database.GetInstance().m_stOption.bWeather       = _isvalue;
            break;

       case (int)Gauge_Option.OPTION_TYPE.PICTURE:
            Database.GetInstance().m_stOption.bPhotoPublic   = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.AUTO_RUNNING:
            Database.GetInstance().m_stOption.bAutoRunning   = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.PLAYER_VIEW:
            Database.GetInstance().m_stOption.bPlayNameView  = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.AUTO_DEFENDING:
            Database.GetInstance().m_stOption.bAutoDefending = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.EVENT:
            Database.GetInstance().m_stOption.bEvent         = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.GIFT:
            Database.GetInstance().m_stOption.bGift          = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.BATTLE:
            Database.GetInstance().m_stOption.bBattle        = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.RESET:
            Database.GetInstance().m_stOption.bReset         = _isvalue;
            // For the league reset notice, turning it on schedules LEAGUE_RESET_END only when
            // nTime is 0, and turning it off pushes LEAGUE_RESET. Turning it on with a nonzero
            // nTime pushes nothing.
            if( _isvalue == true && Network_Web.Net_Data.GetInstance().m_stLeagueInfo.nTime == 0 )
                AchieveManager.instance.LocalPush( (int)AnType.LEAGUE_RESET_END, 1, BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text32") );
            else if( _isvalue == false )
                AchieveManager.instance.LocalPush( (int)AnType.LEAGUE_RESET, 1, BpTextResourceManager.GetInstance().GetStringWithKey("RankingPage_text32") );
            break;

        case (int)Gauge_Option.OPTION_TYPE.CARDMSG:
            Database.GetInstance().m_stOption.bCardMsg       = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.MESSAGE:
            Database.GetInstance().m_stOption.bMessage       = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.FRIENDEXPLORE:
            Database.GetInstance().m_stOption.bfriendExplore       = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.SCOUT:
            Database.GetInstance().m_stOption.bScout      = _isvalue;
            // Follows the same pattern as RESET, using m_stTodayPlayerInfo.nTime and the
            // BEAUTY_GYM ids.
            if (_isvalue == true && Network_Web.Net_Data.GetInstance().m_stTodayPlayerInfo.nTime == 0)
                AchieveManager.instance.LocalPush((int)AnType.BEAUTY_GYM_RESET_END, 1, BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text43"));
            else if (_isvalue == false)
                AchieveManager.instance.LocalPush((int)AnType.BEAUTY_GYM_RESET, 1, BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text43"));
            break;

        case (int)Gauge_Option.OPTION_TYPE.PVPINVITE:
            Database.GetInstance().m_stOption.bPvPInvite = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.DOF:
            Database.GetInstance().m_stOption.bDof = _isvalue;
            break;

        case (int)Gauge_Option.OPTION_TYPE.INGAMECHAT:
            Database.GetInstance().m_stOption.bInGameChat = _isvalue;
            break;
        }
       
        m_bChange = true;
    }
    #endregion

    // 도움말
    public void CallBackWebHelp()
    {
        // The flag is set before the locale check. For locales other than "kr" and "tw" no view
        // opens, and Update clears the flag on the next frame if webUnit is null.
        if (!bWebViewOpenWorking) {
            bWebViewOpenWorking = true;

            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);    // 버튼 음원.

            if (Game_Setting.Get_Local().Equals("kr"))
            {
                StartCoroutine(Coroutine_ShowFullSizeWebView("WebView_Help", "http://help-webview.example:9873/webview/help/help.html"));
            }
            else if(Game_Setting.Get_Local().Equals("tw"))
            {
                StartCoroutine(Coroutine_ShowFullSizeWebView("WebView_Help", BpTextResourceManager.GetInstance().GetStringWithKey("OptionURL")));
            }
        }
    }
    public void CallBackHelp()
    {
    }
    // 1대1 문의
    public void CallBackInquiryBtn()
    {
        // Opens customer support at its home page, without touching the web view guard or mask.
        SeldeTraCustomerSupportManager.GetInstance().ShowConsult(eSELDETRACustomerSupport_ShowConsult_StartPage.eSELDETRACustomerSupport_ShowConsult_StartPage_Home);
    }

    // 정책
    public void CallBackPolicyBtn()
    {
        // Policy, FAQ, help and homepage share the same guard, so while one view is open the other
        // buttons do nothing.
        if (!bWebViewOpenWorking) {
            bWebViewOpenWorking = true;

            StartCoroutine(Coroutine_ShowFullSizeWebView("WebView_Policy", "http://support.example/m/policy.asp?gameCode=magu2"));
        }
    }

    // FAQ
    public void CallBackFAQBtn()
    {
        if (!bWebViewOpenWorking) {
            bWebViewOpenWorking = true;

            StartCoroutine(Coroutine_ShowFullSizeWebView("WebView_FAQ", "http://support.example/m/faq.asp?gameCode=magu2"));
        }
    }

    // 웹뷰 준비.
    IEnumerator Coroutine_ShowFullSizeWebView(string sGameObjectName, string sURL)
    {
        // StartCoroutine runs this body up to its first yield immediately. webUnit is therefore
        // non-null before the next Update, and the open flag survives.
        webViewObject = new GameObject(sGameObjectName);         // 사이즈 조정을 위해 GameObject 생성.
        webUnit = webViewObject.AddComponent<BpWebViewUnit>();  // 웹뷰 생성.

        // After this 0.2 s wait, each setup step waits one frame. The order is size, URL, close
        // button, its position, and then enable.
        yield return new WaitForSeconds(0.2f);
        webUnit.SetRectWithFullSize();                          // 전체 크기 조정.

        yield return null;
        webUnit.SetURL(sURL); //URL 지정.

        yield return null;
        webUnit.SetCloseButtonEnable(true);                     // 닫기 버튼 활성화.

        yield return null;
        // The close button's x is 0.95 and its y is width*20/(height*800). On a 1920x1080 screen
        // that is 38400/864000, about 0.044.
        webUnit.SetCloseButtonPosition(950.0f / 1000.0f, Screen.width * 20.0f / (Screen.height * 800.0f)); // 닫기 버튼 위치 지정. 우상단으로 지정하되, 가로 화면일 때를 대비해서 비율을 조정함.
        yield return null;
        webUnit.SetEnableWebView(true); // 웹 뷰 활성화.

        m_WebViewMask.SetActive(true);
    }

    // sns idx 버튼.
    public void Copy_sns_idx_Btn()
    {
        // Guests get a notice instead of having an id copied.
        if (MenuDirector.GetInstance().m_bGuest)
        {
            string strMsg = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text136");
            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, "TeamPage_label32", strMsg, null, -1, 3330);
        }
        else
        {
            string strCopy = Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx.ToString();
            // The popup text depends on whether the clipboard write reported success.
            if (BpSystemManager.GetInstance().SetStringToClipBoard(strCopy))
            {
                PopupBox.GetInstance().SetPopupBox_TypePree("Yes", -1, 3330, BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text137"), "common2_ok_icon", null, -500, true);
                string strMsg = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text136");
            }
            else
            {
                PopupBox.GetInstance().SetPopupBox_TypePree("Yes", -1, 3330, BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text138"), "common2_ok_icon", null, -500, true);
            }
        }
    }

    // 홈페이지
    public void CallBackHomePage() {
        // The homepage URL comes from Game_Setting and goes through the same single-view guard.
        if (!bWebViewOpenWorking) {
            bWebViewOpenWorking = true;
            StartCoroutine(Coroutine_ShowFullSizeWebView("WebView_HomePage", Game_Setting.Get_OptionHomePageUrl()));
        }

    }

    void Update()
    {
        // Runs every frame. Unity makes a destroyed component compare equal to null, so closing
        // the view releases the open guard and hides the mask.
        if (webUnit == null)
        {
            bWebViewOpenWorking = false;
            m_WebViewMask.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the slider and gauge callbacks assigned in Start so that disabled controls stop
    /// writing into this page.
    /// </summary>
    void OnDisable()
    {
        m_sound_bg.onDragFinished      = null;         // 배경음
        m_sound_effect.onDragFinished  = null;     // 효과음
        m_sound_cheer.onDragFinished   = null;      // 응원음

        m_opt_explain.onGaugeOptionFinished = null;
        m_opt_vib.onGaugeOptionFinished = null;
        m_opt_shadow.onGaugeOptionFinished = null;
        m_opt_weather.onGaugeOptionFinished = null;
        m_opt_picture.onGaugeOptionFinished = null;
        m_opt_autorun.onGaugeOptionFinished = null;
        m_opt_playername.onGaugeOptionFinished = null;
        m_opt_autodefense.onGaugeOptionFinished = null;
        m_opt_ingamechat.onGaugeOptionFinished = null;
        
        m_opt_Event.onGaugeOptionFinished = null;
        m_opt_Gift.onGaugeOptionFinished = null;
        m_opt_Battle.onGaugeOptionFinished = null;
        m_opt_Reset.onGaugeOptionFinished = null;
        m_opt_CardMsg.onGaugeOptionFinished = null;
        m_opt_Message.onGaugeOptionFinished = null;
        m_opt_FriendExplore.onGaugeOptionFinished = null;
        m_opt_PvPInvite.onGaugeOptionFinished = null;
    }

    public void GoogleLogoutBtnCallBack()
    {
        string str = BpTextResourceManager.GetInstance().GetStringWithKey("GoogleLogoutDesc");
        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, "TeamPage_label32", str, new PopupCtrl.SelectIconDelegate(GoogleLogout), -1, 3330);
    }
    /// <summary>
    /// Returns on 0, and otherwise requests sign-out from BpGooglePlayServiceManager.
    /// </summary>
    public void GoogleLogout( int value )
    {
        if (value == 0) return;

        BpGooglePlayServiceManager.GetInstance().Request_Logout();
    }


    /// <summary>
    /// Both branches show the same text. Guests go to GuestLogoutEvent and others to LogoutEvent.
    /// </summary>
    public void FacebookLogoutBtnCallBack()
    {
        if (MenuDirector.GetInstance().m_bGuest)
        {
            string str = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_New_text0");
            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, "TeamPage_label32", str, new PopupCtrl.SelectIconDelegate(GuestLogoutEvent), -1, 3330);
        }
        else
        {
            string str = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_New_text0");
            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, "TeamPage_label32", str, new PopupCtrl.SelectIconDelegate(LogoutEvent), -1, 3330);
        }
    }

    public void LogoutBottonInit()
    {
        // Every logout button is hidden first, so locales other than "kr" and "tw" end up with
        // none shown.
        for (int i = 0; i < m_LogOutButton.Length; i++)
        {
            m_LogOutButton[i].SetActive(false);
        }

        switch (Game_Setting.Get_Local())
        {
            case "kr":   // 국내버젼
                m_bKakaoMessage = true;
                // "kr" guests see button 1 and "-" instead of an id. Other users see button 0 and
                // their sns_idx.
                if (MenuDirector.GetInstance().m_bGuest)
                {
                    m_LogOutButton[0].SetActive(false);
                    m_LogOutButton[1].SetActive(true);

                    KakaoNumber[0].text = string.Format("-");
                    
                }
                else
                {
                    m_LogOutButton[0].SetActive(true);
                    m_LogOutButton[1].SetActive(false);
                    KakaoNumber[0].text = Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx.ToString();
                }
                break;
            case "tw":

                for(int i=0; i<TwOffButton.Length; i++ )
                {
                    TwOffButton[i].SetActive(false);
                }

                if (MenuDirector.GetInstance().m_bGuest)
                {
                    KakaoNumber[0].text = string.Format("-");
                    m_LogOutButton[2].SetActive(true);
                    // The texture is loaded through AssetBundleManager and resized to its native
                    // pixel size with MakePixelPerfect.
                    m_LogOutButton[2].GetComponent<UITexture>().mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("m_image/facebook_btn");
                    m_LogOutButton[2].GetComponent<UITexture>().MakePixelPerfect();
                    // Button 3 appears only once MenuDirector reports LOGIN_END. Otherwise button
                    // 2 is moved to a local y of 10.
                    if (MenuDirector.GetInstance().m_eGoogleLoginState == MenuDirector.GoogleLoginState.LOGIN_END)
                    {
                        m_LogOutButton[3].SetActive(true);
                    }
                    else
                    {
                        Vector3 vPos = m_LogOutButton[2].transform.localPosition;
                        vPos.y = 10.0f;
                        m_LogOutButton[2].transform.localPosition = vPos;
                    }
                }
                else
                {
                    
                    // Shifts the first id row down 5 units, then shows the second row with its
                    // label.
                    Vector3 vPos = UserNum[0].transform.localPosition;
                    vPos.y = vPos.y - 5;
                    UserNum[0].transform.localPosition = vPos;

                    UserNum[1].SetActive(true);

                    UserNum[1].GetComponent<UILabel>().text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPageFacebookUid");

                    m_LogOutButton[2].SetActive(true);
                    if (MenuDirector.GetInstance().m_eGoogleLoginState == MenuDirector.GoogleLoginState.LOGIN_END)
                    {
                        m_LogOutButton[3].SetActive(true);
                    }
                    else
                    {
                        Vector3 vButtonPos = m_LogOutButton[2].transform.localPosition;
                        vButtonPos.y = 10.0f;
                        m_LogOutButton[2].transform.localPosition = vButtonPos;
                    }
                    
                    // Non-guests see sns_idx in the first label and channel_id in the second.
                    KakaoNumber[0].text = Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx.ToString();

                    KakaoNumber[1].text = Network_Web.Net_Data.GetInstance().m_nLoginData.channel_id;
                }
                break;
        }
    }
}
