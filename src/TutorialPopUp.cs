/*
 * Drives a single tutorial step's on-screen guidance. SetTutorialData reads the step's row from
 * TutorialMgr's table and shows one page or popup. It also places the highlight boxes and the
 * cheer model, and records the step type in m_eType. The button callbacks read m_eType back to
 * decide what dismissing the step does: show the next step through TutorialMgr.ShowTutorialPop,
 * change game or menu state, send a web request, or destroy this object. SetTutorialData must run
 * before any callback, because each branch depends on m_eType.
 */
using System;
using UnityEngine;
using Util;
using Data_Base;
using Director;

public class TutorialPopUp : MonoBehaviour {
    /// <summary>
    /// Pages are indexed directly by a row's touch_type when it is below 100. Page 0 must have the
    /// Label, Next, Desc1, Box0 and MenuCheer children that the touch_type 0 branch looks up. Any
    /// other page reached must have Anchor and Touch_pos children.
    /// </summary>
    public GameObject[] m_PageList;
    /// <summary>
    /// Popups are indexed by touch_type minus 100. A row with touch_type 102 shows m_PopupList[2]
    /// and hides all the others.
    /// </summary>
    public GameObject[] m_PopupList;
    /// <summary>
    /// Holds the two highlight boxes. Each one is a child named Anchor0 or Anchor1 with a Sprite0
    /// under it, and SetTutorialData configures them from the row's box_* arrays.
    /// </summary>
    public GameObject m_Rect;
    public GameObject m_Arrow;
    public GameObject m_PopupBG;
    public GameObject m_Skip;
    /// <summary>
    /// The skip confirmation popup. CallBackSkip shows it, CallBackSkipNo hides it, and
    /// CallBackSkipYes hides it and performs the skip.
    /// </summary>
    public GameObject m_skipPopup;
    public UILabel[] m_skipPopupText;

    /// <summary>
    /// The closing popup is shown only for MENU_TEAM_15. Its three labels are filled on every
    /// SetTutorialData call, whether it is shown or not.
    /// </summary>
    public GameObject m_lastPopup;
    public UILabel[] m_lastPopupText;
    public UITexture texture;
    /// <summary>
    /// The step this popup shows. SetTutorialData sets it, and every callback branches on it.
    /// </summary>
    private EnumList.eTUTORIAL m_eType;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Runs whenever the popup object is destroyed, including each Destroy(this.gameObject) in the
    /// callbacks. That way TutorialMgr.m_bTutorial is false once the popup is gone, whichever path
    /// removed it.
    /// </summary>
    void OnDestroy()
    {
        TutorialMgr.GetInstance().m_bTutorial = false;
    }

    /// <summary>
    /// Builds the view for step _eType from the table row at index (int)_eType. The table must have
    /// a row at that index, or the lookup below throws. _strValue is formatted into the text only
    /// for CREATE_6.
    /// </summary>
    public void SetTutorialData(EnumList.eTUTORIAL _eType,int _nValue, string _strValue, string _strValue2)
   {
       // The skip and closing popup labels are refilled and both popups hidden on each call. A
       // confirmation left open from an earlier step does not carry into this one.
       m_skipPopupText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
       m_skipPopupText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Tutorial_Skip_Popup_Text1");
       m_skipPopup.SetActive(false);

       m_lastPopup.SetActive(false);
       m_lastPopupText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Tutorial_End_Popup_Text1");
       m_lastPopupText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Tutorial_End_Popup_Text2");
       m_lastPopupText[2].text = string.Format("200 " + BpTextResourceManager.GetInstance().GetStringWithKey("ScoutBox_text1")); 


       // Cleared only in the popup branch. That branch plays its own effect sound in place of the
       // row's cheer sound.
       bool bPlaySound = true;
        
        int i = 0;
        // All pages are hidden first, so only the page this row selects ends up visible.
        for (i = 0; i < m_PageList.Length; i++) {
            m_PageList[i].SetActive(false);
        }

        m_PopupBG.SetActive(false);

        TutorialMgr.stTutorialData data = TutorialMgr.GetInstance().m_stTutoTableList[(int)_eType];
        m_eType = _eType;

        // A touch_type below 100 selects a page directly. A value of 100 or more is handled by the
        // popup branch.
        if (data.touch_type < 100)
            m_PageList[data.touch_type].SetActive(true);

        // Text page: the label takes the row's text_size, the Next button sits to its right, and
        // the Desc1 sprite wraps both. Example: text_size (300, 60) gives a 300x60 label, Next at
        // x = 364, and Desc1 at 490x80 centred at x = 180.
        if (data.touch_type == 0) {
            SetCheerData(data, m_PageList[data.touch_type]);
            UILabel lab_text = ObjectTools.findChild<UILabel>(m_PageList[data.touch_type], "Label", true);
            // Only CREATE_6 treats text_desc as a format string, with _strValue as {0}. Every
            // other step shows text_desc unchanged.
            if(_eType == EnumList.eTUTORIAL.CREATE_6)
            {
                lab_text.text = string.Format(data.text_desc, _strValue);
            }
            else
            {
                lab_text.text = data.text_desc;
            }
            // The row's float size is truncated to whole pixels. The Next and Desc1 positions
            // below use these truncated values.
            lab_text.width = (int)data.text_size.x;
            lab_text.height = (int)data.text_size.y;

            Transform _trans1 = ObjectTools.findChild<Transform>(m_PageList[data.touch_type], "Next", true);
            _trans1.localPosition = new Vector3(lab_text.width + 64, 0, 0);

            UISprite _spr = ObjectTools.findChild<UISprite>(m_PageList[data.touch_type], "Desc1", true);
            _spr.width = lab_text.width + 190;
            _spr.height = lab_text.height + 20;
            _spr.transform.localPosition = new Vector3(lab_text.width/2 + 30,0,0);

            Transform _trans = ObjectTools.findChild<Transform>(m_PageList[data.touch_type], "Box0", true);
            // Box0 moves the whole text box to the row's text_pos, independent of the label sizing
            // above.
            _trans.localPosition = data.text_pos;

            // The "0.BG" child is shown for text pages and hidden in the touch-guide branch below.
            ObjectTools.findChild(this.gameObject, "0.BG", true).SetActive(true);

        } else if (data.touch_type >= 100) {                        //팝업타입일때
            // Only the popup whose index equals touch_type - 100 is activated. For example, 101
            // activates m_PopupList[1]. A difference at or beyond the list length activates none,
            // and the SetCheerData call below then indexes past the array.
            for (i = 0; i < m_PopupList.Length; i++)
            {
                if(data.touch_type - 100 == i)
                {
                    m_PopupList[i].SetActive(true);
                }
                else
                {
                    m_PopupList[i].SetActive(false);
                }
            }
            m_PopupBG.SetActive(true);
            SetCheerData(data, m_PopupList[data.touch_type-100]);
            // Blocks the row's cheer sound at the end of this method, so the popup effect plays
            // alone.
            bPlaySound = false;
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
        } else {
            // Touch-guide pages, for touch_type from 1 to 99. The anchor side is cast from the
            // row's integer touch_anchor, and relativeOffset is the row's touch_offset.
            ObjectTools.findChild(this.gameObject, "0.BG", true).SetActive(false);
            UIAnchor _anchor = ObjectTools.findChild<UIAnchor>(m_PageList[data.touch_type], "Anchor", true);
            _anchor.side = (UIAnchor.Side)data.touch_anchor;
            _anchor.relativeOffset = data.touch_offset;
            Transform _transt = ObjectTools.findChild<Transform>(m_PageList[data.touch_type], "Touch_pos", true);
            _transt.localPosition = data.touch_pos;


            // Only CREATE_3 hides TextSprite. The same step is also the only one that shows
            // m_Arrow further down.
            if (_eType == EnumList.eTUTORIAL.CREATE_3)
            {
                ObjectTools.findChild(this.gameObject, "TextSprite", true).SetActive(false);
            }
            else
            {
                ObjectTools.findChild(this.gameObject, "TextSprite", true).SetActive(true);
            }
        }

        // The highlight boxes stay hidden unless the row has box_count > 0.
        m_Rect.SetActive(false);
        if (data.box_count > 0) {
            m_Rect.SetActive(true);
            

            // Both anchors are always configured and their sprites hidden first, so box i is shown
            // only when i < box_count. A box_count of 1 leaves the second box hidden, and values
            // above 2 still show just two.
            for (i = 0; i < 2; i++) {
                UIAnchor _anchor = ObjectTools.findChild<UIAnchor>(m_Rect, string.Format("Anchor{0}", i), true);
                _anchor.side = (UIAnchor.Side)data.box_anchor[i];
                _anchor.relativeOffset = data.box_offset[i];
                UISprite _spr = ObjectTools.findChild<UISprite>(_anchor.gameObject, "Sprite0", true);
                _spr.gameObject.SetActive(false);
                if (i < data.box_count) {
                    // A size component of exactly 1 means the full screen minus 10. On a 1280x720
                    // screen, box_size (1, 200) becomes 1270x200. Any other value is used as-is.
                    _spr.width = (int)(data.box_size[i].x == 1 ? Screen.width - 10 : data.box_size[i].x);
                    _spr.height = (int)(data.box_size[i].y == 1 ? Screen.height - 10 : data.box_size[i].y);
                    _spr.transform.localPosition = data.box_pos[i];
                    _spr.gameObject.SetActive(true);
                }
            }
        }

        m_Arrow.SetActive(false);
        if(_eType == EnumList.eTUTORIAL.CREATE_3)
        {
            m_Arrow.SetActive(true);
        }
        else if (_eType == EnumList.eTUTORIAL.GAME_HOMERUN_4 || _eType == EnumList.eTUTORIAL.GAME_HOMERUN_6)
        {
            // GAME_HOMERUN_4 and GAME_HOMERUN_6 also show page 1 at a fixed bottom-right anchor.
            // These are the same values CallBackClose applies for GAME_HOMERUN_2.
            m_PageList[1].SetActive(true);
            UIAnchor _anchor = ObjectTools.findChild<UIAnchor>(m_PageList[1], "Anchor", true);
            _anchor.side = UIAnchor.Side.BottomRight;
            _anchor.relativeOffset = new Vector2(-0.08f, 0.35f);
            Transform _transt = ObjectTools.findChild<Transform>(m_PageList[1], "Touch_pos", true);
            _transt.localPosition = new Vector3(0, -6, 0);
        }

        // The skip button follows the row's skip flag on every step.
        m_Skip.SetActive(data.skip);

        // Final team step: shows the closing popup with its card icon and sets
        // MenuDirector.m_bTutorial. CallBackClose clears that flag again in its MENU_TEAM_15
        // branch.
        if(_eType == EnumList.eTUTORIAL.MENU_TEAM_15)
        {
            m_lastPopup.SetActive(true);
            texture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_cardpack/card_icon_70");
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF08);
            MenuDirector.GetInstance().m_bTutorial = true;
        }

        // The row's cheer sound plays only when it is positive and the popup branch did not run.
        if (data.sound > 0 && bPlaySound) {
            Sound_Control.GetInstance().Play_Cheer(data.sound, 100);
        }

    }

    /// <summary>
    /// Moves the MenuCheer holder to the row's cheer_pos and creates the cheer model under it only
    /// once. Unity names an instantiated copy with a "(Clone)" suffix, so the lookup finds a model
    /// created by an earlier call and reuses it.
    /// </summary>
    void SetCheerData(TutorialMgr.stTutorialData data, GameObject pageObject)
    {
        GameObject _cheer = ObjectTools.findChild(pageObject, "MenuCheer", true);
        _cheer.transform.localPosition = data.cheer_pos;
        GameObject _cheer_new = ObjectTools.findChild(_cheer, "cheer_new(Clone)", true);

        if (_cheer_new == null)
        {
            // The model is loaded from the asset bundle, parented under MenuCheer, and given a
            // fixed local position, scale and Y rotation.
            _cheer_new = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_cheer/cheer_new"));
            _cheer_new.transform.parent = _cheer.transform;
            _cheer_new.transform.localPosition = new Vector3(52, -367, 0);
            _cheer_new.transform.localScale = new Vector3(130, 130, 130);
            _cheer_new.transform.localRotation = Quaternion.Euler(new Vector3(0, -174, 0));
            MenuCheer _menucheer = _cheer_new.GetComponent<MenuCheer>();
            // The animation index is set only when the model is created. A reused model keeps the
            // index from the step that created it.
            _menucheer.setAnimTutoIndex(data.cheer_ani);
        }
    }	

	/// <summary>
	/// Handles the close button. A positive touch_action in the row takes precedence: it is cast to
	/// the next step, except for MENU_CAHLLENGE_1, which instead enters the challenge single
	/// screen. Only when touch_action is 0 or less are the per-step branches checked. A step that
	/// matches none of them just destroys the popup.
	/// </summary>
	public void CallBackClose () {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

        // The row is looked up again from m_eType, so SetTutorialData must already have stored the
        // step.
        TutorialMgr.stTutorialData data = TutorialMgr.GetInstance().m_stTutoTableList[(int)m_eType];

        if(data.touch_action > 0)
        {
            if(m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_1)
            {
                // Unity's Destroy takes effect at the end of the frame, so the calls after it in
                // this and later branches still run.
                Destroy(this.gameObject);
                Indicator.GetInstance().setMainVisible(true);
                MainLobbyPage.GetInstance().callbackInnerChallangeSingle();
            }
            else
            {
                // The integer is cast straight to the step enum; for example, a touch_action of 12
                // shows the step whose value is 12. This branch leaves this object alive.
                TutorialMgr.GetInstance().ShowTutorialPop((EnumList.eTUTORIAL)data.touch_action, 0);
            }
            
        }
        else if(m_eType == EnumList.eTUTORIAL.CREATE_END)
        {
            // The end of team creation sets the save type to -1 before the save request is sent.
            // The popup is not destroyed here.
            Network_Web.Net_Data.GetInstance().m_nTutorialSaveType = -1;
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TUTORIALSAVE);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_1)     //배팅 끝
        {
            Destroy(this.gameObject);
            baseBallManager.CBATTER().ui_BattingInfo.setVisible(true);
            GameManager.TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.PITCHING_THROW, false); 
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_14)
        {
            Destroy(this.gameObject);
            GameManager.MatchManager.GetInstance().ScreenTouch_Enable(true, false);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_2)    //하이라이트 끝
        {
            // Clears TutorialMgr.m_bIsTutorial before showing GAME_SINGLE_2_1, which CallBackBtn
            // handles.
            Util.TutorialMgr.GetInstance().m_bIsTutorial = false;
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_SINGLE_2_1);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_5)       //완전 준비 이동
        {
            // GAME_SINGLE_5 and GAME_SINGLE_7 both return the batter to BATTING_READY with
            // m_bFocusHit false, then show GAME_SINGLE_6. GAME_SINGLE_6 is handled by the press
            // and release callbacks.
            baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.BATTING_READY);
            baseBallManager.CBATTER().m_bFocusHit = false;
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_SINGLE_6);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_7)       //준비 중에서 완전 준비
        {
            baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.BATTING_READY);
            baseBallManager.CBATTER().m_bFocusHit = false;
            // Unlike GAME_SINGLE_5, this step also clears entries 27 and 28 of the saved tutorial
            // flags.
            Database.GetInstance().m_stTutorial.bTutorialData[27] = false;
            Database.GetInstance().m_stTutorial.bTutorialData[28] = false;
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_SINGLE_6);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_8)       //호흡할당
        {
            // Moves the hitting phase to CHOOSE_HITCOURSE and shows the power swing info if the
            // batter has one, before showing GAME_SINGLE_9.
            GameManager.TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.CHOOSE_HITCOURSE, false);
            if (baseBallManager.CBATTER().ui_PowerSwingInfo != null)
            {
                baseBallManager.CBATTER().ui_PowerSwingInfo.setVisible(true);
            }
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_SINGLE_9);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_11 || m_eType == EnumList.eTUTORIAL.GAME_SINGLE_12)      //파워스윙 활성화 중에 호흡할당으로 이동
        {
            // Clears entries 31 to 33 and destroys this popup, then shows GAME_SINGLE_10 and
            // readies the batter. The match goes back to the TOOTA state.
            Database.GetInstance().m_stTutorial.bTutorialData[31] = false;
            Database.GetInstance().m_stTutorial.bTutorialData[32] = false;
            Database.GetInstance().m_stTutorial.bTutorialData[33] = false;
            Destroy(this.gameObject);
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_SINGLE_10);
            baseBallManager.CBATTER().batting_Ready();
            GameManager.MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.TOOTA, 2, false);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_17)      //Perfect 이동
        {
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_SINGLE_18);
            // Both GAME_SINGLE_17 and GAME_SINGLE_19 lead to GAME_SINGLE_18 with
            // m_fPerfectTutoZone set to 20.
            baseBallManager.CPITCHER().m_fPerfectTutoZone = 20;
        }
        
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_19)      //들어온다.
        {
            // Refills the current pitcher's stamina at index 1 from get_sta(). It then clears the
            // pitcher's tutorial flag and icon effects and entries 39 and 40, before restarting
            // the pitch at CHOOSE.
            GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().current_stamina[1] = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().get_sta();
            baseBallManager.CPITCHER().m_bTuto = false;
            baseBallManager.CPITCHER().reset_IconEffect();
            Database.GetInstance().m_stTutorial.bTutorialData[39] = false;
            Database.GetInstance().m_stTutorial.bTutorialData[40] = false;
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_SINGLE_18);
            baseBallManager.CPITCHER().m_fPerfectTutoZone = 20;
            baseBallManager.CPITCHER().tutoPitchingReset();
            baseBallManager.CPITCHER().Change_State(EnumList.PITCHING_STATE.CHOOSE);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_20)      //활성화로 간다
        {
            Destroy(this.gameObject);
            baseBallManager.CPITCHER().Change_State(EnumList.PITCHING_STATE.PITCHING);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_22)
        {
            // Sets the flag and destroys the popup; nothing else is requested here.
            Network_Web.Net_Data.GetInstance().m_sevenPopupToturialEnd = true;
            Destroy(this.gameObject);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_AUTO_1)       //Auto설명
        {
            // Resets TutorialMgr's step to NONE before the popup is destroyed and screen touch is
            // re-enabled.
            Util.TutorialMgr.GetInstance().m_eType = EnumList.eTUTORIAL.NONE;
            Destroy(this.gameObject);
            GameManager.MatchManager.GetInstance().ScreenTouch_Enable(true, true);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_AUTO_4) //오토
        { 
            Destroy(this.gameObject);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_HOMERUN_1)
        {
            Destroy(this.gameObject);
            GameManager.HRBattleManager.GetInstance().HRBattleGo_Time();
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_HOMERUN_2)
        {
            // Swaps page 0 for page 1 in place and keeps the popup. It uses the same anchor and
            // touch position as SetTutorialData's homerun case and hides "0.BG".
            m_PageList[0].SetActive(false);
            m_PageList[1].SetActive(true);
            UIAnchor _anchor = ObjectTools.findChild<UIAnchor>(m_PageList[1], "Anchor", true);
            _anchor.side = UIAnchor.Side.BottomRight;
            _anchor.relativeOffset = new Vector2(-0.08f, 0.35f);
            Transform _transt = ObjectTools.findChild<Transform>(m_PageList[1], "Touch_pos", true);
            _transt.localPosition = new Vector3(0, -6, 0);
            ObjectTools.findChild(this.gameObject, "0.BG", true).SetActive(false);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_HOMERUN_3)
        {
            // GAME_HOMERUN_3 and GAME_HOMERUN_5 hide the text page and background and restart the
            // homerun timer and throw. The popup object itself stays.
            m_PageList[0].SetActive(false);
            ObjectTools.findChild(this.gameObject, "0.BG", true).SetActive(false);
            GameManager.HRBattleManager.GetInstance().HRBattleGo_Time();
            GameManager.HRBattleManager.GetInstance().HR_BallThrow();
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_HOMERUN_5)
        {
            m_PageList[0].SetActive(false);
            ObjectTools.findChild(this.gameObject, "0.BG", true).SetActive(false);
            GameManager.HRBattleManager.GetInstance().HRBattleGo_Time();
            GameManager.HRBattleManager.GetInstance().HR_BallThrow();
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_HOMERUN_7)
        {
            Destroy(this.gameObject);
            GameManager.HRBattleManager.GetInstance().HRBattleGo_Time();
            // The last homerun step also clears the homerun manager's tutorial flag after
            // restarting its timer.
            GameManager.HRBattleManager.GetInstance().bHrTutorialMgr = false;
        }
        else if(m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_29)
        {
            Destroy(this.gameObject);
            CB_Manager.GetInstance().setTutorialReStart();
        }
        else if(m_eType == EnumList.eTUTORIAL.GAME_BATTLE_7)
        {
            Destroy(this.gameObject);
            TutorialMgr.GetInstance().m_bIsTutorial = false;
        }
        else if(m_eType == EnumList.eTUTORIAL.MENU_SHOP_1)
        {
            // The Net_Data request fields are filled before GAME_PLAYERLIST is requested, with
            // m_nCardBuyTutorial set to 1.
            Network_Web.Net_Data.GetInstance().m_nSend_Index = 3;
            Network_Web.Net_Data.GetInstance().m_nSend_ValueIdx = 4;
            Network_Web.Net_Data.GetInstance().m_nCardRepurchase = 0;
            Network_Web.Net_Data.GetInstance().m_nCardBuyTutorial = 1;
            Network_Web.Net_Data.GetInstance().m_nCardBuyType = 0;
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERLIST);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_TEAM_8)
        {
            Network_Web.Net_Data.GetInstance().m_nCardEnchantTutorial = 1;                    //투토리얼 - 카드강화하기
            TeamData.GetInstance().m_HaveList3.Sort(TeamData.sortGrade2);                    //내림차순 정렬 (높은 숫자의 사용자 카드가 가장 처음에 뜨게한다.)
            CardEnchantPopup.GetInstance().m_nAddSlot = 9;                                   //다음 넘어갈 카드로 선택
            CardEnchantPopup.GetInstance().clickButton_Auto();                               //해당 카드 오토한번 실행
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_TEAM_9);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_TEAM_10)
        {
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_TEAM_11);
        }
        else if(m_eType == EnumList.eTUTORIAL.MENU_TEAM_15)
        {
            // Closing the final team step clears all popups and destroys this one, then sends the
            // save with type 5. It resets the SevenDays_day preference to 0, flags the lobby's
            // new-mission popup, and clears the MenuDirector flag set in SetTutorialData.
            PopupBox.GetInstance().DeletePopupAll();

            Destroy(this.gameObject);
            Network_Web.Net_Data.GetInstance().m_nTutorialSaveType = 5;
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TUTORIALSAVE);
            PlayerPrefs.SetInt("SevenDays_day", 0);
            Network_Web.Net_Data.GetInstance().m_nSevenDays_btn_open = true;
            Network_Web.Net_Data.GetInstance().m_sevenPopupToturialEnd = false;
            Network_Web.Net_Data.GetInstance().nTodayCheck = 1;
            MainLobbyPage.GetInstance().SetPopupStatus(MainLobbyPage.POPUP_STATUS.E_NEW_MISSION, true);
            MenuDirector.GetInstance().m_bTutorial = false;
            MenuDirector.GetInstance().m_bShowNewMissionPopup = true;
        }
        else if(m_eType == EnumList.eTUTORIAL.POPUP_MIX || m_eType == EnumList.eTUTORIAL.POPUP_EQUIP_1 || m_eType == EnumList.eTUTORIAL.POPUP_FRIEND_2)
        {
            // These three steps share one ending: destroy the popup and send the save request with
            // whatever save type Net_Data already holds.
            Destroy(this.gameObject);
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TUTORIALSAVE);
        }
        else if (m_eType == EnumList.eTUTORIAL.DUMY_1)      //<- 팀 -> 아이템으로 이동
        {
            // The DUMY steps form a chain, each close showing the next one. Tabs 1, 2 and 3 are
            // selected along the way, and DUMY_6 returns to tab 0, resets the page and saves.
            EquipPage_new.GetInstance().CallBackPlayerSelectBtn();
            
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.DUMY_2);
        }
        else if (m_eType == EnumList.eTUTORIAL.DUMY_2)      //배트로 이동
        {
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.DUMY_3);
        }
        else if (m_eType == EnumList.eTUTORIAL.DUMY_3)      //글러브로 이동
        {
            EquipPage_new.GetInstance().SelectEquipTab(1);
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.DUMY_4);
        }
        else if (m_eType == EnumList.eTUTORIAL.DUMY_4)      //신발으로 이동
        {
            EquipPage_new.GetInstance().SelectEquipTab(2);
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.DUMY_5);
        }
        else if (m_eType == EnumList.eTUTORIAL.DUMY_5)      //신발 -> 강화로 이동
        {
            EquipPage_new.GetInstance().SelectEquipTab(3);
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.DUMY_6);
        }
        else if (m_eType == EnumList.eTUTORIAL.DUMY_6)      //강화 -> 팀으로 이동
        {
            EquipPage_new.GetInstance().SelectEquipTab(0);
            EquipPage_new.GetInstance().TutorialReSet();
            Destroy(this.gameObject);
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TUTORIALSAVE);
        }
        else
        {
            Destroy(this.gameObject);
        }

    }

    /// <summary>
    /// Handles the in-step action button. There is no final else, so a step not listed here only
    /// plays the click sound and keeps the popup open. Branches that show a next step leave this
    /// object alive.
    /// </summary>
    public void CallBackBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

        if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_2_1)      //강제스윙경고
        {
            Destroy(this.gameObject);
            // Forces the batter's swing with argument 1 after removing the warning popup.
            baseBallManager.CBATTER().Set_swing(1);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_4)    //킬 모드
        {
            Destroy(this.gameObject);
            GameManager.MatchManager.GetInstance().ui_ScBaseInfo.BasebtnEvent1B();
            GameManager.TootaManager.GetInstance().Change_State(EnumList.TOOTA_STATE.PITCHING_THROW, false);
        }
        else if(m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_2)
        {
            Indicator.GetInstance().setMainVisible(true);
            MainLobbyPage.GetInstance().callbackInnerChallangeSingle();
        }
        else if(m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_4)
        {
            // The challenge steps 4, 9, 17 and 22 click stage items 0, 1, 2 and 3 in turn. Each is
            // followed by a step whose button confirms the stage through stageInfo.CallBack_Ok.
            Challenge_Mode.GetInstance().m_challengestage.SetTutorialStageItem_Click(0);
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_5);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_5)
        {
            Challenge_Mode.GetInstance().stageInfo.CallBack_Ok();
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_7 || m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_15)
        {
            // MENU_CAHLLENGE_7 and MENU_CAHLLENGE_15 both set m_bTutoStart before starting the
            // single game, so the start call sees the flag.
            Destroy(this.gameObject);
            Challenge_Single.GetInstance().m_bTutoStart = true;
            Challenge_Single.GetInstance().CallBackSingleStart();
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_9)
        {
            Destroy(this.gameObject);
            // Triggers the power swing and sets the batter back to CHOOSE before showing
            // GAME_SINGLE_10.
            baseBallManager.CBATTER().ui_PowerSwingInfo.PowerSwingEvent();
            baseBallManager.CBATTER().Change_State(EnumList.BATTING_STATE.CHOOSE);
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.GAME_SINGLE_10);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_9)      //암살자 - 카즈키
        {
            Challenge_Mode.GetInstance().m_challengestage.SetTutorialStageItem_Click(1);
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_10);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_10)
        {
            Challenge_Mode.GetInstance().stageInfo.CallBack_Ok();
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_13)
        {
            Challenge_Single.GetInstance().Tutorial_AutoItem();
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_14);
        }
        else if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_AUTO_3)    //오토 오프
        {
            // As in the GAME_SINGLE_AUTO_1 close, TutorialMgr's step is reset to NONE before the
            // auto-play button handler runs.
            Util.TutorialMgr.GetInstance().m_eType = EnumList.eTUTORIAL.NONE;
            Destroy(this.gameObject);
            GameManager.MatchManager.GetInstance().ui_InMenuinfo.CallBack_AutoPlayBtn();
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_17)      //용병 - 갈링
        {
            Challenge_Mode.GetInstance().m_challengestage.SetTutorialStageItem_Click(2);
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_18);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_18)
        {
            Challenge_Mode.GetInstance().stageInfo.CallBack_Ok();
        }
        else if(m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_20)
        {
            Destroy(this.gameObject);
            HomerunPage.GetInstance().CallBackNextBtn();
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_22)   //커뮤니케이션 - 레퀴엠
        {
            Challenge_Mode.GetInstance().m_challengestage.SetTutorialStageItem_Click(3);
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_23);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_23)
        {
            Challenge_Mode.GetInstance().stageInfo.CallBack_Ok();
        }
        else if(m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_25)
        {
            // The skill is bought on MENU_CAHLLENGE_25 and equipped on MENU_CAHLLENGE_26, each
            // step then showing the next.
            Menu_Battle.GetInstance().m_vs_panel.m_vsroom.m_vsitem.Click_SkillBuy();
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_26);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_26)
        {
            Menu_Battle.GetInstance().m_vs_panel.m_vsroom.m_vsitem.Click_TutorialSkillEquip();
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_27);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_CAHLLENGE_28)
        {
            Destroy(this.gameObject);
            Menu_Battle.GetInstance().m_vs_panel.Click_GameStart();
        }
        else if(m_eType == EnumList.eTUTORIAL.GAME_BATTLE_2 || m_eType == EnumList.eTUTORIAL.GAME_BATTLE_4 || m_eType == EnumList.eTUTORIAL.GAME_BATTLE_6)
        {
            // The three battle steps pass their own type to CB_Manager, which decides the next
            // battle step.
            Destroy(this.gameObject);
            CB_Manager.GetInstance().Tutorial_BattleStep(m_eType);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_SHOP_3)
        {
            // Restores the indicator and top frame and clears the popups, then switches the view
            // to TEAM.
            Indicator.GetInstance().Active();
            Frame_Top.GetInstance().gameObject.SetActive(true);
            PopupBox.GetInstance().DeletePopupAll();
            UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.TEAM);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_TEAM_3)
        {
            // The change flag is set before the lineup request is sent.
            Network_Web.Net_Data.GetInstance().m_bCard_Change_Flag = true;
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_TEAM_6)
        {
            // Selects the batter at slot 0 and shows that player's info before moving on to
            // MENU_TEAM_7.
            TeamManagerment.GetInstance().SetPlayerInfo(TeamManagerment.GetInstance().SetPlayerSelect_bat(0));
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_TEAM_7);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_TEAM_7)
        {
            TeamManagerment.GetInstance().BTN_CardLevelUp();
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_TEAM_8);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_TEAM_9)
        {
            Destroy(this.gameObject);
            CardEnchantPopup.GetInstance().LevelUpBtnEvent(1);              //강화 한번눌러서 버강
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_TEAM_11)
        {
            TeamManagerment.GetInstance().CardInfoPage(1);       //카드설명으로 간다.
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_TEAM_12);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_TEAM_13)      //투토리얼 강화부분
        {
            CardEnchantPopup.GetInstance().clickButton_Auto();
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_TEAM_14);
        }
        else if (m_eType == EnumList.eTUTORIAL.MENU_TEAM_14)
        {
            Destroy(this.gameObject);
            // The evolution type and reward flag are set before the reward request is sent, and
            // the graph is reset to index 0 afterwards.
            Network_Web.Net_Data.GetInstance().m_nGradeAndEvolutionType = 1;
            MenuDirector.GetInstance().m_nTutorialReward = 1;
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TUTORIALREWARD);
            TeamManagerment.GetInstance().Set_GraphActive(0);
        }
        else if(m_eType == EnumList.eTUTORIAL.DUMY_1)
        {
            EquipPage_new.GetInstance().CallBackPlayerSelectBtn();
            Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.DUMY_2);
        }
    }

     /// <summary>
     /// While GAME_SINGLE_6 is shown, a press sets swing mode 4. It also moves the match into
     /// PITCHING only if it is not already there, so repeated presses do not re-enter that state.
     /// </summary>
     public void CallBackPressBtn()
    {
        if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_6)      //파일조이기
        {
            baseBallManager.CBATTER().Set_swing(4);
            if (GameManager.MatchManager.GetInstance().GetState() != EnumList.MATCH_STATE.PITCHING)
            {
                GameManager.MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.PITCHING, 0, false);
            }
        }
    }

    /// <summary>
    /// A release sets the same swing mode 4 but leaves the match state alone.
    /// </summary>
    public void CallBackReleaseBtn()
    {
        if (m_eType == EnumList.eTUTORIAL.GAME_SINGLE_6)      //파일조이기
        {
            baseBallManager.CBATTER().Set_swing(4);
        }
    }

    /// <summary>
    /// Removes the popup with no step logic, though OnDestroy still clears TutorialMgr's flag.
    /// </summary>
    public void CallBackDeletePop()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Hides only the touch-guide page; the popup and its other parts stay.
    /// </summary>
    public void CallBackCloseTouch()
    {
        m_PageList[1].SetActive(false);
    }

    public void CallBackSkip()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        m_skipPopup.SetActive(true);
    }

    public void CallBackSkipNo()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
        m_skipPopup.SetActive(false);
    }

    /// <summary>
    /// Confirms the skip. It marks the tutorial flags done and leaves the tutorial by one of two
    /// paths depending on the loaded scene. In either case the GAME_TUTORIALSKIP request is sent
    /// last. This method does not destroy the popup itself.
    /// </summary>
    public void CallBackSkipYes()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        m_skipPopup.SetActive(false);

        int i = 0;

        // Indices 0 through 55 are set to true, so bTutorialData must hold at least 56 entries.
        for (i = 0; i < 56; i++)
        {
            Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
        }

        // The menu scene is handled in place. Any other scene is treated as an in-game match that
        // must be left.
        if(UnityEngine.Application.loadedLevelName == "Menu_Main")
        {
            if(UIManager.ViewManager.GetInstance().m_eViewMode != UIManager.eMANU.COMMON)
            {
                // Each link is checked for null before use, because the challenge mode or its
                // stage info may not exist. An open single popup is closed and the stage info
                // shown again.
                if(Challenge_Mode.GetInstance() != null && Challenge_Mode.GetInstance().stageInfo != null && Challenge_Mode.GetInstance().stageInfo.IsSinglePop())
                {
                    Challenge_Mode.GetInstance().stageInfo.CloseSingle();
                    Challenge_Mode.GetInstance().stageInfo.Show_StageInfo();
                }
            }
            // Resets the challenge and result state in MenuDirector and clears the stored opponent
            // name before the view changes.
            Network_Web.Net_Data.GetInstance().m_sevenPopupToturialEnd = true;
            MenuDirector.GetInstance().m_bChallengeMode = false;
            Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = null;
            MenuDirector.GetInstance().m_nResultMode = 0;
            MenuDirector.GetInstance().m_bChallengeReturnStage = false;
            // Skipped at the team creation's last step, the step's save loads the new account in
            // full as its close does (the scene's models have no team yet); that ends in the lobby.
            if (m_eType == EnumList.eTUTORIAL.CREATE_END)
            {
                Network_Web.Net_Data.GetInstance().m_nTutorialSaveType = -1;
                Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TUTORIALSAVE);
            }
            else
                UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
            Indicator.GetInstance().Active();
        }
        else
        {
            GameManager.MatchManager.GetInstance();

            // Loads the local save. If it holds a match in save mode for the current user, save
            // mode is switched off and the save written back.
            File_Mgr.SaveLoad.instance.Load_data();
            if (GameManager.MatchManager.GetInstance().matchInfo != null && GameManager.MatchManager.GetInstance().matchInfo.bSaveMode && GameManager.MatchManager.GetInstance().matchInfo.nUserSeq == Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq)
            {
                GameManager.MatchManager.GetInstance().matchInfo.bSaveMode = false;
                File_Mgr.SaveLoad.instance.Save_Data();
            }
            // Tells the server the game was left before the menu scene is loaded.
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_GAMEOUT);

            // Records whether the match being left was a card battle, for MenuDirector after the
            // scene change.
            if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
            {
                MenuDirector.GetInstance().m_bInGameBattle = true;
            }
            else
            {
                MenuDirector.GetInstance().m_bInGameBattle = false;
            }
            MenuDirector.GetInstance().m_bChallengeMode = false;
            Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = null;
            MenuDirector.GetInstance().m_bChallengeReturnStage = false;
            // The view mode is set to LOBBY before Next_MenuMain loads the menu scene.
            UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
            MenuDirector.GetInstance().m_nResultMode = 0;
            Util.Utility.GetInstance().Next_MenuMain();
        }
        

        // Sent after either path, so the server records the skip whichever scene it came from.
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TUTORIALSKIP);
    }

    /// <summary>
    /// Hides the closing popup only; the tutorial popup object stays until its close callback runs.
    /// </summary>
    public void CallBackLastPopBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        m_lastPopup.SetActive(false);
    }
}
