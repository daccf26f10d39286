/*
 * Drives the information tab of the card enchant popup for the card held in
 * m_Card_Utill.m_stEnchantData, branching on its nType between batter, pitcher and other card
 * kinds. SetNormal redraws the card preview, stat gauges, records, grade badges, potential slots,
 * team logos and scout price, then ends by sending a web request; Reflashed reruns it for the
 * potential and normal tabs. Button handlers open m_SubCardUpgradePopup with a potential,
 * leadership or scout box after a grade check. Deletion passes through an equip warning, a
 * confirmation popup and callbacks, with the target's serial and slot written onto the shared
 * enchant data before the delete request is sent. The record tab fills one array of labels from
 * three record blocks.
 */
using UnityEngine;
using System;
using Data_Base;
using UIManager;
using EnumList;
using Network;
using Network_Web;
using Util;

public partial class CardEnchantPopup : MonoBehaviour
{
    /// <summary>
    /// Opens the potential box with true as the third argument to InitPotenBox. Cards whose grade
    /// code is below 3 (codes 1 and 2) get a message popup instead; codes 3, 4, 11 and 12 all pass
    /// because the check is numeric. Types other than batter and pitcher only get the sub popup and
    /// label, with no box set up.
    /// </summary>
    public void PotentialInit_Btn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

        m_SubCardUpgradePopup.gameObject.SetActive(true);
        
        m_potenlabel.text = m_BpText.GetStringWithKey("CardEnchantPopup_text57");

        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            if (m_Card_Utill.m_stEnchantData.batter.grade < 3)
            {
                PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("CardEnchantPopup_text39"), "common2_icon_nono", string.Empty);
                return;
            }
            
            // The batter goes in the first argument and the pitcher in the second, with the unused
            // one passed as null.
            m_SubCardUpgradePopup.InitPotenBox(m_Card_Utill.m_stEnchantData.batter, null, true);
        }
        else if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
        {
            if (m_Card_Utill.m_stEnchantData.pitcher.grade < 3)
            {
                PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("CardEnchantPopup_text39"), m_BpText.GetStringWithKey("CardEnchantPopup_text56"), "common2_icon_nono");
                return;
            }
            
            m_SubCardUpgradePopup.InitPotenBox(null, m_Card_Utill.m_stEnchantData.pitcher, true);
        }
    }

    /// <summary>
    /// Same grade gate as PotentialInit_Btn but passes false to InitPotenBox, and any type other
    /// than batter or pitcher opens the leadership box from the staff card without a grade check.
    /// </summary>
    public void PotentialActive_Btn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        m_potenlabel.text = m_BpText.GetStringWithKey("CardEnchantPopup_text56");
        m_SubCardUpgradePopup.gameObject.SetActive(true);

        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            if (m_Card_Utill.m_stEnchantData.batter.grade < 3)
            {
                PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("CardEnchantPopup_text39"), "common2_icon_nono", string.Empty);
                return;
            }
            
            m_SubCardUpgradePopup.InitPotenBox(m_Card_Utill.m_stEnchantData.batter, null, false);
        }
        else if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
        {
            if (m_Card_Utill.m_stEnchantData.pitcher.grade < 3)
            {
                PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("CardEnchantPopup_text39"), "common2_icon_nono", string.Empty);
                return;
            }

            m_SubCardUpgradePopup.InitPotenBox(null, m_Card_Utill.m_stEnchantData.pitcher, false);
        }
        else
        {
            m_SubCardUpgradePopup.InitLeadershipBox(m_Card_Utill.m_stEnchantData.staff, false);
        }
        // Reached only when no early return happened, so the PvP invite block starts only once a
        // box has been set up.
        CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.STRENGTH);
    }

    /// <summary>
    /// The potential tab refreshes its own view and then the normal view, the normal tab only the
    /// normal view, and any other tab value does nothing here.
    /// </summary>
    public void Reflashed()
    {
        if (m_nTabSelect == (int)CM_TAB.POTENTIAL)
        {
            SetPoten();
            SetNormal(true);
        }
        else if (m_nTabSelect == (int)CM_TAB.NORMAL)
        {
            SetNormal(true);
        }
    }

    /// <summary>
    /// nPotential_Select is a bit mask over the three potential slots: value 1 is slot 0, 2 is slot
    /// 1, 4 is slot 2. For example 5 (1 + 4) selects slots 0 and 2 and leaves slot 1 gray. Any
    /// value outside 1 to 7, including 0, leaves all three unselected.
    /// </summary>
    private void Set_NormalselectPoten(int nPotential_Select, int[] nPotential)
    {
        bool[] bSelect = new bool[3];
        bSelect[0] = false;
        bSelect[1] = false;
        bSelect[2] = false;

        // Check marks are hidden first so a slot marked for the previous card does not stay
        // marked.
        m_Normal_Poten_Check[0].SetActive(false);
        m_Normal_Poten_Check[1].SetActive(false);
        m_Normal_Poten_Check[2].SetActive(false);

        switch (nPotential_Select)
        {
            case 1:
                bSelect[0] = true;
                m_Normal_Poten_Check[0].SetActive(true);
                break;
            case 2:
                bSelect[1] = true;
                m_Normal_Poten_Check[1].SetActive(true);
                break;
            case 3:
                bSelect[0] = true;
                bSelect[1] = true;
                m_Normal_Poten_Check[0].SetActive(true);
                m_Normal_Poten_Check[1].SetActive(true);
                break;
            case 4:
                bSelect[2] = true;
                m_Normal_Poten_Check[2].SetActive(true);
                break;
            case 5:
                bSelect[0] = true;
                bSelect[2] = true;
                m_Normal_Poten_Check[0].SetActive(true);
                m_Normal_Poten_Check[2].SetActive(true);
                break;
            case 6:
                bSelect[1] = true;
                bSelect[2] = true;
                m_Normal_Poten_Check[1].SetActive(true);
                m_Normal_Poten_Check[2].SetActive(true);
                break;
            case 7:
                bSelect[0] = true;
                bSelect[1] = true;
                bSelect[2] = true;
                m_Normal_Poten_Check[0].SetActive(true);
                m_Normal_Poten_Check[1].SetActive(true);
                m_Normal_Poten_Check[2].SetActive(true);
                break;
        }

        // Entry i of nPotential drives widget i, and each entry is an index into
        // m_PlayerData.m_stPotenial.
        for (int i = 0; i < nPotential.Length; i++)
        {
            int PotenIconIdx = m_PlayerData.m_stPotenial[nPotential[i]].icon;

            if (PotenIconIdx > 0)
            {
                // The icon index is zero-padded to two digits, so icon 7 gives sprite
                // "potential_07".
                m_Normal_PotenIcon[i].spriteName = string.Format("potential_{0:00}", PotenIconIdx);
                m_Normal_Poten_Name[i].text = string.Format("{0}", m_PlayerData.m_stPotenial[nPotential[i]].name);
            }
            else
            {
                // With no icon only the name falls back to a fixed text; the icon sprite keeps
                // whatever it showed before.
                m_Normal_Poten_Name[i].text = m_BpText.GetStringWithKey("PLAYER_ENCHANT_0-1");
            }

            // Selected slots are drawn white and the rest gray, whether or not they have an icon.
            if (bSelect[i])
            {
                m_Normal_PotenIcon[i].color = Color.white;
                m_Normal_Poten_Name[i].color = Color.white;
            }
            else
            {
                m_Normal_PotenIcon[i].color = Color.gray;
                m_Normal_Poten_Name[i].color = Color.gray;
            }
        }
    }

    public void SetNormal(bool Check = false)
    {
        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            BatterInfo tBatter = m_Card_Utill.m_stEnchantData.batter;

            // The main card at index 4 is created once and afterwards redrawn by passing the
            // existing object back into DrawBatterCard, which returns the object to keep.
            if (m_MainCard[4] == null)
            {
                m_MainCard[4] = m_DrawPlayerCard.DrawBatterCard(tBatter, m_MainCard_BG[4].transform, null, 0, true,false,-1,false);
            }
            else
            {
                m_MainCard[4] = m_DrawPlayerCard.DrawBatterCard(tBatter, m_MainCard_BG[4].transform, m_MainCard[4], 0, true,false,-1,false);
            }
            // Each gauge value combines level and potential as computed by get_LevelAndPoten;
            // GetCardState2 turns it into a width, with 87 passed as the first argument for every
            // gauge.
            int power = (int)tBatter.get_LevelAndPoten(POTENTIAL_TYPE.POWER);
            int contact = (int)tBatter.get_LevelAndPoten(POTENTIAL_TYPE.CONTACT);
            int speed = (int)tBatter.get_LevelAndPoten(POTENTIAL_TYPE.SPEED);
            int fielding = (int)tBatter.get_LevelAndPoten(POTENTIAL_TYPE.FIELDING);
            int throwing = (int)tBatter.get_LevelAndPoten(POTENTIAL_TYPE.THROWING);

            m_Normal_pStateGage[0].width = m_Card_Utill.GetCardState2(87, power);
            m_Normal_pStateGage[1].width = m_Card_Utill.GetCardState2(87, contact);
            m_Normal_pStateGage[2].width = m_Card_Utill.GetCardState2(87, speed);
            m_Normal_pStateGage[3].width = m_Card_Utill.GetCardState2(87, fielding);
            m_Normal_pStateGage[4].width = m_Card_Utill.GetCardState2(87, throwing);

            // Colors the state labels from the batter; the pitcher branch makes the same call with
            // the two card arguments swapped.
            m_Card_Utill.Get_myState_Color(m_Normal_pState, m_Normal_pStateName, tBatter, null);

            float AVG = tBatter.avg;
            // hand1 and hand2 are stored one-based and shifted to zero-based indexes into the
            // "POSITION_RIGHT_BATTER" string list; hand1 2 and hand2 1 read entries 1 and 0,
            // joined with no separator.
            int r_nLeft = tBatter.hand1 - 1;
            int r_nRight = tBatter.hand2 - 1;
            int r_nSB = tBatter.stl;
            int r_nHR = tBatter.hr;

            string BaT = string.Format("{0}{1}", m_BpText.GetStringIndexWithKey("POSITION_RIGHT_BATTER", r_nLeft), m_BpText.GetStringIndexWithKey("POSITION_RIGHT_BATTER", r_nRight));

            // g_level goes through Utility.G_GetInt before display, while maxLevel is read
            // directly.
            int g_level = Utility.G_GetInt(tBatter.g_level);
            int maxLevel = tBatter.maxLevel;
            string strName = tBatter.getPlayerName();

            m_Normal_NameAndLevel[1].text = m_BpText.GetStringWithKey("CardEnchantPopup_text40", g_level, maxLevel);

            m_Normal_Record[0].text = string.Format("{0:N3}", AVG);
            m_Normal_Record[1].text = string.Format("{0}", BaT);
            m_Normal_Record[2].text = string.Format("{0}", r_nHR);
            m_Normal_Record[3].text = string.Format("{0}", r_nSB);
            m_Normal_RecordName[0].text = m_BpText.GetStringWithKey("CardEnchantPopup_text41");
            m_Normal_RecordName[1].text = m_BpText.GetStringWithKey("CardEnchantPopup_text42");
            m_Normal_RecordName[2].text = m_BpText.GetStringWithKey("CardEnchantPopup_text43");
            m_Normal_RecordName[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text44");

            int grade = tBatter.grade;
            int nextgrade = tBatter.nextGrade;
            int maxgrade = tBatter.maxGrade;

            // SetNextGrade fills grade slot 0 and returns a color tag placed before the player
            // name, e.g. "[ff3c00]" for grade 3 with next grade 0.
            m_Normal_NameAndLevel[0].text = string.Format("{0}{1}", SetNextGrade(grade, nextgrade, 0), strName);
            m_Normal_NameAndLevel[2].text = string.Format("{0}", m_BpText.GetStringIndexWithKey("PLAYER_ENCHANT_0", (int)tBatter.enchant));

            // Fills grade slot 1 with the max grade.
            string MaxGradeColor = SetNextGrade(grade, maxgrade, 1);

            int[] nPotential = tBatter.potential;
            int nPotential_Select = tBatter.potential_select;
            Set_NormalselectPoten(nPotential_Select, nPotential);

            int team = tBatter.team;
            int nScout = tBatter.scout;
            int AllStar = tBatter.allstar;
            int recruit = tBatter.recruit;

            // recruit 0 moves the first logo to x 150, hides the second and masks the mercenary
            // button; any other value places the first logo at x 71 beside the shown second logo
            // and unmasks the button.
            if (recruit == 0)
            {
                m_Normal_Logo[0].transform.localPosition = new Vector3(150, 223, 0);
                m_Normal_Logo[1].gameObject.SetActive(false);

                m_Normal_MerBtnMask.SetActive(true);
                m_Normal_MerDesc.text = m_BpText.GetStringWithKey("CardEnchantPopup_text45");
            }
            else
            {
                m_Normal_Logo[0].transform.localPosition = new Vector3(71, 223, 0);
                m_Normal_Logo[1].gameObject.SetActive(true);

                m_Normal_MerDesc.text = m_BpText.GetStringWithKey("CardEnchantPopup_text46");
                m_Normal_MerBtnMask.SetActive(false);
            }

            // Both calls depend on the scout value: scout 1 gives the fixed price and the scout
            // logo layout.
            SetTeamLogo(team, nScout, AllStar);
            Get_Mercenary_Price(grade, nScout);

            // A locked card shows the second delete button instead of the first, so exactly one of
            // the two is active.
            if (tBatter.bLockCard)
            {
                m_Normal_DeleteBtn[0].SetActive(false);
                m_Normal_DeleteBtn[1].SetActive(true);
            }
            else
            {
                m_Normal_DeleteBtn[0].SetActive(true);
                m_Normal_DeleteBtn[1].SetActive(false);
            }
        }
        else if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
        {
            // 투수카드
            PitcherInfo tPitcher = m_Card_Utill.m_stEnchantData.pitcher;

            if (m_MainCard[4] == null)
            {
                m_MainCard[4] = m_DrawPlayerCard.DrawPitcherCard(tPitcher, m_MainCard_BG[4].transform, null, 0, true, false, -1, false);
            }
            else
            {
                m_MainCard[4] = m_DrawPlayerCard.DrawPitcherCard(tPitcher, m_MainCard_BG[4].transform, m_MainCard[4], 0, true, false, -1, false);
            }

            // Pitchers use two main gauges, sta in slot 0 and cont in slot 1, with ball gauges
            // after them.
            int Power = tPitcher.sta;
            int Meet = tPitcher.cont;

            m_Normal_pStateGage[0].width = m_Card_Utill.GetCardState2(87, Power);
            m_Normal_pStateGage[1].width = m_Card_Utill.GetCardState2(87, Meet);


            // Six ball slots map to gauges 2 to 7; a ball with idx 0 is skipped, so its gauge
            // keeps the width it had before this call.
            for (int i = 0; i < 6; ++i)
            {
                int iBallIdx = tPitcher.ball[i].idx;

                if (iBallIdx == 0) continue;

                m_Normal_pStateGage[i + 2].width = m_Card_Utill.GetCardState2(87, tPitcher.ball[i].stat);
            }
            m_Card_Utill.Get_myState_Color(m_Normal_pState,m_Normal_pStateName,null, tPitcher);
            int g_level = Utility.G_GetInt(tPitcher.g_level);
            int maxLevel = tPitcher.maxLevel;

            m_Normal_NameAndLevel[1].text = m_BpText.GetStringWithKey("CardEnchantPopup_text40", g_level, maxLevel);

            float ERA = tPitcher.era;
            int r_nLeft = tPitcher.hand1 - 1;
            int r_nRight = tPitcher.hand2 - 1;
            int r_nSave = tPitcher.save;
            int r_nWin = tPitcher.win;

            string BaT = string.Format("{0}{1}", m_BpText.GetStringIndexWithKey("POSITION_RIGHT_BATTER", r_nLeft), m_BpText.GetStringIndexWithKey("POSITION_RIGHT_BATTER", r_nRight));

            m_Normal_Record[0].text = string.Format("{0:N2}", ERA);
            m_Normal_Record[1].text = string.Format("{0}", BaT);
            m_Normal_Record[2].text = string.Format("{0}", r_nWin);
            m_Normal_Record[3].text = string.Format("{0}", r_nSave);
            m_Normal_RecordName[0].text = m_BpText.GetStringWithKey("CardEnchantPopup_text47");
            m_Normal_RecordName[1].text = m_BpText.GetStringWithKey("CardEnchantPopup_text48");
            m_Normal_RecordName[2].text = m_BpText.GetStringWithKey("CardEnchantPopup_text49");
            m_Normal_RecordName[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text50");

            int grade = tPitcher.grade;
            int nextgrade = tPitcher.nextGrade;
            int maxgrade = tPitcher.maxGrade;

            string strName = tPitcher.getPlayerName();

            m_Normal_NameAndLevel[0].text = string.Format("{0}{1}", SetNextGrade(grade, nextgrade), strName);
            // Pitcher enchant values are offset by 14 to index the same "PLAYER_ENCHANT_0" list
            // the batter branch indexes directly; enchant 15 reads entry 1.
            m_Normal_NameAndLevel[2].text = string.Format("{0}", m_BpText.GetStringIndexWithKey("PLAYER_ENCHANT_0", (int)tPitcher.enchant - 14));

            string MaxGradeColor = SetNextGrade(grade, maxgrade, 1);
            int[] nPotential = tPitcher.potential;
            int nPotential_Select = tPitcher.potential_select;
            Set_NormalselectPoten(nPotential_Select, nPotential);

            int team = tPitcher.team;
            int nScout = tPitcher.scout;
            int AllStar = tPitcher.allstar;
            int recruit = tPitcher.recruit;
            if (recruit == 0)
            {
                m_Normal_Logo[0].transform.localPosition = new Vector3(150, 223, 0);
                m_Normal_Logo[1].gameObject.SetActive(false);

                m_Normal_MerBtnMask.SetActive(true);
                m_Normal_MerDesc.text = m_BpText.GetStringWithKey("CardEnchantPopup_text51");
            }
            else
            {
                m_Normal_Logo[0].transform.localPosition = new Vector3(71, 223, 0);
                m_Normal_Logo[1].gameObject.SetActive(true);

                m_Normal_MerDesc.text = m_BpText.GetStringWithKey("CardEnchantPopup_text52");
                m_Normal_MerBtnMask.SetActive(false);
            }

            SetTeamLogo(team, nScout, AllStar);
            Get_Mercenary_Price(grade, nScout);

            if (tPitcher.bLockCard)
            {
                m_Normal_DeleteBtn[0].SetActive(false);
                m_Normal_DeleteBtn[1].SetActive(true);
            }
            else
            {
                m_Normal_DeleteBtn[0].SetActive(true);
                m_Normal_DeleteBtn[1].SetActive(false);
            }
        }
        // These last steps run for every card type, including types neither branch handled.
        m_Indicator.setMainVisible(true);

        // reqFailSkilltype is set on the shared net data before the request, and the request goes
        // out each time SetNormal runs, including every Reflashed call.
        m_Net_Data.reqFailSkilltype = 1;
        Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_FAILCOUNTLEVELUP);
    }

    public void Get_Mercenary_Price(int grade, int scout = 0)
    {
        // Converts a grade code into a price index in reverse of the sprite order used by
        // SetNextGrade: 1→5, 2→4, 3→3, 12→2, 11→1, 4→0. Codes not listed pass through unchanged.
        switch (grade)
        {
            case 1: grade = 5; break;
            case 2: grade = 4; break;
            case 3: grade = 3; break;
            case 12: grade = 2; break;
            case 11: grade = 1; break;
            case 4: grade = 0; break;
        }

        // 용병 스카우팅 가격은 15,000 고정
        if (scout == 1)
        {
            m_Scout_Price.text = "15,000";
        }
        else
        {
            // For grade 12 with scout 0 this shows GetBaseScord(4, 2) formatted with thousands
            // commas.
            m_Scout_Price.text = Utility.ChangeStringCommaFormat(m_Card_Utill.GetBaseScord(4, grade).ToString());
        }
    }

    /// <summary>
    /// Opens the scout box for the current card, passing its scout value as the third argument; any
    /// type other than batter takes the pitcher branch.
    /// </summary>
    public void Mercenary_Btn()
    {
        int Recruit = 0;
        
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

        m_SubCardUpgradePopup.gameObject.SetActive(true);

        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            Recruit = m_Card_Utill.m_stEnchantData.batter.scout;
            m_SubCardUpgradePopup.InitScoutBox(m_Card_Utill.m_stEnchantData.batter, null, Recruit);
        }
        else
        {
            Recruit = m_Card_Utill.m_stEnchantData.pitcher.scout;
            m_SubCardUpgradePopup.InitScoutBox(null, m_Card_Utill.m_stEnchantData.pitcher, Recruit);
        }
    }

    /// <summary>
    /// Picks textures for the two small logo widgets. With scout 1 the first logo is team_19, the
    /// second is team_18 for team codes 18 and up or the card's mapped team logo otherwise, and
    /// realTeam is the user's team index. Without scout, realTeam is the card's team mapped to a
    /// client index, and an all-star card shows team_18 then team_19.
    /// </summary>
    private void SetTeamLogo(int team, int scout, int AllStar = 0)
    {
        int realTeam = 0;
        AssetBundleManager abManager = AssetBundleManager.GetInstance();

        if (scout == 1)
        {
            realTeam = m_UserInfo.m_stUserInfo.nTeamIdx;
            m_Normal_Logo[0].mainTexture = abManager.LoadAsset_Texture(string.Format("c_teamlogo/ui_small_team_19"));

            if (team >= 18)
            {
                m_Normal_Logo[1].mainTexture = abManager.LoadAsset_Texture(string.Format("c_teamlogo/ui_small_team_18"));
            }
            else
            {
                m_Normal_Logo[1].mainTexture = abManager.LoadAsset_Texture(m_SingleTeamData.m_stTeamInfo.SmallTeamLogo(m_Database.GetTeamIndexDBToClient(team), true));
            }
        }
        else
        {
            realTeam = m_Database.GetTeamIndexDBToClient(team);

            if (AllStar != 0)
            {
                m_Normal_Logo[0].mainTexture = abManager.LoadAsset_Texture(string.Format("c_teamlogo/ui_small_team_18"));
                m_Normal_Logo[1].mainTexture = abManager.LoadAsset_Texture(string.Format("c_teamlogo/ui_small_team_19"));
            }
            else
            {
                m_Normal_Logo[0].mainTexture = abManager.LoadAsset_Texture(m_SingleTeamData.m_stTeamInfo.SmallTeamLogo(realTeam, true));
                m_Normal_Logo[1].mainTexture = abManager.LoadAsset_Texture(string.Format("c_teamlogo/ui_small_team_19"));
            }
        }

        // This last check overrides both textures whenever realTeam is 18 or more, so in the scout
        // case the user's own team index can replace the logos chosen above; realTeam 20 always
        // yields team_18 and team_19.
        if (realTeam >= 18)
        {
            m_Normal_Logo[0].mainTexture = abManager.LoadAsset_Texture(string.Format("c_teamlogo/ui_small_team_18"));
            m_Normal_Logo[1].mainTexture = abManager.LoadAsset_Texture(string.Format("c_teamlogo/ui_small_team_19"));
        }
    }

    /// <summary>
    /// Sets sprite, name text and check mark for grade widget slot i and returns a color tag for
    /// the caller to prefix to a label.
    /// </summary>
    private string SetNextGrade(int nGrade, int nNextGrade, int i = 0)
    {
        string nGradeColor = string.Empty;

        // With next grade 0 the current grade picks the sprite; otherwise the next grade does. The
        // codes 1, 2, 3, 12, 11, 4 map to sprites card_0 through card_5. A next grade outside 0,
        // 2, 3, 4, 11 and 12 leaves the widgets as they were and returns an empty string.
        switch (nNextGrade)
        {
            case 0:
                switch (nGrade)
                {
                    case 1:
                        m_Normal_Grade[i].spriteName = string.Format("common2_card_0");
                        nGradeColor = "";
                        break;
                    case 2:
                        m_Normal_Grade[i].spriteName = string.Format("common2_card_1");
                        nGradeColor = "[ff8400]";
                        break;
                    case 3:
                        m_Normal_Grade[i].spriteName = string.Format("common2_card_2");
                        nGradeColor = "[ff3c00]";
                        break;
                    case 12:
                        m_Normal_Grade[i].spriteName = string.Format("common2_card_3");
                        nGradeColor = "[00d2c1]";
                        break;
                    case 11:
                        m_Normal_Grade[i].spriteName = string.Format("common2_card_4");
                        nGradeColor = "[ffc600]";
                        break;
                    case 4:
                        m_Normal_Grade[i].spriteName = string.Format("common2_card_5");
                        nGradeColor = "[fc00ff]";
                        break;
                }

                // After the per-grade sprite, slot 0 is set to the selection sprite whatever i is,
                // and the check mark and name for slot i are shown.
                m_Normal_Grade[0].spriteName = string.Format("common2_card_select");
                m_Normal_GradeCheck[i].SetActive(true);
                m_Normal_GradeName[i].text = m_BpText.GetStringWithKey("PLAYER_ENCHANT_0");

                break;
            case 2:
                m_Normal_Grade[i].spriteName = string.Format("common2_card_1");
                m_Normal_GradeName[i].text = m_BpText.GetStringWithKey("CardEnchantPopup_text16");
                nGradeColor = "";
                break;
            case 3:
                m_Normal_Grade[i].spriteName = string.Format("common2_card_2");
                m_Normal_GradeName[i].text = m_BpText.GetStringWithKey("CardEnchantPopup_text17");
                nGradeColor = "[ff3c00]";
                break;
            case 12:
                m_Normal_Grade[i].spriteName = string.Format("common2_card_3");
                m_Normal_GradeName[i].text = m_BpText.GetStringWithKey("CardEnchantPopup_text18");
                nGradeColor = "[00d2c1]";
                break;
            case 11:
                m_Normal_Grade[i].spriteName = string.Format("common2_card_4");
                m_Normal_GradeName[i].text = m_BpText.GetStringWithKey("CardEnchantPopup_text19");
                nGradeColor = "[ffc600]";
                break;
            case 4:
                m_Normal_Grade[i].spriteName = string.Format("common2_card_5");
                m_Normal_GradeName[i].text = m_BpText.GetStringWithKey("CardEnchantPopup_text20");
                nGradeColor = "[fc00ff]";
                break;
        }

        return nGradeColor;
    }

    /// <summary>
    /// Equipped batters or pitchers get a warning whose answer goes to DeleteEvent, and nothing
    /// else happens here; other card types skip the equip check. Unequipped cards go to
    /// TeamManagerment when the view mode is TEAM and to CardDelete2 otherwise, both with true.
    /// </summary>
    public void CardDelete()
    {
        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            if (m_Card_Utill.m_stEnchantData.batter.isEquip())
            {
                PopupBox.GetInstance().SetPopupBox_TypeWarning(m_BpText.GetStringWithKey("WarningText"), m_BpText.GetStringWithKey("Equip_Caution"), DeleteEvent);
                return;
            }
        }
        else if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
        {
            if (m_Card_Utill.m_stEnchantData.pitcher.isEquip())
            {
                PopupBox.GetInstance().SetPopupBox_TypeWarning(m_BpText.GetStringWithKey("WarningText"), m_BpText.GetStringWithKey("Equip_Caution"), DeleteEvent);
                return;
            }
        }

        if (m_ViewManager.m_eViewMode == eMANU.TEAM)
        {
            TeamManagerment.GetInstance().CardDelete(true);
        }
        else
        {
            CardDelete2(true);
        }
    }


    //////////////////
    ///////선수카드 삭제
    //////////////////

    public void CardDelete2(bool bCheck = true)
    {
        // The sound plays before the ownership check, so it is heard even when deletion is
        // refused.
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF19);
        // Cards not owned (bHave false) only get a message and nothing is sent.
        if (!m_Card_Utill.m_stEnchantData.bHave)
        {
            PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("TeamManagerment_text49"), "common2_icon_nono", string.Empty);
            return;
        }
        else
        {
            string strText = string.Empty;

            // Each case copies the card's serial and slot index onto the shared enchant data and
            // rewrites nType before any delete request is sent; nType values other than 0, 1 and 2
            // leave strText empty and the stored ids unchanged.
            switch (m_Card_Utill.m_stEnchantData.nType)
            {
                case 0:
                    BatterInfo Batter = m_Card_Utill.m_stEnchantData.batter;
                    strText = m_BpText.GetStringWithKey("TeamManagerment_text50", Batter.getPlayerName());
                    m_Card_Utill.m_stEnchantData.serial_idx = Batter.serial_idx;
                    m_Card_Utill.m_stEnchantData.nSlot_idx = Batter.Index;
                    m_Card_Utill.m_stEnchantData.nType = 0;
                    break;
                case 1:
                    PitcherInfo Pitcher = m_Card_Utill.m_stEnchantData.pitcher;
                    strText = m_BpText.GetStringWithKey("TeamManagerment_text50", Pitcher.getPlayerName());
                    m_Card_Utill.m_stEnchantData.serial_idx = Pitcher.serial_idx;
                    m_Card_Utill.m_stEnchantData.nSlot_idx = Pitcher.Index;
                    m_Card_Utill.m_stEnchantData.nType = 1;
                    break;
                case 2:
                    StaffInfo staff = m_Card_Utill.m_stEnchantData.staff;
                    // Type 2 covers both staff and cheer cards: a null staff means the cheer card
                    // is used, and nType then becomes 3.
                    if (staff != null)
                    {
                        strText = m_BpText.GetStringWithKey("TeamManagerment_text50", staff.player.name);
                        m_Card_Utill.m_stEnchantData.serial_idx = staff.serial_idx;
                        m_Card_Utill.m_stEnchantData.staff = staff;
                        m_Card_Utill.m_stEnchantData.nSlot_idx = staff.Index;
                        m_Card_Utill.m_stEnchantData.nType = 2;
                    }
                    else
                    {
                        CheerInfo cheer = m_Card_Utill.m_stEnchantData.cheer;
                        strText = m_BpText.GetStringWithKey("TeamManagerment_text50", cheer.player.name);
                        m_Card_Utill.m_stEnchantData.serial_idx = cheer.serial_idx;
                        m_Card_Utill.m_stEnchantData.nSlot_idx = cheer.Index;
                        m_Card_Utill.m_stEnchantData.nType = 3;
                    }
                    break;

            }

            // bCheck true asks first and hands the answer to CardDeleteEvent; false calls it with
            // 1 and sends at once.
            if (bCheck)
            {
                PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8"), strText, "common2_icon_nono", string.Empty, CardDeleteEvent, -1000);
            }
            else
            {
                CardDeleteEvent(1);
            }

        }
    }

    /// <summary>
    /// Only an answer of 1 sends ITEM_CARDDELETE; any other value cancels without a message.
    /// </summary>
    private void CardDeleteEvent(int _value)
    {
        if (_value == 1)
        {
            Net_Mgr.GetInstance().Web_Request(eWEBCOMM.ITEM_CARDDELETE);
        }
    }

    /// <summary>
    /// Callback for the equip warning. Any value other than 0 deletes only when m_nTeamPage is 5,
    /// passing false to TeamManagerment.CardDelete, and otherwise does nothing.
    /// </summary>
    private void DeleteEvent(int value)
    {
        //Caution창 취소.
        if(value == 0)
        {
            return;
        }

        if (m_Card_Utill.m_nTeamPage == 5)
        {
            TeamManagerment.GetInstance().CardDelete(false);
        }
    }

    /// <summary>
    /// Shows the record panel for the card type and fills it: panel 0 for batters, panel 1 for
    /// pitchers, and other types change nothing.
    /// </summary>
    public void InitRecordTab()
    {

        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            m_Record_type[0].SetActive(true);
            m_Record_type[1].SetActive(false);
            SetSingleBatterInfo();
            SetBattleBatterInfo();
        }
        else if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
        {
            SetSinglePitcherInfo();
            SetBattlePitcherInfo();
            m_Record_type[0].SetActive(false);
            m_Record_type[1].SetActive(true);
        }
    }

    /// <summary>
    /// Fills widgets 0 to 15 from record category 2 and 16 to 31 from category 0 in the same order.
    /// Raw record slots form blocks of 16, block c starting at 16 × c: category 0 reads slots 1 to
    /// 15 and category 2 the same positions plus 32, e.g. widget 19 reads slot 1 and widget 3 reads
    /// slot 33.
    /// </summary>
    private void SetSingleBatterInfo()
    {
        BatterInfo batter = m_Card_Utill.m_stEnchantData.batter;

        m_Record_Value[0].text = string.Format("{0:N3}", batter.Get_RecordAVG(2));
        m_Record_Value[1].text = string.Format("{0}", batter.Get_RecordHAB(2));
        m_Record_Value[2].text = string.Format("{0}", batter.Get_RecordHIT(2));
        m_Record_Value[3].text = string.Format("{0}", batter.m_Record[33]);
        m_Record_Value[4].text = string.Format("{0}", batter.m_Record[34]);
        m_Record_Value[5].text = string.Format("{0}", batter.m_Record[35]);
        m_Record_Value[6].text = string.Format("{0}", batter.m_Record[41]);
        m_Record_Value[7].text = string.Format("{0}", batter.m_Record[37]);
        m_Record_Value[8].text = string.Format("{0:N3}", batter.Get_RecordOBP(2));
        m_Record_Value[9].text = string.Format("{0:N3}", batter.Get_RecordSA(2));
        m_Record_Value[10].text = string.Format("{0:N3}", batter.Get_RecordOPS(2));
        m_Record_Value[11].text = string.Format("{0}", batter.m_Record[39]);
        m_Record_Value[12].text = string.Format("{0}", batter.m_Record[38]);
        // This cell sums two record slots, as its counterparts at widgets 29 and 45 do in their
        // own blocks.
        m_Record_Value[13].text = string.Format("{0}", batter.m_Record[44] + batter.m_Record[46]);
        m_Record_Value[14].text = string.Format("{0}", batter.m_Record[36]);
        m_Record_Value[15].text = string.Format("{0}", batter.m_Record[47]);
        m_Record_Value[16].text = string.Format("{0:N3}", batter.Get_RecordAVG(0));
        m_Record_Value[17].text = string.Format("{0}", batter.Get_RecordHAB(0));
        m_Record_Value[18].text = string.Format("{0}", batter.Get_RecordHIT(0));
        m_Record_Value[19].text = string.Format("{0}", batter.m_Record[1]);
        m_Record_Value[20].text = string.Format("{0}", batter.m_Record[2]);
        m_Record_Value[21].text = string.Format("{0}", batter.m_Record[3]);
        m_Record_Value[22].text = string.Format("{0}", batter.m_Record[9]);
        m_Record_Value[23].text = string.Format("{0}", batter.m_Record[5]);
        m_Record_Value[24].text = string.Format("{0:N3}", batter.Get_RecordOBP(0));
        m_Record_Value[25].text = string.Format("{0:N3}", batter.Get_RecordSA(0));
        m_Record_Value[26].text = string.Format("{0:N3}", batter.Get_RecordOPS(0));
        m_Record_Value[27].text = string.Format("{0}", batter.m_Record[7]);
        m_Record_Value[28].text = string.Format("{0}", batter.m_Record[6]);
        m_Record_Value[29].text = string.Format("{0}", batter.m_Record[12] + batter.m_Record[14]);
        m_Record_Value[30].text = string.Format("{0}", batter.m_Record[4]);
        m_Record_Value[31].text = string.Format("{0}", batter.m_Record[15]);
    }

    /// <summary>
    /// Fills widgets 32 to 47 from record category 3, whose raw slots are the category 0 positions
    /// plus 48, e.g. widget 35 reads slot 49 and widget 45 sums slots 60 and 62.
    /// </summary>
    private void SetBattleBatterInfo()
    {
        BatterInfo batter = m_Card_Utill.m_stEnchantData.batter;

        m_Record_Value[32].text = string.Format("{0:N3}", batter.Get_RecordAVG(3));
        m_Record_Value[33].text = string.Format("{0}", batter.Get_RecordHAB(3));
        m_Record_Value[34].text = string.Format("{0}", batter.Get_RecordHIT(3));
        m_Record_Value[35].text = string.Format("{0}", batter.m_Record[49]);
        m_Record_Value[36].text = string.Format("{0}", batter.m_Record[50]);
        m_Record_Value[37].text = string.Format("{0}", batter.m_Record[51]);
        m_Record_Value[38].text = string.Format("{0}", batter.m_Record[57]);
        m_Record_Value[39].text = string.Format("{0}", batter.m_Record[53]);
        m_Record_Value[40].text = string.Format("{0:N3}", batter.Get_RecordOBP(3));
        m_Record_Value[41].text = string.Format("{0:N3}", batter.Get_RecordSA(3));
        m_Record_Value[42].text = string.Format("{0:N3}", batter.Get_RecordOPS(3));
        m_Record_Value[43].text = string.Format("{0}", batter.m_Record[55]);
        m_Record_Value[44].text = string.Format("{0}", batter.m_Record[54]);
        m_Record_Value[45].text = string.Format("{0}", batter.m_Record[60] + batter.m_Record[62]);
        m_Record_Value[46].text = string.Format("{0}", batter.m_Record[52]);
        m_Record_Value[47].text = string.Format("{0}", batter.m_Record[63]);
    }
}
