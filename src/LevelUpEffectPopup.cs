/*
 * Plays the result animation after a card enhancement. It shows the enhanced card and its material
 * cards, then fills a progress bar level by level until the level in Net_Data.m_nLevelUpCheck is
 * reached, and settles the bar at m_nLevelUpExp2. Init draws the cards, sets the gauge speed and
 * schedules sounds. Update drives the fill each frame while m_Succes is active and m_bProgress is
 * true, and CallBack_SkipButton jumps straight to the end state. Both ends call
 * SetVisibleSuccessEffect(true), which clears m_bProgress, and Close does nothing until that has
 * happened.
 */
using UnityEngine;

public class LevelUpEffectPopup : MonoBehaviour {
    public Animator m_Anim;
    public GameObject m_CardBG;
    public GameObject[] m_MatCardBG;
    public UIProgressBar m_ProgressBar;
    public UILabel m_Level;
    public GameObject m_Finished;
    public int m_nLevel;
    public int m_nMaxLevel;
    /// <summary>
    /// Set when at least one level was gained during the fill; decides whether the finish shows
    /// m_LevelUpEffect and plays MEFF_2_07.
    /// </summary>
    public bool m_nLevelUpCheck;
    public GameObject m_Mask;
    public GameObject m_LevelUpEffect;
    public GameObject m_Succes;
    /// <summary>
    /// True while the gauge is animating; Update only advances the bar, and Close only proceeds,
    /// according to this flag.
    /// </summary>
    public bool m_bProgress = true;
    /// <summary>
    /// Once true, Update stops re-showing the skip button each frame.
    /// </summary>
    private bool m_bSkipButton;
    private float m_fNextTime;
    /// <summary>
    /// Bar fraction added per second of fill; set in Init from the number of levels still to gain.
    /// </summary>
    private float gageSpeed;
    public GameObject[] m_SuccesType;
    public GameObject m_AddExpBox;
    public GameObject m_SkipButton;
    /// <summary>
    /// Enhanced card object; InvockCard redraws into it and Update shows it every frame while
    /// m_Succes is active.
    /// </summary>
    GameObject Card;
    /// <summary>
    /// Count of material cards drawn; it also indexes the next free m_MatCardBG slot and feeds the
    /// animator value and the sound timings.
    /// </summary>
    private int slot;
    private bool m_bBaseBallSound;
    private bool m_bProgressSound;
    private bool m_bVibration;
    private bool[] m_bCardSound = new bool[10];
    public GameObject m_LevelUpFx;
	// Use this for initialization
	void Start () {
	}

    public void Init(int level, long nLevelScore, int nAddScoreFlag)
    {
        // Switches to BGM10 without looping and moves the enchant popup to local x = 10000 before
        // drawing.
        Sound_Control.GetInstance().Pause_Music_Main();
        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM10, false);
        CardEnchantPopup.GetInstance().gameObject.transform.localPosition = new Vector3(10000, 0, 0);
        for (int i = 0; i < m_bCardSound.Length; i++)
            m_bCardSound[i] = false;
        m_nLevel = level;
        m_Level.text = string.Format("Lv.{0}", m_nLevel);        
        Data_Base.BatterInfo batData = null;
        Data_Base.PitcherInfo pitData = null;
        Data_Base.StaffInfo staffData = null;
        Data_Base.CheerInfo cheerData = null;

        // nType 0 draws a batter; any other value draws a pitcher here.
        if (Util.Card_Utill.GetInstance().m_stEnchantData.nType == 0)
        {
            batData = Util.Card_Utill.GetInstance().m_stEnchantData.batter;
            Card = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(batData, m_CardBG.transform, null, 0, true);
            m_nMaxLevel = batData.maxLevel;
        }
        else
        {
            pitData = Util.Card_Utill.GetInstance().m_stEnchantData.pitcher;
            Card = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pitData, m_CardBG.transform, null, 0, true);
            m_nMaxLevel = pitData.maxLevel;
        }

        // Each of the 10 material indices adds at most one card, checked in the order batter,
        // pitcher, staff, cheer. Empty indices are skipped, so cards are packed into consecutive
        // m_MatCardBG slots; for example, materials at indices 0 and 4 land in slots 0 and 1.
        for (int i = 0; i < 10; i++ )
        {
            if (Util.Card_Utill.GetInstance().m_stEnchantData.matBat[i] != null)
            {
                batData = Util.Card_Utill.GetInstance().m_stEnchantData.matBat[i];
                Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(batData, m_MatCardBG[slot].transform, null, 0, true, false, -1, false, true);
                slot++;
            }
            else if (Util.Card_Utill.GetInstance().m_stEnchantData.matPit[i] != null)
            {
                pitData = Util.Card_Utill.GetInstance().m_stEnchantData.matPit[i];
                Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pitData, m_MatCardBG[slot].transform, null, 0, true, false, -1, false, true);
                slot++; 
            }
            else if (Util.Card_Utill.GetInstance().m_stEnchantData.matSttaf[i] != null)
            {
                staffData = Util.Card_Utill.GetInstance().m_stEnchantData.matSttaf[i];
                Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(staffData, m_MatCardBG[slot].transform, null, 0, true);
                slot++;
            }
            else if (Util.Card_Utill.GetInstance().m_stEnchantData.matCheer[i] != null)
            {
                cheerData = Util.Card_Utill.GetInstance().m_stEnchantData.matCheer[i];
                Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(cheerData, m_MatCardBG[slot].transform, null, 0, true);
                slot++;
            }
        }
        // Levels still to gain, where _Def / 2 is integer division. Example: _Def = 3 gives 0.6 +
        // (3 + 1) * 0.1 = 1.0, so each level fills in about one second; _Def = 0 gives 0.6.
        int _Def = Network_Web.Net_Data.GetInstance().m_nLevelUpCheck - m_nLevel;
        gageSpeed = 0.6f + (_Def + _Def / 2) * 0.1f;
        m_ProgressBar.value = Network_Web.Net_Data.GetInstance().m_nLevelUpExp1;
        // With no material cards this passes -1.
        m_Anim.SetFloat("LevelUp", slot - 1);
        // One pair of sounds per material card, staggered: card i plays at 0.3 + 0.08i seconds and
        // again at 3.2 + 0.12i seconds.
        for (int i = 0; i < slot; i++ )
        {
            Invoke("CardSound", 0.3f + (i * 0.08f));
            Invoke("CardSound2", 3.2f + (i * 0.12f));
        }
        m_AddExpBox.SetActive(Network_Web.Net_Data.GetInstance().m_bAddExpCheck);
        // Exactly one of the three success banners is shown: 0 picks the first, 1 the second, any
        // other value the third.
        if (nAddScoreFlag == 0)
        {
            m_SuccesType[0].SetActive(true);
            m_SuccesType[1].SetActive(false);
            m_SuccesType[2].SetActive(false);    
        }
        else if (nAddScoreFlag == 1)
        {
            m_SuccesType[0].SetActive(false);
            m_SuccesType[1].SetActive(true);
            m_SuccesType[2].SetActive(false);    
        }else
        {
            m_SuccesType[0].SetActive(false);
            m_SuccesType[1].SetActive(false);
            m_SuccesType[2].SetActive(true);     
        }
    }
    /// <summary>
    /// Hides the enhanced card; Update turns it back on each frame while m_Succes is active.
    /// </summary>
    private void CardActive()
    {
        Card.SetActive(false);
    }
    private void CardActive2()
    {
        Card.SetActive(true);
    }
    /// <summary>
    /// Passes the card's g_level and the current level to G_SetInt, redraws into the existing Card,
    /// and sends a boast message at level 25 for some grades. An index below m_nMaxLevel uses the
    /// default draw; at or above it, the extended arguments also used for material cards. Only
    /// nType 0 and 1 are handled; other values change nothing.
    /// </summary>
    private void InvockCard(int index)
    {
        if(Util.Card_Utill.GetInstance().m_stEnchantData.nType == 0)
        {
            Data_Base.BatterInfo batData = Util.Card_Utill.GetInstance().m_stEnchantData.batter;
            Util.Utility.G_SetInt(batData.g_level, m_nLevel);
            if(index<m_nMaxLevel)
            {
                Card = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(batData, m_CardBG.transform, Card);
            }
            else
            {
                Card = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(batData, m_CardBG.transform, Card, 0, true, false, -1, false, true);
            }
            // Sent only at exactly level 25 with batter grade 11 or 4; the second argument is 0
            // for a batter and 1 in the pitcher branch below.
            if(batData.grade == 11 || batData.grade == 4)
            {
                if(m_nLevel==25)
                {
                    CNetworkManager.GetInstance().m_netsend.Send_BoastPlayer(batData.Index, 0, m_nLevel, 1);
                }
            }
        }
        else if(Util.Card_Utill.GetInstance().m_stEnchantData.nType == 1)
        {
            Data_Base.PitcherInfo pitData = Util.Card_Utill.GetInstance().m_stEnchantData.pitcher;
            Util.Utility.G_SetInt(pitData.g_level, m_nLevel);
            if (index < m_nMaxLevel)
            {
                Card = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pitData, m_CardBG.transform, Card);
            }
            else
            {
                Card = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pitData, m_CardBG.transform, Card, 0, true, false, -1, false, true);
            }
            if (pitData.grade == 4)
            {
                if (m_nLevel == 25)
                {
                    CNetworkManager.GetInstance().m_netsend.Send_BoastPlayer(pitData.Index, 1, m_nLevel, 1);
                }
            }
        }
    }
    private void CardSound()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF21);
    }
    private void CardSound2()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF16);
    }
    /// <summary>
    /// Passing true ends the animation: it shows the finished panel, hides the skip button and
    /// mask, and clears m_bProgress, which stops the fill and lets Close run.
    /// </summary>
    private void SetVisibleSuccessEffect(bool isEffect)
    {
        m_bSkipButton = isEffect;
        m_Finished.SetActive(isEffect);
        m_SkipButton.SetActive(!isEffect);
        m_Mask.SetActive(!isEffect);
        m_bProgress = !isEffect;
        
    }

	// Update is called once per frame
	void Update () {


        if (Time.time > m_fNextTime)
            m_fNextTime = Time.time + 0.1f;
        // Nothing below runs until m_Succes becomes active.
        if(m_Succes.activeSelf)
        {
            if(!m_bSkipButton)
            {
                m_SkipButton.SetActive(true);
            }
            Card.SetActive(true);
            if (m_bProgress)
            {
                m_ProgressBar.gameObject.SetActive(true);
                // MEFF04 plays once per level's fill; the flag is cleared after each level-up so
                // the next fill plays it again.
                if(!m_bProgressSound)
                {
                    m_bProgressSound = true;
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF04);
                }
                // First phase: while below the target level, fill to 1.0, then roll over to the
                // next level.
                if (m_nLevel < Network_Web.Net_Data.GetInstance().m_nLevelUpCheck) // < 현재레벨
                {
                    if (m_ProgressBar.value >= 1.0f)
                    {
                        m_nLevel++;
                        m_nLevelUpCheck = true;
                        m_Level.text = string.Format("Lv.{0}", m_nLevel);
                        InvockCard(m_nLevel);

                        // Once max level is reached the bar stays full instead of resetting to
                        // zero.
                        if (m_nLevel >= m_nMaxLevel)
                        {
                            m_ProgressBar.value = 1.0f;
                        }
                        else
                        {
                            m_ProgressBar.value = 0f;
                        }
                        // Turning the effect off and on again reactivates it for every level
                        // gained.
                        m_LevelUpFx.SetActive(false);
                        m_LevelUpFx.SetActive(true);
                        // Vibration happens at most once per popup.
                        if (!m_bVibration)
                        {
                            m_bVibration = true;
                            Sound_Control.GetInstance().SetVibration();
                        }
                        Sound_Control.GetInstance().Stop_Sound();
                        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF08);
                        m_bProgressSound = false;
                    }
                    else
                    {
                        // Example: at gageSpeed 1.0 and 60 frames per second, each frame adds
                        // about 0.0167.
                        m_ProgressBar.value += Time.deltaTime * gageSpeed;
                    }
                }
                else if (m_ProgressBar.value <= Network_Web.Net_Data.GetInstance().m_nLevelUpExp2)
                {
                    // Second phase: at the target level, climb to the final fraction
                    // m_nLevelUpExp2, which is clamped to 1.0 in the shared Net_Data.
                    m_ProgressBar.value += Time.deltaTime * gageSpeed;
                    if (Network_Web.Net_Data.GetInstance().m_nLevelUpExp2 >= 1.0f)
                    {
                            Network_Web.Net_Data.GetInstance().m_nLevelUpExp2 = 1.0f;
                    }
                    // On reaching the final fraction, snap to it and finish; because
                    // SetVisibleSuccessEffect clears m_bProgress, this finish runs once.
                    if (m_ProgressBar.value >= Network_Web.Net_Data.GetInstance().m_nLevelUpExp2)
                    {
                        m_ProgressBar.value = Network_Web.Net_Data.GetInstance().m_nLevelUpExp2;

                        if (m_nLevelUpCheck)//이전에 레벨업한게 있나?
                        {
                            m_LevelUpEffect.SetActive(true);
                            Sound_Control.GetInstance().Stop_Sound();
                            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
                            SetVisibleSuccessEffect(true);
                        }
                        else
                        {
                            m_LevelUpEffect.SetActive(false);
                            m_Level.text = string.Format("Lv.{0}", m_nLevel);
                            Sound_Control.GetInstance().Stop_Sound();
                            SetVisibleSuccessEffect(true);
                        }
                    }
                        
                }
                else
                {
                    // The bar is already above the final fraction, so finish at once without
                    // moving it.
                    if (m_nLevelUpCheck)//이전에 레벨업한게 있나?
                    {
                        m_LevelUpEffect.SetActive(true);
                        Sound_Control.GetInstance().Stop_Sound();
                        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);
                        SetVisibleSuccessEffect(true);
                    }
                    else
                    {
                        m_LevelUpEffect.SetActive(false);
                        m_Level.text = string.Format("Lv.{0}", m_nLevel);
                        Sound_Control.GetInstance().Stop_Sound();
                        SetVisibleSuccessEffect(true);
                    }
                }
            }
        }
        
        // Scheduled on the first frame only; for example, 3 material cards give 4.2 + 2 * 0.1 =
        // 4.4 seconds.
        if(!m_bBaseBallSound)
        {
            m_bBaseBallSound = true;
            Invoke("BaseBallSound", 4.2f + (slot-1) * 0.1f);
        }

	}

    private void BaseBallSound()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF02A);
    }

    private void Close()
    {
        // Ignored while the gauge is still running.
        if (m_bProgress) return;

        Sound_Control.GetInstance().Pause_Music_Main();
        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN, true);

        // The GameObject's name is parsed as the popup id; int.Parse throws if the name is not a
        // number.
        Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
        Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
        CardEnchantPopup.GetInstance().LevelUpReflashed();
        Network_Web.Net_Data.GetInstance().m_bAddExpCheck = false;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        // When IsTutorial reports false for MENU_TEAM_10, save type 2 is sent through a web
        // request.
        if (!Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_TEAM_10))
        {
            Network_Web.Net_Data.GetInstance().m_nTutorialSaveType = 2; // 강화
            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TUTORIALSAVE);
        }

        Network_Web.Net_Data _Data = Network_Web.Net_Data.GetInstance();
        // A first entry of -1 means no max-level reward; otherwise a notice is built from the card
        // name, an amount and the reward name.
        if (_Data.m_MaxLevelInfo[0] > -1)
        {
            string _Msg = string.Empty;
            string _Num = string.Empty;

            // Types 1, 2, 3, 5, 6 and 7 show no amount; any other type shows m_MaxLevelInfo[1], so
            // type 0 with 2100 in the second entry shows "2100".
            switch (_Data.m_MaxLevelInfo[0])
            {
                case 1:     //[1] 스카우트 기회
                case 2:     //[2] 스카우트 기회
                case 3:     //[3] 스카우트 기회
                case 5:     //[4] 슬롯 구매권
                case 6:     //[5] 승무원 모집권
                case 7:     //[5] 응원단 모집권
                    _Num = string.Empty;
                    break;
                default:
                    _Num = string.Empty + _Data.m_MaxLevelInfo[1];
                    break;
            }//switch

            _Msg = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("maxlevel_text1"), _Data.m_strMaxLevelCardName, _Num, getRewardName(_Data.m_MaxLevelInfo[0]));
            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), _Msg, "common2_ok_icon", string.Empty, null);

        } // 보상정보가 있다면...

        Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.STRENGTH);
    }

    /// <summary>
    /// Maps a reward type to a text key and returns its localized string. It returns an empty
    /// string for -1, 12, 14 and unlisted types. Several types share a key: 1 to 4, 6 and 7, 8 and
    /// 13, and 9 and 15.
    /// </summary>
    public string getRewardName(int nType)
    {
        string _Return = string.Empty;

        switch (nType)
        {
            /*
                    -1 = 기본값
                     0 = 골든볼2100개
                     1 = 스카우트1회
                     2 = 스카우트5회
                     3 = 스카우트10회
                     4 = 스카우트20회
                     5 = 슬롯확장
                     6 = 승무원모집권1매
                     7 = 응원단모집권1매
                     8 = 골든스타장 30일 사용권
                     9 = 엠블럼1개
                    10 = 고별권(그룹1)
                    11 = 고별권(그룹2)
                    12 = 강화도우미
                    13 = 탈의실 입장권
             */
            case -1: break;

            case 0:
                _Return = "maxlevel_text2";
                break;

            case 1:
            case 2:
            case 3:
            case 4:
                _Return = "maxlevel_text3";
                break;

            case 5:
                _Return = "maxlevel_text4";
                break;

            case 6:
            case 7:
                _Return = "maxlevel_text5";
                break;

            case 8:
                _Return = "maxlevel_text6";
                break;

            case 9:
                _Return = "maxlevel_text9";
                break;

            case 10:
                _Return = "maxlevel_text7";
                break;

            case 11:
                _Return = "maxlevel_text8";
                break;

            case 12: break;

            case 13:
                _Return = "maxlevel_text6";
                break;

            case 14: break;

            case 15:
                _Return = "maxlevel_text9";
                break;
        }

        // 있을때만 보상명 출력..
        if (!string.IsNullOrEmpty(_Return))
            return BpTextResourceManager.GetInstance().GetStringWithKey(_Return);

        return _Return;
    }


    public void RewardItem(int nType, int amount)
    {
        switch (nType)
        {
            /*
                    -1 = 기본값
                     0 = 골든볼2100개
                     1 = 스카우트1회
                     2 = 스카우트5회
                     3 = 스카우트10회
                     4 = 스카우트20회
                     5 = 슬롯확장
                     6 = 승무원모집권1매
                     7 = 응원단모집권1매
                     8 = 골든스타장 10일사용권
             */
            case -1: break;

            case 0://[0] 골든볼 2,100개 획득
            case 1://[1] 스카우트 기회
            case 2://[2] 스카우트 기회
            case 3://[3] 스카우트 기회
            case 4://[4] 스카우트 기회
            case 5://[4] 슬롯 구매권
            case 6://[5] 승무원 모집권
            case 7://[6] 응원단 모집권
            case 8://[8] 골든스타장 30일 사용권
            case 9:     //[9] 엠블럼 상자 1개
            case 10: break;//[10] 고별권 1개
            case 11: break;//[10] 고별권 1개
            case 12: break; // 강화도우미
            case 13://[5] 탈의실 입장권
                break;
            case 14://[5] 배송지 원상복귀 이용권
            case 15://[6] 마일리지 이용권
                break;
            default:
                break;
        }//switch
    }

    /// <summary>
    /// Jumps to the end state: sets the level to the target, redraws the card when levels remained,
    /// and places the bar at m_nLevelUpExp2, or full at max level.
    /// </summary>
    void CallBack_SkipButton()
    {
        Sound_Control.GetInstance().Stop_Sound(); // 제일 먼저 사운드 제어..
        // Effects and vibration happen only if levels remained to gain; otherwise the level is
        // simply set to the target and both effects are hidden.
        if (m_nLevel < Network_Web.Net_Data.GetInstance().m_nLevelUpCheck)
        {
            m_LevelUpEffect.SetActive(true);
            m_nLevel = Network_Web.Net_Data.GetInstance().m_nLevelUpCheck;
            InvockCard(m_nLevel);
            m_LevelUpFx.SetActive(true);
            if (!m_bVibration)
            {
                m_bVibration = true;
                Sound_Control.GetInstance().SetVibration();
            }
        }
        else
        {
            m_nLevel = Network_Web.Net_Data.GetInstance().m_nLevelUpCheck;
            m_LevelUpEffect.SetActive(false);
            m_LevelUpFx.SetActive(false);
        }
        SetVisibleSuccessEffect(true);
        m_Level.text = string.Format("Lv.{0}", m_nLevel);
        // Uses m_nLevelUpExp2 as it is in Net_Data; only Update's second phase clamps it to 1.0.
        m_ProgressBar.value = Network_Web.Net_Data.GetInstance().m_nLevelUpExp2;
        if (m_nLevel >= m_nMaxLevel)
        {
            m_ProgressBar.value = 1.0f;
        }
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF08);
        m_bProgressSound = false;
    }

}
