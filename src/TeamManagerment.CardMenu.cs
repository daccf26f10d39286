/*
 * Draws the lineup graph pages, routes the selected card to the upgrade, delete and navigation
 * popups, and supplies the duplicate and team/year checks used when building a lineup.
 * pointCardLevelDrawUpdate positions the point objects from the league team's batter, pitcher and
 * staff tables, rebuilds the line sprites between them and refreshes the team rating labels. The
 * card actions read m_SelectData[0] and m_nSelectTab and write the shared Card_Utill enchant data
 * before opening a popup or sending a web request. DestroyCardInfo removes the card whose
 * serial_idx that shared data holds and rebuilds the list. The auto-lineup helpers compare
 * candidates against the team and year stored by SetAutoLineUpData, where -1 means no filter.
 */
using System;
using UnityEngine;

using Data_Base;
using Network_Web;
using UIManager;
using Util;
using Director;

public partial class TeamManagerment : MonoBehaviour
{
    /// <summary>
    /// Fills fixed local x coordinates for the three graph pages: 9 batter points, 10 pitcher
    /// points and 6 staff points. Callers must pass arrays of at least 9, 10 and 6 elements, or the
    /// writes throw IndexOutOfRangeException.
    /// </summary>
    void Set_Pos(float[] Pos, float[] Pos2, float[] Pos3)
    {
        Pos[0] = -87f;
        Pos[1] = -66f;
        Pos[2] = -45f;
        Pos[3] = -22f;
        Pos[4] = -1f;
        Pos[5] = 21f;
        Pos[6] = 43f;
        Pos[7] = 66f;
        Pos[8] = 87f;
        Pos2[0] = -88f;
        Pos2[1] = -68f;
        Pos2[2] = -49f;
        Pos2[3] = -30f;
        Pos2[4] = -11f;
        Pos2[5] = 8f;
        Pos2[6] = 27f;
        Pos2[7] = 46f;
        Pos2[8] = 65f;
        Pos2[9] = 84f;
        Pos3[0] = -77f;
        Pos3[1] = -45f;
        Pos3[2] = -14f;
        Pos3[3] = 16f;
        Pos3[4] = 48f;
        Pos3[5] = 79f;
    }

    /// <summary>
    /// Redraws all three graph pages from the current league team, then refreshes the rating
    /// labels.
    /// </summary>
    void pointCardLevelDrawUpdate()
    {
        float _posy = 0;
        float[] _posx = new float[9];
        float[] _posx2 = new float[10];
        float[] _posx3 = new float[6];


        Set_Pos(_posx, _posx2, _posx3);
        for (int i = 0; i < 9; i++)
        {
            // Each point's height is -50 plus 13 per step of CheckSideGraph, so a value of 4 puts
            // the point at y = 2 and a value of 0 at y = -50.
            _posy = -50f + (13f * Card_Utill.GetInstance().CheckSideGraph(0, i, PlayerData.GetInstance().GetMyLeagueTeam()));
            m_Point[0][i].transform.localPosition = new Vector3(_posx[i], _posy, 0);
            pointColorSet(m_Point[0][i], PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].grade);

            // Nine points need only eight connecting lines, so the last index places its point but
            // gets no line.
            if (i >= 8) { continue; }
            // Any line from an earlier draw is destroyed first, so repeated redraws do not pile up
            // sprites under the graph page.
            if (m_LineObj[0][i] != null) DestroyImmediate(m_LineObj[0][i].gameObject);
            m_LineObj[0][i] = Instantiate(m_pLinePrefabs, transform.position, transform.rotation).GetComponent<UISprite>();
            m_LineObj[0][i].transform.parent = m_pGraphPage[0].transform;
            // Resets the scale after reparenting so the new line is not sized by the parent's
            // transform.
            m_LineObj[0][i].transform.localScale = Vector3.one;
        }

        // The line sprites must exist and the points must already be positioned before this call,
        // which lays the lines between consecutive points.
        CB_Util.GetInstance().View_PointLine(m_Point[0], m_LineObj[0], 9);

        for (int i = 0; i < 10; i++)
        {
            _posy = -50f + (13f * Card_Utill.GetInstance().CheckSideGraph(1, i, PlayerData.GetInstance().GetMyLeagueTeam()));
            m_Point[1][i].transform.localPosition = new Vector3(_posx2[i], _posy, 0);
            pointColorSet(m_Point[1][i], PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].grade);

            // Ten pitcher points are joined by nine lines.
            if (i >= 9) { continue; }
            if (m_LineObj[1][i] != null) DestroyImmediate(m_LineObj[1][i].gameObject);
            m_LineObj[1][i] = Instantiate(m_pLinePrefabs, transform.position, transform.rotation).GetComponent<UISprite>();
            m_LineObj[1][i].transform.parent = m_pGraphPage[1].transform;
            m_LineObj[1][i].transform.localScale = Vector3.one;
        }

        CB_Util.GetInstance().View_PointLine(m_Point[1], m_LineObj[1], 10);

        // Staff points are created on demand, unlike the batter and pitcher points. They are
        // destroyed here and rebuilt below. Unity's overloaded null check makes a destroyed object
        // compare equal to null, so the rebuild condition passes again.
        for (int i = 0; i < 6; i++)
        {
            if (m_Point[2][i] != null)
                DestroyImmediate(m_Point[2][i]);
        }
        for (int i = 0; i < 6; i++)
        {
            _posy = -50f + (13f * Card_Utill.GetInstance().CheckSideGraph(2, i, PlayerData.GetInstance().GetMyLeagueTeam()));

            // Only staff slots holding a card (serial_idx above zero) get a point and a line. An
            // empty slot keeps a null entry that is passed to View_PointLine.
            if (PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i].serial_idx > 0 && m_Point[2][i] == null)
            {
                m_Point[2][i] = Instantiate(m_pPointPrefabs, transform.position, transform.rotation);
                m_Point[2][i].transform.parent = m_pGraphPage[2].transform;
                m_Point[2][i].transform.localScale = Vector3.one;
                m_Point[2][i].transform.localPosition = new Vector3(_posx3[i], _posy, 0);
                pointColorSet(m_Point[2][i], PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i].grade);

                // Stops at the sixth slot, which gets a point but no outgoing line. Because this
                // continue sits inside the creation branch, it applies only when slot five is
                // filled.
                if (i >= 5) { continue; }
                if (m_LineObj[2][i] != null) DestroyImmediate(m_LineObj[2][i].gameObject);
                m_LineObj[2][i] = Instantiate(m_pLinePrefabs, transform.position, transform.rotation).GetComponent<UISprite>();
                m_LineObj[2][i].transform.parent = m_pGraphPage[2].transform;
                m_LineObj[2][i].transform.localScale = Vector3.one;
            }
        }

        CB_Util.GetInstance().View_PointLine(m_Point[2], m_LineObj[2], 6);

        // Potentials are recalculated before the total rating is read on the next lines.
        PlayerData.GetInstance().GetMyLeagueTeam().setPotential();
        m_TextTeamRating[0].text = string.Format("{0}", m_BpText.GetStringWithKey("Popup_TeamInfo_label3"));
        m_TextTeamRating[1].text = string.Format("{0}", Database.GetInstance().DB_Update_LineUp_TotalRating(PlayerData.GetInstance().GetMyLeagueTeam()));

        // When show_team is 0, the rating is also shown as "label : value" in the inbox text, and
        // the sub label is moved to x = 49 to make room.
        if (UserInfo.GetInstance().m_stUiConcept.show_team == 0)
        {
            m_TextTeamRating_sub.transform.localPosition = new Vector3(49, 0, 0);
            m_TeamPowInbox.gameObject.SetActive(true);
            m_TeamPowInbox.text = string.Format("{0} : {1}", m_TextTeamRating[0].text, m_TextTeamRating[1].text);
        }

        m_TeamRating.SetActive(true);
    }
    /// <summary>
    /// Sets a point's sprite from a card grade. Grade 4 maps to "player_point_5" and grade 11 to
    /// "player_point_4". Any grade not listed leaves the sprite unchanged.
    /// </summary>
    void pointColorSet(GameObject _PointPrefabs, int _num)
    {
        switch (_num)
        {
            case 1:
                _PointPrefabs.GetComponent<UISprite>().spriteName = "player_point_1"; break;
            case 2:
                _PointPrefabs.GetComponent<UISprite>().spriteName = "player_point_2"; break;
            case 3:
                _PointPrefabs.GetComponent<UISprite>().spriteName = "player_point_3"; break;
            case 4:
                _PointPrefabs.GetComponent<UISprite>().spriteName = "player_point_5"; break;
            case 11:
                _PointPrefabs.GetComponent<UISprite>().spriteName = "player_point_4"; break;
            case 12:
                _PointPrefabs.GetComponent<UISprite>().spriteName = "player_point_6"; break;
        }
    }

    /// <summary>
    /// Opens the upgrade popup on the tab given by index and fills the shared enchant data from the
    /// selected card. The team page is moved off-screen to x = 1000. DestroyCardInfo moves it back
    /// to zero.
    /// </summary>
    public void CardInfoPage(int index)
    {
        Indicator.GetInstance().Active();
        Net_Data.GetInstance().bNetCheck = false;
        m_TeamPage.transform.localPosition = new Vector3(1000, 0, 0);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
        Net_Data.GetInstance().m_nCardUpgradePopupTab = index;

        // Clear wipes the enchant data, but the slot index must survive, so it is saved and
        // restored around the call.
        Card_Utill.ST_ENCHANT_DATA _data = Card_Utill.GetInstance().m_stEnchantData;
        int _idx = _data.nSlot_idx;
        _data.Clear();
        _data.nSlot_idx = _idx;

        // Tab 0 passes the batter, tab 1 the pitcher, and any other tab passes the coach or the
        // cheer card depending on m_bCoach. The other card fields stay cleared.
        if (m_nSelectTab == 0)
        { _data.batter = m_SelectData[0].pBat; }
        else if (m_nSelectTab == 1)
        { _data.pitcher = m_SelectData[0].pPit; }
        else
        {
            if (m_bCoach) { _data.staff = m_SelectData[0].pCoa; }
            else { _data.cheer = m_SelectData[0].pChe; }
        }
        _data.bHave = m_SelectData[0].bHave;
        _data.nType = m_nSelectTab;
        _data.bDoubleClick = m_SelectData[0].bDouble;
        // The local copy is written back, so the changes hold whether ST_ENCHANT_DATA is a value
        // type or a reference type.
        Card_Utill.GetInstance().m_stEnchantData = _data;
        PopupBox.GetInstance().SetUpgradeBox();
    }

    public void BTN_CardInfo()
    {
        CardInfoPage(4);
    }

    public void BTN_CardPoten()
    {
        CardInfoPage(3);
    }

    /// <summary>
    /// Picks popup tab 2 when the selected card's level is at or above the maximum for its grade,
    /// otherwise tab 0. Tabs other than batter and pitcher do nothing.
    /// </summary>
    public void BTN_CardLevelUp()
    {
        if (m_nSelectTab == 0)
        {
            if (Utility.G_GetInt(m_SelectData[0].pBat.g_level) >= Card_Utill.GetInstance().GetMaxLevel(m_SelectData[0].pBat.grade))
            {
                CardInfoPage(2);
            }
            else
            {
                CardInfoPage(0);
            }
        }
        else if (m_nSelectTab == 1)
        {
            if (Utility.G_GetInt(m_SelectData[0].pPit.g_level) >= Card_Utill.GetInstance().GetMaxLevel(m_SelectData[0].pPit.grade))
            {
                CardInfoPage(2);
            }
            else
            {
                CardInfoPage(0);
            }
        }
    }

    /// <summary>
    /// Unowned cards only get an information popup. Owned cards store their serial_idx, slot and
    /// type (0 batter, 1 pitcher, 2 coach, 3 cheer) in the shared enchant data before deletion, and
    /// the web request reads that data.
    /// </summary>
    public void CardDelete(bool bCheck = true)
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF19);
        if (!m_SelectData[0].bHave)
        {
            PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("TeamManagerment_text49"), "common2_icon_nono");
            return;
        }
        string _str = string.Empty;
        switch (m_nSelectTab)
        {
            case 0:
                _str = m_BpText.GetStringWithKey("TeamManagerment_text50", m_SelectData[0].pBat.getPlayerName());
                Card_Utill.GetInstance().m_stEnchantData.serial_idx = m_SelectData[0].pBat.serial_idx;
                Card_Utill.GetInstance().m_stEnchantData.nSlot_idx = m_SelectData[0].pBat.Index;
                Card_Utill.GetInstance().m_stEnchantData.nType = 0;
                break;
            case 1:
                _str = m_BpText.GetStringWithKey("TeamManagerment_text50", m_SelectData[0].pPit.getPlayerName());
                Card_Utill.GetInstance().m_stEnchantData.serial_idx = m_SelectData[0].pPit.serial_idx;
                Card_Utill.GetInstance().m_stEnchantData.nSlot_idx = m_SelectData[0].pPit.Index;
                Card_Utill.GetInstance().m_stEnchantData.nType = 1;
                break;
            // Tab 2 holds both staff kinds. A non-null coach takes precedence; otherwise the cheer
            // card must be set, or pChe.player throws. Only the coach branch also stores the card
            // object.
            case 2:
                if (m_SelectData[0].pCoa != null)
                {
                    _str = m_BpText.GetStringWithKey("TeamManagerment_text50", m_SelectData[0].pCoa.player.name);
                    Card_Utill.GetInstance().m_stEnchantData.serial_idx = m_SelectData[0].pCoa.serial_idx;
                    Card_Utill.GetInstance().m_stEnchantData.staff = m_SelectData[0].pCoa;
                    Card_Utill.GetInstance().m_stEnchantData.nSlot_idx = m_SelectData[0].pCoa.Index;
                    Card_Utill.GetInstance().m_stEnchantData.nType = 2;
                }
                else
                {
                    _str = m_BpText.GetStringWithKey("TeamManagerment_text50", m_SelectData[0].pChe.player.name);
                    Card_Utill.GetInstance().m_stEnchantData.serial_idx = m_SelectData[0].pChe.serial_idx;
                    Card_Utill.GetInstance().m_stEnchantData.nSlot_idx = m_SelectData[0].pChe.Index;
                    Card_Utill.GetInstance().m_stEnchantData.nType = 3;
                }
                break;
        }
        // With bCheck the deletion waits for the confirmation popup, which calls CardDeleteEvent.
        // Passing false skips the popup by calling the handler with 1 directly.
        if (bCheck)
            PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8"), _str, "common2_icon_nono", string.Empty, CardDeleteEvent, -1000);
        else
        {
            CardDeleteEvent(1);
        }
    }

    /// <summary>
    /// Only the value 1 sends the delete request. Any other popup result does nothing.
    /// </summary>
    private void CardDeleteEvent(int _value)
    {
        if (_value == 1)
        {
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_CARDDELETE);
        }
    }

    /// <summary>
    /// Removes the card whose serial_idx matches the shared enchant data from the current tab's
    /// owned list. The break stops after the first match, so RemoveAt does not shift the remaining
    /// indexes during the loop. With no match the list is unchanged.
    /// </summary>
    public void DestroyCardInfo()
    {
        for (int i = 0; i < TeamData.GetInstance().m_HaveList[m_nSelectTab].Count; i++)
        {
            if (TeamData.GetInstance().m_HaveList[m_nSelectTab][i].serial_idx == Card_Utill.GetInstance().m_stEnchantData.serial_idx)
            {
                TeamData.GetInstance().m_HaveList[m_nSelectTab].RemoveAt(i);
                break;
            }
        }
        m_SelectData[0].Clear();
        m_SelectData[1].Clear();
        // m_bStart is held false while the owned list is rebuilt and set true again before
        // SetPlayerInfo.
        m_bStart = false;
        if (m_nSelectTab == 0)
        {
            InitHaveBatter();
        }
        else if (m_nSelectTab == 1)
        {
            InitHavePitcher();
        }
        else if (m_nSelectTab == 2)
        {
            InitHaveStaff();
        }
        m_bStart = true;
        SetPlayerInfo(false);
        m_TeamPage.transform.localPosition = Vector3.zero;
        SetHaveCnt();
    }

    /// <summary>
    /// Shows the loading indicator before every view change or request below.
    /// </summary>
    public void CallBackReturnBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        Indicator.GetInstance().Active();
        ViewManager.GetInstance().SetPrevView();
    }

    public void CallBackMix()
    {
        Indicator.GetInstance().Active();
        if (!MenuDirector.GetInstance().m_bTutorial)
        {
            Sound_Control.GetInstance().Play_Cheer(2502, -1f);
        }
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        ViewManager.GetInstance().ChangeView(eMANU.CARDMIX);
    }

    public void CallBackItem()
    {
        Indicator.GetInstance().Active();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        ViewManager.GetInstance().ChangeView(eMANU.ITEM);
    }

    /// <summary>
    /// The shop is opened with the card change flag cleared and shop start index 1 reset to 0.
    /// </summary>
    public void CallBackShop()
    {
        Net_Data.GetInstance().m_bCard_Change_Flag = false;
        MenuDirector.GetInstance().m_bShopPage = true;
        Indicator.GetInstance().Active();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        MenuDirector.GetInstance().m_nShopStart[1] = 0;
        ViewManager.GetInstance().ChangeView(eMANU.SHOP);
    }

    /// <summary>
    /// Unlike the other callbacks, this one changes no view itself; it clears the shop flag and
    /// requests the player list from the server.
    /// </summary>
    public void CallBackScout()
    {
        MenuDirector.GetInstance().m_bShopPage = false;
        Indicator.GetInstance().Active();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERLIST);
    }

    /// <summary>
    /// Guests get a refusal popup. Other users get the team page moved off-screen and the boast
    /// popup opened.
    /// </summary>
    public void CallBackBoast()
    {
        if (MenuDirector.GetInstance().m_bGuest)
        {
            PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8"), m_BpText.GetStringWithKey("Net_Recv_text46"), "common2_icon_nono");
        }
        else {
            m_TeamPage.transform.localPosition = new Vector3(1000, 0, 0);
            Indicator.GetInstance().Active();
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
            PopupBox.GetInstance().SetBoastPopup();
        }
    }

    /// <summary>
    /// Returns true when _sid already occupies a lineup slot other than _slot, checking 15 batter,
    /// 10 pitcher or 6 staff slots in the league team. For example, with sid 7 in slot 3, checking
    /// slot 3 returns false and checking slot 5 returns true. Other types return false.
    /// </summary>
    bool GetNameCheck(EnumList.PLAYER_TYPE _type, int _sid, int _slot)
    {
        int i = 0;
        if (_type == EnumList.PLAYER_TYPE.BATTER)
        {
            i = 0;
            for (i = 0; i < 15; i++)
            {
                if ((_sid == PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].sidx) && (_slot != i))
                {
                    return true;
                }
            }
        }
        else if (_type == EnumList.PLAYER_TYPE.PITCHER)
        {
            i = 0;
            for (i = 0; i < 10; i++)
            {
                if ((_sid == PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i].sidx) && (_slot != i))
                {
                    return true;
                }
            }
        }
        else if (_type == EnumList.PLAYER_TYPE.COACH)
        {
            //_sid 코치데이터의 인덱스
            i = 0;
            for (i = 0; i < 6; i++)
            {
                // 슬롯에 이미 코치가 들어가있으면
                if ((_sid == PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i].sidx) && (_slot != i))
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Uses the same slot counts and rule as GetNameCheck, but batters and pitchers are checked
    /// against _list, which must hold at least 15 or 10 entries. Coaches are still checked against
    /// the league team's staff table.
    /// </summary>
    bool GetNameCheck2(EnumList.PLAYER_TYPE _type, int _sid, int _slot, int[] _list)
    {
        int i = 0;
        if (_type == EnumList.PLAYER_TYPE.BATTER)
        {
            i = 0;
            for (i = 0; i < 15; i++)
            {
                if ((_sid == _list[i]) && (_slot != i))
                {
                    return true;
                }
            }
        }
        else if (_type == EnumList.PLAYER_TYPE.PITCHER)
        {
            i = 0;
            for (i = 0; i < 10; i++)
            {
                if ((_sid == _list[i]) && (_slot != i))
                {
                    return true;
                }
            }
        }
        else if (_type == EnumList.PLAYER_TYPE.COACH)
        {
            //_sid 코치데이터의 인덱스
            i = 0;
            for (i = 0; i < 6; i++)
            {
                // 슬롯에 이미 코치가 들어가있으면
                if ((_sid == PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i].sidx) && (_slot != i))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// m_bAutoFlag blocks opening the auto-lineup popup a second time while it stays set.
    /// </summary>
    public void CallBackAutoLineUp()
    {
        if (!m_bAutoFlag)
        {
            m_bAutoFlag = true;
            Indicator.GetInstance().Active();
            PopupBox.GetInstance().SetAutoLineUp();
        }
    }

    /// <summary>
    /// Returns false when sID2 is already in sID and true otherwise, so an empty array yields true.
    /// The three type branches apply the same test, and other types return true.
    /// </summary>
    public bool autoLineUp_BufCheck(EnumList.PLAYER_TYPE _type, int[] sID, int sID2, int slot)
    {
        if (_type == EnumList.PLAYER_TYPE.BATTER)
        {
            for (int j = 0; j < sID.Length; j++)
            {
                if (sID2 == sID[j])
                {
                    return false;
                }
            }
        }
        else if (_type == EnumList.PLAYER_TYPE.PITCHER)
        {
            for (int j = 0; j < sID.Length; j++)
            {
                if (sID2 == sID[j])
                {
                    return false;
                }
            }
        }
        else if (_type == EnumList.PLAYER_TYPE.COACH)
        {
            for (int j = 0; j < sID.Length; j++)
            {
                if (sID2 == sID[j])
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Stores the team and year filter read by the two GetTeamAndYearCheck methods. -1 turns either
    /// filter off.
    /// </summary>
    public void SetAutoLineUpData(int _team, int _year)
    {
        m_AutoLineUpTeam = _team;
        m_AutoLineUpYear = _year;
    }

    /// <summary>
    /// Compares a candidate batter (_data1) with an owned entry (_data2) against the active filter.
    /// Returns 2 when only the batter matches, 1 when only the owned entry matches, and 0 when both
    /// or neither match or no filter is set. With both filters active, a match needs the team and
    /// the year.
    /// </summary>
    int GetTeamAndYearCheck_bat(Data_Base.BatterInfo _data1, TeamData.stTeamHaveList _data2)
    {
        if (m_AutoLineUpTeam != -1 && m_AutoLineUpYear != -1)
        {
            if (_data1.team == m_AutoLineUpTeam && _data1.year == m_AutoLineUpYear)
            {
                if (_data2.nTeam == m_AutoLineUpTeam && _data2.nYear == m_AutoLineUpYear)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                if (_data2.nTeam == m_AutoLineUpTeam && _data2.nYear == m_AutoLineUpYear)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

        }
        else if (m_AutoLineUpTeam != -1)
        {
            if (_data1.team == m_AutoLineUpTeam)
            {
                if (_data2.nTeam == m_AutoLineUpTeam)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                if (_data2.nTeam == m_AutoLineUpTeam)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else if (m_AutoLineUpYear != -1)
        {
            if (_data1.year == m_AutoLineUpYear)
            {
                if (_data2.nYear == m_AutoLineUpYear)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                if (_data2.nYear == m_AutoLineUpYear)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else {
            return 0;
        }
    }

    /// <summary>
    /// Applies the same rule and return values as GetTeamAndYearCheck_bat to a pitcher candidate: 2
    /// when only the pitcher matches, 1 when only the owned entry matches, 0 otherwise.
    /// </summary>
    int GetTeamAndYearCheck_pit(Data_Base.PitcherInfo _data1, TeamData.stTeamHaveList _data2)
    {
        if (m_AutoLineUpTeam != -1 && m_AutoLineUpYear != -1)
        {
            if (_data1.team == m_AutoLineUpTeam && _data1.year == m_AutoLineUpYear)
            {
                if (_data2.nTeam == m_AutoLineUpTeam && _data2.nYear == m_AutoLineUpYear)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                if (_data2.nTeam == m_AutoLineUpTeam && _data2.nYear == m_AutoLineUpYear)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else if (m_AutoLineUpTeam != -1)
        {
            if (_data1.team == m_AutoLineUpTeam)
            {
                if (_data2.nTeam == m_AutoLineUpTeam)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                if (_data2.nTeam == m_AutoLineUpTeam)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else if (m_AutoLineUpYear != -1)
        {
            if (_data1.year == m_AutoLineUpYear)
            {
                if (_data2.nYear == m_AutoLineUpYear)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                if (_data2.nYear == m_AutoLineUpYear)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else {
            return 0;
        }
    }
}
