/*
 * Runs the challenge-mode single-game setup screen and hands off to the match start. InitData
 * fills the stage header, today's weather, the starting pitcher card, the rule popups and the item
 * buttons, and resets the item and mode flags on the shared MenuDirector. The item buttons reserve
 * or release virtual currency through UserInfo and copy each choice into MenuDirector flags.
 * CallBackSingleStart checks bats, sets teams, home/away, logos and set decks, then raises
 * m_bVsPage. Update counts that page's time and, after five seconds, calls SingleGameStart, which
 * sends the start request at most once. OnDestroy clears the cached instance and resets reserved
 * currency.
 */
using UnityEngine;
using System;

using Data_Base;
using Network_Web;
using Util;

public partial class Challenge_Single : MonoBehaviour
{
    public PitcherChange m_PitcherChange;
    public GameObject    m_Pitcher_BG;
    public GameObject    m_Pitcher;
    public UILabel[]     m_StartingInfo;
    public UILabel       m_StartingName;
    public UILabel       m_PlayerWeatherState;
    public UISprite      m_PlayerWeather;
    public UISprite      m_HpBar;
    public UISprite      m_HpBar2;
    public UISprite      m_ThisWaether;
    public UILabel       m_Reward;
    public GameObject    m_VipSprite;
    public UILabel       m_VipDesc;

    public GameObject    m_SelectCover;
    /// <summary>
    /// Per-item check overlays. Set_ItemBtn reads their active state to decide whether a press
    /// turns an item on or off, so they also record the current selection.
    /// </summary>
    public GameObject[]  m_CheckCover;
    public GameObject    m_RndItemEffect;
    public UISprite[]    m_RndItemSprite;
    public UISprite[]    m_ItemButton;
    public UILabel[]     m_ItemPrice;
    public UILabel[]     m_SillDesc;
    public UILabel[]     m_UIPopupListText;
    public GameObject[]  m_pSinglePage;

    private MenuBatter   m_BI_Character = null;
    private MenuPitcher  m_PI_Character = null;
    public GameObject    m_MyTeamCheck;
    public UISprite[]    setdeck;
    public UISprite      m_HomeLogo;
    public UISprite      m_AwayLogo;
    public UILabel       m_AwayName;
    public UILabel       m_HomeName;
    public GameObject[]  m_SetDeckEffect;
    TeamInfo             m_TeamInfo;
    public GameObject[]  m_StartButton;
    public bool          m_SingleStart;
    public GameObject    m_BatConsume;

    public UILabel       m_pStageName;
    public UILabel       m_pTitleName;
    public UISprite      m_pTitleBG;
    public GameObject    m_boss;

    public UISprite      m_pTouchBtnSprite;

    public UILabel m_StadiumNameLabel;

    public bool m_bTutoStart;

    /// <summary>
    /// 1 when the stage is played from a full count and 0 otherwise. CallBackSingleStart turns it
    /// into a bool for setSelectTeam.
    /// </summary>
    private int m_nFullCount;
    /// <summary>
    /// Read from PlayerPrefs key "inning" in InitData, defaulting to 3, and passed to
    /// setSelectTeam.
    /// </summary>
    private int m_nInning;
    private int m_nMyTeam;
    private int m_nCpuTeam;
    /// <summary>
    /// While true, Update adds frame time to m_time. SingleGameStart clears it so the countdown
    /// fires only once per versus page.
    /// </summary>
    private bool m_bVsPage;

    private float m_time;

    //아이템 선택 좌표
    private Vector3[] m_SelectCoverPos = new Vector3[4] {	new Vector3(250f, 60f, 0f),
                                                            new Vector3(329f, 60f, 0f),
                                                            new Vector3(407f, 60f, 0f),
                                                            new Vector3(250f,-21f, 0f) };

    /// <summary>
    /// Filled lazily in Item_Btn_Reflashed from each price label's "gold_mark" child. Its fixed
    /// size of 4 means m_CheckCover must not have more than four entries.
    /// </summary>
    private UISprite[] m_ItemPriceType = new UISprite[4];//아이템 가격 종류

    /// <summary>
    /// Cached scene instance. OnDestroy nulls it so a later GetInstance searches the scene again
    /// instead of returning a destroyed object.
    /// </summary>
    static Challenge_Single pInstance = null;
    public static Challenge_Single GetInstance()
    {
        if (pInstance == null)
        {
            // FindObjectOfType runs only while the cache is empty. If no Challenge_Single is in
            // the scene, the result stays null and the search repeats on the next call.
            pInstance = FindObjectOfType(typeof(Challenge_Single)) as Challenge_Single;
        }
        return pInstance;
    }

    void OnDestroy()
    {
        if (pInstance != null)
        {
            pInstance = null;
        }

        // Drops any currency still reserved by toggled items, so leaving the screen without
        // starting charges nothing.
        UserInfo.GetInstance().ResetVirtualUseGuny();

        // The top frame is refreshed only when one still exists in the scene, which avoids
        // reaching into a frame that may already be gone during teardown.
        if (FindObjectOfType(typeof(Frame_Top)))
        {
            Frame_Top.GetInstance().CallBackAllReflash(false);
        }
    }

    void Update()
    {
        if (m_bVsPage)
        {
            // The countdown starts from the 0 set in CallBackSingleStart. The first frame past 5
            // seconds starts the game, and SingleGameStart clears m_bVsPage so the call is not
            // repeated.
            m_time += Time.deltaTime;
            if (m_time > 5f)
            {
                SingleGameStart();
            }
        }
    }

    public void InitData()
    {
        if (Director.MenuDirector.GetInstance().m_ImageLabel)
        {
            UILabel MyTeamLabel = null;
            MyTeamLabel = ObjectTools.findChild<UILabel>(gameObject, "MyTeamCheckLabel11", true);
            if(MyTeamLabel != null)
            {
                MyTeamLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                MyTeamLabel.gameObject.SetActive(true);
            }
        }

        // Run before the labels below are set.
        CB_Util.GetInstance().LabelManegement(gameObject, "ChallengePage_label0", 54);

        // This child is looked up without a null check, so the screen's prefab must contain a
        // label with this name.
        UILabel awesomeLabel = ObjectTools.findChild<UILabel>(gameObject, "ChallengePage_label16", true);
        awesomeLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Newauto_x3_text2");

        // Cleared on every init so that a countdown left from an earlier visit cannot start a
        // match.
        m_bVsPage = false;

        Challenge_Mode.GetInstance().m_challengestage.SetStageListVisible(true);
        MainMenu.GetInstance().Set_BackGround(string.Empty, false, true);

        // The current stage is chosen by m_nChallengeCur. The same index is used again for bat
        // costs and in CallBackSingleStart.
        stCHALLENGE challengeStage = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[Net_Data.GetInstance().m_nChallengeCur];

        // Must run before SetStartingDate, which compares the pitcher's weather against
        // m_nTodayWeather.
        WeatherRnd();

        SetStartingDate();

        VipMgr.GetInstance().Set_GameMenuUI(m_VipSprite, m_VipDesc);

        if (TutorialMgr.GetInstance().m_bTutorial)
        {
            string[] worldMode = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Challenge_WorldInfo1", 4);
            // The shown number is one-based, so m_nChallengeCur 0 gives "1.". The mode text comes
            // from a four-entry string array indexed by the game mode of the world at
            // m_nChallengeWorldIdx - 1.
            m_pStageName.text = string.Format("{0}.{1}",Net_Data.GetInstance().m_nChallengeCur+1, worldMode[Net_Data.GetInstance().m_stChallengeWorld[Net_Data.GetInstance().m_nChallengeWorldIdx - 1].nGameMode]);
        }
        else
        {
            byte nDayMode = 0;
            // The day's mode is read from world entry 4 under the kr locale and from entry 0
            // otherwise.
            if(eLanguage_Code.kr.ToString().Equals(Game_Setting.Get_Local()))
            {
                nDayMode = Challenge_Mode.GetInstance().GetDayGameMode((byte)Net_Data.GetInstance().m_stChallengeWorld[4].nDay, 0);
            }
            else
            {
                nDayMode = Challenge_Mode.GetInstance().GetDayGameMode((byte)Net_Data.GetInstance().m_stChallengeWorld[0].nDay, 0);
            }

            // Only modes 3, 5 and 6 write the stage name. Any other mode leaves m_pStageName with
            // its previous text.
            switch (nDayMode)
            {
                case 3:
                    m_pStageName.text = string.Format("{0}.{1}", Net_Data.GetInstance().m_nChallengeCur + 1, BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo2"));
                    break;
                case 5:
                    m_pStageName.text = string.Format("{0}.{1}", Net_Data.GetInstance().m_nChallengeCur + 1, BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo3"));
                    break;
                case 6:
                    m_pStageName.text = string.Format("{0}.{1}", Net_Data.GetInstance().m_nChallengeCur + 1, BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo4"));
                    break;
            }
        }
        
        m_pTitleName.text = challengeStage.name;

        if (challengeStage.nType == (int)eStageMode.BOSS)
        {
            m_pTitleBG.spriteName = "common3_mission_txt_bg_h";
        }
        else if (challengeStage.nType == (int)eStageMode.EVENT)
        {
            m_pTitleBG.spriteName = "common3_mission_txt_bg_h_03";
        }
        else
        {
            m_pTitleBG.spriteName = "common3_mission_txt_bg_h_01";
        }

        // boss_type 0 hides the boss marker and 1 shows it. Any other value leaves it as it was.
        if (challengeStage.boss_type == 0)
        {
            m_boss.SetActive(false);
            
        }
        else if(challengeStage.boss_type == 1)
        {
            m_boss.SetActive(true);
        }

		for( int i = 0 ; i < Director.MenuDirector.GetInstance().m_nSingleItem.Length ; ++i )
        {
            // -1 marks an empty item slot. Rnd_Item_BuyEvnet tests slot 3 against it, and
            // SetRandomItem treats -1 as no random item.
            Director.MenuDirector.GetInstance().m_nSingleItem[i] = -1;
		}

        Director.MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.SINGLEGAME;
        // These flags are cleared here and then rebuilt from saved choices by Item_Btn_Reflashed
        // below.
        Director.MenuDirector.GetInstance().m_bHpBtn = false;
        Director.MenuDirector.GetInstance().m_bAutoBtn = false;
        Director.MenuDirector.GetInstance().m_bContBtn = false;

        m_nInning = PlayerPrefs.GetInt("inning", 3);

        // The popup shows 9 minus the stage's time value, so a time of 3 displays 6.
        m_UIPopupListText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("ChallengePage_text5", 9 - challengeStage.time);
        // A full count requires exactly 3 balls and 2 strikes. The tutorial always forces it.
        if ((challengeStage.ballCount == 3 && challengeStage.strikeCount == 2) || Director.MenuDirector.GetInstance().m_bTutorial)
        {
            m_nFullCount = 1; // Full Count	
            m_UIPopupListText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("ChallengePage_text9_1");
        }
        else
        {
            m_nFullCount = 0; // Full Count
            m_UIPopupListText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("ChallengePage_text9_2");
        }
        SetReward();
		Item_Btn_Reflashed();

        // At most one popup is shown per call: CHALLENGE_6 first, and CHALLENGE_11 only after 6 is
        // done.
        if (!TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_CAHLLENGE_6))
        {
            TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_6, 0, null);
        }
        else if (!TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_CAHLLENGE_11))
        {
            TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_11, 0, null);
        }

        //빤짝버튼용
        if (Net_Data.GetInstance().m_nChallengeWorldIdx != (int)eChallengeMode.BBANTTAK)
        { 
             // Worlds other than BBANTTAK swap to the second start button.
             m_StartButton[0].SetActive(false);
             m_StartButton[1].SetActive(true);
		}

        if (Director.MenuDirector.GetInstance().m_bChallengeMode)
        {
            if (Net_Data.GetInstance().m_nChallengeWorldIdx == (int)eChallengeMode.ALL_IN)
            {
                // For ALL_IN in challenge mode, the second button is forced visible and its child
                // label shows the stage's bat cost as a negative number, so a cost of 2 reads
                // "-2".
                if (m_StartButton[1].activeSelf.Equals(false))
                {
                    m_StartButton[1].SetActive(true);
                    m_StartButton[0].SetActive(false);
                }

                GameObject nConsume = ObjectTools.findChild(m_StartButton[1], "Sprite");

                UILabel pConsume =  ObjectTools.findChild(nConsume, "Label").GetComponent<UILabel>();
                pConsume.text = string.Format("-{0}", PlayerData.GetInstance().m_ChallengeStageList[Net_Data.GetInstance().m_nChallengeCur].bat_count);
            }
        }

        SetMound();
	}

    void WeatherRnd()
    {
        if( Net_Data.GetInstance().m_nTodayWeather == (int)Pitcher_Weather.NONE )
        {
            // Rolled only while unset, so the weather stays the same across visits until something
            // resets it. Random.Range's int upper bound is exclusive, so the +1 lets WINDY be
            // picked.
            Net_Data.GetInstance().m_nTodayWeather = UnityEngine.Random.Range( (int)Pitcher_Weather.SUNNY, (int)Pitcher_Weather.WINDY+1 );
        }
        m_ThisWaether.spriteName = string.Format( "common2_weather_{0}", Net_Data.GetInstance().m_nTodayWeather );
        // MakePixelPerfect resets the sprite to its native size, so the scale has to be applied
        // after it.
        m_ThisWaether.MakePixelPerfect();
        m_ThisWaether.transform.localScale = new Vector3( 0.7f , 0.7f , 0.7f );
    }

    void SetStartingDate()
    {
        // The old card is destroyed so that a refresh after a pitcher change does not stack a
        // second card under m_Pitcher_BG.
        if (m_Pitcher != null)
            Destroy(m_Pitcher);

        string weatherStr = string.Empty;

        m_TeamInfo = PlayerData.GetInstance().GetMyLeagueTeam();

        PitcherInfo info = m_TeamInfo.m_tblPI[m_TeamInfo.PitcherStartingSlot];

        m_Pitcher = DrawPlayerCard.GetInstance().DrawPitcherCard(info, m_Pitcher_BG.transform, null);

        // The year is shown in two digits, so 2015 with name N gives "15.N".
        m_StartingName.text = string.Format("{0:00}.{1}", info.year % 100, info.player.name);
        m_StartingInfo[0].text = string.Format("[00aaff]{0:N2}", info.Get_RecordERA(2));
        m_StartingInfo[1].text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text10"), info.Get_Record(EnumList.PIT_RECORD.W, 2), info.Get_Record(EnumList.PIT_RECORD.L, 2));

        m_HpBar2.width = 0;
        // Both bars are 90 wide at full. The overlay bar is full only while the HP item is on,
        // matching Set_ItemCheck.
        if (Director.MenuDirector.GetInstance().m_bHpBtn)
            m_HpBar2.width = 90;
        // The width is the stamina ratio scaled to 90 and truncated. For example, 45 of 60 gives
        // 0.75 × 90 = 67.5, which becomes 67.
        m_HpBar.width = (int)((float)info.Get_CurrentStamina() / (float)info.Get_TotalStamina() * 90f);

        m_PlayerWeather.spriteName = string.Format("common2_weather_{0}", info.weather);

        m_PlayerWeather.MakePixelPerfect();
        m_PlayerWeather.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);


        // The weathers form two groups, SUNNY/DRIEST and RAINY/WINDY. An exact match with today
        // picks one text, the same group with a different weather picks another, and the other
        // group or any other pitcher weather falls back to PLAYER_ENCHANT_0.
        if (info.weather == (int)Pitcher_Weather.SUNNY || info.weather == (int)Pitcher_Weather.DRIEST)
        {
            if (info.weather == Net_Data.GetInstance().m_nTodayWeather)
            {
                weatherStr = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text11");
            }
            else
            {
                if (Net_Data.GetInstance().m_nTodayWeather == (int)Pitcher_Weather.SUNNY || Net_Data.GetInstance().m_nTodayWeather == (int)Pitcher_Weather.DRIEST)
                {
                    weatherStr = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text12");
                }
                else
                {
                    weatherStr = BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0");
                }
            }

        }
        else if (info.weather == (int)Pitcher_Weather.RAINY || info.weather == (int)Pitcher_Weather.WINDY)
        {
            if (info.weather == Net_Data.GetInstance().m_nTodayWeather)
            {
                weatherStr = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text14");
            }
            else
            {
                if (Net_Data.GetInstance().m_nTodayWeather == (int)Pitcher_Weather.RAINY || Net_Data.GetInstance().m_nTodayWeather == (int)Pitcher_Weather.WINDY)
                {
                    weatherStr = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text15");
                }
                else
                {
                    weatherStr = BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0");
                }
            }

        }
        else
        {
            weatherStr = BpTextResourceManager.GetInstance().GetStringWithKey("PLAYER_ENCHANT_0");
		}

        m_PlayerWeatherState.text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_text18", weatherStr);
	}

	private void SetMound(int index = 0)
    {
        if(eLanguage_Code.tw.ToString().Equals(Game_Setting.Get_Local()))
        {
            // Formats the stadium label from the TEAM_MOUND_NAME_0 entry with index; InitData
            // passes the default 0.
            m_StadiumNameLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_MOUND_NAME_0", index);
        }
        else
        {
            m_StadiumNameLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("TEAM_MOUND_NAME_0", index);
        }
    }

	public void SetReward()
    {
		// Writes the fixed range "5~3500", whatever the stage.
		m_Reward.text = string.Format("{0}~{1}", 5, 3500);
	}

    /// <summary>
    /// Turns the auto item on directly, without the currency reservation that Set_ItemBtn makes,
    /// and points the selection cover and description at item 1.
    /// </summary>
    public void Tutorial_AutoItem()
    {
        m_CheckCover[1].SetActive(true);
        m_ItemButton[1].spriteName = string.Format("common2_item_box_active");
        Director.MenuDirector.GetInstance().m_bAutoBtn = true;
        m_SelectCover.SetActive(true);
        m_SelectCover.transform.localPosition = m_SelectCoverPos[1];
        m_SillDesc[0].text = Net_Data.GetInstance().m_staSingleItemName[1];
        m_SillDesc[1].text = Net_Data.GetInstance().m_staSingleItemDesc[1];
    }

    public void HP_Item_Btn()
    {
        // Button indices 0, 1 and 2 are HP, auto and continue. They must match Set_ItemCheck and
        // the Net_Data item tables.
        Set_ItemBtn(0, false);
    }

    public void Auto_Item_Btn()
    {
        Set_ItemBtn(1, false);
    }

    public void Cont_Item_Btn()
    {
        Set_ItemBtn(2, false);
    }

    private void Set_ItemBtn(int _index, bool _isInit)
    {
        // _isInit is true when Item_Btn_Reflashed restores saved choices. That skips the sound and
        // the cover move here, and the price popup on failure below.
        if (!_isInit)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF07);
            m_SelectCover.SetActive(true);
            m_SelectCover.transform.localPosition = m_SelectCoverPos[_index];
        }

        // The same VIP-discounted price is used both to reserve and to release, so a toggle on and
        // then off leaves the reserved total as it was.
        int itemPrice = VipMgr.GetInstance().DB_VIP_Sale(Net_Data.GetInstance().m_staSingleItemPrice[_index]);

        // Already checked: the press releases the item's price from the virtual use and clears its
        // flag.
        if (m_CheckCover[_index].activeSelf)
        {
            m_CheckCover[_index].SetActive(false);
            m_ItemButton[_index].spriteName = string.Format("common2_item_box");
            UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(Net_Data.GetInstance().m_staSingleItemPriceType[_index], Utility.GetInstance().Get_Item_Disable_Price(itemPrice), false);
            Set_ItemCheck(_index, false);
        }
        else
        {
            // When the reservation call returns false, nothing on the button changes. A user press
            // gets the price popup for that currency type, and a restore is silently dropped.
            if (!UserInfo.GetInstance().DB_Add_UserInfo_VirtualUse(Net_Data.GetInstance().m_staSingleItemPriceType[_index], Utility.GetInstance().Get_Item_Active_Price(itemPrice), false))
            {
                if (!_isInit)
                    Utility.GetInstance().PriceChecking(Net_Data.GetInstance().m_staSingleItemPriceType[_index]);
                return;
            }
            m_CheckCover[_index].SetActive(true);
            m_ItemButton[_index].spriteName = string.Format("common2_item_box_active");
            Set_ItemCheck(_index, true);
        }

        // Both currency displays are refreshed, because the item's price type may be either one.
        Frame_Top.GetInstance().CallBackGunyReflash(true);
        Frame_Top.GetInstance().CallBackCashReflash(true);
        m_SillDesc[0].text = Net_Data.GetInstance().m_staSingleItemName[_index];
        m_SillDesc[1].text = Net_Data.GetInstance().m_staSingleItemDesc[_index];
    }


    /// <summary>
    /// Copies one item's state into MenuDirector. Index 3 and above are ignored, so the random item
    /// is never set here.
    /// </summary>
    private void Set_ItemCheck(int _index, bool _isActive)
    {
        if (_index == 0)
        {
            Director.MenuDirector.GetInstance().m_bHpBtn = _isActive;
            // Keeps the stamina overlay in step with the HP item, as SetStartingDate also does.
            if (_isActive)
                m_HpBar2.width = 90;
            else
                m_HpBar2.width = 0;
        }
        else if (_index == 1)
            Director.MenuDirector.GetInstance().m_bAutoBtn = _isActive;
        else if (_index == 2)
            Director.MenuDirector.GetInstance().m_bContBtn = _isActive;
    }

    public void Rnd_Item_Btn()
    {
    }

    public void Rnd_Item_BuyEvnet(int value)
    {
        // A value of 0 means the purchase was declined. The random check cover is hidden only if
        // no random item is already held in slot 3.
        if (value == 0)
        {
            if (Director.MenuDirector.GetInstance().m_nSingleItem[3] == -1)
            {
                m_CheckCover[3].SetActive(false);
            }
            return;
        }

        // The random flag is raised before the save request is sent.
        Director.MenuDirector.GetInstance().m_bRndBtn = true;
        Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_SINGLERANDOMITEMSAVE);
    }

    /// <summary>
    /// Resets every item button to unchecked with VIP-discounted prices and price icons, zeroes the
    /// reserved currency and all flags, and then restores saved choices outside the tutorial.
    /// </summary>
    public void Item_Btn_Reflashed()
    {
        // The loop index also reads m_ItemButton, m_ItemPrice, the Net_Data price tables and the
        // four-entry m_ItemPriceType, so these must be at least as long as m_CheckCover.
        for (int i = 0; i < m_CheckCover.Length; ++i)
        {
            int itemPrice = VipMgr.GetInstance().DB_VIP_Sale(Net_Data.GetInstance().m_staSingleItemPrice[i]);

            m_CheckCover[i].SetActive(false);
            m_ItemButton[i].spriteName = string.Format("common2_item_box");

            if (m_ItemPriceType[i] == null)
            {
                m_ItemPriceType[i] = ObjectTools.findChild<UISprite>(m_ItemPrice[i].gameObject, "gold_mark");
            }
            if (m_ItemPriceType[i] != null)
            {
                m_ItemPriceType[i].spriteName = CB_Util.GetInstance().Get_PriceType(Net_Data.GetInstance().m_staSingleItemPriceType[i]);
            }
            if (m_ItemPrice[i] != null)
            {
                m_ItemPrice[i].text = itemPrice.ToString();
            }
        }		

        // Set after the loop, because the loop has just given slot 3 the plain box sprite.
        m_ItemButton[3].spriteName = string.Format("common2_item_random");
        m_SelectCover.SetActive(false);
        Director.MenuDirector.GetInstance().m_bHpBtn = false;
        Director.MenuDirector.GetInstance().m_bAutoBtn = false;
        Director.MenuDirector.GetInstance().m_bContBtn = false;
        Director.MenuDirector.GetInstance().m_bRndBtn = false;
        // Set to 0 before the restore loop, so that each restored item re-reserves its price from
        // a clean total.
        UserInfo.GetInstance().DB_Set_UserInfo_VirtualUseGuny(0);
        Frame_Top.GetInstance().CallBackGunyReflash(false);
        Frame_Top.GetInstance().CallBackCashReflash(false);
        m_SillDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey( "Menu_BattleVsItem_text2" );
        m_SillDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text3");
        if (!Director.MenuDirector.GetInstance().m_bTutorial)
        {
            int[] item = PlayerPrefabsDada.GetInstance().Get_GameItem(EnumList.GAMEMODE.SINGLEGAME);
            for (int i = 0; i < item.Length; ++i)
            {
                // Each check cover was just turned off, so Set_ItemBtn takes its activate branch
                // for every saved item greater than 0. For example, {0,1,0} turns on only the auto
                // item.
                Set_ItemCheck(i, false);
                if (item[i] > 0)
                    Set_ItemBtn(i, true);
            }
        }
    }

    public void SetRandomItem(int nRnd_Idx)
    {
        // Turning the effect off and then on restarts it each time a result arrives.
        m_RndItemEffect.SetActive(false);
        m_RndItemEffect.SetActive(true);

        for (int i = 0; i < m_RndItemSprite.Length; ++i)
        {
            m_RndItemSprite[i].gameObject.SetActive(false);
		}

        switch (nRnd_Idx)
        {
            case -1: //NONE
                {
                    // -1 shows the empty sprite, hides the check and effect, and returns before
                    // the selection cover is moved.
                    m_CheckCover[3].SetActive(false);
                    m_RndItemEffect.SetActive(false);
                    m_RndItemSprite[0].gameObject.SetActive(true);
                }
                return;
            case (int)Net_Defind.SINGLE_ITEM.RAND_TWO_STRIKE: //-- 랜덤 투스트라이크
                {
                    m_RndItemSprite[1].gameObject.SetActive(true);
                    m_SillDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("SINGLE_ITEM_NAME_3");
                    m_SillDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("SINGLE_ITEM_DESC_3");
                }
                break;
            case (int)Net_Defind.SINGLE_ITEM.RAND_FULL_COUNT: //-- 랜덤 꽉찬풀카운트
                {
                    m_RndItemSprite[2].gameObject.SetActive(true);
                    m_SillDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("SINGLE_ITEM_NAME_4");
                    m_SillDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("SINGLE_ITEM_DESC_4");
                }
                break;
            case (int)Net_Defind.SINGLE_ITEM.RAND_CONTINUE: //-- 전력투구. 
                {
                    m_RndItemSprite[3].gameObject.SetActive(true);
                    m_SillDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("SINGLE_ITEM_NAME_6");
                    m_SillDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("SINGLE_ITEM_DESC_6");
                }
                break;
            case (int)Net_Defind.SINGLE_ITEM.RAND_POWERSHOT:
                {
                    m_RndItemSprite[4].gameObject.SetActive(true);
                    m_SillDesc[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("SINGLE_ITEM_NAME_5");
                    m_SillDesc[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("SINGLE_ITEM_DESC_5");
                }
                break;
        }	

        // Any value other than -1 reaches this point, including ones with no case. Those leave
        // every random sprite hidden but still check slot 3.
        m_CheckCover[3].SetActive(true);
        m_SelectCover.transform.localPosition = m_SelectCoverPos[3];
    }

    public void CallBackSingleChange()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        m_PitcherChange.gameObject.SetActive(true);
        // The team is re-read so the change panel opens on the current starting rotation.
        m_TeamInfo = PlayerData.GetInstance().GetMyLeagueTeam();
        m_PitcherChange.SetPlayerInfo(m_TeamInfo, (int)PitcherChange.eTAB.SINGLE);
    }    

    /// <summary>
    /// Called by name through Invoke in CallBackSingleStart, so renaming it would silently stop the
    /// sound.
    /// </summary>
    private void VSSound()
	{
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.EFF12 );
	}

    public void init_Setdeck(int _type, TeamInfo pTeam)
    {
        // _type selects a pair of boxes: 0 fills setdeck[0] and [1], and 1 fills [2] and [3]. The
        // team must return at least two set-deck entries.
        setDeckInfo[] tSetDeckinfo = pTeam.Get_SetDeck();

        PlayerData.GetInstance().CreateSetDeckBox(setdeck[0 + _type * 2], tSetDeckinfo[0].idx, tSetDeckinfo[0].team[0], tSetDeckinfo[0].year, 0);
        PlayerData.GetInstance().CreateSetDeckBox(setdeck[1 + _type * 2], tSetDeckinfo[1].idx, tSetDeckinfo[1].team[0], tSetDeckinfo[1].year, 1);
    }

    public void SingleGameStart()
    {
        {
            m_bVsPage = false;
            // m_SingleStart stays true after the request, so repeated calls cannot send a second
            // start. It is not reset in this class.
            if (!m_SingleStart)
            {
                m_SingleStart = true;
                Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_START);
            }
        }

    
    }

    /// <summary>
    /// Runs on the stage's start (its start button, or the tutorial's start step). It checks bats
    /// first and only builds the versus page, whose timer sends the start request, when the player
    /// has enough; otherwise it opens the purchase popup and returns.
    /// </summary>
    public void CallBackSingleStart()
    {
        // Set when the player lacks bats for this stage; it then opens the purchase popup in place
        // of the match.
        bool bBatCheck = false;

        if (Director.MenuDirector.GetInstance().m_bChallengeMode == true)
        {
            // Challenge mode needs at least the stage's bat cost, so 2 bats against a cost of 3 is
            // too few. Other modes need only one bat.
            if(MaguBallData.GetInstance().m_stMaguBat.nCount < PlayerData.GetInstance().m_ChallengeStageList[Net_Data.GetInstance().m_nChallengeCur].bat_count)
            {
                bBatCheck = true;
            }
        }
        else if (MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
        {
            bBatCheck = true;
        }

        if (bBatCheck)
        {
            Net_Data.GetInstance().m_nPricebuyTab = (int)ITEM_BUY_TYPE.SELECT_POP;
            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5"), "common2_icon_nono", "", PopupCtrl.GetInstance().PriceBuyEvent);
            return;
        }

        // The indicator stays visible while the versus page is built and is hidden at the end.
        Indicator.GetInstance().setMainVisible(true);

        m_nMyTeam   = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
        m_nCpuTeam  = PlayerData.GetInstance().m_RivalTeam.client_idx;

        Director.MenuDirector.GetInstance().m_bLeague = false;
        Director.MenuDirector.GetInstance().setSelectTeam( m_nMyTeam, m_nCpuTeam, m_nInning, 0, (m_nFullCount == 1 ? true : false) );
        Director.MenuDirector.GetInstance().m_Weather = Net_Data.GetInstance().m_nTodayWeather;

        m_pSinglePage[0].SetActive(false);
        m_pSinglePage[1].SetActive(true);

        // Back is disabled once the versus page is up, since the countdown will start the match.
        Director.MenuDirector.GetInstance().m_bBackButton = false;


        stCHALLENGE info = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[Net_Data.GetInstance().m_nChallengeCur];

        // homeaway 0 means the player is away. The team marker sits at x 91 when home and at -80
        // when away.
        Director.MenuDirector.GetInstance().setHomeAway( (info.homeaway == 0) ? false : true );
        m_MyTeamCheck.transform.localPosition = new Vector3((Director.MenuDirector.GetInstance().m_HomeAway ? 91 : -80), -120, 0);

        int logo = PlayerData.GetInstance().m_RivalTeam.teamLogo;

        // Rival logo indices above 8 share the last sprite, so 12 gives "etc_pan_logo_9".
        if (logo > 8) logo = 9;

        if (Director.MenuDirector.GetInstance().getHomeAway() == true)
        {
            m_HomeLogo.spriteName = "etc_pan_logo_" + m_nMyTeam;
            m_AwayLogo.spriteName = "etc_pan_logo_" + logo;

            m_HomeName.text = UserInfo.GetInstance().m_stUserInfo.strNickName;
            m_AwayName.text = PlayerData.GetInstance().m_RivalTeam.teamName;
        }
        else
        {
            m_HomeLogo.spriteName = "etc_pan_logo_" + logo;
            m_AwayLogo.spriteName = "etc_pan_logo_" + m_nMyTeam;

            m_HomeName.text = PlayerData.GetInstance().m_RivalTeam.teamName;
            m_AwayName.text = UserInfo.GetInstance().m_stUserInfo.strNickName;
        }


        // Under the tw locale both logos are hidden and only the names show.
        if (Game_Setting.Get_Local().Equals(eLanguage_Code.tw.ToString()))
        {
            m_HomeLogo.gameObject.SetActive(false);
            m_AwayLogo.gameObject.SetActive(false);
        }

        // The models are parented by scene name, so the start page object must keep exactly this
        // name.
        Transform tran = GameObject.Find("3.StartPage").transform;

        // The batter and pitcher models are built once and kept in fields, so later starts on this
        // screen reuse them.
        if (m_BI_Character == null)
        {
            GameObject m_BI_Chara = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Batterlow"));
            m_BI_Chara.transform.parent = tran;
            m_BI_Chara.transform.localPosition = new Vector3(-171.4f, -84f, -239.5f);
            m_BI_Chara.transform.localRotation = Quaternion.Euler(new Vector3(0, 137.5f, 0));
            m_BI_Chara.transform.localScale = new Vector3(100, 100, 100);
            m_BI_Character = m_BI_Chara.GetComponent<MenuBatter>();
        }

        if (m_PI_Character == null)
        {
            GameObject m_PI_Chara = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Pitcherlow"));
            m_PI_Chara.transform.parent = tran;
            m_PI_Chara.transform.localPosition = new Vector3(194f, -84f, -239.5f);
            m_PI_Chara.transform.localRotation = Quaternion.Euler(new Vector3(0, -76.1f, 0));
            m_PI_Chara.transform.localScale = new Vector3(100, 100, 100);
            m_PI_Character = m_PI_Chara.GetComponent<MenuPitcher>();
        }

        m_BI_Character.Change_Training(true);
        m_PI_Character.Change_Training(true);

        // The home side fills boxes 2 and 3, so when the player is home the rival takes 0 and 1.
        // Each side's glow is tied to one box only: setdeck[0] for the first side and setdeck[3]
        // for the second.
        if (Director.MenuDirector.GetInstance().m_HomeAway) //true = Home,  Away = false
        {
            TeamInfo pTeam = PlayerData.GetInstance().m_RivalTeam;

            init_Setdeck(0, pTeam);

            if (setdeck[0].spriteName == "common_SD_null_bg")
                m_SetDeckEffect[0].SetActive(false);
            else
                m_SetDeckEffect[0].SetActive(true);

            TeamInfo teamMy = PlayerData.GetInstance().GetMyLeagueTeam();
            init_Setdeck(1, teamMy);

            if (setdeck[3].spriteName == "common_SD_null_bg")
                m_SetDeckEffect[1].SetActive(false);
            else
                m_SetDeckEffect[1].SetActive(true);
        }
        else
        {
            TeamInfo teamMy = PlayerData.GetInstance().GetMyLeagueTeam();
            init_Setdeck(0, teamMy);

            if (setdeck[0].spriteName == "common_SD_null_bg")
                m_SetDeckEffect[0].SetActive(false);
            else
                m_SetDeckEffect[0].SetActive(true);

            TeamInfo pTeam = PlayerData.GetInstance().m_RivalTeam;

            init_Setdeck(1, pTeam);

            if (setdeck[3].spriteName == "common_SD_null_bg")
                m_SetDeckEffect[1].SetActive(false);
            else
                m_SetDeckEffect[1].SetActive(true);
        }

        Invoke("VSSound", 0.4f);

        // The timer is reset before the flag is raised, so Update always counts a fresh five
        // seconds from this point.
        m_time = 0f;
        m_bVsPage = true;
        Indicator.GetInstance().setMainVisible(false);
	}

    public void CallBackStartingChange()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        m_PitcherChange.gameObject.SetActive(true);
        m_TeamInfo = PlayerData.GetInstance().GetMyLeagueTeam();
        m_PitcherChange.SetPlayerInfo(m_TeamInfo, (int)PitcherChange.eTAB.SINGLE);     
    }

    public void CallBackStartingReflash()
    {
        // Redraws the pitcher card, stamina bars and weather text from the current starting slot.
        SetStartingDate();
    }

    public void CallBack_VIP_Info()
    {
        // The VIP popup opens only when stUseVip.nVersion is not -1. It stops current sound first
        // so the popup's sound plays alone.
        if (UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1)
        {
            Sound_Control.GetInstance().Stop_Sound();
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
            PopupBox.GetInstance().SetPopupBox_VIP(EnumList.eVIP_POPUPBOX_TYPE.INFO);
        }
    }


}
