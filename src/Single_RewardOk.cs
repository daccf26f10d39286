/*
 * Shows the post-game reward screen: it chooses a reward layout from the current view mode, fills
 * reward rows scaled by a bonus percent, animates the experience gauge with a second pass on
 * level-up, and sets up the bottom buttons. Start runs Addreward, which sets bWin and nType,
 * before Show_RewardOK, whose Init_RewardOK reads them and schedules delayed steps with Invoke.
 * Init_RewardOK, GageCallback and Update share the gauge fields m_stratExp, m_endExp,
 * m_curGradeMaxExp and blevelUp; Update redraws the percent and the bar from the tween each frame.
 * GageCallback and SetEffectItem write the new level and experience bounds back into user info.
 */
using UnityEngine;
using Util;

/// <summary>
/// One live instance at a time is tracked in pInstance. The public UI references are never assigned
/// in this class, so they must be set on the prefab before Start runs, since nearly every method
/// dereferences them without a null check.
/// </summary>
public class Single_RewardOk : MonoBehaviour
{
    /// <summary>
    /// Title of the reward panel; each Addreward path writes its own mode text key into it.
    /// </summary>
    public UILabel m_RewardTitleLabel;
    /// <summary>
    /// Grade text beside the gauge. Init_RewardOK puts the stored grade name here, and
    /// SetEffectItem and GageCallback replace it with the text for the new level, taken from index
    /// 4 of m_nGameEndRewardExp.
    /// </summary>
    public UILabel m_exp_grade = null;
    /// <summary>
    /// Percent under the gauge. Init_RewardOK writes a first value, but Update recomputes it every
    /// frame from the tween factor, so that first value is only visible until the next frame.
    /// </summary>
    public UILabel m_exp_percent = null;
    /// <summary>
    /// Filled bar sprite. Its width in pixels follows the x position of m_exp_gage_Wid, on a scale
    /// where 0 is empty and 176 is full.
    /// </summary>
    public UISprite m_exp_gage = null;
    /// <summary>
    /// Moved by its TweenPosition from the start x to m_gage_End. Update copies its localPosition.x
    /// into the bar width, so the tween drives the fill; the TweenPosition component must be
    /// present on this object.
    /// </summary>
    public Transform m_exp_gage_Wid = null;
    /// <summary>
    /// Shows the displayed experience over the span of the current grade, as "value / span",
    /// redrawn by Update.
    /// </summary>
    public UILabel m_exp_lebal = null;
    /// <summary>
    /// Switched on by GageCallback when the first level-up pass has ended and the second pass
    /// begins.
    /// </summary>
    public GameObject m_levelUpEff;
    /// <summary>
    /// Three info strips of which at most one shows: 0 the point counter, 1 a random tip line, 2
    /// the VIP bonus strip. Init_RewardOK hides all three first and then turns one on.
    /// </summary>
    public GameObject[] m_PointBG;
    /// <summary>
    /// Running point value that Update steps by one toward m_nTotal.
    /// </summary>
    public UILabel m_point_text = null;
    /// <summary>
    /// Change in points, colored with NGUI color tags: red and unsigned for a loss, green with a
    /// plus sign for a gain, green 0 for no change.
    /// </summary>
    public UILabel m_raderget = null;
    /// <summary>
    /// Reset to value 0 through the ScrollBar invoke, 0.3 s after Init_RewardOK.
    /// </summary>
    public UIScrollBar m_scrollBar = null;
    /// <summary>
    /// Glow at the tip of the bar; Update keeps it 4 px inside the bar end, and it is switched off
    /// once the gauge has settled.
    /// </summary>
    public Transform m_gage_effect = null;
    /// <summary>
    /// Index 0 is shown while the reward is pending and index 1 holds the instantiated reward card;
    /// SetEffectItem swaps them 2.3 s after Init_RewardOK.
    /// </summary>
    public GameObject[]	m_RandomItem;
    /// <summary>
    /// Bottom button sets chosen by SettingBottomBtn: 0 after a loss, 1 after a win, 2 with boast
    /// options, 3 for PvP games. Set 3 must hold children named btn2 and txt2 for the rematch
    /// button, and txt0 to txt2 for its labels.
    /// </summary>
    public GameObject[] m_BottomBtn = null;
    /// <summary>
    /// Init_RewardOK hides it; nothing in this class shows it again.
    /// </summary>
    public UILabel m_wincount;
    /// <summary>
    /// Instance of the reward card prefab. It is created at most once per component, so a repeated
    /// Init_RewardOK keeps the first card while still removing one entry from the reward list.
    /// </summary>
    GameObject m_RewardCard = null;
    /// <summary>
    /// Receives a cheer model and a message when the bGoPopUp block in SetEffectItem runs;
    /// CallBackClose hides it.
    /// </summary>
    public GameObject m_OpenPop;
    public UILabel m_OpenPop_text;

    //PopUpPart
    public UITexture m_leaguetexture;
    /// <summary>
    /// Tier numeral drawn with m_leaguetexture; the AddReward paths load it from the last letter of
    /// the league name and the grade's place within its tier.
    /// </summary>
    public UITexture m_leaguetexture_num;
    /// <summary>
    /// League or season line; each Addreward path formats it differently.
    /// </summary>
    public UILabel m_leaguelable;
    /// <summary>
    /// Gold and experience amounts from indices 11 and 12 of m_nGameEndRewardExp, shown with a
    /// leading plus sign by every Addreward path.
    /// </summary>
    public UILabel m_gold;
    public UILabel m_Ex;
    /// <summary>
    /// Team logo shown in place of the league image by the two homerun layouts.
    /// </summary>
    public UITexture m_TeamSprite;

    public GameObject m_PopupBoastSelect;  //자랑버튼 팝업창
    /// <summary>
    /// Overlays covering the boast choices: 0 covers the chat boast and 1 the friend boast. An
    /// active overlay means that choice is used up or not allowed.
    /// </summary>
    public GameObject[] m_SelectBlock;
    /// <summary>
    /// Texts of the boast choice popup: 0 the result line, 1 and 2 fixed captions set by
    /// CallBackBoastResult.
    /// </summary>
    public UILabel[] m_SelectText;

    //SingleBalance 적용 UI
    public UILabel[] m_rewardTxt;
    /// <summary>
    /// Point values parallel to m_rewardTxt: rows 0 to 5 hold scaled reward rows, row 6 the total,
    /// and row 7 the airship points in the homerun layouts.
    /// </summary>
    public UILabel[] m_rewardPoint;
    public UILabel[] m_subtTitle;
    /// <summary>
    /// Per-row gold icon and text background, hidden together with any row a layout does not use.
    /// </summary>
    public GameObject[] m_GoldIcon;
    public GameObject[] m_TextBg;

    /// <summary>
    /// Turned on 0.5 s after Init_RewardOK by GoldEffPlay.
    /// </summary>
    public GameObject m_GoldEff; //골드 이펙트

    /// <summary>
    /// Both icons are switched between the honor and the normal grade track by Init_RewardOK.
    /// </summary>
    public UISprite m_ExpIcon;
    public UISprite m_GradeIcon;

    //VIP 보너스 정보창
    public GameObject[] m_VIP_Icon;
    /// <summary>
    /// Text 0 holds either the bonus summary or the no-bonus message; text 1 is shown only when a
    /// bonus applies.
    /// </summary>
    public UILabel[] m_VIP_Text;

    // bp buff
    public BuffAnchor m_BuffAnchor = null;

    /// <summary>
    /// Field initializers, including the text tables below, run when the component is created, so
    /// their strings are resolved once in the language active at that moment.
    /// </summary>
    BpTextResourceManager m_BpText = BpTextResourceManager.GetInstance();
    /// <summary>
    /// Whether the friend boast is still allowed; decided in Init_RewardOK and cleared by
    /// CallBackBoast after one use.
    /// </summary>
    bool m_bBoast = true;
    /// <summary>
    /// Whether the chat boast is still allowed; SetEffectItem sets it true only for the boast set,
    /// and CallBackChattingBtn clears it after sending.
    /// </summary>
    bool m_bChattingBoast = true;

    /// <summary>
    /// Static handle used by GetInstance and cleared in OnDestroy.
    /// </summary>
    private static Single_RewardOk pInstance = null;

    /// <summary>
    /// League image names indexed by grade 0 to 12. Index 0 carries no tier digit and each tier
    /// covers three consecutive grades; the last character selects the numeral prefix in the
    /// AddReward paths.
    /// </summary>
    string[] m_Battleleague = { "none", "Battle_1", "Battle_1", "Battle_1", "Battle_2", "Battle_2", "Battle_2", "Battle_3", "Battle_3", "Battle_3", "Battle_4", "Battle_4", "Battle_4" };
    /// <summary>
    /// Homerun league image names with the same 13-entry layout, indexed by hr_single_grade in
    /// BattleModeAddReward.
    /// </summary>
    string[] m_Homerueleague = { "none", "HomerunS_1", "HomerunS_1", "HomerunS_1", "HomerunS_2", "HomerunS_2", "HomerunS_2", "HomerunS_3", "HomerunS_3", "HomerunS_3", "HomerunS_4", "HomerunS_4", "HomerunS_4" };
  
    /// <summary>
    /// Win captions for bottom set 1, indexed [nType, label]. The code sets nType to 0 for both
    /// season layouts, 1 for the homerun layout, 2 for homerun battle and 3 for battle mode, and
    /// each row holds two labels for txt0 and txt1.
    /// </summary>
    string[,] m_ResultWin =  // 게임타입 : 홈런(0), 베틀(1), 홈런PvP(2), 베틀PvP(3)
    {
        // 레이블 셋팅 순서 : 결과 출력문, 각 모드 경기 결과
        { BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text109") }, 
        { BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text110") }, 
        { BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text110") }, 
        { BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text110") } 
    };

    /// <summary>
    /// Loss captions for bottom set 0, indexed [nType, label], with three labels for txt0 to txt2;
    /// all four rows must keep three columns.
    /// </summary>
    string[,] m_ResultLose =  // 게임타입 : 홈런(0), 베틀(1), 홈런PvP(2), 베틀PvP(3)
    {
        { BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text111"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text109") }, 
        { BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text29"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text110") }, 
        { BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_label9"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text110") }, 
        { BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text114"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text110") } 
    };

    /// <summary>
    /// Labels txt0 to txt2 of the PvP set, index 3 of m_BottomBtn.
    /// </summary>
    string[] m_ResultPvPMode =
    {
        BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text108"), BpTextResourceManager.GetInstance().GetStringWithKey("single_menu_text_04"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text110")

    };
    /// <summary>
    /// Balloon text of the loss set, one entry per nType value 0 to 3.
    /// </summary>
    string[] m_ResultLoseBalloom =
    {
        BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text115"), BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text116"),BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text117"),BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text118")
    };

    /// <summary>
    /// Grade names fetched as 13 entries to match the league tables; battle_grade and
    /// hr_single_grade index it directly.
    /// </summary>
    string[] m_GradeName2 = BpTextResourceManager.GetInstance().GetStringArrayWithKey("RankingPage_text0_1", 13);

    /// <summary>
    /// Level-up phase: 0 no level-up, 1 level-up found with the first gauge pass filling to the end
    /// of the old grade, 2 second pass started from zero by GageCallback.
    /// </summary>
    int blevelUp = 0;
    /// <summary>
    /// Gates the one-off cheer popup in SetEffectItem, which clears it before building the popup.
    /// </summary>
    bool bGoPopUp = false;
    /// <summary>
    /// Set by the Addreward paths; selects the win or loss buttons in SetEffectItem and feeds the
    /// homerun boast rule in Init_RewardOK.
    /// </summary>
    bool bWin = false;
    /// <summary>
    /// Row index into the result text tables, set by each Addreward path.
    /// </summary>
    int nType = 0;
    /// <summary>
    /// End x of the gauge tween in pixels, on the 0 to 176 scale.
    /// </summary>
    private int m_gage_End = 0;

    /// <summary>
    /// Update interpolates the displayed experience from m_stratExp to m_endExp as the tween factor
    /// goes from 0 to 1, and divides it by m_curGradeMaxExp for the percent.
    /// </summary>
    private int m_stratExp = 0;
    private int m_endExp = 0;
    private int m_curGradeMaxExp = 0;

    /// <summary>
    /// Returns the live instance, creating it from the ui_single_rewardOK prefab of the g_game
    /// asset bundle on first use; once the new object is active Unity calls its Start, which builds
    /// the whole screen.
    /// </summary>
    public static Single_RewardOk GetInstance()
    {
        if( pInstance == null )
        {
            pInstance = ObjectTools.CreatePrefabs_AssetBundle("Panel", "g_game/", "ui_single_rewardOK").GetComponent<Single_RewardOk>();
        }

        return pInstance;
    }

    /// <summary>
    /// Clears the static handle so the next GetInstance builds a fresh screen instead of returning
    /// a destroyed object.
    /// </summary>
    protected void OnDestroy()
    {
        if( pInstance != null )
        {
            pInstance = null;
        }
    }

    void Start()
    {
        CB_Util.GetInstance().LabelManegement(gameObject, "ui_single_rewardOK_label1", 6);

        // m_bHonor must be settled before Addreward and Init_RewardOK, since the grade track and
        // all gauge math branch on it. View modes not listed keep the field's default of false.
        switch (UIManager.ViewManager.GetInstance().m_eViewMode)
        {
            case UIManager.eMANU.LOBBY:
            case UIManager.eMANU.SINGLE:
            case UIManager.eMANU.HOMERUN:
            case UIManager.eMANU.BATTLE:
                m_bHonor = false;
                break;
            case UIManager.eMANU.HOMERUN_BATTLE:
            case UIManager.eMANU.NEW_HOMERUN_BATTLE:
            case UIManager.eMANU.NEW_SEASON_BATTLE:
                m_bHonor = true;
                break;

        }
        m_BuffAnchor.InitBuffAnchor(true);
  
        // Addreward must run first: it sets bWin and nType, which Init_RewardOK and the delayed
        // SetEffectItem read.
        Addreward();
        Show_RewardOK();
    }

    /// <summary>
    /// Plays the two reward sounds, activates the panel and rebuilds it. Calling it again reruns
    /// Init_RewardOK, which schedules the delayed steps again and consumes the next reward list
    /// entry.
    /// </summary>
    public void Show_RewardOK()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF23);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF109);
        gameObject.SetActive(true);
        Init_RewardOK();

        // In a PvP flow, where the mode select page is above 0, and with the game socket open,
        // tells the other side this client has reached the result screen with a PVP_READY sync.
        if ( Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && CNetworkManager.GetInstance().IsConnect( Network.E_SOCKETTYPE.GAME ) )
        {
            Network.CPacketProcessFunction.GetInstance().sendBattleSyncData(Network.eSYNC_TYPE.PVP_READY);
        }
    }

    /// <summary>
    /// Only deactivates the object; the instance and pInstance stay alive for the next
    /// Show_RewardOK.
    /// </summary>
    public void Hide_RewardOK()
    {
        gameObject.SetActive(false);
    }

    // 레이블 변경
    void Init_RewardOK()
    {
        // Fills the experience block, the reward card, one info strip, the VIP strip and boast
        // eligibility, then schedules SetEffectItem, ScrollBar and GoldEffPlay. It relies on
        // m_bHonor from Start and on bWin from Addreward.
        UILabel exp_textlabel = ObjectTools.findChild<UILabel>(this.gameObject, "00_class_txt");
        if (exp_textlabel != null)
        {
            // The honor track uses its own caption, the red icon and the HonorGrade sprite. Sprite
            // names pad the level plus one to two digits, so level 4 gives HonorGrade_05 or
            // PlayerGrade_05.
            if (m_bHonor)
            {
                exp_textlabel.text = m_BpText.GetStringWithKey("honorgrade_text1");
                m_GradeIcon.spriteName = string.Format("HonorGrade_{0:00}", Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel + 1);
                m_ExpIcon.spriteName = string.Format("common_exp_icon_Red");
            }

            else
            {
                exp_textlabel.text = m_BpText.GetStringWithKey("ChallengePopup_label5");
                m_GradeIcon.spriteName = string.Format("PlayerGrade_{0:00}", Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel + 1);
                m_ExpIcon.spriteName = string.Format("common_exp_icon");
            }
        }

        UILabel point_textlabel = ObjectTools.findChild<UILabel>(this.gameObject, "pointBGtxt");
        if (point_textlabel != null)
        {
            point_textlabel.text = m_BpText.GetStringWithKey("Jp_text126");
        }

        // Both boast labels, 0.inbox_50_Label_00 and 0.inbox_50_Label_01, receive the same text; a
        // missing label is skipped.
        for (int i = 0; i < 2; i++)
        {
            UILabel textlabel = ObjectTools.findChild<UILabel>(this.gameObject, string.Format("0.inbox_50_Label_0{0}",i));
            if (textlabel != null)
            {
                textlabel.text = m_BpText.GetStringWithKey("BoastFriendPopup_label0");
            }
        }

        // 상단 혜택 타이틀 변경 및 하단 혜택 타이틀 변경
        // 타이틀 혜택 타이틀
        m_subtTitle[1].text = m_BpText.GetStringWithKey("ui_single_rewardOK_label2");

        // 하단 혜택 타이틀
        m_subtTitle[0].text = m_BpText.GetStringWithKey("ui_single_rewardOK_label3");

        // The boast popup starts closed; CallBackBoastResult opens it.
        m_PopupBoastSelect.SetActive(false);

        // With the debug direct-result flag set, the next bound, several experience result fields
        // and the level are overwritten with fixed values, so the gauge math below runs on known
        // input.
        if(baseBallManager.BBMANAGER.m_Debug_Result_Direct)
        {
            Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp = 182;

            Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1] = 100;
            Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] = 220;
            Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] = 300;
            Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] = 5;

            Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel = 2;
        }
        // A zero next bound at index 5 is replaced with a fixed value before any comparison or
        // subtraction below uses it.
        if( Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] == 0 )
        {
            Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] = 300;
        }

        // Reset so a repeated Init_RewardOK starts without a pending level-up.
        blevelUp = 0;
        // Honor는 새로운 그레이드 표시 방식
        if (m_bHonor)
        {
            // No level-up when the new total at index 3 equals the next bound at index 5, or when
            // the stored next bound already equals index 5; otherwise the bound has moved and the
            // else branch runs the level-up pass.
            if (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5]
            || Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
            {
                m_exp_grade.text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strHonorGrade;
                float fPercent = 0f;
                float fRightPercent = 0f;

                int nMaxExp = 0;

                // Span of the current grade: next bound minus the current grade's lower bound.
                nMaxExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax;

                // A zero span would make the divisions below fail, so the bar is shown full at 100
                // %, with start and end 0 and a divisor of 100 for Update.
                if( nMaxExp == 0 )
                {
                    fPercent = 100f;
                    fRightPercent = 100f;
                    m_stratExp = 0;
                    m_endExp = 0;
                    m_curGradeMaxExp = 100;
                }
                else
                {
                    // The subtraction and division are integer math done before the float
                    // conversion, so percents are whole numbers. Example: lower bound 100, next
                    // 300, total 250, gained 50 gives span 200, fPercent 150*100/200 = 75 and
                    // fRightPercent 100*100/200 = 50.
                    fPercent = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax) * 100 / nMaxExp;
                    fRightPercent = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1]) * 100 / nMaxExp;
                    m_stratExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1];
                    m_endExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax;
                    m_curGradeMaxExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax;
                }

                // First text only; Update overwrites it on the next frame.
                m_exp_percent.text = string.Format("{0}%", fPercent);

                // Percents map onto the 176 px bar: 50 % starts at x 88 and 75 % ends at x 132.
                int initPosition_x = (int)(176.0f * fRightPercent * 0.01f);
                m_gage_End = (int)(176.0f * fPercent * 0.01f);

                // Places the bar at the pre-game value and aims the tween from there to the
                // post-game value; the tween keeps its existing duration on this path.
                m_exp_gage_Wid.localPosition = new Vector3(initPosition_x, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().from = new Vector3(initPosition_x, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().to = new Vector3(m_gage_End, 0f, 0f);

                // Sets the fill width at once so the first frame matches the start position before
                // Update takes over.
                m_exp_gage.width = initPosition_x;
            }
            else
            {
                // Level-up path: the first pass fills to the end of the old grade, and
                // GageCallback then restarts from zero for the new grade.
                blevelUp = 1;
                m_exp_grade.text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strHonorGrade;
                float fRightPercent = 0f;

                int nMaxExp = 0;

                // This span runs to index 5, so the bar start below is measured against the new
                // bound, while the numbers use the stored old bound.
                nMaxExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax;

                if( nMaxExp == 0 )
                {
                    fRightPercent = 100f;
                    m_stratExp = 0;
                    m_endExp = 0;
                    m_curGradeMaxExp = 100;
                }
                else
                {
                    // Example: lower bound 100, stored next 300, index 5 at 600, total 350, gained
                    // 80 gives span 500, fRightPercent 170*100/500 = 34 and a start x of
                    // (int)(176*0.34) = 59, while the numbers run from 170 to 200 over a divisor
                    // of 200.
                    fRightPercent = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1]) * 100 / nMaxExp;
                    m_stratExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1];
                    // 上の画面と下の画面の数値が違う為、入れ替える。
                    m_endExp = Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax;
                    m_curGradeMaxExp = Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax;
                }

                int initPosition_x = (int)(176.0f * fRightPercent * 0.01f);
                // The first pass always ends at the full 176 px, with a fixed 0.5 s duration.
                m_gage_End = 176;

                m_exp_gage_Wid.localPosition = new Vector3(initPosition_x, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().from = new Vector3(initPosition_x, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().to = new Vector3(m_gage_End, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().duration = 0.5f;

                m_exp_gage.width = initPosition_x;
            }
        }
        else
        {
            // Same decision as the honor branch, on the normal level with nCurExpMax and
            // nBufNextExp.
            if( Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5]
                || Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] )
            {
                m_exp_grade.text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade;
                float fPercent = 0f;
                float fRightPercent = 0f;

                //경험치 처리는 획득한경험치에 획득레벨이나 이전 레벨 경험치 합계 경험치뺀다
                //만약 획드한 경험치가 획득레벨까지 도달한 경험치라면 레벨업이 일어나지 않음
                //레벨업이 일어나지 않아도 게이지를 이전레벨이전경험치 부터 시작해야함
                int nMaxExp = 0;

                // Span of the normal grade; a zero span is handled like the honor case, showing a
                // full bar.
                nMaxExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;

                if( nMaxExp == 0 )
                {
                    fPercent = 100f;
                    fRightPercent = 100f;
                    m_stratExp = 0;
                    m_endExp = 0;
                    m_curGradeMaxExp = 100;
                }
                else
                {
                    // Same integer arithmetic as the honor branch; with lower bound 0, next 200,
                    // total 150 and gained 30 the bar runs from 60 % to 75 %, x 105 to 132.
                    fPercent = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax) * 100 / nMaxExp;
                    fRightPercent = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1]) * 100 / nMaxExp;
                    m_stratExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1];
                    m_endExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
                    m_curGradeMaxExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
                }

                m_exp_percent.text = string.Format("{0}%", fPercent);

                int initPosition_x = (int) (176.0f * fRightPercent * 0.01f);
                m_gage_End = (int) (176.0f * fPercent * 0.01f);

                m_exp_gage_Wid.localPosition = new Vector3(initPosition_x, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().from = new Vector3(initPosition_x, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().to = new Vector3(m_gage_End, 0f, 0f);

                m_exp_gage.width = initPosition_x;
            }
            else
            {
                // Level-up path for the normal track; it fills to the end of the old grade exactly
                // as the honor branch does.
                blevelUp = 1;
                m_exp_grade.text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade;
                float fRightPercent = 0f;

                //경험치 처리는 획득한경험치에 획득레벨이나 이전 레벨 경험치 합계 경험치뺀다
                //만약 획드한 경험치가 획득레벨까지 도달한 경험치라면 레벨업이 일어나지 않음
                //레벨업이 일어나지 않아도 게이지를 이전레벨이전경험치 부터 시작해야함
                int nMaxExp = 0;

                nMaxExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;

                if( nMaxExp == 0 )
                {
                    fRightPercent = 100f;
                    m_stratExp = 0;
                    m_endExp = 0;
                    m_curGradeMaxExp = 100;
                }
                else
                {
                    // Bar start is measured against the span to index 5, while the numbers use the
                    // stored next bound, as in the honor branch.
                    fRightPercent = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1]) * 100 / nMaxExp;
                    m_stratExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax - Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[1];
                    // 上の画面と下の画面の数値が違う為、入れ替える。
                    m_endExp = Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
                    m_curGradeMaxExp = Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
                }

                // Full bar end and a fixed 0.5 s duration for the first level-up pass.
                int initPosition_x = (int) (176.0f * fRightPercent * 0.01f);
                m_gage_End = 176;

                m_exp_gage_Wid.localPosition = new Vector3(initPosition_x, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().from = new Vector3(initPosition_x, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().to = new Vector3(m_gage_End, 0f, 0f);
                m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().duration = 0.5f;

                m_exp_gage.width = initPosition_x;
            }
        }
        
        // Only the first entry of m_GameRewardList is drawn. The entry is removed afterwards even
        // when the card already exists, so each Init_RewardOK consumes one entry.
        int iCount = Network_Web.Net_Data.GetInstance().m_GameRewardList.Count;
        m_wincount.gameObject.SetActive(false);
        if(iCount > 0)
        {
            if(m_RewardCard == null)
            {    
                m_RewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject( string.Format( "c_popup/RewardCard" ) );                                
                // The loaded prefab reference is replaced by its instance, first placed at the
                // holder's position and rotation, then reparented under the holder with local
                // position zero and scale 0.8.
                m_RewardCard = GameObject.Instantiate(m_RewardCard, m_RandomItem[1].transform.localPosition, m_RandomItem[1].transform.rotation);
                RewardCard card = m_RewardCard.GetComponent<RewardCard>();
                // DrawRewardCard gets the first entry's index and value plus the item count and
                // reward value from Net_Data.
                card.DrawRewardCard(Network_Web.Net_Data.GetInstance().m_GameRewardList[0].nIndex, Network_Web.Net_Data.GetInstance().m_GameRewardList[0].value, Network_Web.Net_Data.GetInstance().m_nGameRewardItemCount, Network_Web.Net_Data.GetInstance().m_nGameRewardValue);                card.transform.parent = m_RandomItem[1].transform;
                card.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                card.transform.localPosition = Vector3.zero;
                // For entries with index 2, the card name is hidden when the value passes the
                // card-item or the equip-item check, and raised by one unit otherwise.
                if (Network_Web.Net_Data.GetInstance().m_GameRewardList[0].nIndex == 2)
                {
                    if (Util.Utility.GetInstance().DB_Use_CardItemCheck(Network_Web.Net_Data.GetInstance().m_GameRewardList[0].value) || Util.Utility.GetInstance().DB_Use_EquipItemCheck(Network_Web.Net_Data.GetInstance().m_GameRewardList[0].value))
                    {
                        card.m_CardName.gameObject.SetActive(false);
                    }
                    else
                    {
                        card.m_CardName.transform.localPosition = new Vector3(0, card.m_CardName.transform.localPosition.y + 1.0f, 0);
                    }
                }
            }

            Network_Web.Net_Data.GetInstance().m_GameRewardList.RemoveRange(0, 1);
        }

        iCount = Network_Web.Net_Data.GetInstance().m_GameRewardList.Count;

        // All three info strips start hidden; at most one is switched on below, and the VIP block
        // can still replace it.
        m_PointBG[0].SetActive(false);
        m_PointBG[1].SetActive(false);
        m_PointBG[2].SetActive(false);

        // Point counter for card battles and networked homerun battles: index 1 of
        // m_nGameEndRaderPoint is the new total and index 0 the change. Example: total 1020 and
        // change 20 give start 1000, and Update counts up to 1020.
        if( (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE) || 
            (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE && Director.MenuDirector.GetInstance().m_networkGame != 0))
        {
            m_nStart = Network_Web.Net_Data.GetInstance().m_nGameEndRaderPoint[1] - Network_Web.Net_Data.GetInstance().m_nGameEndRaderPoint[0];
            m_nGet = Network_Web.Net_Data.GetInstance().m_nGameEndRaderPoint[0];
            m_nTotal = Network_Web.Net_Data.GetInstance().m_nGameEndRaderPoint[1];
            m_nZero = 0;

            m_PointBG[0].SetActive( true );

            // A start of zero is replaced by the change itself, so total 20 with change 20 shows
            // 20 at once and Update does no counting.
            if( m_nStart == 0 )
            {
                m_nStart = m_nGet;
            }

            m_point_text.text = m_nStart.ToString();

            // A loss shows red without a sign, a gain green with a plus sign, and no change a
            // green 0.
            if( m_nGet < 0 )
            {
                m_raderget.text = string.Format( "[FF0000]{0}[-]", m_nGet );
            }
            else if( m_nGet > 0 )
            {
                m_raderget.text = string.Format( "[B7F0B1]+{0}[-]", m_nGet );
            }
            else if( m_nGet == 0 )
            {
                m_raderget.text = string.Format( "[B7F0B1]{0}[-]", m_nZero );
            }
            
        }
        else if( GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE ||
                 GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON )
        {
            m_PointBG[1].SetActive( true );
            // Random.Range with int arguments excludes the upper bound, so the key suffix is 19,
            // 20 or 21; the line joins text 18 with the chosen text.
            int value = Random.Range(19, 22);
            string InviteKey = "single_RewardOk_text_"+value;
            m_PointBG[1].GetComponent<UILabel>().text = string.Format("{0} {1}", m_BpText.GetStringWithKey("single_RewardOk_text_18"), m_BpText.GetStringWithKey(InviteKey));
        }
        else if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE &&
                Director.MenuDirector.GetInstance().m_networkGame == 0)
        {
            m_PointBG[1].SetActive(true);
            // Offline homerun battles get the same tip line from suffixes 25, 26 or 27.
            int value = Random.Range(25, 28);
            string InviteKey = "single_RewardOk_text_" + value;
            m_PointBG[1].GetComponent<UILabel>().text = string.Format("{0} {1}", m_BpText.GetStringWithKey("single_RewardOk_text_18"), m_BpText.GetStringWithKey(InviteKey));
        }

        // asd becomes true when the league friend list holds a friend whose bKakao flag is set and
        // whose id differs from this user's login id; team league, postseason and exercise games
        // skip the search and keep false.
        bool asd = false;
        if (GameManager.MatchManager.GetInstance().matchInfo.type != EnumList.MATCH_TYPE.TEAMLEAGUE && GameManager.MatchManager.GetInstance().matchInfo.type != EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON
            && GameManager.MatchManager.GetInstance().matchInfo.type != EnumList.MATCH_TYPE.EXERCISE_GAME && Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList != null)
        {
            for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList.Count; ++i)
            {
                if (Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].bKakao == true)
                {
                    if (Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx != Network_Web.Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList[i].sKakaoid)
                    {
                        asd = true;
                        break;
                    }
                }
            }
        }

        // 하단 부스터 표시 여부 판단
        if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
        {
            // Card battle: boasting needs more runs than the opponent and such a friend.
            int myTotal = GameManager.MatchManager.GetInstance().Match_Get_Score(0, (int)EnumList.Info.iRUN);
            int OtherTotal = GameManager.MatchManager.GetInstance().Match_Get_Score(1, (int)EnumList.Info.iRUN);
            if (myTotal > OtherTotal && asd == true)
            {
                m_bBoast = true;
            }
            else
            {
                m_bBoast = false;
            }
            
        }
        else if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
        {
            // Homerun battle: boasting needs such a friend plus either a score above the stored
            // homerun score or a win.
            if (GameManager.HRBattleManager.GetInstance().hrScore.GetNowScore() > Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.score && asd == true)
            {
                m_bBoast = true;
            }
            else if (bWin == true && asd == true)
            {
                m_bBoast = true;
            }
            else
            {
                m_bBoast = false;
            }
            
        }
        else
        {
            m_bBoast = false;
        }

        // These two overrides run after the match rules, so the config switch and guest accounts
        // turn boasting off whatever the result.
        if (BpCDNConfig.GetInstance().GiftSocialPointEnable == false)
        {
            m_bBoast = false;
        }

        if(Director.MenuDirector.GetInstance().m_bGuest)
        {
            m_bBoast = false;
        }

        // The placeholder shows first and the card stays hidden until SetEffectItem swaps them.
        m_RandomItem[0].SetActive(true);
        m_RandomItem[1].SetActive(false);

        // An index equal to the array length matches no set, so every bottom set stays hidden
        // until SetEffectItem picks one.
        SettingBottomBtn(m_BottomBtn.Length);

        // Delays: ScrollBar at 0.3 s, the gold effect at 0.5 s, the card and bottom buttons at 2.3
        // s. Each Init_RewardOK call schedules its own set of these.
        Invoke("SetEffectItem", 2.3f);

        Invoke("ScrollBar", 0.3f);

        Invoke( "GoldEffPlay", 0.5f );

        //VIP 보너스 표시 
        Data_Base.UserInfo.ST_USERINFO stUserInfo = Data_Base.UserInfo.GetInstance().m_stUserInfo;

        // The VIP strip replaces the strip chosen above whenever the VIP data carries a version
        // other than -1; its sprite shows only for an active VIP.
        if( stUserInfo.stUseVip.nVersion != -1)
        {
            if( stUserInfo.stUseVip.bVip == true)
            {
                m_PointBG[2].GetComponent<UISprite>().enabled = true;
            }
            else
            {
                m_PointBG[2].GetComponent<UISprite>().enabled = false;
            }

            m_PointBG[0].SetActive( false );
            m_PointBG[1].SetActive( false );
            m_PointBG[2].SetActive( true );

            // Gold and experience bonus values are read from the VIP data only when a matching
            // slot is found.
            int nGold = 0;
            int nExp = 0;      
            int MyVipgrade = stUserInfo.stUseVip.nMyGrade;
            int iNum = stUserInfo.stUseVip.nValue.Count;
            bool bActive = true;
            // Picks the first slot whose type is 1 or 2 and whose position i+1 is within the
            // user's VIP grade: type 1 lights icon 1, type 2 icon 0. Example: grade 2 with types
            // {0, 1} matches at i 1. The loop bound is nValue's count, so nType must be at least
            // that long.
            for (int i = 0; i < iNum;i++ )
            {
                if(stUserInfo.stUseVip.nType[i] == 1 && MyVipgrade >= (i+1))
                {
                    m_VIP_Icon[1].gameObject.SetActive(true);
                    bActive = false;
                    break;
                }
                else if(stUserInfo.stUseVip.nType[i]== 2 && MyVipgrade >= (i+1))
                {
                    m_VIP_Icon[0].gameObject.SetActive(true);
                    bActive = false;
                    break;
                }
            }

            // No matching slot leaves bActive true and shows the no-bonus text only.
            if(bActive == true)
            {
                m_VIP_Text[0].text = m_BpText.GetStringWithKey("vipPopup_text22");
            }
            else
            {
                nGold = stUserInfo.stUseVip.nBuff_Gold;
                nExp = stUserInfo.stUseVip.nBuff_Exp;

                m_VIP_Text[1].gameObject.SetActive(true);

                string expBuffText = m_BpText.GetStringWithKey( "vipPopup_text7", new object[]{nExp});
                string goldBuffText = m_BpText.GetStringWithKey( "vipPopup_text6", new object[]{nGold});
                // Joins the experience and gold bonus texts with a yellow plus sign, then places
                // the summary at x 269.
                m_VIP_Text[0].text = string.Format( "{0}[FFFF00]+[-]{1}", expBuffText, goldBuffText );

                m_VIP_Text[1].text = m_BpText.GetStringWithKey("vipPopup_text10");
                m_VIP_Text[0].transform.localPosition = new Vector3(269.0f, 0, 0);
            }
        }
    }

    /// <summary>
    /// Invoked 0.3 s after Init_RewardOK to move the scroll bar to value 0.
    /// </summary>
    void ScrollBar()
    {
        m_scrollBar.value = 0.0f;
    }

    /// <summary>
    /// Invoked 0.5 s after Init_RewardOK.
    /// </summary>
    void GoldEffPlay()
    {
        m_GoldEff.SetActive(true);
    }

    /// <summary>
    /// Runs 2.3 s after Init_RewardOK: reveals the card, shows the new grade text, stores the new
    /// next bound on level-up, and chooses the bottom set from the PvP page, bWin and m_bBoast.
    /// </summary>
    void SetEffectItem()
    {
        int i = 0;

        m_RandomItem[0].SetActive( false );
        m_RandomItem[1].SetActive( true );
        // Grade text for the new level at index 4 replaces the stored grade name, on the honor or
        // normal text table.
        if (m_bHonor)
        {
            m_exp_grade.text = m_BpText.GetStringIndexWithKey( "usergrade_text1", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );
        }
        else
        {
            m_exp_grade.text = m_BpText.GetStringIndexWithKey( "EQUIP_BUY_LIMIT_0", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );
        }
        m_gage_effect.gameObject.SetActive( false );

        // On level-up the stored next bound is set to index 5 here. GageCallback reads and writes
        // the same field, so the relative order of the two calls changes what GageCallback
        // computes.
        if ( blevelUp > 0 )
        {
            if( m_bHonor )
            {
                m_exp_grade.text = m_BpText.GetStringIndexWithKey( "usergrade_text1", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
            }
            else
            {
                m_exp_grade.text = m_BpText.GetStringIndexWithKey( "EQUIP_BUY_LIMIT_0", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
            }
        }

        // PvP games always get set 3. The rematch label (i 2) grays the button when the packet
        // layer reports dummy data or the rematch sync has not arrived; Setting_SyncRePlay can
        // enable it later.
        if (Director.MenuDirector.GetInstance().m_nModeSelectPage > 0)
        {
            SettingBottomBtn(3);
            m_bChattingBoast = false;
            for (i = 0; i < 3; i++)
            {
                ObjectTools.findChild<UILabel>(m_BottomBtn[3], string.Format("txt{0}", i)).text = m_ResultPvPMode[i];

                if (i == 2)
                {
                    if (Network.CPacketProcessFunction.GetInstance().m_bDemyData || !m_bSyncRePlay)
                    {
                        PvPInviteButtonGray(true);
                    }
                }
            }
        }
        else if (bWin == true)
        {
            // 레이블 셋팅 순서 : 결과 출력문, 각 모드 경기 결과
            if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE ||
               GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
            {
                // Card or homerun battle wins with boasting allowed get set 2 and chat boasting;
                // without it they get set 1 with the win captions for nType.
                if (m_bBoast == true)
                {
                    SettingBottomBtn(2);
                    m_bChattingBoast = true;
                }
                else
                {
                    SettingBottomBtn(1);
                    for (i = 0; i < 2; i++)
                    {
                        ObjectTools.findChild<UILabel>(m_BottomBtn[1], string.Format("txt{0}", i)).text = m_ResultWin[nType, i];
                    }
                }
            }
            else
            {
                // Wins in other modes get set 1 with the win captions and no chat boasting.
                SettingBottomBtn(1);
                m_bChattingBoast = false;
                for (i = 0; i < 2; i++)
                {
                    ObjectTools.findChild<UILabel>(m_BottomBtn[1], string.Format("txt{0}", i)).text = m_ResultWin[nType, i];
                }
            }
        }
        else
        {
            // 레이블 셋팅 순서 : 결과 출력문, 각 모드 경기 결과
            SettingBottomBtn(0);
            // Losses get set 0 with three captions, the balloon text for nType, and no chat
            // boasting.
            m_bChattingBoast = false;
            for (i = 0; i < 3; i++)
            {
                ObjectTools.findChild<UILabel>(m_BottomBtn[0], string.Format("txt{0}", i)).text = m_ResultLose[nType, i];
            }

            ObjectTools.findChild<UILabel>(m_BottomBtn[0], "balloom").text = m_ResultLoseBalloom[nType];
        }
        
        // One-off popup, cleared first so it cannot repeat. It shows when the team league single
        // count or the homerun count equals 1, placing the cheer model under m_OpenPop with a
        // fixed offset and scale and a 180 degree turn about Y.
        if (bGoPopUp)
        {
            bGoPopUp = false;
            if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE
                && Data_Base.UserInfo.GetInstance().m_stUserInfo.nSingleCount == 1)
            {
                GameObject _TeamOpenPref = GameObject.Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_cheer/cheer_new"));
                _TeamOpenPref.transform.parent = m_OpenPop.transform;
                _TeamOpenPref.transform.localPosition = new Vector3(-220f, -367f, -100f);
                _TeamOpenPref.transform.localScale = new Vector3(130f, 130f, 130f);
                _TeamOpenPref.transform.localRotation = Quaternion.Euler(new Vector3(0, -180f, 0));
                m_OpenPop_text.text = m_BpText.GetStringWithKey("ui_single_rewardOk_text5");
                m_OpenPop.SetActive(true);
                Sound_Control.GetInstance().Play_Cheer(4107);
            }
            else if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE
            && Data_Base.UserInfo.GetInstance().m_stUserInfo.nHomerunCount == 1)
            {
                GameObject _TeamOpenPref = GameObject.Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_cheer/cheer_new"));
                _TeamOpenPref.transform.parent = m_OpenPop.transform;
                _TeamOpenPref.transform.localPosition = new Vector3(-220f, -367f, -100f);
                _TeamOpenPref.transform.localScale = new Vector3(130f, 130f, 130f);
                _TeamOpenPref.transform.localRotation = Quaternion.Euler(new Vector3(0, -180f, 0));
                m_OpenPop_text.text = m_BpText.GetStringWithKey("ui_single_rewardOk_text6");
                m_OpenPop.SetActive(true);
                Sound_Control.GetInstance().Play_Cheer(4107);
            }
        }
    }

    /// <summary>
    /// Activates only the set at nIndex and hides the rest; any index outside 0 to Length-1 hides
    /// every set.
    /// </summary>
    void SettingBottomBtn(int nIndex)
    {
        for(int i=0; i<m_BottomBtn.Length; i++)
        {
            if(i == nIndex)
            {
                m_BottomBtn[i].SetActive(true);
            }
            else
            {
                m_BottomBtn[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Advances the gauge after a pass. With blevelUp 1 it starts the second pass from zero for the
    /// new grade, moves the level and bounds in user info and sets blevelUp to 2. Otherwise it
    /// realigns the bounds with index 5 where needed and stores the final experience, level and
    /// grade name.
    /// </summary>
    public void GageCallback()
    {
        if ( blevelUp == 1 )
        {
            if( m_bHonor)
            {
                m_exp_grade.text = m_BpText.GetStringIndexWithKey( "usergrade_text1", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );
            }
            else
            {
                m_exp_grade.text = m_BpText.GetStringIndexWithKey( "EQUIP_BUY_LIMIT_0", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );
            }

            float fRightPercent = 0f;
            
            if ( m_bHonor )
            {
                // The new grade's percent uses the old next bound as its lower bound. Example: old
                // bound 300, total 350, index 5 at 600 gives 50*100/300 = 16 and an end x of
                // (int)(176*0.16) = 28.
                fRightPercent = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp) * 100 / (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp);
            }
            else
            {
                fRightPercent = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp) * 100 / (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp);
            }

            // The second pass always starts from an empty bar.
            int initPosition_x = 0;
            m_gage_End = (int) (176.0f * fRightPercent * 0.01f);

            // Numbers count from 0 to the experience above the old bound, over the new grade's
            // span.
            m_stratExp = 0;

            // m_endExp and m_curGradeMaxExp are computed before the bounds move, because both read
            // the old next bound.
            if ( m_bHonor )
            {
                m_endExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp;
                m_curGradeMaxExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp;

                // Shifts the grade window: the level becomes index 4, the old next bound becomes
                // the lower bound, and index 5 the new next bound.
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4];
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp;
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];

                //그냥 딱맞는경우 CurMax만 변경
                if (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
                {
                    // A total landing exactly on the new bound also raises the lower bound to it.
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
                }
            }
            else
            {
                // Normal-track counterpart: the same window shift on nLevel, nCurExpMax and
                // nBufNextExp, after the display values have read the old bound.
                m_endExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp;
                m_curGradeMaxExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5] - Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp;

                Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4];
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp;
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];

                //그냥 딱맞는경우 CurMax만 변경
                if (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
                {
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
                }
            }
            
            // Restarts the tween from x 0 with no delay and a 0.5 s duration; ResetToBeginning
            // before PlayForward makes it replay rather than stay at its end.
            m_exp_gage_Wid.localPosition = new Vector3(initPosition_x, 0f, 0f);
            m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().delay = 0;
            m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().from = new Vector3(initPosition_x, 0f, 0f);
            m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().to = new Vector3(m_gage_End, 0f, 0f);
            m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().duration = 0.5f;
            m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
            m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().PlayForward();

            m_exp_gage.width = initPosition_x;
            
            // Marks the second pass so the next call takes the finalize path.
            blevelUp = 2;

            // Level-up effect appears together with the second pass.
            m_levelUpEff.SetActive(true);
        }
        else
        {
            // Phase 2 moves the window only if the stored next bound still differs from index 5.
            if ( blevelUp == 2 )
            {
                if( m_bHonor )
                {
                    if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp != Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
                    {
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp;
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
                    }

                    //그냥 딱맞는경우 CurMax만 변경
                    if (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
                    {
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
                    }

                    m_exp_grade.text = m_BpText.GetStringIndexWithKey( "usergrade_text1", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );
                }
                else
                {
                    if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp != Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
                    {
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp;
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
                    }

                    //그냥 딱맞는경우 CurMax만 변경
                    if (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
                    {
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
                    }

                    
                    m_exp_grade.text = m_BpText.GetStringIndexWithKey( "EQUIP_BUY_LIMIT_0", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );
                }
            }

            // Final state for every phase other than 1, including the no-level-up case: the user's
            // experience, level and grade name are taken from the results.
            if( m_bHonor )
            {
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3];
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4];
                Data_Base.UserInfo.GetInstance().m_stUserInfo.strHonorGrade = m_BpText.GetStringIndexWithKey( "usergrade_text1", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );

                //그냥 딱맞는경우 CurMax만 변경
                if (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
                {
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
                }
            }
            else
            {
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nExp = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3];
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4];
                Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade = m_BpText.GetStringIndexWithKey( "EQUIP_BUY_LIMIT_0", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4] );

                //그냥 딱맞는경우 CurMax만 변경
                if (Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[3] == Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5])
                {
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[5];
                }
            }
            // Gauge has settled, so the tip glow is switched off.
            m_gage_effect.gameObject.SetActive( false );
        }
    }

    public void Update()
    {
        // The tween factor from 0 to 1 drives the numbers, and the tween's x position drives the
        // bar.
        float tweenPosition = m_exp_gage_Wid.gameObject.GetComponent<TweenPosition>().tweenFactor;
        float gage_point = m_exp_gage_Wid.localPosition.x;
        // Example: start 170, end 200, factor 0.5 gives 185, and with a divisor of 200 the text
        // reads (int)(185*100/200) = 92%.
        m_exp_percent.text = string.Format("{0}%",(int)(((m_stratExp + ((m_endExp - (float)m_stratExp) * tweenPosition)) * 100.0f) / m_curGradeMaxExp));
        m_exp_gage.width = (int)gage_point;
        // Glow sits 4 px inside the bar end.
        m_gage_effect.localPosition = new Vector3(m_exp_gage.width - 4, 0, 0);

        if ( m_bHonor )
        {
            // The label's right side is the stored span of the current grade, clamped at 0 when
            // the bounds are inverted.
            int MaxExp = Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorBufNextExp - Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorCurExpMax;
            if(MaxExp <= 0)
                MaxExp = 0;

            m_exp_lebal.text = string.Format( "{0} / {1}", (int)(m_stratExp + ((m_endExp - (float)m_stratExp) * tweenPosition)) , MaxExp);
        }
        else
        {
            int MaxExp = Data_Base.UserInfo.GetInstance().m_stUserInfo.nBufNextExp - Data_Base.UserInfo.GetInstance().m_stUserInfo.nCurExpMax;
            if(MaxExp <= 0)
                MaxExp = 0;
            m_exp_lebal.text = string.Format( "{0} / {1}", (int)(m_stratExp + ((m_endExp - (float)m_stratExp) * tweenPosition)), MaxExp );
        }

        // Point counter: after more than 0.1 s, m_nStart steps one toward m_nTotal in the
        // direction of m_nGet. The timer resets only on a step, so once the target is reached
        // nothing changes. Example: 1000 to 1020 takes 20 steps, at least 2 s.
        m_fTime+= Time.deltaTime;
        if( m_fTime > 0.1f )
        {
            if( m_nGet < 0 )
            {
                if( m_nTotal < m_nStart )
                {
                    m_nStart = m_nStart - 1;
                    m_point_text.text = m_nStart.ToString();
                    m_fTime = 0f;
                }
            }
            else if( m_nGet > 0 )
            {
                if( m_nTotal > m_nStart )
                {
                    m_nStart = m_nStart + 1;
                    m_point_text.text = m_nStart.ToString();
                    m_fTime = 0f;
                }
            }
        }
		
		//다시하기 체크
		if( m_PopupPvpReplay.activeSelf )
		{
			// Rematch countdown while its popup is open: once per second the count drops and the
			// text refreshes; at 0 a notice shows and the wait is cancelled. Starting from 60, the
			// cancel fires about 61 s after the popup opens.
			m_fReplayTime += Time.deltaTime;
			if( m_fReplayTime >= 1.0f )
			{
				m_fReplayTime = 0f;
				if( m_ReplayCount <= 0 )
				{
					string _title	= BpTextResourceManager.GetInstance().GetStringWithKey( "User_UpGrade_label1" );
					string _content = BpTextResourceManager.GetInstance().GetStringWithKey( "Invite_Popup_text14" );
					PopupBox.GetInstance().SetPopupBox_TextUp( ePopup_TextUp._Ok, _title, _content );
					
					// Cancelling also grays the rematch button and closes the game socket.
					CallBack_RePlayCancel();
				}
				else
				{
					m_ReplayCount--;
					Reflash_PvPRePlay();
				}
			}
		}
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    //----------------------------------- 보  드 -------------------------------------//
    public void Click_NextStep()
    {
        // Leaves the result screen for the next menu: clears the league save flag, hides the
        // panel, marks card battles as in-game battle, and sets the result mode (3 card battle, 2
        // homerun battle, 7 PvP team league, 1 with single state 2 otherwise).
        Network_Web.Net_Data.GetInstance().m_bLeagueSaveFlag = false;
        Hide_RewardOK();
        if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
        {
            Director.MenuDirector.GetInstance().m_bInGameBattle = true;
        }
        else
        {
            Director.MenuDirector.GetInstance().m_bInGameBattle = false;
        }

        if( GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
        {
            Director.MenuDirector.GetInstance().m_nResultMode = 3;
            Util.Utility.GetInstance().Next_MenuMain();
        }
        else if( GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE )
        {
            // Offline homerun battles in challenge mode stay in the homerun flow by switching its
            // state instead of going to the main menu.
            if( Director.MenuDirector.GetInstance().m_networkGame == 0 && Director.MenuDirector.GetInstance().m_bChallengeMode)
            {
                GameManager.HRBattleManager.GetInstance().ChangeState(EnumList.HR_STATE.HR_STATE_CHALLENGE);
            }
            else
            {
                Director.MenuDirector.GetInstance().m_nResultMode = 2;
                Util.Utility.GetInstance().Next_MenuMain();
            }
        }
        else if( GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.PVPTEAMLEAGUE )
        {
            Director.MenuDirector.GetInstance().m_nResultMode = 7;
            Util.Utility.GetInstance().Next_MenuMain();
        }
        else
        {
            Director.MenuDirector.GetInstance().m_nResultMode = 1;
            Director.MenuDirector.GetInstance().m_nSingleState = 2;
            Util.Utility.GetInstance().Next_MenuMain();
        }

        // Runs on every path, the challenge branch included, to lift the game's PvP invite block.
        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.GAME);
    }

    /// <summary>
    /// Moves on to the next mode for the same count-of-1 cases that SetEffectItem's popup uses:
    /// team league goes to the homerun view with result 2, homerun battle to the battle view with
    /// result 3. Other cases do nothing.
    /// </summary>
    public void CallBackGo()
    {
        if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE 
            && Data_Base.UserInfo.GetInstance().m_stUserInfo.nSingleCount == 1)
        {
            UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.HOMERUN;
            Director.MenuDirector.GetInstance().m_nResultMode = 2;
            Util.Utility.GetInstance().Next_MenuMain();
        }
        else if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE
            && Data_Base.UserInfo.GetInstance().m_stUserInfo.nHomerunCount == 1)
        {
            UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.BATTLE;
            Director.MenuDirector.GetInstance().m_nResultMode = 3;
            Util.Utility.GetInstance().Next_MenuMain();
        }
    }

    /// <summary>
    /// Closes the popup without any navigation.
    /// </summary>
    public void CallBackClose()
    {
        m_OpenPop.SetActive(false);
    }

    /// <summary>
    /// Resets bWin and nType, then fills the reward panel for the current view mode. Modes not
    /// listed leave bWin false and nType 0, so SetEffectItem shows the loss set.
    /// </summary>
    public void Addreward()
    {
        bWin = false;
        nType = 0;   // 경기 모드 종류

        switch (UIManager.ViewManager.GetInstance().m_eViewMode)
        {
            case UIManager.eMANU.LOBBY:
            case UIManager.eMANU.SINGLE:
                SingleSeasonAddReward();
            	break;
                
            case UIManager.eMANU.NEW_SEASON_BATTLE:
                BattleSeasonAddReward();
                break;

            case UIManager.eMANU.HOMERUN:
                SingleHomerunAddReward();
                break;

            case UIManager.eMANU.HOMERUN_BATTLE:
            case UIManager.eMANU.NEW_HOMERUN_BATTLE:
                BattleHomerunAddReward();
                break;

            case UIManager.eMANU.BATTLE:
                BattleModeAddReward();
                break;
                
        }		
    }

    // 시즌 리그.
    void SingleSeasonAddReward()
    {
        // Season league layout: league image and numeral, grade line, six scaled rows for result,
        // home or away, difficulty, run margin, season year and an optional row, and a total that
        // adds the scaled bonus.
        m_RewardTitleLabel.text = m_BpText.GetStringWithKey("mode_reward_text1");
        m_leaguetexture.gameObject.SetActive(true);
        m_TeamSprite.gameObject.SetActive(false);

        // The grade indexes m_Battleleague directly, so battle_grade must lie in 0 to 12.
        m_leaguetexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + m_Battleleague[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade]);
        //리그 숫자 UI
        //받아오는 String에 마지막 글자수를 가져와서 수를 조절(리그 표시 UI)
        char lastLetter = m_Battleleague[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade][m_Battleleague[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade].Length - 1];
        // The tier letter picks the numeral prefix and the grade's place in its tier the number.
        // Example: grade 5 is Battle_2, so the texture is ui_s_ plus 1 + 4 % 3, ui_s_2. Grade 0
        // ends in e, matches no case and leaves the numeral texture unchanged.
        switch (lastLetter)
        {
            case '1': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_b_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3))); break;
            case '2': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_s_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3)));  break;
            case '3': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_g_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3))); break;
            case '4': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_w_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3))); break;
        }
        m_leaguelable.text = string.Format("{0} {1}", m_BpText.GetStringWithKey("TeamInfoPopup_text6"), m_GradeName2[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade].ToString());

        // 시즌모드 골드, 경험치 출력 양(예. +100) 레이블 출력 
        m_gold.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[11]);
        m_Ex.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[12]);

        nType = 0;  // 시즌모드라서 nType = 0;

        // Win compares the runs of side 0 and side 1; a tie is not a win.
        if (GameManager.MatchManager.GetInstance().Match_Get_Score(0, (int)EnumList.Info.iRUN) > GameManager.MatchManager.GetInstance().Match_Get_Score(1, (int)EnumList.Info.iRUN))
        {
            bWin = true;
        }

        // 시즌 모드 하단 3개의 샐러리 획득 사항을 표시 ( etc. 팀승리, 동점( 무승부 ), 도움 )
        int getScoreResult   = int.Parse(Network_Web.Net_Data.GetInstance().m_sendparam[4]) - int.Parse(Network_Web.Net_Data.GetInstance().m_sendparam[5]);
        string textResult    = string.Empty;
        string getPointResult = string.Empty;

        //보너스 적용 샐러리
        int maxw = Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[6];

        // The percent is index 8 divided by 1000 and never below 100. Example: 150000 gives 150,
        // so a row of 7 becomes 7*150/100 = 10 with integer division; 50000 gives 50, raised to
        // 100, leaving rows unchanged.
        int percent = Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[8] / 1000;

        if (percent < 100)
        {
            percent = 100;//퍼센트 1보다 작으면 0으로 나옴 
        }

        // Only indices 0 to 5 become rows; index 6 is the separate bonus held in maxw.
        int[] pointsum = new int[6];
        for (int i = 0; i < pointsum.Length; i++)
        {
            pointsum[i] = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[i] * percent) / 100;
        }
        // The bonus salary is scaled by the same percent as the rows. Example: with 150%, maxw
        // grows by half.
        maxw = maxw * percent / 100;

        // 시즌모드 1 번째 득점에 대한 승리,무승부,패배 텍스트 셋팅
        if (getScoreResult > 0)
        {
            textResult     = m_BpText.GetStringWithKey("RecordRankPage_label41");
            getPointResult = m_BpText.GetStringWithKey("single_RewardOk_text_04", getScoreResult);
        }
        else if(getScoreResult == 0)
        {
            textResult     = m_BpText.GetStringWithKey("RecordRankPage_label42");
            getPointResult = m_BpText.GetStringWithKey("single_RewardOk_text_28");
        }
        else
        {
            getPointResult = m_BpText.GetStringWithKey("single_RewardOk_text_28");
            // On a loss the score difference is negated to a positive value, and the caption uses
            // the fixed key 28.
            getScoreResult *= -1;
            textResult     = m_BpText.GetStringWithKey("RecordRankPage_label43");
        }

        // 리그 타입 체크 및 스테이지별 난이도 스트링 변환
        int scheduleAwayhome = int.Parse(Network_Web.Net_Data.GetInstance().m_sendparam[2]);  // 홈 원정 체크    ( 1 : 원정, 0 : 홈 경기)
        string awayhome = string.Empty;                                                       // ui에 적용될 홈 경기 텍스트
        // Index 2 of m_sendparam: 0 picks the home text, any other value the away text.
        if (scheduleAwayhome == 0)
        {
            awayhome = m_BpText.GetStringWithKey("SingleModePage_text6_1");
        }
        else
        {
            awayhome = m_BpText.GetStringWithKey("SingleModePage_text6_2");
        }

        string stageype = string.Empty;
        // Difficulty 0, 1 and every other value map to three stage captions.
        if (Data_Base.PennantData.GetInstance().m_stSchedule.difficulty == 0)
        {
            stageype = m_BpText.GetStringWithKey("Challenge_StageInfo16");
        }
        else if (Data_Base.PennantData.GetInstance().m_stSchedule.difficulty == 1)
        {
            stageype = m_BpText.GetStringWithKey("Challenge_StageInfo15");
        }
        else
        {
            stageype = m_BpText.GetStringWithKey("Challenge_StageInfo14");
        }

        // Row 0 combines m_sendparam[1] with the win, draw or loss text.
        m_rewardTxt[0].text = m_BpText.GetStringWithKey("single_RewardOk_text_01", Network_Web.Net_Data.GetInstance().m_sendparam[1], textResult);
        m_rewardPoint[0].text = pointsum[0].ToString();

        m_rewardTxt[1].text = m_BpText.GetStringWithKey("single_RewardOk_text_02", awayhome);
        m_rewardPoint[1].text = pointsum[1].ToString();

        m_rewardTxt[2].text = m_BpText.GetStringWithKey("single_RewardOk_text_03", stageype);
        m_rewardPoint[2].text = pointsum[2].ToString();

        m_rewardTxt[3].text = getPointResult;
        m_rewardPoint[3].text = pointsum[3].ToString();

        m_rewardTxt[4].text = m_BpText.GetStringWithKey("single_RewardOk_text_05", Data_Base.PennantData.GetInstance().m_stSchedule.myYear);
        m_rewardPoint[4].text = pointsum[4].ToString();

        // Row 5 shows only for a non-zero single mode type; otherwise the row, its icon and its
        // background are hidden.
        if( Data_Base.PennantData.GetInstance().m_stSchedule.singleModeType != 0 )
        {
            m_rewardTxt[5].text = m_BpText.GetStringWithKey("single_RewardOk_text_06");
            m_rewardPoint[5].text = string.Format("{0}", pointsum[5].ToString());
        }
        else
        {
            m_rewardTxt[5].gameObject.SetActive(false);
            m_rewardPoint[5].gameObject.SetActive(false);

            m_GoldIcon[5].SetActive( false );
            m_TextBg[5].SetActive( false );
        }

        m_rewardTxt[6].text = m_BpText.GetStringWithKey("single_RewardOk_text_07");
        // Airship row, the parent of row 7, is hidden in this layout.
        m_rewardTxt[7].transform.parent.gameObject.SetActive(false);

        // The total sums all six scaled values plus the scaled bonus, including the value behind a
        // hidden row 5.
        int tatalPoint = 0;
        for (int i = 0; i < pointsum.Length; i++)
        {
            tatalPoint += pointsum[i];

        }
        tatalPoint = tatalPoint + maxw;
        m_rewardPoint[6].text = string.Format("{0}", tatalPoint.ToString());
    }

    // 배틀 리그.
    void BattleSeasonAddReward()
    {
        // Battle season layout: the same league image, scaling and result rows as the season
        // league, but row 2 shows the league grade name instead of difficulty and rows 4 and 5 are
        // hidden.
        m_RewardTitleLabel.text = m_BpText.GetStringWithKey("mode_reward_text4");
        m_leaguetexture.gameObject.SetActive(true);
        m_TeamSprite.gameObject.SetActive(false);

        m_leaguetexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + m_Battleleague[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade]);
        char lastLetter = m_Battleleague[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade][m_Battleleague[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade].Length - 1];
        switch (lastLetter)
        {
            case '1': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_b_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3))); break;
            case '2': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_s_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3))); break;
            case '3': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_g_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3))); break;
            case '4': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_w_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade - 1) % 3))); break;
        }

        m_leaguelable.text = string.Format("{0} {1}", m_BpText.GetStringWithKey("TeamInfoPopup_text6"), m_GradeName2[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade].ToString());

        // 배틀모드 리그 골드, 경험치 출력 양(예. +100) 레이블 출력 
        m_gold.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[11]);
        m_Ex.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[12]);

        nType = 0;  // 시즌모드라서 nType = 0;

        if (GameManager.MatchManager.GetInstance().Match_Get_Score(0, (int)EnumList.Info.iRUN) > GameManager.MatchManager.GetInstance().Match_Get_Score(1, (int)EnumList.Info.iRUN))
        {
            bWin = true;
        }

        // 시즌리그 하단 3개의 샐러리 획득 사항을 표시 ( etc. 팀승리, 동점( 무승부 ), 도움 )
        int getScoreResult = int.Parse(Network_Web.Net_Data.GetInstance().m_sendparam[4]) - int.Parse(Network_Web.Net_Data.GetInstance().m_sendparam[5]);
        string textResult = string.Empty;
        string getPointResult = string.Empty;

        //보너스 적용 샐러리
        int maxw = Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[6];

        // Same percent rule as the season league: index 8 over 1000, raised to at least 100.
        int percent = Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[8] / 1000;

        if (percent < 100)
        {
            percent = 100;//퍼센트 1보다 작으면 0으로 나옴
        }

        int[] pointsum = new int[6];
        for (int i = 0; i < pointsum.Length; i++)
        {
            pointsum[i] = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[i] * percent) / 100;
        }
        maxw = maxw * percent / 100;

        // 득점에 대한 승리,무승부,패배 텍스트 셋팅
        if (getScoreResult > 0)
        {
            textResult = m_BpText.GetStringWithKey("RecordRankPage_label41");
            getPointResult = m_BpText.GetStringWithKey("single_RewardOk_text_04", getScoreResult);
        }
        else if (getScoreResult == 0)
        {
            textResult = m_BpText.GetStringWithKey("RecordRankPage_label42");
            getPointResult = m_BpText.GetStringWithKey("single_RewardOk_text_28");
        }
        else
        {
            getPointResult = m_BpText.GetStringWithKey("single_RewardOk_text_28");
            getScoreResult *= -1;
            textResult = m_BpText.GetStringWithKey("RecordRankPage_label43");
        }

        // 리그 타입 체크
        int scheduleAwayhome = int.Parse(Network_Web.Net_Data.GetInstance().m_sendparam[2]);  // 홈 원정 체크    ( 1 : 원정, 0 : 홈 경기)
        string awayhome = string.Empty;                                                       // ui에 적용될 홈 경기 텍스트
        if (scheduleAwayhome == 0)
        {
            awayhome = m_BpText.GetStringWithKey("SingleModePage_text6_1");
        }
        else
        {
            awayhome = m_BpText.GetStringWithKey("SingleModePage_text6_2");
        }

        m_rewardTxt[0].text   = m_BpText.GetStringWithKey("single_RewardOk_text_01", Network_Web.Net_Data.GetInstance().m_sendparam[1], textResult);
        m_rewardPoint[0].text = pointsum[0].ToString();

        m_rewardTxt[1].text   = m_BpText.GetStringWithKey("single_RewardOk_text_02", awayhome);
        m_rewardPoint[1].text = pointsum[1].ToString();

        // 난이도는 이제 리그가 생기므로 그에 대한 내용으로 변경
        m_rewardTxt[2].text   = m_BpText.GetStringWithKey("single_RewardOk_text_03", m_GradeName2[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade].ToString());
        m_rewardPoint[2].text = pointsum[2].ToString();

        m_rewardTxt[3].text   = getPointResult;
        m_rewardPoint[3].text = pointsum[3].ToString();

        // Rows 4 and 5 are hidden with their icons and backgrounds; the total below still sums all
        // six scaled values plus the bonus.
        m_rewardTxt[4].gameObject.SetActive(false);
        m_rewardPoint[4].gameObject.SetActive(false);
        m_GoldIcon[4].SetActive(false);
        m_TextBg[4].SetActive(false);

        m_rewardTxt[5].gameObject.SetActive( false );
        m_rewardPoint[5].gameObject.SetActive( false );

        m_GoldIcon[5].SetActive( false );
        m_TextBg[5].SetActive( false );

        m_rewardTxt[6].text = m_BpText.GetStringWithKey("single_RewardOk_text_07");

        m_rewardTxt[7].transform.parent.gameObject.SetActive(false);

        int tatalPoint = 0;
        for (int i = 0; i < pointsum.Length; i++)
        {
            tatalPoint += pointsum[i];

        }
        tatalPoint = tatalPoint + maxw;
        m_rewardPoint[6].text = string.Format("{0}", tatalPoint.ToString());
    }

    // 시즌 홈런.
    void SingleHomerunAddReward()
    {
        // Homerun layout: team logo, year and game line, six judgment rows, an airship row, and a
        // total adding the scaled bonus at index 6 and airship points at index 10.
        m_RewardTitleLabel.text = m_BpText.GetStringWithKey("mode_reward_text3");
        m_TeamSprite.gameObject.SetActive(true);
        m_leaguetexture.gameObject.SetActive(false);        

        m_TeamSprite.mainTexture = CB_Util.GetInstance().Get_UITeamLogoTexture(Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx);

        m_leaguelable.text = string.Format ("{0} {1}", m_BpText.GetStringWithKey("SingleModePage_text0",Data_Base.PennantData.GetInstance().m_stSchedule.myYear),m_BpText.GetStringWithKey("ScheduleItem_text0",Util.Utility.G_GetInt(Data_Base.PennantData.GetInstance().m_stSchedule.game)));

        // 홈런리그 리그 골드, 경험치 출력 양(예. +100) 레이블 출력 
        m_gold.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[11]);
        m_Ex.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[12]);

        nType = 1;

        // Win means the current homerun score beats the stored homerun score; only then, and only
        // with login state 0, is the score submitted to the leaderboard.
        if (GameManager.HRBattleManager.GetInstance().hrScore.GetNowScore() > Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.score)
        {
            bWin = true;

            if ( Director.MenuDirector.GetInstance().m_eGoogleLoginState == 0 )
            {
                BpGooglePlayService.BpGooglePlayServiceManager.GetInstance().Leaderboard_SubmitScore( "LEADERBOARD_ID_PLACEHOLDER", GameManager.HRBattleManager.GetInstance().hrScore.GetNowScore() );
            }
        }

        // Judgment counts 2, 3 and 4 are added together for row 4.
        int Number = 0;
        Number += GameManager.HRBattleManager.GetInstance().iJudgmentCount[2];
        Number += GameManager.HRBattleManager.GetInstance().iJudgmentCount[3];
        Number += GameManager.HRBattleManager.GetInstance().iJudgmentCount[4];

        // Same percent rule: index 8 over 1000, raised to at least 100.
        int percent = Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[8] / 1000;
        if (percent < 100)
        {
            percent = 100;//퍼센트 1보다 작으면 0으로 나옴 
        }
        int[] pointsum = new int[6];
        for (int i = 0; i < pointsum.Length; i++)
        {
            pointsum[i] = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[i] * percent) / 100;
        }

        m_rewardTxt[0].text = m_BpText.GetStringWithKey("single_RewardOk_text_08", GameManager.HRBattleManager.GetInstance().iJudgment[0]);
        m_rewardPoint[0].text = pointsum[0].ToString();

        m_rewardTxt[1].text = m_BpText.GetStringWithKey("single_RewardOk_text_09", GameManager.HRBattleManager.GetInstance().iJudgment[1]);
        // Rows and point slots do not line up one to one: row 1 shows pointsum[5], and rows 2 to 5
        // show pointsum[1] to pointsum[4].
        m_rewardPoint[1].text = pointsum[5].ToString();

        m_rewardTxt[2].text = m_BpText.GetStringWithKey("single_RewardOk_text_10", GameManager.HRBattleManager.GetInstance().iJudgmentCount[0]);
        m_rewardPoint[2].text = pointsum[1].ToString();

        m_rewardTxt[3].text = m_BpText.GetStringWithKey("single_RewardOk_text_11", GameManager.HRBattleManager.GetInstance().iJudgmentCount[1]);
        m_rewardPoint[3].text = pointsum[2].ToString();

        m_rewardTxt[4].text = m_BpText.GetStringWithKey("single_RewardOk_text_12", Number);
        m_rewardPoint[4].text = pointsum[3].ToString();

        m_rewardTxt[5].text = m_BpText.GetStringWithKey("single_RewardOk_text_16", GameManager.HRBattleManager.GetInstance().iJudgmentCount[9]); //플라이 비행기
        m_rewardPoint[5].text = pointsum[4].ToString(); 

        m_rewardTxt[6].text = m_BpText.GetStringWithKey("single_RewardOk_text_07");
        m_rewardTxt[7].text = m_BpText.GetStringWithKey("single_RewardOk_text_airship", HRBattleOnline_Game.GetInstance().airshipHitCount); 

        int tatalPoint = 0;
        for (int i = 0; i < pointsum.Length; i++)
        {
            tatalPoint += pointsum[i];
        }
        // Airship points use the same percent. Example: 40 at 150 % gives 60, shown in row 7 and
        // added to the total.
        int airshipPoint = Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[10] * percent / 100;
        tatalPoint = tatalPoint + (Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[6] * percent / 100) + airshipPoint;
        
        m_rewardPoint[6].text = string.Format("{0}", tatalPoint.ToString());
        m_rewardPoint[7].text = airshipPoint.ToString(); 

        // The airship row is shown only by the two homerun layouts.
        m_rewardTxt[7].transform.parent.gameObject.SetActive(true); 
    }

    // 배틀 홈런.
    void BattleHomerunAddReward()
    {
        // Homerun battle layout: the same rows and totals as the homerun layout, with the user's
        // grade as the line text, nType 2, and a win when side 0's battle score beats side 1's.
        m_RewardTitleLabel.text = m_BpText.GetStringWithKey("mode_reward_text3");
        m_TeamSprite.gameObject.SetActive(true);
        m_leaguetexture.gameObject.SetActive(false);

        m_TeamSprite.mainTexture = CB_Util.GetInstance().Get_UITeamLogoTexture(Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx);
        m_leaguelable.text = string.Format ("{0}",Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade);

        // 홈런배틀 리그 골드, 경험치 출력 양(예. +100) 레이블 출력 
        m_gold.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[11]);
        m_Ex.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[12]);

        nType = 2;

        if (GameManager.HRBattleManager.GetInstance().Get_BattleScore(0) > GameManager.HRBattleManager.GetInstance().Get_BattleScore(1))
        {
            bWin = true;
        }

        int Number = 0;
        Number += GameManager.HRBattleManager.GetInstance().iJudgmentCount[2];
        Number += GameManager.HRBattleManager.GetInstance().iJudgmentCount[3];
        Number += GameManager.HRBattleManager.GetInstance().iJudgmentCount[4];

        int percent = Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[8] / 1000;
        if (percent < 100)
        {
            percent = 100;//퍼센트 1보다 작으면 0으로 나옴 
        }
        int[] pointsum = new int[6];
        for (int i = 0; i < pointsum.Length; i++)
        {
            pointsum[i] = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[i] * percent) / 100;
        }
       

        m_rewardTxt[0].text = m_BpText.GetStringWithKey("single_RewardOk_text_08", GameManager.HRBattleManager.GetInstance().iJudgment[0]);
        m_rewardPoint[0].text = pointsum[0].ToString();

        m_rewardTxt[1].text = m_BpText.GetStringWithKey("single_RewardOk_text_09", GameManager.HRBattleManager.GetInstance().iJudgment[1]);
        m_rewardPoint[1].text = pointsum[5].ToString();

        m_rewardTxt[2].text = m_BpText.GetStringWithKey("single_RewardOk_text_10", GameManager.HRBattleManager.GetInstance().iJudgmentCount[0]);
        m_rewardPoint[2].text = pointsum[1].ToString();

        m_rewardTxt[3].text = m_BpText.GetStringWithKey("single_RewardOk_text_11", GameManager.HRBattleManager.GetInstance().iJudgmentCount[1]);
        m_rewardPoint[3].text = pointsum[2].ToString();

        m_rewardTxt[4].text = m_BpText.GetStringWithKey("single_RewardOk_text_12", Number);
        m_rewardPoint[4].text = pointsum[3].ToString();

        m_rewardTxt[5].text = m_BpText.GetStringWithKey("single_RewardOk_text_16", GameManager.HRBattleManager.GetInstance().iJudgmentCount[9]); //플라이 비행기
        m_rewardPoint[5].text = pointsum[4].ToString(); 

        m_rewardTxt[6].text = m_BpText.GetStringWithKey("single_RewardOk_text_07");
        m_rewardTxt[7].text = m_BpText.GetStringWithKey("single_RewardOk_text_airship", HRBattleOnline_Game.GetInstance().airshipHitCount); 

        int tatalPoint = 0;
        for (int i = 0; i < pointsum.Length; i++)
        {
            tatalPoint += pointsum[i];
        }
        int airshipPoint = Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[10] * percent / 100;
        tatalPoint = tatalPoint + (Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[6] * percent / 100) + airshipPoint;
        m_rewardPoint[6].text = string.Format("{0}", tatalPoint.ToString());
        m_rewardPoint[7].text = airshipPoint.ToString(); 

        m_rewardTxt[7].transform.parent.gameObject.SetActive(true); 

        // Achievement progress gets the full total, bonus and airship points included.
        AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_EARN_GOLD, tatalPoint); 
    }

    // 배틀 승부.
    void BattleModeAddReward()
    {
        // Battle mode layout: league image by hr_single_grade, four scaled rows, nType 3, and rows
        // 4, 5 and 7 hidden.
        m_RewardTitleLabel.text = m_BpText.GetStringWithKey("mode_reward_text2");
        m_TeamSprite.gameObject.SetActive(false);
        m_leaguetexture.gameObject.SetActive(true);

        // Uses the homerun league names with hr_single_grade, so that grade must lie in 0 to 12.
        m_leaguetexture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + m_Homerueleague[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade]);
        char lastLetter = m_Homerueleague[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade][m_Homerueleague[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade].Length - 1];
        switch (lastLetter)
        {
            case '1': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_b_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade - 1) % 3))); break;
            case '2': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_s_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade - 1) % 3)));  break;
            case '3': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_g_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade - 1) % 3))); break;
            case '4': m_leaguetexture_num.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture("c_image/" + "ui_w_" + (1 + ((Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade - 1) % 3))); break;
        }

        m_leaguelable.text = string.Format("{0} {1}", m_BpText.GetStringWithKey("TeamInfoPopup_text4"), m_GradeName2[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade].ToString());

        // 홈런배틀 승부 골드, 경험치 출력 양(예. +100) 레이블 출력 
        m_gold.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[11]);
        m_Ex.text = string.Format("+{0}", Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[12]);

        nType = 3;

        int myTotal = GameManager.MatchManager.GetInstance().Match_Get_Score(0, (int)EnumList.Info.iRUN);
        int OtherTotal = GameManager.MatchManager.GetInstance().Match_Get_Score(1, (int)EnumList.Info.iRUN);

        if (myTotal > OtherTotal)
        {
            bWin = true;
        }

        m_rewardTxt[6].text = m_BpText.GetStringWithKey("single_RewardOk_text_07");
        m_rewardTxt[4].gameObject.SetActive(false);
        m_rewardTxt[5].gameObject.SetActive(false);

        m_rewardPoint[4].gameObject.SetActive(false);
        m_rewardPoint[5].gameObject.SetActive(false);

        m_GoldIcon[4].SetActive(false);
        m_GoldIcon[5].SetActive(false);

        m_TextBg[4].SetActive(false);
        m_TextBg[5].SetActive(false);

        m_rewardTxt[7].transform.parent.gameObject.SetActive(false);

        // Counts entries 1 to 5 of m_sendparam that equal 1, for the row 2 caption.
        int nPlayerNumber = 0;
        for( int i = 1; i < 6; i++ )
        {
            if( System.Convert.ToInt32( Network_Web.Net_Data.GetInstance().m_sendparam[i] ) == 1)
            {
                nPlayerNumber++;
            }
        }

        // The result text compares entries 6 and 7 of m_sendparam, not the runs: higher, equal or
        // lower.
        int myLevel = System.Convert.ToInt32( Network_Web.Net_Data.GetInstance().m_sendparam[6] );
        int otherLevel = System.Convert.ToInt32( Network_Web.Net_Data.GetInstance().m_sendparam[7] );

        string textResult = string.Empty;

        if( myLevel > otherLevel )
        {
            textResult = m_BpText.GetStringWithKey( "RecordRankPage_label41" );
        }
        else if( myLevel == otherLevel )
        {
            textResult = m_BpText.GetStringWithKey( "RecordRankPage_label42" );
        }
        else
        {
            textResult = m_BpText.GetStringWithKey( "RecordRankPage_label43" );
        }

        // This layout takes the percent from index 6 and the bonus from index 4, where the others
        // use 8 and 6.
        int percent = Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[6] / 1000;
        if (percent < 100)
        {
            percent = 100;//퍼센트 1보다 작으면 0으로 나옴 
        }
        int[] pointsum = new int[4];
        for (int i = 0; i < pointsum.Length; i++)
        {
            pointsum[i] = (Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[i] * percent) / 100;
        }


        m_rewardTxt[0].text = m_BpText.GetStringWithKey( "single_RewardOk_text_13", textResult );
        m_rewardPoint[0].text = pointsum[0].ToString();

        m_rewardTxt[1].text = m_BpText.GetStringWithKey( "single_RewardOk_text_15" );
        m_rewardPoint[1].text = pointsum[1].ToString();

        m_rewardTxt[2].text = m_BpText.GetStringWithKey("single_RewardOk_text_14", nPlayerNumber);
        m_rewardPoint[2].text = pointsum[2].ToString();

        // Row 3 shows the current win streak from Net_Data.
        m_rewardTxt[3].text = m_BpText.GetStringWithKey( "single_RewardOk_text_17", Network_Web.Net_Data.GetInstance().m_NetCB_nMyContinueWin );
        m_rewardPoint[3].text = pointsum[3].ToString();

        m_rewardTxt[7].transform.parent.gameObject.SetActive( false );

        int tatalPoint = 0;
        for (int i=0; i<pointsum.Length; ++i)
        {
            tatalPoint += pointsum[i];
        }
        tatalPoint = tatalPoint + (Network_Web.Net_Data.GetInstance().m_nGameEndRewardPoint[4] * percent / 100);
        // The total is passed through ChangeStringCommaFormat here, unlike the other layouts.
        m_rewardPoint[6].text = string.Format("{0}", Util.Utility.ChangeStringCommaFormat( tatalPoint.ToString() ) );
    }

    /// <summary>
    /// Win-screen button. In team league, games 6, 12 and so on up to 48 return to the single mode
    /// through CallBackWinBtn1; every other case goes to the lobby with result 0 and leaves and
    /// closes the game socket if it is open.
    /// </summary>
    public void CallBackWinBtn0()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE)
        {
            //리그종료시 SingleMode다시시작
            if( Util.Utility.G_GetInt( Data_Base.PennantData.GetInstance().m_stSchedule.game ) == 6 ||
                Util.Utility.G_GetInt( Data_Base.PennantData.GetInstance().m_stSchedule.game ) == 12 ||
                Util.Utility.G_GetInt( Data_Base.PennantData.GetInstance().m_stSchedule.game ) == 18 ||
                Util.Utility.G_GetInt( Data_Base.PennantData.GetInstance().m_stSchedule.game ) == 24 ||
                Util.Utility.G_GetInt( Data_Base.PennantData.GetInstance().m_stSchedule.game ) == 30 ||
                Util.Utility.G_GetInt( Data_Base.PennantData.GetInstance().m_stSchedule.game ) == 36 ||
                Util.Utility.G_GetInt( Data_Base.PennantData.GetInstance().m_stSchedule.game ) == 42 ||
                Util.Utility.G_GetInt( Data_Base.PennantData.GetInstance().m_stSchedule.game ) == 48 )
            {
                UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.SINGLE;
                Director.MenuDirector.GetInstance().m_nResultMode = 1;
                // CallBackWinBtn1 runs Click_NextStep, which for team league sets result 1 and
                // single state 2, and then leaves the battle socket.
                CallBackWinBtn1();
            }
            else
            {
                if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
                {
                    Director.MenuDirector.GetInstance().m_bInGameBattle = true;
                }
                else
                {
                    Director.MenuDirector.GetInstance().m_bInGameBattle = false;
                }
                UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
                Director.MenuDirector.GetInstance().m_nResultMode = 0;
                Util.Utility.GetInstance().Next_MenuMain();
                    
                // The leave packet goes out before the disconnect, while the socket is still open.
                if( CNetworkManager.GetInstance().IsConnect( Network.E_SOCKETTYPE.GAME ) )
                {
                    CNetworkManager.GetInstance().m_netsend.Send_Battle( Network.E_TCPPACKET.COMM_CS_BATTLELEAVE );
                    CNetworkManager.GetInstance().Disconnect( Network.E_SOCKETTYPE.GAME );
                }
            }
        }
        else
        {
            if(GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
            {
                Director.MenuDirector.GetInstance().m_bInGameBattle = true;
            }
            else
            {
                Director.MenuDirector.GetInstance().m_bInGameBattle = false;
            }
            UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.LOBBY;
            Director.MenuDirector.GetInstance().m_nResultMode = 0;
            Util.Utility.GetInstance().Next_MenuMain();
            
            if( CNetworkManager.GetInstance().IsConnect( Network.E_SOCKETTYPE.GAME ) )
            {
                CNetworkManager.GetInstance().m_netsend.Send_Battle( Network.E_TCPPACKET.COMM_CS_BATTLELEAVE );
                CNetworkManager.GetInstance().Disconnect( Network.E_SOCKETTYPE.GAME );
            }
        }

        // The PvP-invite block set for the game is lifted on the way to the lobby too, as Click_NextStep lifts it.
        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.GAME);
    }

    /// <summary>
    /// Plays the click sound, runs Click_NextStep, then leaves and closes the game socket if it is
    /// open.
    /// </summary>
    public void CallBackWinBtn1()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        Click_NextStep();
        
        if( CNetworkManager.GetInstance().IsConnect( Network.E_SOCKETTYPE.GAME ) )
        {
            CNetworkManager.GetInstance().m_netsend.Send_Battle( Network.E_TCPPACKET.COMM_CS_BATTLELEAVE );
            CNetworkManager.GetInstance().Disconnect( Network.E_SOCKETTYPE.GAME );
        }
    }

    /// <summary>
    /// Loss-screen button: marks lose mode; team league, postseason and PvP team league go to the
    /// shop view with result 6 and shop tab entry 1 set to 0, others take Click_NextStep.
    /// </summary>
    public void CallBackLoseBtn0()
    {
        // 패배게임시 호출되는 부분
        Director.MenuDirector.GetInstance().m_bResultLoseMode = true;
        if( GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE ||
            GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON ||
            GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.PVPTEAMLEAGUE )
        {
            UIManager.ViewManager.GetInstance().m_eViewMode = UIManager.eMANU.SHOP;
            Director.MenuDirector.GetInstance().m_nResultMode = 6;
            Director.MenuDirector.GetInstance().m_nShopStart[1] = 0;
            Util.Utility.GetInstance().Next_MenuMain();
        }
        else
        {
            Click_NextStep();
        }
    }

    /// <summary>
    /// Opens the friend boast popup and clears m_bBoast, so overlay 1 covers that choice from now
    /// on.
    /// </summary>
    public void CallBackBoast()
    {
        //자랑하기 팝업창
        Util.PopupBox.GetInstance().SetBoastFriendPopup();
        m_bBoast = false;
        if (m_bBoast == true)
        {
            m_SelectBlock[1].SetActive(false);
        }
        else
        {
            m_SelectBlock[1].SetActive(true);
        }
    }

    /// <summary>
    /// Opens the boast choice popup. The overlays follow m_bChattingBoast and m_bBoast; text 0
    /// names the opponent for card battles and networked homerun battles and uses a solo text
    /// offline, and other match types keep the previous text 0.
    /// </summary>
    public void CallBackBoastResult()

    {

        if (m_bChattingBoast == true)
        {
            m_SelectBlock[0].SetActive(false);
        }
        else
        {
            m_SelectBlock[0].SetActive(true);
        }

        if (m_bBoast == true)
        {
            m_SelectBlock[1].SetActive(false);
        }
        else
        {
            m_SelectBlock[1].SetActive(true);
        }
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        // 결과 문자 셋팅 부분
        if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
        {
            string playerName = Network_Web.Net_Data.GetInstance().m_strSend_OtherNick;

            m_SelectText[0].text = string.Format(m_BpText.GetStringWithKey("battleboast_pop_text2"), playerName);
        }
        else if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
        {
            string playerName = CNetworkManager.GetInstance().m_BattleJoin.strNickName;

            if (Director.MenuDirector.GetInstance().m_networkGame != 0)
            {
                m_SelectText[0].text = string.Format(m_BpText.GetStringWithKey("battleboast_pop_text2"), playerName);
            }
            else
            {
                m_SelectText[0].text = m_BpText.GetStringWithKey("battleboast_pop_text1");
            }
        }
        
        m_SelectText[1].text = m_BpText.GetStringWithKey("battleboast_pop_text3");
        m_SelectText[2].text = m_BpText.GetStringWithKey("battleboast_pop_text4");
        m_PopupBoastSelect.SetActive( true );
    }

    /// <summary>
    /// Sends one boast chat message: card battles include the opponent name and both run totals,
    /// networked homerun battles the opponent name, offline homerun battles the score. Chat
    /// boasting is then turned off and overlay 0 covers it.
    /// </summary>
    public void CallBackChattingBtn()
    {
        if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
        {
            string playerName = Network_Web.Net_Data.GetInstance().m_strSend_OtherNick;
            int myTotal = GameManager.MatchManager.GetInstance().Match_Get_Score(0, (int)EnumList.Info.iRUN);
            int OtherTotal = GameManager.MatchManager.GetInstance().Match_Get_Score(1, (int)EnumList.Info.iRUN);
            CNetworkManager.GetInstance().m_netsend.Send_Boast(0, string.Format(m_BpText.GetStringWithKey("chat_battleboast_text1"), playerName, myTotal, OtherTotal));
        }

        else if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.HOMERUN_BATTLE)
        {
            string playerName = CNetworkManager.GetInstance().m_BattleJoin.strNickName;

            if (Director.MenuDirector.GetInstance().m_networkGame != 0)
            {
                CNetworkManager.GetInstance().m_netsend.Send_Boast(0, string.Format(m_BpText.GetStringWithKey("chat_homerunboast_text2"), playerName));
            }
            else
            {
                int score = GameManager.HRBattleManager.GetInstance().hrScore.GetNowScore();
                CNetworkManager.GetInstance().m_netsend.Send_Boast(0, string.Format(m_BpText.GetStringWithKey("chat_homerunboast_text1"), score));
            }
        }
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF18);
        m_bChattingBoast = false;
        
        if (m_bChattingBoast == true)
        {
            m_SelectBlock[0].SetActive(false);
        }
        else
        {
            m_SelectBlock[0].SetActive(true);
        }
    }

    /// <summary>
    /// Plays the click sound and hands off to CallBackBoast.
    /// </summary>
    public void CallBackKakaoBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        CallBackBoast();
    }

    /// <summary>
    /// Closes the boast choice popup only; the boast flags keep their values.
    /// </summary>
    public void CallBackBoastSelectClose()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
        m_PopupBoastSelect.SetActive( false );
    }
    
    /// <summary>
    /// Rematch request, ignored while the button is gray. With the game socket open it sends the
    /// rematch unless the m_stMaguBat count is 0 or less, which opens a purchase popup on tab 2;
    /// without the socket a notice popup grays the button through its callback.
    /// </summary>
    public void CallBackPvPReInvite()
    {
        if( !m_bPvPRePlay )
        {
            return;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        if( CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME) )
        {
            if( Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
            {
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
                Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 2;
                string title = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
                string content = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5");
                PopupBox.GetInstance().SetPopupBox_TypeA(title, content, "common2_icon_nono", string.Empty, PopupCtrl.GetInstance().PriceBuyEvent, -1000, 0, false, false );
            }
            else
            {
                CNetworkManager.GetInstance().m_netsend.Send_BattleRematch();
            }
        }
        else
        {
            string title = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
            string content = BpTextResourceManager.GetInstance().GetStringWithKey("Invite_Popup_text14");
            PopupBox.GetInstance().SetPopupBox_TypeA(title, content, "common2_icon_nono", string.Empty, PopupClick_InviteDisable, 0, 0, false, false );
        }
    }

    /// <summary>
    /// Popup callback; the value is ignored and the rematch button is grayed.
    /// </summary>
    public void PopupClick_InviteDisable( int value )
    {
        PvPInviteButtonGray(true);
    }

    /// <summary>
    /// Starts the rematch: hides the panel, sets mode select page 4 and goes to the league menu
    /// with result 7 or the homerun menu with result 2 by PvP game type; other types only hide the
    /// panel.
    /// </summary>
    public void PvPMode_ReInvitePlay()
    {
        Network_Web.Net_Data.GetInstance().m_bLeagueSaveFlag = false;
        Hide_RewardOK();

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
        Director.MenuDirector.GetInstance().m_nModeSelectPage = 4;

        switch( Network.CPacketProcessFunction.GetInstance().PvPGameType )
        {
            case Network.E_PVPGAME_TYPE.PVPGAME_LEAGUE:
                Director.MenuDirector.GetInstance().m_nResultMode = 7;
                Util.Utility.GetInstance().Next_MenuMain();
                break;
            case Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN:
                Director.MenuDirector.GetInstance().m_nResultMode = 2;
                Util.Utility.GetInstance().Next_MenuMain();
                break;
        }
    }

    /// <summary>
    /// Grays or restores the rematch button and sets m_bPvPRePlay to the opposite of bGray, which
    /// CallBackPvPReInvite checks; a missing btn2 or txt2 child is skipped.
    /// </summary>
    public void PvPInviteButtonGray( bool bGray )
    {
        UISprite _btn		= ObjectTools.findChild<UISprite>( m_BottomBtn[3], "btn2" );
        UILabel  _btnTxt	= ObjectTools.findChild<UILabel>( m_BottomBtn[3], "txt2" );
        if( bGray )
        {
            m_bPvPRePlay = false;
            if( _btn != null )
            {
                _btn.GrayScale(true);
            }
            if( _btnTxt != null )
            {
                _btnTxt.color = new Color( 0.8f, 0.8f, 0.8f );
            }
        }
        else
        {
            m_bPvPRePlay = true;
            if( _btn != null )
            {
                _btn.GrayScale(false);
            }
            if( _btnTxt != null )
            {
                _btnTxt.color = new Color( 1f, 1f, 1f );
            }
        }
    }
	
	/// <summary>
	/// On shows the waiting popup with the same text as title and description and sets the count to
	/// 60, which Update lowers once per second; off grays the rematch button and hides the popup.
	/// </summary>
	public void SetPopup_PvPRePlay( bool bOn )
	{
		if( bOn )
		{
			m_PopupPvpReplay.SetActive(true);
			string _label = BpTextResourceManager.GetInstance().GetStringWithKey( "Invite_Popup_text12" );
			ObjectTools.findChild<UILabel>( m_PopupPvpReplay, "Title" ).text = _label;
			ObjectTools.findChild<UILabel>( m_PopupPvpReplay, "Desc" ).text = _label;
			m_ReplayCount = (1* 60);
		}
		else
		{
			PvPInviteButtonGray(true);
			m_PopupPvpReplay.SetActive(false);
		}
	}
	
	/// <summary>
	/// Writes the remaining seconds into the waiting popup's description.
	/// </summary>
	void Reflash_PvPRePlay()
	{
		string _label = BpTextResourceManager.GetInstance().GetStringWithKey( "Invite_Popup_text13", m_ReplayCount.ToString() );
		ObjectTools.findChild<UILabel>( m_PopupPvpReplay, "Desc" ).text = _label;
	}
	
	/// <summary>
	/// Closes the waiting popup, graying the rematch button, then disconnects the game socket if it
	/// is open.
	/// </summary>
	public void CallBack_RePlayCancel()
	{
		SetPopup_PvPRePlay(false);
		if( CNetworkManager.GetInstance().IsConnect( Network.E_SOCKETTYPE.GAME ) )
		{
			CNetworkManager.GetInstance().Disconnect( Network.E_SOCKETTYPE.GAME );
		}
	}

    /// <summary>
    /// The first sync enables the rematch button; later calls change nothing, so a button grayed
    /// afterwards stays gray.
    /// </summary>
    public void Setting_SyncRePlay()
    {
        if (!m_bSyncRePlay)
        {
            m_bSyncRePlay = true;
            PvPInviteButtonGray(false);
        }
    }


    /// <summary>
    /// Displayed point value, stepped by Update toward m_nTotal.
    /// </summary>
    int m_nStart = 0;
    /// <summary>
    /// Point change from the results; its sign sets the counting direction, and zero stops
    /// counting.
    /// </summary>
    int m_nGet = 0;
    /// <summary>
    /// Target point total the counter stops at.
    /// </summary>
    int m_nTotal = 0;
    /// <summary>
    /// Value shown when the change is zero; never changed from 0.
    /// </summary>
    int m_nZero = 0;
    /// <summary>
    /// Time since the last counter step.
    /// </summary>
    float m_fTime = 0f;

    /// <summary>
    /// Selects the honor grade track instead of the normal one; set in Start from the view mode.
    /// </summary>
    bool m_bHonor = false;

    /// <summary>
    /// Set once by Setting_SyncRePlay; SetEffectItem grays the rematch button while it is false.
    /// </summary>
    bool m_bSyncRePlay = false;

    /// <summary>
    /// Mirrors whether the rematch button is active; PvPInviteButtonGray keeps it in step with the
    /// button.
    /// </summary>
    bool m_bPvPRePlay = true;
	
	/// <summary>
	/// Time since the last countdown tick of the waiting popup.
	/// </summary>
	private float m_fReplayTime = 0f;
	/// <summary>
	/// Seconds left in the rematch wait; cancelled once a tick finds it at 0.
	/// </summary>
	private int m_ReplayCount = 0;
	
	/// <summary>
	/// Waiting popup for a rematch; while it is active Update runs the countdown, and it needs
	/// children named Title and Desc.
	/// </summary>
	public GameObject m_PopupPvpReplay;
}
