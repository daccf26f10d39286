/*
 * Runs a post-season awards popup in three stages. It steps through ten award categories one at a
 * time, then shows a list of every category winner, then opens a reward panel. Start localizes
 * labels, resets the state, draws category 0 through Award, switches the music and sends the
 * reward web request. AwardButton moves m_nState from 0 up to 9. The press after category 9 hides
 * m_Type[0], shows m_Type[1] and fills it through AwardList. ListButton branches on
 * m_nRewardState: it opens panel m_Type[2], shows a shortage popup, or shows an error popup. The
 * result popups end in CallBackSeason or CallBackPostSeason, chosen by the user team's
 * SeasonRanking.
 */
using UnityEngine;
using Network_Web;
using Data_Base;
using Util;

public class GoldenGlovePopup : MonoBehaviour {
    public GameObject[] m_Type;
    public UILabel m_AwardTitle;
    public UILabel[] m_AwardRankCnt;
    public GameObject[] m_AwardMyTeam;
    public GameObject[] m_Award_CardBG;
    /// <summary>
    /// Holds the three cards drawn by the last Award call, so the next call can destroy them before
    /// drawing new ones. Award allocates it on first use.
    /// </summary>
    GameObject[] m_Award_Card;

    public GameObject[] m_ListMyTeam;
    public GameObject[] m_List_CardBG;
    public GameObject[] m_List_MyTeam;
    public UILabel[] m_AwardKing;
    public UILabel m_AwardDesc;

    public GameObject m_Result_CardBG;
    public UILabel m_ResultTitle;
    public UILabel m_ResultDesc;
    public UILabel m_Result_Num;

    public GoldenReward m_GoldenReward;

    /// <summary>
    /// Start assigns the scene object here and OnDestroy clears it, so GetInstance returns the live
    /// popup only between those two calls.
    /// </summary>
    private static GoldenGlovePopup pInstance = null;

    public static GoldenGlovePopup GetInstance() {
        if (pInstance == null) {
            pInstance = new GoldenGlovePopup();
        }
        return pInstance;
    }

    void OnDestroy() {
        if (pInstance != null) {
            pInstance = null;
        }
    }
    /// <summary>
    /// Display position in the ten-category sequence, 0 to 9. Award maps it to an index into
    /// m_stGoldenGloveRank.
    /// </summary>
    int m_nState;
    /// <summary>
    /// Public and reset to -1 in Start. ListButton treats 1 as the reward panel, 0 as the shortage
    /// popup and any other value, -1 included, as the error popup.
    /// </summary>
    public int m_nRewardState = -1;
    /// <summary>
    /// Two-slot scratch buffer for text pieces. Award keeps the category prefix in slot 0 and
    /// reuses it for the rank lines after slot 1 has been overwritten.
    /// </summary>
    string[] m_strTemp = new string[2];
    void Start() {
        // With the image-label flag set, ten list labels get the same localized text and are made
        // active. A label that findChild cannot find is skipped, not treated as an error.
        if (Director.MenuDirector.GetInstance().m_ImageLabel) {
            UILabel pLabel = null;
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "5_List_MyTeamLabel12", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "6_List_MyTeamLabel13", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "2_List_MyTeamLabel14", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "1_List_MyTeamLabel15", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "7_List_MyTeamLabel17", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "3_List_MyTeamLabel18", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "8_List_MyTeamLabel19", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "4_List_MyTeamLabel20", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "9_List_MyTeamLabel21", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
            pLabel = ObjectTools.findChild<UILabel>(gameObject, "0_List_MyTeamLabel16", true);
            if (pLabel != null) {
                pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
                pLabel.gameObject.SetActive(true);
                pLabel = null;
            }
        }
        Utility.GetInstance().SetLabel(gameObject, "0_AwardMyTeamLabel22", "SingleModePage_label48");
        Utility.GetInstance().SetLabel(gameObject, "1_AwardMyTeamLabel23", "SingleModePage_label48");
        Utility.GetInstance().SetLabel(gameObject, "2_AwardMyTeamLabel24", "SingleModePage_label48");
        Indicator.GetInstance().setMainVisible(true);

        // Takes over the singleton slot here, so popup callbacks that reach this class through
        // GetInstance find the scene object.
        pInstance = this;
        m_nState = 0;
        m_nRewardState = -1;
        m_strTemp[0] = string.Empty;
        m_strTemp[1] = string.Empty;

        // Draws category 0 before the web request on the line below is sent, so it uses whatever
        // m_stGoldenGloveRank already holds.
        Award();

        Sound_Control.GetInstance().Pause_Music_Main();
        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM09, true);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_GOLDENGLOVEREWARD);
    }

    void Award() {
        // The prefix string is chosen by m_nState as an index, so it follows display order, not
        // the remapped array index used below.
        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringIndexWithKey("GOLDENGLOVE_0_RANK_00", m_nState);
        m_strTemp[1] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_TITLE");
        m_AwardTitle.text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_AwardDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_RANK_TEXT1");

        // Maps display order to rank array index. For example, m_nState 0 reads entry 3, 4 reads
        // entry 0, and 5 reads entry 7. States 0 to 4 stay within entries 0 to 4, the batter path,
        // and 5 to 9 within entries 5 to 9, the pitcher path. A state outside 0 to 9 keeps the
        // default 0.
        int state = 0;
        switch (m_nState) {
            case 0:
                state = 3;
                break;
            case 1:
                state = 4;
                break;
            case 2:
                state = 2;
                break;
            case 3:
                state = 1;
                break;
            case 4:
                state = 0;
                break;

            case 5:
                state = 7;
                break;
            case 6:
                state = 8;
                break;
            case 7:
                state = 9;
                break;
            case 8:
                state = 6;
                break;
            case 9:
                state = 5;
                break;
        }

        // Each category holds at least three rank entries. value is an integer count and value2 a
        // float statistic; which one is shown depends on the category.
        int rank1Count = Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[0].value;
        int rank2Count = Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[1].value;
        int rank3Count = Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[2].value;
        float rank1Stat = Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[0].value2;
        float rank2Stat = Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[1].value2;
        float rank3Stat = Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[2].value2;

        // Negative counts show as 0. The float statistics are not clamped.
        if (rank1Count <= 0) { rank1Count = 0; }
        if (rank2Count <= 0) { rank2Count = 0; }
        if (rank3Count <= 0) { rank3Count = 0; }

        // Count lines end with this suffix. Display states 3 and 8 (array entries 1 and 6) show
        // the float statistic instead, so the suffix is cleared for them.
        m_strTemp[1] = BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_DESC_04");
        if (m_nState == 3 || m_nState == 8) {
            m_strTemp[1] = string.Empty;
        }

        // State 3 prints three decimals, so 0.3456 becomes "0.346" after the prefix. State 8
        // prints two, so 3.14159 becomes "3.14". N also inserts the current culture's group
        // separator.
        if (m_nState == 3) {
            m_AwardRankCnt[0].text = string.Format("{0}{1:N3}", m_strTemp[0], rank1Stat);
            m_AwardRankCnt[1].text = string.Format("{0}{1:N3}", m_strTemp[0], rank2Stat);
            m_AwardRankCnt[2].text = string.Format("{0}{1:N3}", m_strTemp[0], rank3Stat);
        } else if (m_nState == 8) {
            m_AwardRankCnt[0].text = string.Format("{0}{1:N2}", m_strTemp[0], rank1Stat);
            m_AwardRankCnt[1].text = string.Format("{0}{1:N2}", m_strTemp[0], rank2Stat);
            m_AwardRankCnt[2].text = string.Format("{0}{1:N2}", m_strTemp[0], rank3Stat);
        } else {
            // Prefix P, count 12 and suffix S give "P12S". A clamped negative count gives "P0S".
            m_AwardRankCnt[0].text = string.Format("{0}{1}{2}", m_strTemp[0], rank1Count, m_strTemp[1]);
            m_AwardRankCnt[1].text = string.Format("{0}{1}{2}", m_strTemp[0], rank2Count, m_strTemp[1]);
            m_AwardRankCnt[2].text = string.Format("{0}{1}{2}", m_strTemp[0], rank3Count, m_strTemp[1]);
        }

        if (m_Award_Card == null) m_Award_Card = new GameObject[3];
        // Array entries 0 to 4 take the player from the team's batter table m_tblBI, the rest from
        // the pitcher table m_tblPI. In both cases the entry's nTeam and team_slot_index select
        // the player.
        if (state < 5) {
            for (int i = 0; i < 3; i++) {
                BatterInfo batter = PlayerData.GetInstance().m_LeagueTeam[Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[i].nTeam].m_tblBI[Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[i].team_slot_index];
                // Each marker is hidden first, then shown only when that rank entry belongs to the
                // user's team. Without the reset, a marker from the previous category would stay
                // visible.
                m_AwardMyTeam[i].SetActive(false);
                if (Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[i].nTeam == UserInfo.GetInstance().m_stUserInfo.nTeamIdx) {
                    m_AwardMyTeam[i].SetActive(true);
                }
                // The previous category's card is removed at once under the same background.
                // Otherwise the cards from each category would stack up.
                if (m_Award_Card[i] != null) {
                    DestroyImmediate(m_Award_Card[i]);
                }

                m_Award_Card[i] = DrawPlayerCard.GetInstance().DrawBatterCard(batter, m_Award_CardBG[i].transform, null, 0, true, false, -1, false, true);
            }
        } else {
            for (int i = 0; i < 3; i++) {
                PitcherInfo pitcher = PlayerData.GetInstance().m_LeagueTeam[Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[i].nTeam].m_tblPI[Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[i].team_slot_index];
                m_AwardMyTeam[i].SetActive(false);
                if (Net_Data.GetInstance().m_stGoldenGloveRank[state].rank[i].nTeam == UserInfo.GetInstance().m_stUserInfo.nTeamIdx) {
                    m_AwardMyTeam[i].SetActive(true);
                }
                if (m_Award_Card[i] != null) {
                    DestroyImmediate(m_Award_Card[i]);
                }

                m_Award_Card[i] = DrawPlayerCard.GetInstance().DrawPitcherCard(pitcher, m_Award_CardBG[i].transform, null, 0, true, false, -1, false, true);
            }
        }


    }

    /// <summary>
    /// Ten presses reach category 9. The next press leaves the per-category view for the summary
    /// list instead of incrementing past 9.
    /// </summary>
    void AwardButton() {
        if (m_nState >= 9) {
            m_Type[0].SetActive(false);
            m_Type[1].SetActive(true);
            AwardList();
        } else {
            m_nState++;
            Award();
        }
    }
    /// <summary>
    /// Each of the ten king labels joins a rank-prefix key with the shared suffix loaded into
    /// m_strTemp[1] on the line below. That suffix is not changed again in this method, so only
    /// slot 0 varies.
    /// </summary>
    void AwardList() {
        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_04");
        m_strTemp[1] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_1_KING");
        m_AwardKing[0].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_03");
        m_AwardKing[1].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_02");
        m_AwardKing[2].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_00");
        m_AwardKing[3].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_01");
        m_AwardKing[4].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_09");
        m_AwardKing[5].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_08");
        m_AwardKing[6].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_05");
        m_AwardKing[7].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_06");
        m_AwardKing[8].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);

        m_strTemp[0] = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_0_RANK_07");
        m_AwardKing[9].text = string.Format("{0}{1}", m_strTemp[0], m_strTemp[1]);


        // Shows only the first-place entry of each category, in array order 0 to 9. Players are
        // looked up by nIndex through GetBatterByIndex and GetPitcherByIndex, unlike Award, which
        // indexes the team tables by team and slot.
        for (int i = 0; i < 5; i++) {
            BatterInfo batter = PlayerData.GetInstance().GetBatterByIndex(Net_Data.GetInstance().m_stGoldenGloveRank[i].rank[0].nIndex);
            DrawPlayerCard.GetInstance().DrawBatterCard(batter, m_List_CardBG[i].transform, null, 0, true, false, -1, false, true);
            m_ListMyTeam[i].SetActive(false);
            if (Net_Data.GetInstance().m_stGoldenGloveRank[i].rank[0].nTeam == UserInfo.GetInstance().m_stUserInfo.nTeamIdx) {
                m_ListMyTeam[i].SetActive(true);
            }
        }
        // Entries 5 to 9 are pitchers, matching the split used in Award.
        for (int i = 5; i < 10; i++) {
            PitcherInfo pitcher = PlayerData.GetInstance().GetPitcherByIndex(Net_Data.GetInstance().m_stGoldenGloveRank[i].rank[0].nIndex);
            DrawPlayerCard.GetInstance().DrawPitcherCard(pitcher, m_List_CardBG[i].transform, null, 0, true, false, -1, false, true);
            m_ListMyTeam[i].SetActive(false);
            if (Net_Data.GetInstance().m_stGoldenGloveRank[i].rank[0].nTeam == UserInfo.GetInstance().m_stUserInfo.nTeamIdx) {
                m_ListMyTeam[i].SetActive(true);
            }
        }

    }

    /// <summary>
    /// Both assignments below run whichever branch follows, including the error popup.
    /// </summary>
    void ListButton() {
        SingleModePage.GetInstance().m_bPostSeason = true;
        Net_Data.GetInstance().m_stMiddlePurposeInfo.nCnt = -1;

        if (m_nRewardState == 1) {
            // Marks the golden glove step as done. ResultButton2 sets the same value on the
            // shortage path.
            TeamLeagueData.GetInstance().m_stTeamLeagueData.nGoldenGloveState = 2;

            m_Type[1].SetActive(false);

            m_GoldenReward.SetScroll();
            // Moving the panel to the origin shows it. Result moves it to (0, -2000), since -697 -
            // 1303 is -2000.
            m_Type[2].transform.localPosition = Vector3.zero;

            // The localized description is filled with m_nGoldenCnt.
            m_ResultDesc.text = BpTextResourceManager.GetInstance().GetStringWithKey("GOLDENGLOVE_2_DESC", Net_Data.GetInstance().m_nGoldenCnt);

            if (Net_Data.GetInstance().m_stGoldenGlove != null) {
                int goldenCount = Net_Data.GetInstance().m_stGoldenGlove.Count;
                // With fewer than five reward entries, the scrollbar is set to 0.5. A null list
                // skips this step.
                if (goldenCount < 5) {
                    m_GoldenReward.Set_ScrollBar(0.5f);
                }

            }
        } else if (m_nRewardState == 0) {
            LackPopup();
        } else {
            string description = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text2");
            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO,
            string.Empty, description, null, -1, 3500, -500);
        }

    }

    /// <summary>
    /// The popup id passed on is int.Parse(name) + 1, so this GameObject's name must parse as an
    /// integer, or int.Parse throws FormatException. ResultButton2 is the callback.
    /// </summary>
    public void InningPopup() {
        string sDescription = BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text0-1");
        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO,
           string.Empty, sDescription, ResultButton2, int.Parse(name) + 1, 3300, -500);
    }

    /// <summary>
    /// Uses the same text, id and callback as InningPopup.
    /// </summary>
    public void LackPopup() {
        string sDescription = BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text0-1");
        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO,
           string.Empty, sDescription, ResultButton2, int.Parse(name) + 1, 3300, -500);
    }

    /// <summary>
    /// Moves the reward panel to (0, -2000) and asks GoldenReward to load its content.
    /// </summary>
    public void Result() {
        m_Type[2].transform.localPosition = new Vector3(0, -697 - 1303, 0);
        m_GoldenReward.SetGoldenReward();
    }

    /// <summary>
    /// Deletes the popup whose id is this object's parsed name, shows the ready page and posts the
    /// rank. It then opens a season-end popup whose text and callback depend on the user team's
    /// SeasonRanking.
    /// </summary>
    void ResultButton() {
        PopupBox.GetInstance().DeletePopup(int.Parse(name));
        SingleModePage.GetInstance().m_ReadyPage.SetActive(true);
        SingleModePage.GetInstance().SetPostRank();
        int teamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
        string description = PennantData.GetInstance().m_stSchedule.SeasonRanking[teamIdx].ToString();
        // SeasonRanking holds the user team's final place. Places above 4 get the "no" icon and
        // CallBackSeason, while places 1-4 get the rematch icon and CallBackPostSeason.
        if (PennantData.GetInstance().m_stSchedule.SeasonRanking[teamIdx] > 4) {
            description = BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text2", description);
            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text3"), description, "common2_icon_nono", string.Empty, CallBackSeason, 0, 0);
        } else {
            description = BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text4", description);
            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text3"), description, "common2_icon_re_match", string.Empty, CallBackPostSeason, 0, 0);
        }

        Sound_Control.GetInstance().Pause_Music_Main();
        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN, true);
    }

    /// <summary>
    /// Follows the same flow as ResultButton but also marks the golden glove step done and resets
    /// the middle purpose count. It switches music before the popup opens. Its texts differ: text6
    /// is filled with string.Format, and text8 through the key lookup overload.
    /// </summary>
    void ResultButton2(int value) {
        TeamLeagueData.GetInstance().m_stTeamLeagueData.nGoldenGloveState = 2;
        PopupBox.GetInstance().DeletePopup(int.Parse(name));
        SingleModePage.GetInstance().m_ReadyPage.SetActive(true);
        Net_Data.GetInstance().m_stMiddlePurposeInfo.nCnt = -1;
        SingleModePage.GetInstance().SetPostRank();
        Sound_Control.GetInstance().Pause_Music_Main();
        Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN, true);

        int teamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
        string description = PennantData.GetInstance().m_stSchedule.SeasonRanking[teamIdx].ToString();
        if (PennantData.GetInstance().m_stSchedule.SeasonRanking[teamIdx] > 4) {
            description = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text6"), description);
            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text3"), description, "common2_icon_nono", string.Empty, CallBackSeason, 0, 0);
        } else {
            description = BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text8", description);
            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("GoldenGlovePopup_text3"), description, "common2_icon_re_match", string.Empty, CallBackPostSeason, 0, 0);
        }
    }
    /// <summary>
    /// A value of 0 returns without changing anything. Any other value sets the league state to 2.
    /// </summary>
    public void CallBackSeason(int valus) {
        if (valus == 0) {
            return;
        }
        TeamLeagueData.GetInstance().m_stTeamLeagueData.nState = 2;
    }

    /// <summary>
    /// A team placed 1 to 4 goes on to its post season, from the season page's ready page.
    /// </summary>
    public void CallBackPostSeason(int value) {
        SingleModePage.GetInstance().StartPostSeason();
    }
}
