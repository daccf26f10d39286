/*
 * Drives the popup for swapping the current pitcher or batter with a bench player, both in the
 * main menu (choosing a starting pitcher) and during a match. SetPlayerInfo loads the current
 * player into slot 0 of m_selPit or m_selBat and the bench into slots 1 and up. It draws the cards
 * and then calls playinfoSetting and ArrowSetting to fill two stat boxes, box 0 for the current
 * player and box 1 for the candidate, and to mark which side is stronger on each row. Card, runner
 * and button callbacks update the selection and redraw through the same pair of methods.
 * CallBackPlayerChange commits the swap by setting the starting slot, sending a network packet or
 * calling the item manager, depending on scene and mode. A countdown gauge, started by
 * SetGageTimer and run in Update, commits the current selection automatically when it expires.
 */
using UnityEngine;

public class PitcherChange : MonoBehaviour
{
    public GameObject[] m_CardSlot;
    public GameObject m_InfoCardSlot;
    public UILabel m_curPlayNameInfo;
    public UILabel[] m_PlayName1;
    public UILabel[] m_PlayPosition1;
    public UISprite[] m_PlayWeather1;
    public UISprite[] m_infoBox;
    public UILabel m_InfoText;
    public UILabel[] m_inBoxText1;
    public UILabel[] m_inBoxNum1;
    public UISprite[] m_inBoxArrow1;
    public UIButton[] m_RunnerBtn;
    public UISprite[] m_PitHpBar;
    private int m_selRunner;
    private GameObject m_InfoCard;
    private Data_Base.TeamInfo m_TeamInfo;
    private int m_nType;
    public enum eTAB { SINGLE = 1 }     // the pitcher list, as SetPlayerInfo's _type 1
    private int m_nSelectCard;
    private int selcardCnt;
    public UILabel[] m_ImageLabel;
    public GameObject closeBtn;
    public UISprite PvpGage_Bg;
    public UISprite PvpGage_Bar;
    private int GageBgWidth;
    private int GageBarMaxWidth;
    public bool m_Visible;
    public float m_time;
    public float m_maxTime;
    public GameObject[] m_RepositionTW;
    /// <summary>
    /// Bench card objects and their "select" highlight sprites, one per card slot; each mask is
    /// looked up once per slot and cached for later calls.
    /// </summary>
    private GameObject[] m_Card = new GameObject[6];
    private UISprite[] m_CardMask = new UISprite[6];
    /// <summary>
    /// Slot 0 holds the player being replaced; slots 1 to selcardCnt hold the bench, so bench card
    /// i maps to index i + 1.
    /// </summary>
    private Data_Base.PitcherInfo[] m_selPit = new Data_Base.PitcherInfo[7];
    private Data_Base.BatterInfo[] m_selBat = new Data_Base.BatterInfo[7];
    /// <summary>
    /// Per-row stat values for box 0 (vlaue) and box 1 (vlaue1): batters use 0 to 4; pitchers use 0
    /// for stamina, 1 for control and 2 onward for each ball type.
    /// </summary>
    private float[] vlaue = new float[8];
    private float[] vlaue1 = new float[8];

    private void Start()
    {
        CB_Util.GetInstance().LabelManegement(gameObject, "PitcherChangePop_label0", 4);
        m_ImageLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("playerChange_text1", new object[0]);
        m_ImageLabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("playerChange_text2", new object[0]);
        Util.Utility.GetInstance().SetLabel(gameObject, "change_btn_label", "Popup_CardInfo_label3", null);

        // This fallback width is replaced by the real background width whenever the gauge exists;
        // without a gauge, GageBarMaxWidth stays 0.
        GageBgWidth = 187;
        if (PvpGage_Bg != null)
        {
            GageBgWidth = PvpGage_Bg.gameObject.GetComponent<UISprite>().width;
            // The bar is kept 4 pixels narrower than its background, e.g. a 187-wide background
            // gives a full bar of 183.
            GageBarMaxWidth = GageBgWidth - 4;
            PvpGage_Bar.width = GageBarMaxWidth;
        }

        for (int i = 0; i < m_RepositionTW.Length; i++)
        {
            Util.Utility.setOffsetForTw(m_RepositionTW[i].transform, 0f, -3f);
        }

        // Fills the five slot titles "0.title" to "4.title" with the same text key formatted with
        // 1 to 5.
        for (int i = 0; i < 5; i++)
        {
            Util.Utility.GetInstance().SetLabel(gameObject, string.Format("{0}.title", i), null, BpTextResourceManager.GetInstance().GetStringWithKey("PlayerUpgradePage_text3", new object[] { i + 1 }));
        }
    }

    private void Update()
    {
        // Counts down with RealTime rather than scaled time, so the gauge keeps running while
        // SetPlayerInfo has set Time.timeScale to 0.
        if (m_time > 0f)
        {
            m_time -= RealTime.deltaTime;
            // On expiry the timer is clamped to 0 and SetFinish(1) commits whichever card is
            // selected, then the bar is drawn empty.
            if (m_time < 0f)
            {
                m_time = 0f;
                SetFinish(1);
            }
            // Bar width is proportional to the time left, e.g. 2.5 of 10 seconds with a 183-pixel
            // bar gives 45.
            PvpGage_Bar.width = (int)(GageBarMaxWidth * (m_time / m_maxTime));
        }
    }

    /// <summary>
    /// Sets up the popup for _type 1 (pitchers) or any other value (batters): stores the team,
    /// draws bench cards and the current player's card, and selects the first bench card. It must
    /// run before any callback, because every other method reads m_TeamInfo, m_nType, selcardCnt
    /// and the slot arrays it fills.
    /// </summary>
    public void SetPlayerInfo(Data_Base.TeamInfo _teaminfo, int _type)
    {
        m_TeamInfo = _teaminfo;
        m_nSelectCard = -1;
        int i = 0;
        selcardCnt = 5;
        m_nType = _type;

        if (_type == 1)
        {
            // In the main menu the bench is simply the first five entries of m_tblPI; in a match
            // the count and slots come from the first order's pitcher bench, and the game is
            // paused.
            if (Application.loadedLevelName == "Menu_Main")
            {
                selcardCnt = 5;
            }
            else
            {
                // Single PvP mode hides the close button, so the popup can only end by a change or
                // by the timer.
                if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
                {
                    closeBtn.SetActive(false);
                }
                Time.timeScale = 0f;
                selcardCnt = m_TeamInfo.matchInfo.stOrder[0].PitcherBenchCount;
            }

            for (i = 0; i < selcardCnt; i++)
            {
                if (Application.loadedLevelName == "Menu_Main")
                {
                    m_selPit[i + 1] = _teaminfo.m_tblPI[i];
                }
                else
                {
                    m_selPit[i + 1] = m_TeamInfo.m_tblPI[m_TeamInfo.matchInfo.stOrder[0].PitcherBenchSlot[i]];
                }
                m_Card[i] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(m_selPit[i + 1], m_CardSlot[i].transform, m_Card[i], 0, true, false, -1, false, true);
                m_PitHpBar[i + 1].gameObject.SetActive(true);
                // Stamina bar width is current over total stamina scaled to 92 pixels, e.g. 45 of
                // 90 gives 46.
                m_PitHpBar[i + 1].width = (int)(m_selPit[i + 1].Get_CurrentStamina(-1) / m_selPit[i + 1].Get_TotalStamina(-1) * 92f);
                // While a season battle page exists, every stamina bar is drawn full.
                if (SeasonBattleModePage.GetInstance() != null)
                {
                    m_PitHpBar[i + 1].width = 92;
                }
                if (m_CardMask[i] == null)
                {
                    m_CardMask[i] = ObjectTools.findChild<UISprite>(m_Card[i], "select");
                    m_CardMask[i].spriteName = "common_card_select_2";
                }
                m_CardMask[i].alpha = 0f;
            }

            // Continues from the first unused slot and hides stamina bars up to slot 5, so
            // m_PitHpBar needs at least six entries.
            for (; i < 5; i++)
            {
                m_PitHpBar[i + 1].gameObject.SetActive(false);
            }

            m_nSelectCard = 0;
            if (selcardCnt > 0)
            {
                m_CardMask[m_nSelectCard].alpha = 1f;
            }

            // In the menu the highlight moves to the bench card whose serial_idx matches the
            // starting pitcher; if none matches, no card is highlighted but m_nSelectCard stays 0.
            if (Application.loadedLevelName == "Menu_Main")
            {
                m_selPit[0] = _teaminfo.m_tblPI[m_TeamInfo.PitcherStartingSlot];
                for (int j = 0; j < selcardCnt; j++)
                {
                    m_CardMask[j].spriteName = "common_card_select_2";
                    m_CardMask[j].alpha = 0f;
                    if (m_selPit[0].serial_idx == m_selPit[j + 1].serial_idx)
                    {
                        m_nSelectCard = j;
                        m_CardMask[j].alpha = 1f;
                    }
                }
            }
            else
            {
                m_selPit[0] = m_TeamInfo.m_tblPI[m_TeamInfo.matchInfo.stOrder[0].PitcherCurrentIdx];
            }

            m_InfoCard = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(m_selPit[0], m_InfoCardSlot.transform, m_InfoCard, 0, true, false, -1, false, true);
            m_PitHpBar[0].width = (int)(m_selPit[0].Get_CurrentStamina(-1) / m_selPit[0].Get_TotalStamina(-1) * 92f);
            if (SeasonBattleModePage.GetInstance() != null)
            {
                m_PitHpBar[0].width = 92;
            }
            // Fills box 0 with the current pitcher's stats and record summary.
            playinfoSetting(_type, 0);
        }
        else
        {
            if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
            {
                closeBtn.SetActive(false);
            }
            Time.timeScale = 0f;
            selcardCnt = m_TeamInfo.matchInfo.stOrder[0].BatterBenchCount;

            for (i = 0; i < selcardCnt; i++)
            {
                // Batter bench entries are picked through BatterBenchSlot, so card i shows m_tblBI
                // at the i-th bench slot index.
                m_selBat[i + 1] = m_TeamInfo.m_tblBI[m_TeamInfo.matchInfo.stOrder[0].BatterBenchSlot[i]];
                m_Card[i] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_selBat[i + 1], m_CardSlot[i].transform, m_Card[i], 0, true, false, -1, false, true);
                if (m_CardMask[i] == null)
                {
                    m_CardMask[i] = ObjectTools.findChild<UISprite>(m_Card[i], "select");
                    m_CardMask[i].spriteName = "common_card_select_2";
                }
                m_CardMask[i].alpha = 0f;
            }

            m_nSelectCard = 0;
            if (selcardCnt > 0)
            {
                m_CardMask[m_nSelectCard].alpha = 1f;
            }

            m_selBat[0] = m_TeamInfo.m_tblBI[m_TeamInfo.matchInfo.stOrder[0].BatterCurrentIdx];
            m_InfoCard = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_selBat[0], m_InfoCardSlot.transform, m_InfoCard, 0, true, false, -1, false, true);
            // Runner 0 stands for the batter at the plate; its button is disabled to mark it as
            // the active choice.
            m_selRunner = 0;
            m_RunnerBtn[m_selRunner].isEnabled = false;

            // Runner buttons for bases 1 to 3 are shown only when that base's runner has a valid
            // index, i.e. m_idx is not -1.
            for (i = 1; i < 4; i++)
            {
                if (baseBallManager.CRUNNER(i).m_data.m_idx > -1)
                {
                    m_RunnerBtn[i].gameObject.SetActive(true);
                }
                else
                {
                    m_RunnerBtn[i].gameObject.SetActive(false);
                }
            }
            playinfoSetting(_type, 0);
        }

        if (selcardCnt > 0)
        {
            // The candidate batter takes the replaced player's currentPosition, so box 1 shows the
            // position it would fill.
            if (_type == 0)
            {
                m_selBat[m_nSelectCard + 1].currentPosition = m_selBat[0].currentPosition;
            }
            playinfoSetting(_type, m_nSelectCard + 1);
            ArrowSetting(m_nSelectCard + 1);
        }
        else
        {
            // With an empty bench, box 1 is hidden and no comparison arrows are set.
            m_infoBox[1].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes one player's stats into stat box 0 (_index 0, the current player) or box 1 (any other
    /// index, a bench candidate). Each box uses 9 consecutive rows of m_inBoxText1 and m_inBoxNum1
    /// starting at boxIndex * 9, and only box 0 also gets the record summary in m_curPlayNameInfo.
    /// </summary>
    private void playinfoSetting(int _type, int _index)
    {
        int boxIndex = 0;
        int recordType = 2;

        if (_type == 0)
        {
            if (_index == 0)
            {
                boxIndex = 0;
                float avg = 0f;
                int homeRun = 0;
                int steal = 0;
                EnumList.MATCH_TYPE matchType = GameManager.MatchManager.GetInstance().matchInfo.type;
                // Exercise, tutorial and duel matches show the batter's plain avg, hr and stl
                // fields; other matches read records of record type 2.
                if (matchType == EnumList.MATCH_TYPE.EXERCISE_GAME || matchType == EnumList.MATCH_TYPE.TUTORIAL || matchType == EnumList.MATCH_TYPE.DUEL)
                {
                    avg = m_selBat[_index].avg;
                    homeRun = m_selBat[_index].hr;
                    steal = m_selBat[_index].stl;
                }
                else
                {
                    avg = m_selBat[_index].Get_RecordAVG(recordType);
                    homeRun = m_selBat[_index].Get_Record(EnumList.BAT_RECORD.HR, recordType);
                    steal = m_selBat[_index].Get_Record(EnumList.BAT_RECORD.SB, recordType);
                }
                // Summary is average with three decimals, home runs and steals on separate lines,
                // e.g. "0.312\r\n14\r\n9".
                m_curPlayNameInfo.text = string.Format("{0:F3}\r\n{1}\r\n{2}", avg, homeRun, steal);
            }
            else
            {
                boxIndex = 1;
            }

            // Power and contact are computed against the pitcher now on the mound, so these
            // numbers change with the matchup.
            Data_Base.PitcherInfo nowPitcher = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
            m_infoBox[boxIndex].spriteName = string.Format("in_game_pc_info_bg_{0}", m_selBat[_index].grade);
            m_PlayName1[boxIndex].text = m_selBat[_index].getPlayerName();
            m_PlayPosition1[boxIndex].text = m_selBat[_index].getPositionSS();
            // Weather sprites are numbered from 0 while the weather value is one higher.
            m_PlayWeather1[boxIndex].spriteName = string.Format("in_game_weather_{0}", m_selBat[_index].weather - 1);
            m_PlayWeather1[boxIndex].MakePixelPerfect();

            m_inBoxText1[boxIndex * 9].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_0", new object[0]);
            m_inBoxNum1[boxIndex * 9].text = string.Format("{0}", m_selBat[_index].get_TotalPower(nowPitcher, -1, false, true));
            m_inBoxText1[boxIndex * 9 + 1].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_1", new object[0]);
            m_inBoxNum1[boxIndex * 9 + 1].text = string.Format("{0}", m_selBat[_index].get_TotalContact(nowPitcher, -1, false, true));
            m_inBoxText1[boxIndex * 9 + 2].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_2", new object[0]);
            m_inBoxNum1[boxIndex * 9 + 2].text = string.Format("{0}", m_selBat[_index].get_TotalSpeed(-1, true));
            // Row 3 holds throwing and row 4 holds fielding; ArrowSetting stores its values in the
            // same order so arrows line up with the numbers.
            m_inBoxText1[boxIndex * 9 + 4].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_3", new object[0]);
            m_inBoxNum1[boxIndex * 9 + 4].text = string.Format("{0}", m_selBat[_index].get_TotalFielding(-1, true));
            m_inBoxText1[boxIndex * 9 + 3].text = BpTextResourceManager.GetInstance().GetStringWithKey("BATTER_STATE_NAME_4", new object[0]);
            m_inBoxNum1[boxIndex * 9 + 3].text = string.Format("{0}", m_selBat[_index].get_TotalThrowing(-1, true));
            // Batters use only rows 0 to 4; rows 5 to 7 are hidden.
            m_inBoxText1[boxIndex * 9 + 5].gameObject.SetActive(false);
            m_inBoxText1[boxIndex * 9 + 6].gameObject.SetActive(false);
            m_inBoxText1[boxIndex * 9 + 7].gameObject.SetActive(false);
        }
        else
        {
            if (_index == 0)
            {
                boxIndex = 0;
                float era = 0f;
                int win = 0;
                int lose = 0;
                int save = 0;
                // The menu always uses recorded stats; in a match the same exercise, tutorial and
                // duel rule as for batters picks the plain fields instead.
                if (Application.loadedLevelName == "Menu_Main")
                {
                    era = m_selPit[_index].Get_RecordERA(recordType);
                    win = m_selPit[_index].Get_Record(EnumList.PIT_RECORD.W, recordType);
                    lose = m_selPit[_index].Get_Record(EnumList.PIT_RECORD.L, recordType);
                    save = m_selPit[_index].Get_Record(EnumList.PIT_RECORD.SV, recordType);
                }
                else if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.EXERCISE_GAME || GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TUTORIAL || GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.DUEL)
                {
                    era = m_selPit[_index].era;
                    win = m_selPit[_index].win;
                    lose = m_selPit[_index].lose;
                    save = m_selPit[_index].save;
                }
                else
                {
                    era = m_selPit[_index].Get_RecordERA(recordType);
                    win = m_selPit[_index].Get_Record(EnumList.PIT_RECORD.W, recordType);
                    lose = m_selPit[_index].Get_Record(EnumList.PIT_RECORD.L, recordType);
                    save = m_selPit[_index].Get_Record(EnumList.PIT_RECORD.SV, recordType);
                }
                // Summary is ERA with two decimals, then wins, losses and saves on separate lines.
                m_curPlayNameInfo.text = string.Format("{0:N2}\r\n{1}\r\n{2}\r\n{3}", era, win, lose, save);
            }
            else
            {
                boxIndex = 1;
            }

            m_infoBox[boxIndex].spriteName = string.Format("in_game_pc_info_bg_{0}", m_selPit[_index].grade);
            m_PlayName1[boxIndex].text = m_selPit[_index].getPlayerName();
            m_PlayPosition1[boxIndex].text = m_selPit[_index].getPositionSS();
            m_PlayWeather1[boxIndex].spriteName = string.Format("in_game_weather_{0}", m_selPit[_index].weather - 1);
            m_PlayWeather1[boxIndex].MakePixelPerfect();

            m_inBoxText1[boxIndex * 9].text = BpTextResourceManager.GetInstance().GetStringWithKey("PITCHER_STATE_NAME_0", new object[0]);
            // Row 0 shows stamina as "current/total"; ArrowSetting later rewrites this text with
            // color tags, so it must run after this method.
            m_inBoxNum1[boxIndex * 9].text = string.Format("{0:F0}/{1:F0}", m_selPit[_index].Get_CurrentStamina(-1), m_selPit[_index].Get_TotalStamina(-1));
            m_inBoxText1[boxIndex * 9 + 1].text = BpTextResourceManager.GetInstance().GetStringWithKey("PITCHER_STATE_NAME_1", new object[0]);
            // Control is read with different arguments in the menu and in a match; ArrowSetting
            // uses the same choice so compared values match the displayed ones.
            if (Application.loadedLevelName == "Menu_Main")
            {
                m_inBoxNum1[boxIndex * 9 + 1].text = string.Format("{0}", m_selPit[_index].Get_TotalControl(5, false));
            }
            else
            {
                m_inBoxNum1[boxIndex * 9 + 1].text = string.Format("{0}", m_selPit[_index].Get_TotalControl(-1, false));
            }

            int ballIndex = 0;
            // Rows 2 onward list one ball type each with its name and power.
            for (; ballIndex < m_selPit[_index].balltype_count; ballIndex++)
            {
                m_inBoxText1[boxIndex * 9 + ballIndex + 2].gameObject.SetActive(true);
                m_inBoxText1[boxIndex * 9 + ballIndex + 2].text = m_selPit[_index].ball[ballIndex].kor_name;
                m_inBoxNum1[boxIndex * 9 + ballIndex + 2].text = string.Format("{0}", m_selPit[_index].get_BallPow(ballIndex, -1, true));
            }
            // Hides the rows left over up to six ball types, i.e. rows 2 to 7 of the box.
            for (; ballIndex < 6; ballIndex++)
            {
                m_inBoxText1[boxIndex * 9 + ballIndex + 2].gameObject.SetActive(false);
            }
        }
    }

    private void playinfoSetting2(int _type, int _index)
    {
    }

    /// <summary>
    /// Compares box 0 (m_selBat[0] or m_selPit[0]) with the candidate at _index and sets arrows and
    /// colors on both boxes. Call it after playinfoSetting for both boxes, because for pitchers it
    /// overwrites the row 0 stamina text.
    /// </summary>
    public void ArrowSetting(int _index)
    {
        if (m_nType == 0)
        {
            Data_Base.PitcherInfo nowPitcher = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
            vlaue[0] = m_selBat[0].get_TotalPower(nowPitcher, -1, false, true);
            vlaue[1] = m_selBat[0].get_TotalContact(nowPitcher, -1, false, true);
            vlaue[2] = m_selBat[0].get_TotalSpeed(-1, true);
            vlaue[3] = m_selBat[0].get_TotalThrowing(-1, true);
            vlaue[4] = m_selBat[0].get_TotalFielding(-1, true);
            vlaue1[0] = m_selBat[_index].get_TotalPower(nowPitcher, -1, false, true);
            vlaue1[1] = m_selBat[_index].get_TotalContact(nowPitcher, -1, false, true);
            vlaue1[2] = m_selBat[_index].get_TotalSpeed(-1, true);
            vlaue1[3] = m_selBat[_index].get_TotalThrowing(-1, true);
            vlaue1[4] = m_selBat[_index].get_TotalFielding(-1, true);
            for (int i = 0; i < 5; i++)
            {
                // Batter rows compare one to one: row i of box 0 with row i of box 1.
                ArrowSetting2(i, (int)vlaue[i], i, (int)vlaue1[i]);
            }
        }
        else
        {
            vlaue[0] = m_selPit[0].Get_TotalStamina(-1);
            if (Application.loadedLevelName == "Menu_Main")
            {
                vlaue[1] = m_selPit[0].Get_TotalControl(5, false);
            }
            else
            {
                vlaue[1] = m_selPit[0].Get_TotalControl(-1, false);
            }
            // Clears the ball-row arrows and colors of box 0 (rows 2 onward) so a ball with no
            // counterpart shows no arrow.
            for (int i = 0; i < m_selPit[0].balltype_count; i++)
            {
                m_inBoxArrow1[2 + i].gameObject.SetActive(false);
                m_inBoxNum1[2 + i].color = new Color(255f, 255f, 255f);
                vlaue[2 + i] = m_selPit[0].get_BallPow(i, -1, true);
            }

            vlaue1[0] = m_selPit[_index].Get_TotalStamina(-1);
            if (Application.loadedLevelName == "Menu_Main")
            {
                vlaue1[1] = m_selPit[_index].Get_TotalControl(5, false);
            }
            else
            {
                vlaue1[1] = m_selPit[_index].Get_TotalControl(-1, false);
            }
            // Same clearing for box 1, whose rows begin at 9, so ball i is row 11 + i.
            for (int i = 0; i < m_selPit[_index].balltype_count; i++)
            {
                vlaue1[2 + i] = m_selPit[_index].get_BallPow(i, -1, true);
                m_inBoxArrow1[11 + i].gameObject.SetActive(false);
                m_inBoxNum1[11 + i].color = new Color(255f, 255f, 255f);
            }

            // Stamina gets its own coloring because its row shows both current and total values.
            NewStaminaArrowSetting((int)m_selPit[0].Get_CurrentStamina(-1), (int)vlaue[0], (int)m_selPit[_index].Get_CurrentStamina(-1), (int)vlaue1[0]);
            ArrowSetting2(1, (int)vlaue[1], 1, (int)vlaue1[1]);

            // Balls are matched by group rather than by position, e.g. if the current pitcher's
            // ball 0 and the candidate's ball 2 share a group, row 2 of box 0 is compared with row
            // 13.
            for (int current = 0; current < m_selPit[0].balltype_count; current++)
            {
                for (int target = 0; target < m_selPit[_index].balltype_count; target++)
                {
                    if (m_selPit[0].ball[current].group == m_selPit[_index].ball[target].group)
                    {
                        ArrowSetting2(current + 2, (int)vlaue[current + 2], target + 2, (int)vlaue1[target + 2]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the stamina text of both boxes as NGUI color-tagged "current/total": the higher
    /// current value is green with an up arrow and the lower red with a down arrow, and the totals
    /// are colored the same way on their own. Arrows reflect only the current values. Example:
    /// 80/100 against 60/120 gives "[00ff00]80[ffffff]/[ff0000]100" in box 0 and
    /// "[ff0000]60[ffffff]/[00ff00]120" in box 1.
    /// </summary>
    public void NewStaminaArrowSetting(int box0Current, int box0Total, int box1Current, int box1Total)
    {
        // Both offsets stay 0, so box 0 uses row 0 and box 1 uses row 9 for both arrows and
        // numbers.
        int arrowOffset = 0;
        int numOffset = 0;

        if (box0Current == box1Current)
        {
            m_inBoxArrow1[0 + arrowOffset].gameObject.SetActive(false);
            m_inBoxArrow1[9 + numOffset].gameObject.SetActive(false);
            m_inBoxNum1[0 + numOffset].text = string.Format("[ffffff]{0:F0}[ffffff]/", box0Current);
            m_inBoxNum1[9 + numOffset].text = string.Format("[ffffff]{0:F0}[ffffff]/", box1Current);
        }
        else if (box0Current > box1Current)
        {
            m_inBoxArrow1[0 + arrowOffset].gameObject.SetActive(true);
            m_inBoxArrow1[9 + numOffset].gameObject.SetActive(true);
            m_inBoxArrow1[0 + arrowOffset].spriteName = "in_game_pc_alllow_up";
            m_inBoxArrow1[9 + numOffset].spriteName = "in_game_pc_alllow_down";
            m_inBoxNum1[0 + numOffset].text = string.Format("[00ff00]{0:F0}[ffffff]/", box0Current);
            m_inBoxNum1[9 + numOffset].text = string.Format("[ff0000]{0:F0}[ffffff]/", box1Current);
        }
        else
        {
            m_inBoxArrow1[0 + arrowOffset].gameObject.SetActive(true);
            m_inBoxArrow1[9 + numOffset].gameObject.SetActive(true);
            m_inBoxArrow1[0 + arrowOffset].spriteName = "in_game_pc_alllow_down";
            m_inBoxArrow1[9 + numOffset].spriteName = "in_game_pc_alllow_up";
            m_inBoxNum1[0 + numOffset].text = string.Format("[ff0000]{0:F0}[ffffff]/", box0Current);
            m_inBoxNum1[9 + numOffset].text = string.Format("[00ff00]{0:F0}[ffffff]/", box1Current);
        }

        // Appends the total to the text built above, so the current-value branch must run first.
        if (box0Total == box1Total)
        {
            m_inBoxNum1[0 + numOffset].text = string.Format("{0}[ffffff]{1:F0}", m_inBoxNum1[0 + numOffset].text, box0Total);
            m_inBoxNum1[9 + numOffset].text = string.Format("{0}[ffffff]{1:F0}", m_inBoxNum1[9 + numOffset].text, box1Total);
        }
        else if (box0Total > box1Total)
        {
            m_inBoxNum1[0 + numOffset].text = string.Format("{0}[00ff00]{1:F0}", m_inBoxNum1[0 + numOffset].text, box0Total);
            m_inBoxNum1[9 + numOffset].text = string.Format("{0}[ff0000]{1:F0}", m_inBoxNum1[9 + numOffset].text, box1Total);
        }
        else
        {
            m_inBoxNum1[0 + numOffset].text = string.Format("{0}[ff0000]{1:F0}", m_inBoxNum1[0 + numOffset].text, box0Total);
            m_inBoxNum1[9 + numOffset].text = string.Format("{0}[00ff00]{1:F0}", m_inBoxNum1[9 + numOffset].text, box1Total);
        }
    }

    /// <summary>
    /// Sets arrows and number colors for row i of box 0 against row j of box 1 (array index 9 + j):
    /// the larger value is marked up and green, the smaller down and red, and equal values show no
    /// arrows.
    /// </summary>
    public void ArrowSetting2(int i, int box0Value, int j, int box1Value)
    {
        if (box0Value == box1Value)
        {
            m_inBoxArrow1[0 + i].gameObject.SetActive(false);
            m_inBoxArrow1[9 + j].gameObject.SetActive(false);
            m_inBoxNum1[0 + i].color = new Color(255f, 255f, 255f);
            m_inBoxNum1[9 + j].color = new Color(255f, 255f, 255f);
        }
        else if (box0Value > box1Value)
        {
            m_inBoxArrow1[0 + i].gameObject.SetActive(true);
            m_inBoxArrow1[9 + j].gameObject.SetActive(true);
            m_inBoxArrow1[0 + i].spriteName = "in_game_pc_alllow_up";
            m_inBoxArrow1[9 + j].spriteName = "in_game_pc_alllow_down";
            m_inBoxNum1[0 + i].color = new Color(0f, 255f, 0f);
            m_inBoxNum1[9 + j].color = new Color(255f, 0f, 0f);
        }
        else
        {
            m_inBoxArrow1[0 + i].gameObject.SetActive(true);
            m_inBoxArrow1[9 + j].gameObject.SetActive(true);
            m_inBoxArrow1[0 + i].spriteName = "in_game_pc_alllow_down";
            m_inBoxArrow1[9 + j].spriteName = "in_game_pc_alllow_up";
            m_inBoxNum1[0 + i].color = new Color(255f, 0f, 0f);
            m_inBoxNum1[9 + j].color = new Color(0f, 255f, 0f);
        }
    }

    /// <summary>
    /// Handles a bench card click; the button's GameObject name must parse as an integer slot
    /// index, and clicks on slots beyond the loaded bench are ignored.
    /// </summary>
    public void CallBackSelectCard(GameObject _Button)
    {
        int index = int.Parse(_Button.name);
        if (selcardCnt <= index)
        {
            return;
        }

        // Unhighlights the previous card before highlighting the new one, so only one mask is
        // visible.
        if (m_nSelectCard >= 0)
        {
            m_CardMask[m_nSelectCard].alpha = 0f;
        }
        m_CardMask[index].alpha = 1f;
        m_nSelectCard = index;

        if (m_nType == 0)
        {
            m_selBat[m_nSelectCard + 1].currentPosition = m_selBat[0].currentPosition;
        }
        // Slot index n maps to player array index n + 1, e.g. clicking "2" shows m_selPit[3] or
        // m_selBat[3] in box 1.
        playinfoSetting(m_nType, m_nSelectCard + 1);
        ArrowSetting(m_nSelectCard + 1);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
    }

    /// <summary>
    /// Commits the selected swap. An empty bench returns before any sound; the sound plays before
    /// the check for no selection.
    /// </summary>
    public void CallBackPlayerChange()
    {
        if (selcardCnt == 0)
        {
            return;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);

        if (m_nSelectCard == -1)
        {
            return;
        }

        // In the menu the chosen slot becomes the starting pitcher; this matches m_tblPI because
        // menu bench slot i was loaded from m_tblPI[i].
        if (Application.loadedLevelName == "Menu_Main")
        {
            m_TeamInfo.PitcherStartingSlot = m_nSelectCard;
            gameObject.SetActive(false);
        }
        else if (baseBallManager.BBMANAGER.m_Single_Pvp_Mode && GameManager.MatchManager.GetInstance().m_bPvp_Live_Play)
        {
            // Change kind codes are shared by both paths: 0 for a pitcher, 1 for the batter at the
            // plate, 2 for a runner, with m_selRunner giving the base.
            if (m_nType == 0)
            {
                if (m_selRunner == 0)
                {
                    Network.CPacketProcessFunction.GetInstance().Send_Player_Change(1, 1, m_nSelectCard, 0);
                }
                else
                {
                    Network.CPacketProcessFunction.GetInstance().Send_Player_Change(1, 2, m_nSelectCard, m_selRunner);
                }
            }
            else
            {
                Network.CPacketProcessFunction.GetInstance().Send_Player_Change(1, 0, m_nSelectCard, 0);
            }
        }
        else
        {
            if (m_nType == 0)
            {
                if (m_selRunner == 0)
                {
                    baseBallManager.CITEMMANAGER().PlaychangeCallback(true, 1, m_nSelectCard, 0);
                }
                else
                {
                    baseBallManager.CITEMMANAGER().PlaychangeCallback(true, 2, m_nSelectCard, m_selRunner);
                }
            }
            else
            {
                baseBallManager.CITEMMANAGER().PlaychangeCallback(true, 0, m_nSelectCard, 0);
            }

            // In-game mission progress is counted only outside single PvP mode.
            if (!baseBallManager.BBMANAGER.m_Single_Pvp_Mode)
            {
                if (m_nType == 0)
                {
                    AchieveManager.instance.AddInGameSingle_Mission(EnumList.eSINGLE_INGAME_MISSION_BYTE.SWITCH_BATTER);
                }
                else
                {
                    AchieveManager.instance.AddInGameSingle_Mission(EnumList.eSINGLE_INGAME_MISSION_BYTE.SWITCH_PITCHER);
                }
            }
        }
    }

    public void CallBackClose()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

        // In the menu the popup is only hidden, so it can be reused; in a match it restores the
        // game speed that SetPlayerInfo paused, resets the item manager's change index, destroys
        // itself and re-enables the in-menu info.
        if (Application.loadedLevelName == "Menu_Main")
        {
            gameObject.SetActive(false);
        }
        else
        {
            Time.timeScale = Util.Utility.G_GetFloat(GameManager.MatchManager.GetInstance().m_BasicGameSpeed);
            baseBallManager.CITEMMANAGER().m_nPlaychangeIndex = 0;
            Destroy(gameObject);
            GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable(-1, true);
        }
    }

    /// <summary>
    /// Runner button handlers for the batter at the plate (0) and bases 1 to 3.
    /// </summary>
    public void CallBackBase0()
    {
        SetRunner(0);
    }

    public void CallBackBase1()
    {
        SetRunner(1);
    }

    public void CallBackBase2()
    {
        SetRunner(2);
    }

    public void CallBackBase3()
    {
        SetRunner(3);
    }

    /// <summary>
    /// Switches which batter is replaced: 0 is the batter at the plate, 1 to 3 the runner on that
    /// base. Re-selecting the active choice does nothing.
    /// </summary>
    private void SetRunner(int _index)
    {
        if (m_selRunner == _index)
        {
            return;
        }

        // Re-enables the old button and disables the new one, so the disabled button always marks
        // the current choice.
        m_RunnerBtn[m_selRunner].isEnabled = true;
        m_selRunner = _index;
        m_RunnerBtn[m_selRunner].isEnabled = false;

        if (_index == 0)
        {
            m_selBat[0] = m_TeamInfo.m_tblBI[m_TeamInfo.matchInfo.stOrder[0].BatterCurrentIdx];
            m_InfoCard = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_selBat[0], m_InfoCardSlot.transform, m_InfoCard, 0, true, false, -1, false, true);
        }
        else
        {
            // The runner's data index selects the batter in m_tblBI.
            m_selBat[0] = m_TeamInfo.m_tblBI[baseBallManager.CRUNNER(_index).m_data.m_idx];
            m_InfoCard = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(m_selBat[0], m_InfoCardSlot.transform, m_InfoCard, 0, true, false, -1, false, true);
        }

        // Redraws box 0, then box 1 with the new position copied over, then the arrows, in the
        // same order SetPlayerInfo uses.
        playinfoSetting(m_nType, 0);
        if (selcardCnt > 0)
        {
            m_selBat[m_nSelectCard + 1].currentPosition = m_selBat[0].currentPosition;
            playinfoSetting(m_nType, m_nSelectCard + 1);
            ArrowSetting(m_nSelectCard + 1);
        }
    }

    /// <summary>
    /// Starts the countdown with both the time left and the full time set to timeMax, so the bar
    /// starts full and the division in Update has a nonzero divisor.
    /// </summary>
    public void SetGageTimer(float timeMax)
    {
        m_time = timeMax;
        m_maxTime = timeMax;
        setVisible(true);
    }

    /// <summary>
    /// Type 0 stops the timer without committing, type 1 commits the current selection; every type
    /// hides the gauge.
    /// </summary>
    public void SetFinish(int _type)
    {
        if (_type == 0)
        {
            m_time = 0f;
        }
        else if (_type == 1)
        {
            CallBackPlayerChange();
        }
        setVisible(false);
    }

    /// <summary>
    /// Stores the flag and shows or hides the gauge background when one is assigned.
    /// </summary>
    public void setVisible(bool _flag)
    {
        m_Visible = _flag;
        if (PvpGage_Bg != null)
        {
            PvpGage_Bg.gameObject.SetActive(_flag);
        }
    }
}
