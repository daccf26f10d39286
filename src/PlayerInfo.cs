/*
 * Shows a pair of batter and pitcher info panels that slide in on relative-offset tweens and slide
 * back out after about four seconds. SetInfoState(true) sets the tween ranges, plays them forward
 * and fills both panels through BatDataSetting and PitDataSetting. Those read the match manager's
 * current batter, pitcher and attacking or defending team. SetInfoState(false) reverses the
 * tweens, re-enables the base info buttons and may queue a weather message. ShowMoveend hides the
 * object and, outside live single PVP play, moves the match to its next state. The popup buttons
 * toggle potential and set-deck details, gated by flags that the two setting methods compute.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{

    public GameObject batObject;

    public UILabel bat_name;
    public UILabel bat_pos;
    public UILabel bat_ABdata;
    public UILabel bat_AVG;
    public UILabel bat_HR;
    public UILabel bat_STL;
    /// <summary>
    /// Card object returned by DrawBatterCard; once it exists, later draws pass it back in place of
    /// null.
    /// </summary>
    GameObject Batter_card;

    public UISprite bat_Title;
    public UISprite[] bat_setdeck;
    public UILabel[] bat_setdeck_txt;
    public UILabel bat_setdeck_desc;
    public GameObject bat_setdeck_desc_obj;
    public UILabel[] bat_poten;
    public GameObject[] bat_poten_obj;
    public UILabel[] bat_poten_desc;

    public GameObject bat_lucky;

    public GameObject pitObject;

    public UILabel pit_name;
    public UILabel pit_pos;
    public UILabel pit_ABdata;
    public UILabel pit_ERA;
    public UILabel pit_WIN;
    public UILabel pit_SV;
    GameObject Pitcher_card;

    public UISprite pit_Title;
    public UISprite pit_sta;

    public UISprite[] pit_setdeck;
    public UILabel[] pit_setdeck_txt;
    public UILabel pit_setdeck_desc;
    public GameObject pit_setdeck_desc_obj;
    public UILabel[] pit_poten;
    public GameObject[] pit_poten_obj;
    public UILabel[] pit_poten_desc;


    /// <summary>
    /// Cached in Start from batObject and pitObject; every show, hide and reset method uses them,
    /// so both objects must carry a TweenRelativeOffset.
    /// </summary>
    TweenRelativeOffset batUITween;
    TweenRelativeOffset PitUITween;

    public bool m_bShow = false;
    /// <summary>
    /// Seconds since the last SetInfoState call; Update uses it to auto-hide shown panels.
    /// </summary>
    float m_time;

    /// <summary>
    /// Record index passed to Get_Record, Get_RecordAVG and Get_RecordERA for every match type
    /// except exercise, tutorial and duel; Start sets it to 2.
    /// </summary>
    int recordType;

    /// <summary>
    /// Computed by BatDataSetting and PitDataSetting; while false, the matching popup buttons
    /// return without doing anything.
    /// </summary>
    bool bPotenBtn_Bat;
    bool bSetDeckBtn_Bat;

    bool bPotenBtn_Pit;
    bool bSetDeckBtn_Pit;

    void Start()
    {
        CB_Util.GetInstance().LabelManegement(gameObject, "ui_playerInfo_lebel0", 6);

        batUITween = batObject.GetComponent<TweenRelativeOffset>();
        PitUITween = pitObject.GetComponent<TweenRelativeOffset>();

        m_time = 0;
        recordType = 2;
    }

    // Update is called once per frame
    public void Update()
    {
        m_time += Time.deltaTime;
        // After a show at m_time 0, the first frame where m_time passes 4 calls
        // SetInfoState(false), which resets the timer and clears m_bShow, so it fires once per
        // show.
        if (m_bShow && m_time > 4)
        {
            SetInfoState(false);
        }
    }

    public void SetTweenVisible(bool _flag)
    {
        if (_flag)
        {
            batUITween.PlayForward();
            PitUITween.PlayForward();
        }
        else
        {
            // Hiding here stops the tweens' coroutines rather than reversing them, so the panels
            // stay at whatever offset they had reached.
            batUITween.StopAllCoroutines();
            PitUITween.StopAllCoroutines();
        }
    }

    public void SetVisible(bool _flag)
    {
        gameObject.SetActive(_flag);
    }

    public void SetInfoState(bool falg)
    {
        m_bShow = falg;
        m_time = 0;

        if (m_bShow)
        {
            SetVisible(true);
            // The batter panel moves in x from 0.28 to -0.23 and the pitcher panel mirrors it, so
            // they slide in from opposite sides; PlayReverse later runs the same range back out.
            batUITween.from.x = 0.28f;
            batUITween.to.x = -0.23f;
            PitUITween.from.x = -0.28f;
            PitUITween.to.x = 0.23f;

            batUITween.PlayForward();
            PitUITween.PlayForward();

            // Both panels are filled once per show from the current batter and pitcher; nothing
            // refreshes them while they are visible.
            BatDataSetting();
            PitDataSetting();
        }
        else
        {
            batUITween.PlayReverse();
            PitUITween.PlayReverse();
            GameManager.MatchManager.GetInstance().ui_ScBaseInfo.SetBtnEnable(true);
        }

        if (falg == false)
        {
            //1.29 날씨변경 이펙트 떨어질때
            float temp_fValue = 1;
            int temp_target = 0;
            int temp_now = GameManager.MatchManager.GetInstance().matchInfo.m_Weather;

            // When attacking, the batter's weather factor is checked on every hide; when
            // defending, the pitcher's factor is checked only while bPitWeather_view is false, and
            // the flag is then set so later hides skip it.
            if (GameManager.MatchManager.GetInstance().Match_isMyAttack())
            {
                temp_fValue = GameManager.MatchManager.GetInstance().Match_Get_NowBatter().getCheckWeather();
                temp_target = GameManager.MatchManager.GetInstance().Match_Get_NowBatter().weather;
            }
            else
            {
                if (GameManager.MatchManager.GetInstance().bPitWeather_view == false)
                {
                    temp_fValue = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().getCheckWeather();
                    temp_target = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().weather;
                    GameManager.MatchManager.GetInstance().bPitWeather_view = true;
                }
            }

            // A factor above 1 sends message kind 0 and one below 1 sends kind 1; exactly 1,
            // including the skipped defending case that keeps the default of 1, sends nothing.
            if (temp_fValue > 1)
                GUIManager.Instance.ui_WeatherScript2.NewMessage(0, temp_target, temp_now);
            else if (temp_fValue < 1)
                GUIManager.Instance.ui_WeatherScript2.NewMessage(1, temp_target, temp_now);
        }
    }

    public void ShowMoveend()
    {
        // Acts only once the panel has been marked hidden and the match is still in the
        // PLAYER_INFO state.
        if (m_bShow == false && GameManager.MatchManager.GetInstance().GetState() == EnumList.MATCH_STATE.PLAYER_INFO)
        {
            // In single PVP mode with live play, the state change is left out here and the panel
            // is only hidden.
            if (!(baseBallManager.BBMANAGER.m_Single_Pvp_Mode && GameManager.MatchManager.GetInstance().m_bPvp_Live_Play))
            {
                PvpSyncPlayerInfo_end();
            }
            bat_lucky.SetActive(false);
            SetVisible(false);
        }
    }

    public void PlayerInfo_Hide()
    {
        bat_lucky.SetActive(false);
        SetVisible(false);
    }

    public void PvpSyncPlayerInfo_end()
    {
        if (GameManager.MatchManager.GetInstance().Match_isMyAttack())
        {
            // Both sides move to TOOTA; only the second argument differs, 2 when the local side
            // attacks and 0 when it defends.
            GameManager.MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.TOOTA, 2);
        }
        else
        {
            GameManager.MatchManager.GetInstance().Change_State(EnumList.MATCH_STATE.TOOTA, 0);
        }
    }

    public void BatDataSetting()
    {
        // Closes any potential or set-deck popup still open from the previous show before the new
        // data is written.
        bat_poten_obj[0].SetActive(false);
        bat_poten_obj[1].SetActive(false);
        bat_poten_obj[2].SetActive(false);

        bat_setdeck_desc_obj.SetActive(false);
        
        // The attacking side gets the default panel art and the defending side the red art;
        // PitDataSetting uses the reverse mapping, so the two panels always differ in colour.
        if (GameManager.MatchManager.GetInstance().Match_isMyAttack())
        {
            batObject.GetComponent<UISprite>().spriteName = "in_game_24";
            bat_Title.spriteName = "in_game_txt_batter";
            bat_Title.MakePixelPerfect();
        }
        else
        {
            batObject.GetComponent<UISprite>().spriteName = "in_game_info_red";
            bat_Title.spriteName = "in_game_txt_batter_red";
            bat_Title.MakePixelPerfect();
        }

        Data_Base.BatterInfo tmp_data = GameManager.MatchManager.GetInstance().Match_Get_NowBatter();

        bat_name.text = tmp_data.getPlayerName();
        bat_pos.text = tmp_data.getPositionSS();

        bat_ABdata.text = "";
        // Shows at most the last four of the first 16 at-bat results: with 6 at-bats it shows
        // entries 2 to 5; with 20 it clamps to 16 and shows entries 12 to 15; with 0 the label
        // stays empty.
        int ab_num = tmp_data.Get_Record(EnumList.BAT_RECORD.AB, 1);
        if (ab_num > 16) ab_num = 16;
        int startIndex = ab_num - 4 < 0 ? 0 : ab_num - 4;
        for (int i = startIndex; i < ab_num; i++)
        {
            bat_ABdata.text += BpTextResourceManager.GetInstance().GetStringIndexWithKey("AB_RESULT_K_OUT", tmp_data.AB_RESULT[i]);

            // Four spaces go between results but not after the last one.
            if (i != ab_num - 1)
                bat_ABdata.text += "    ";
        }


        // Exercise, tutorial and duel matches show the batter's own avg, hr and stl fields; all
        // other types read totals for recordType from the record tables.
        if ((GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.EXERCISE_GAME)
             || GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TUTORIAL
             || GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.DUEL)
        {
            bat_AVG.text = string.Format("{0:F3}", tmp_data.avg);
            bat_HR.text = "" + tmp_data.hr; 
            bat_STL.text = "" + tmp_data.stl; 
        }
        else
        {
            bat_AVG.text = string.Format("{0:F3}", tmp_data.Get_RecordAVG(recordType));
            bat_HR.text = "" + tmp_data.Get_Record(EnumList.BAT_RECORD.HR, recordType);
            bat_STL.text = "" + tmp_data.Get_Record(EnumList.BAT_RECORD.SB, recordType);
        }
        
        if (Batter_card == null)
        {
            Batter_card = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(tmp_data, batObject.transform, null, 0, true);
        }
        else
        {
            Batter_card = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(tmp_data, batObject.transform, Batter_card, 0, true);
        }
        // Placed at a fixed spot inside batObject whether the card was newly drawn or reused.
        Batter_card.transform.localPosition = new Vector3(-111, 65);

        // All three slots start hidden, so only one of the two branches below decides what becomes
        // visible.
        bat_poten[0].transform.parent.gameObject.SetActive(false);
        bat_poten[1].transform.parent.gameObject.SetActive(false);
        bat_poten[2].transform.parent.gameObject.SetActive(false);

        // A batter with no potentials shows a single grey placeholder in the middle slot and
        // disables the potential popup buttons.
        if ((tmp_data.potential[0] == 0)
             && (tmp_data.potential[1] == 0)
             && (tmp_data.potential[2] == 0))
        {
            bat_poten[1].transform.parent.gameObject.SetActive(true);
            bat_poten[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("PlayerInfo_text1");
            bat_poten[1].color = new Color32(130, 130, 130, 255);
            bPotenBtn_Bat = false;
        }
        else
        {
            bPotenBtn_Bat = true;

            int potenSelect = 0;
            for (int i = 0; i < 3; i++)
            {
                bat_poten[i].transform.parent.gameObject.SetActive(true);
                // Each potential value indexes m_stPotenial directly, for both the name and the
                // description.
                bat_poten[i].text = Data_Base.PlayerData.GetInstance().m_stPotenial[tmp_data.potential[i]].name;
                bat_poten_desc[i].text = Data_Base.PlayerData.GetInstance().m_stPotenial[tmp_data.potential[i]].desc;
                bat_poten[i].color = new Color32(130, 130, 130, 255);
            }

            // potential_select is a bitmask: bit 1 lights slot 0, bit 2 slot 1 and bit 4 slot 2,
            // so a value of 5 turns slots 0 and 2 green and leaves slot 1 grey.
            if (tmp_data.potential_select > 0)
            {
                if ((tmp_data.potential_select & 1) != 0)
                {
                    potenSelect = 0;
                    bat_poten[potenSelect].color = new Color32(51, 255, 69, 255);
                }
                if ((tmp_data.potential_select & 2) != 0)
                {
                    potenSelect = 1;
                    bat_poten[potenSelect].color = new Color32(51, 255, 69, 255); 
                }
                if ((tmp_data.potential_select & 4) != 0)
                {
                    potenSelect = 2;
                    bat_poten[potenSelect].color = new Color32(51, 255, 69, 255);
                }
            }
        }




        // The batter's set-deck row comes from the attacking team; PitDataSetting uses the
        // defending team.
        Data_Base.TeamInfo tmp_set = GameManager.MatchManager.GetInstance().Match_Get_AttTeam();

        bSetDeckBtn_Bat = false;
        bat_setdeck_desc.text = "";
        // The loop runs over m_setDeck.Length, so bat_setdeck and bat_setdeck_txt need at least
        // that many entries.
        for (int i = 0; i < tmp_set.m_setDeck.Length; i++)
        {
            // An idx above 0 marks a filled set-deck slot; any filled slot enables the set-deck
            // popup button.
            if (tmp_set.m_setDeck[i].idx > 0)
            {
                bat_setdeck[i].alpha = 1f;
                if (i == 0)
                {
                    // Slot 0 picks its background from year and team: a nonzero year with a
                    // nonzero first team gives the team art, a nonzero year with team 0 the kbo
                    // art, and year 0 the allstar art.
                    if (tmp_set.m_setDeck[i].year != 0)
                    {
                        if (tmp_set.m_setDeck[i].team[0] != 0)
                            bat_setdeck[i].spriteName = "common_SD_team_bg";
                        else
                            bat_setdeck[i].spriteName = "common_SD_kbo_bg";

                        bat_setdeck_txt[i].text = tmp_set.m_setDeck[i].name;
                    }
                    else
                    {
                        bat_setdeck[i].spriteName = "common_SD_allstar_bg";
                        bat_setdeck_txt[i].text = tmp_set.m_setDeck[i].name;
                    }
                }
                else
                {
                    bat_setdeck[i].spriteName = "common_SD_staff_bg";
                    bat_setdeck_txt[i].text = tmp_set.m_setDeck[i].name;
                }

                // Names of the filled slots are joined directly, with no separator, into the popup
                // text.
                bat_setdeck_desc.text += tmp_set.m_setDeck[i].name;

                bSetDeckBtn_Bat = true;
            }
            else
            {
                bat_setdeck[i].spriteName = "common_SD_null_bg";
                // Empty slots read the indexed text in reverse order: slot 0 uses entry 1 and slot
                // 1 uses entry 0.
                bat_setdeck_txt[i].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("PlayerData_text0", 1 - i);
            }
        }


        ////////////////////////////럭키찬스 확인///////////////////////////
        if (GameManager.MatchManager.GetInstance().Match_isMyAttack() == true && GameManager.MatchManager.GetInstance().matchInfo.m_singleBuff_index == GameManager.MatchManager.GetInstance().Match_Get_AttOrder().BatterCurrentIdx)
        {

            // The lucky marker is only switched on here; ShowMoveend and PlayerInfo_Hide are the
            // shown places that switch it off.
            bat_lucky.SetActive(true);
        }
    }

    public void PitDataSetting()
    {
        pit_poten_obj[0].SetActive(false);
        pit_poten_obj[1].SetActive(false);
        pit_poten_obj[2].SetActive(false);

        pit_setdeck_desc_obj.SetActive(false);

        if (GameManager.MatchManager.GetInstance().Match_isMyAttack())
        {
            pitObject.GetComponent<UISprite>().spriteName = "in_game_info_red";
            pit_Title.spriteName = "in_game_txt_pitcher_red";
            pit_Title.MakePixelPerfect();
        }
        else
        {
            pitObject.GetComponent<UISprite>().spriteName = "in_game_24";
            pit_Title.spriteName = "in_game_txt_pitcher";
            pit_Title.MakePixelPerfect();
        }

        Data_Base.PitcherInfo tmp_data = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();

        pit_name.text = tmp_data.getPlayerName();

        pit_pos.text = tmp_data.getPositionSS();
        // The summary line is the inning text built from the O record, followed by the P and K
        // records, with localized text pieces between and after them.
        pit_ABdata.text = Util.Utility.GetInstance().InningString(tmp_data.Get_Record(EnumList.PIT_RECORD.O, 1))
                        + BpTextResourceManager.GetInstance().GetStringWithKey("PlayerInfo_text2")
                        + tmp_data.Get_Record(EnumList.PIT_RECORD.P, 1)
                        + BpTextResourceManager.GetInstance().GetStringWithKey("PlayerInfo_text2-1")
                        + tmp_data.Get_Record(EnumList.PIT_RECORD.K, 1)
                        + BpTextResourceManager.GetInstance().GetStringWithKey("PlayerInfo_text2-2");

        // As for the batter, the three practice-style match types use the pitcher's own era, win
        // and save fields, and other types use record totals at recordType.
        if ((GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.EXERCISE_GAME)
             || GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TUTORIAL
             || GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.DUEL)
        {
            pit_ERA.text = string.Format("{0:F2}", tmp_data.era);
            pit_WIN.text = " " + tmp_data.win;
            pit_SV.text = " " + tmp_data.save;
        }
        else
        {
            pit_ERA.text = string.Format("{0:F2}", tmp_data.Get_RecordERA(recordType));
            pit_WIN.text = " " + tmp_data.Get_Record(EnumList.PIT_RECORD.W, recordType);
            pit_SV.text = " " + tmp_data.Get_Record(EnumList.PIT_RECORD.SV, recordType);
        }

        if (Pitcher_card == null)
        {
            Pitcher_card = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(tmp_data, pitObject.transform, null, 0, true);
        }
        else
        {
            Pitcher_card = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(tmp_data, pitObject.transform, Pitcher_card, 0, true);
        }
        // Placed at a fixed spot that sits 10 units higher than the batter card.
        Pitcher_card.transform.localPosition = new Vector3(-111, 75);

        // The gauge width scales a full bar of 89 by the stamina ratio: at half stamina the width
        // is 44, because the cast truncates 44.5.
        pit_sta.width = (int)((tmp_data.Get_CurrentStamina(-1) / tmp_data.Get_TotalStamina(-1)) * 89f);

        float tempFloat = ((tmp_data.Get_CurrentStamina(-1) / tmp_data.Get_TotalStamina(-1)) * 100);
        
        // The same ratio as a percentage picks the gauge colour: below 30 uses the red sprite, 30
        // up to 60 the bar sprite, and 60 or more the blue sprite.
        if (tempFloat < 30)
            pit_sta.spriteName = "in_game_pc_gage_red";
        else if (tempFloat < 60)
            pit_sta.spriteName = "in_game_pc_gage_bar";
        else
            pit_sta.spriteName = "in_game_pc_gage_blue";

        pit_poten[0].transform.parent.gameObject.SetActive(false);
        pit_poten[1].transform.parent.gameObject.SetActive(false);
        pit_poten[2].transform.parent.gameObject.SetActive(false);

        if ((tmp_data.potential[0] == 0)
             && (tmp_data.potential[1] == 0)
             && (tmp_data.potential[2] == 0))
        {
            pit_poten[1].transform.parent.gameObject.SetActive(true);
            pit_poten[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("PlayerInfo_text1");
            pit_poten[1].color = new Color32(130, 130, 130, 255);
            bPotenBtn_Pit = false;
        }
        else
        {
            bPotenBtn_Pit = true;

            int potenSelect = 0;
            for (int i = 0; i < 3; i++)
            {
                pit_poten[i].transform.parent.gameObject.SetActive(true); 
                pit_poten[i].text = Data_Base.PlayerData.GetInstance().m_stPotenial[tmp_data.potential[i]].name;
                pit_poten_desc[i].text = Data_Base.PlayerData.GetInstance().m_stPotenial[tmp_data.potential[i]].desc;
                pit_poten[i].color = new Color32(130, 130, 130, 255);
            }

            if (tmp_data.potential_select > 0)
            {
                if ((tmp_data.potential_select & 1) != 0)
                {
                    potenSelect = 0;
                    pit_poten[potenSelect].color = new Color32(51, 255, 69, 255);
                }
                if ((tmp_data.potential_select & 2) != 0)
                {
                    potenSelect = 1;
                    pit_poten[potenSelect].color = new Color32(51, 255, 69, 255);
                }
                if ((tmp_data.potential_select & 4) != 0)
                {
                    potenSelect = 2;
                    pit_poten[potenSelect].color = new Color32(51, 255, 69, 255);
                }
            }
        }


        // The pitcher's set-deck row is drawn from the defending team with the same rules as the
        // batter's row.
        Data_Base.TeamInfo tmp_set = GameManager.MatchManager.GetInstance().Match_Get_DefTeam();

        bSetDeckBtn_Pit = false;
        pit_setdeck_desc.text = "";
        for (int i = 0; i < tmp_set.m_setDeck.Length; i++)
        {
            if (tmp_set.m_setDeck[i].idx > 0)
            {
                pit_setdeck[i].alpha = 1f;
                if (i == 0)
                {
                    if (tmp_set.m_setDeck[i].year != 0)
                    {
                        if (tmp_set.m_setDeck[i].team[0] != 0)
                            pit_setdeck[i].spriteName = "common_SD_team_bg";
                        else
                            pit_setdeck[i].spriteName = "common_SD_kbo_bg";

                        pit_setdeck_txt[i].text = tmp_set.m_setDeck[i].name;
                    }
                    else
                    {
                        pit_setdeck[i].spriteName = "common_SD_allstar_bg";
                        pit_setdeck_txt[i].text = tmp_set.m_setDeck[i].name;
                    }
                }
                else
                {
                    pit_setdeck[i].spriteName = "common_SD_staff_bg";
                    pit_setdeck_txt[i].text = tmp_set.m_setDeck[i].name;
                }

                pit_setdeck_desc.text += tmp_set.m_setDeck[i].name;

                bSetDeckBtn_Pit = true;
            }
            else
            {
                pit_setdeck[i].spriteName = "common_SD_null_bg";
                pit_setdeck_txt[i].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("PlayerData_text0", 1 - i);
            }
        }
    }

    public void Pause()
    {

    }

    public void SetEnd()
    {
        // A tween last played forward is reset to its start; otherwise it is sampled at factor 0,
        // which also snaps it to the from offset.
        if (batUITween.direction == AnimationOrTween.Direction.Forward)
        {
            batUITween.ResetToBeginning();
            PitUITween.ResetToBeginning();
        }
        else
        {
            batUITween.Sample(0.0f, true);
            PitUITween.Sample(0.0f, true);
        }
    }

    public void bat_potenBtn()
    {
        // Each potential button toggles its own popup, and opening one closes the other two, so at
        // most one batter potential popup is open at a time.
        if (bPotenBtn_Bat == false) return;

        if (bat_poten_obj[0].activeSelf)
        {
            bat_poten_obj[0].SetActive(false);
        }
        else
        {
            bat_poten_obj[0].SetActive(true);
            bat_poten_obj[1].SetActive(false);
            bat_poten_obj[2].SetActive(false);
        }
    }

    public void bat_potenBtn2()
    {
        if (bPotenBtn_Bat == false) return;
        
        
        if (bat_poten_obj[1].activeSelf)
        {
            bat_poten_obj[1].SetActive(false);
        }
        else
        {
            bat_poten_obj[1].SetActive(true);
            bat_poten_obj[0].SetActive(false);
            bat_poten_obj[2].SetActive(false);
        }
    }

    public void bat_potenBtn3()
    {
        if (bPotenBtn_Bat == false) return;
        
        if (bat_poten_obj[2].activeSelf)
        {
            bat_poten_obj[2].SetActive(false);
        }
        else
        {
            bat_poten_obj[2].SetActive(true);
            bat_poten_obj[1].SetActive(false);
            bat_poten_obj[0].SetActive(false);
        }
    }

    public void pit_potenBtn()
    {
        // The pitcher buttons follow the same one-open-at-a-time toggle, gated by bPotenBtn_Pit.
        if (bPotenBtn_Pit == false) return;

        if (pit_poten_obj[0].activeSelf)
        {
            pit_poten_obj[0].SetActive(false);
        }
        else
        {
            pit_poten_obj[0].SetActive(true);
            pit_poten_obj[1].SetActive(false);
            pit_poten_obj[2].SetActive(false);
        }
    }

    public void pit_potenBtn2()
    {
        if (bPotenBtn_Pit == false) return;

        if (pit_poten_obj[1].activeSelf)
        {
            pit_poten_obj[1].SetActive(false);
        }
        else
        {
            pit_poten_obj[1].SetActive(true);
            pit_poten_obj[0].SetActive(false);
            pit_poten_obj[2].SetActive(false);
        }
    }

    public void pit_potenBtn3()
    {
        if (bPotenBtn_Pit == false) return;
        
        if (pit_poten_obj[2].activeSelf)
        {
            pit_poten_obj[2].SetActive(false);
        }
        else
        {
            pit_poten_obj[2].SetActive(true);
            pit_poten_obj[1].SetActive(false);
            pit_poten_obj[0].SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the set-deck detail popup; it does nothing when the attacking team had no filled
    /// set-deck slot.
    /// </summary>
    public void bat_setDeckBtn()
    {
        if (bSetDeckBtn_Bat == false) return;
        
        if (bat_setdeck_desc_obj.activeSelf)
        {
            bat_setdeck_desc_obj.SetActive(false);
        }
        else
        {
            bat_setdeck_desc_obj.SetActive(true);
        }
    }

    public void pit_setDeckBtn()
    {
        // Same toggle for the pitcher's set-deck popup, gated by the defending team's flag.
        if (bSetDeckBtn_Pit == false) return;

        if (pit_setdeck_desc_obj.activeSelf)
        {
            pit_setdeck_desc_obj.SetActive(false);
        }
        else
        {
            pit_setdeck_desc_obj.SetActive(true);
        }
    }
}
