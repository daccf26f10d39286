/*
 * Refreshes the team-management screen after its data changes. It redraws batter, pitcher, staff
 * and cheer card objects from the league team tables, rebuilds the owned-card scrolls, keeps the
 * set-deck labels and skin equipment entry in step, and recomputes the rating shown in
 * m_TextTeamRating[1]. Each Init* rebuild is wrapped in m_bStart = false … true, so any code
 * reading m_bStart sees false during the rebuild. Locking is two-step: CallBackLock sends
 * GAME_LOCKCARD and sets m_bLockFlag, and ReflashLock applies the result and clears the flag.
 * m_nSelectTab and m_SelectData[0] decide which card and table each action touches.
 */
using UnityEngine;
using Data_Base;
using Network_Web;
using Util;

public partial class TeamManagerment : MonoBehaviour {

    /// <summary>
    /// Per-row arrays for a scroll of owned cards. Clear sizes every array to 8 entries, so a row
    /// index from 0 to 7 is valid for each of them.
    /// </summary>
    public struct stHAVE_SCROLL_DATA
    {
        public GameObject[] pCardList;
        public BatterInfo[] pBatList;
        public PitcherInfo[] pPitList;
        public StaffInfo[] pCoaList;
        public CheerInfo[] pCheList;
        public UISprite[] pSelectList;
        public int[] m_nSelect;
        public bool[] bCheckStaff;

        /// <summary>
        /// Replaces each array with a new 8-element array instead of zeroing the old one in place.
        /// Because this is a struct, Clear only affects the variable it is called on, so calling it
        /// on a copy leaves the stored value unchanged.
        /// </summary>
        public void Clear()
        {
            pCardList = new GameObject[8];
            pBatList = new BatterInfo[8];
            pPitList = new PitcherInfo[8];
            pCoaList = new StaffInfo[8];
            pCheList = new CheerInfo[8];
            pSelectList = new UISprite[8];
            bCheckStaff = new bool[8];
            m_nSelect = new int[8];            
        }
    }

    /// <summary>
    /// Describes one selected card. nType decides which of pBat, pPit, pCoa or pChe is read. bHave
    /// decides where the card lives: when it is false, the code reads the lineup table at index
    /// nSlot; when it is true, it looks the card up in the owned list by serial.
    /// </summary>
    public struct stSELECT_DATA
    {
        public int nType;   // 0 : 타자 1 : 투수 2 : 코치 3 : 응원단
        public int nSlot;   // -1 : 선택됨 0 ~ 코치코칭
        public bool bDouble;
        public bool bHave;

        public BatterInfo pBat;
        public PitcherInfo pPit;
        public StaffInfo pCoa;
        public CheerInfo pChe;

        /// <summary>
        /// Resets both indices to -1 and both flags to false. It also gives every info field a
        /// freshly constructed value, so later reads of pBat and the other fields after Clear get a
        /// default object rather than the previous selection.
        /// </summary>
        public void Clear()
        {
            nType = -1;
            nSlot = -1;
            bDouble = false;
            bHave = false;
            pBat = new BatterInfo();
            pPit = new PitcherInfo();
            pCoa = new StaffInfo();
            pChe = new CheerInfo();
        }
    }

    /// <summary>
    /// Updates the labels for both set decks. Only deck 0 also drives the skin equipment entry. An
    /// empty deck name shows the default SETDECK text with the effect off, and any other name shows
    /// it in NGUI colour markup with the effect on.
    /// </summary>
    private void SetDeckTextReflashed()
    {
        if (PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name == string.Empty)
        {
            m_SetDeckEffect[0].SetActive(false);
            m_pSetDeckLabel.text = SETDECK[0];
            int i;
            // Only the first entry with nParts 6 is examined, because the break runs whether or
            // not that entry was changed.
            for (i = 0; i < Net_Data.GetInstance().m_stEquipHaveList.Count; i++)
            {
                if (Net_Data.GetInstance().m_stEquipHaveList[i].nParts == 6)
                {
                    // With no deck 0 name, an entry that still holds an index has its serial
                    // negated and is sent. Example: nSerial 1200 becomes -1200.
                    if (Net_Data.GetInstance().m_stEquipHaveList[i].nIndex != -1)
                    {
                        Net_Data.ST_EQUIP_HAVE_LIST item = new Net_Data.ST_EQUIP_HAVE_LIST();
                        // The element is a struct copy, so edits go to the copy, and only the
                        // write-back into the list stores them.
                        item = Net_Data.GetInstance().m_stEquipHaveList[i];
                        item.nSerial = item.nSerial * -1;
                        Net_Data.GetInstance().m_stEquipHaveList[i] = item;
                        // Web_Request receives only the command here, so the position of the
                        // edited entry is left in Net_Data next to the edited list.
                        Net_Data.GetInstance().m_nBuyWearEquipIndex = i;
                        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_EQUIPMENTUSE);    // 스킨벗긴거 쳐보냄
                    }
                    break;
                }
            }
        }
        else
        {
            m_SetDeckEffect[0].SetActive(true);
            m_pSetDeckLabel.text = string.Format("[ffde00]{0}", PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].name);
            int i;
            for (i = 0; i < Net_Data.GetInstance().m_stEquipHaveList.Count; i++)
            {
                if (Net_Data.GetInstance().m_stEquipHaveList[i].nParts == 6)
                {
                    // With a deck 0 name, an entry whose nIndex is -1 is filled from the deck's
                    // uniform value. Example: uniform 37 gives nIndex 37, nSerial -37 and nWear 0.
                    if (Net_Data.GetInstance().m_stEquipHaveList[i].nIndex == -1)
                    {
                        Net_Data.ST_EQUIP_HAVE_LIST item = new Net_Data.ST_EQUIP_HAVE_LIST();
                        item = Net_Data.GetInstance().m_stEquipHaveList[i];
                        item.nIndex = PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].uniform;
                        item.nSerial = PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[0].uniform * -1;
                        item.nWear = 0;
                        Net_Data.GetInstance().m_stEquipHaveList[i] = item;
                        Net_Data.GetInstance().m_nBuyWearEquipIndex = i;
                        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_EQUIPMENTUSE);    // 스킨 입힘
                    }
                    break;
                }
            }
        }

        // Deck 1 only changes its label and effect, and no equipment entry is touched.
        if (PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name == string.Empty)
        {
            m_pSetDeckLabel2.text = SETDECK[1];
            m_SetDeckEffect[1].SetActive(false);
        }
        else
        {
            m_pSetDeckLabel2.text = string.Format("[ffde00]{0}", PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck()[1].name);
            m_SetDeckEffect[1].SetActive(true);
        }

        // Potentials are recomputed before the rating is read, so the rating reflects the
        // refreshed team.
        PlayerData.GetInstance().GetMyLeagueTeam().setPotential();
        m_TextTeamRating[1].text = string.Format("{0}", Database.GetInstance().DB_Update_LineUp_TotalRating(PlayerData.GetInstance().GetMyLeagueTeam()));
    }

    /// <summary>
    /// Redraws only the cards of the current tab, reusing the existing card objects: 15 batters, 10
    /// pitchers, or 6 staff for any other tab value. Slots whose object is null are skipped, so no
    /// new card is created here.
    /// </summary>
    public void LvUp_StartingRelashed()                                 // 강화했을때 보유카드 레벨 리플레쉬 해주는 함수
    {
        int i = 0;
        if (m_nSelectTab == 0)
        {
            for (i = 0; i < 15; i++)
            {
                BatterInfo pBat = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i];
                if (m_Batter[i] != null)
                {
                    // The existing object is passed in and the returned one is stored back into
                    // the same slot.
                    m_Batter[i] = DrawPlayerCard.GetInstance().DrawBatterCard(pBat, m_pCardBG[0, i], m_Batter[i], 0, true, false, -1, false, true);
                }
            }
        }
        else if (m_nSelectTab == 1)
        {
            for (i = 0; i < 10; i++)
            {
                PitcherInfo pPit = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[i];
                if (m_Pitcher[i] != null)
                {
                    m_Pitcher[i] = DrawPlayerCard.GetInstance().DrawPitcherCard(pPit, m_pCardBG[1, i], m_Pitcher[i], 0, true, false, -1, false, true);
                }
            }
        }
        else
        {
            for (i = 0; i < 6; i++)
            {
                StaffInfo pCoa = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[i];
                if (m_Staff[i] != null)
                {
                    m_Staff[i] = DrawPlayerCard.GetInstance().DrawCoachCard(pCoa, m_pCardBG[2, i], m_Staff[i], 0, true, false);
                }
            }
        }

        SetHaveCnt();

        PlayerData.GetInstance().GetMyLeagueTeam().setPotential();
        m_TextTeamRating[1].text = string.Format("{0}", Database.GetInstance().DB_Update_LineUp_TotalRating(PlayerData.GetInstance().GetMyLeagueTeam()));
    }

    /// <summary>
    /// If the enchant data marks the card as owned, the whole owned staff scroll is rebuilt.
    /// Otherwise the six coach slots and the single cheer card are redrawn in place, with no
    /// background passed. The select mark and the team rating are refreshed in both cases.
    /// </summary>
    public void SetStaffLevel()
    {
        if (Card_Utill.GetInstance().m_stEnchantData.bHave)
        {
            m_bStart = false;
            InitHaveStaff();
            m_bStart = true;
        }
        else
        {																// 강화했을때 보유카드 레벨 리플레쉬 해주는 함수
            for (int coach = 0; coach < 6; coach++)
            {
                if (m_Staff[coach] != null)
                {
                    StaffInfo pCoa = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[coach];
                    m_Staff[coach] = DrawPlayerCard.GetInstance().DrawCoachCard(pCoa, null, m_Staff[coach], 0, true, false);
                }
            }
            if (m_Cheer != null)
            {
                // Only cheer table entry 0 is used, matching the single m_Cheer object.
                CheerInfo pChe = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
                m_Cheer = DrawPlayerCard.GetInstance().DrawCheerCard(pChe, null, m_Cheer, 0, true, false);
            }
        }

        checkCoachCardSelectMark();

        PlayerData.GetInstance().GetMyLeagueTeam().setPotential();
        m_TextTeamRating[1].text = string.Format("{0}", Database.GetInstance().DB_Update_LineUp_TotalRating(PlayerData.GetInstance().GetMyLeagueTeam()));
    }

    /// <summary>
    /// Rebuilds the owned-card scroll, with m_bStart held false for the duration of the rebuild.
    /// </summary>
    public void HaveReflashed()
    {
        m_bStart = false;
        InitHaveScroll();
        m_bStart = true;
    }

    /// <summary>
    /// Refreshes the top frame before re-running the current sort.
    /// </summary>
    public void ReflashedGold()
    {
        FrameTopReflashed();
        SelectSortType();
    }

    public void FrameTopReflashed()
    {
        Frame_Top.GetInstance().CallBackAllReflash(false);
    }

    /// <summary>
    /// Sorts owned list 0 in place with the tutorial comparison; ReflashLock uses the same list 0
    /// for batters.
    /// </summary>
    public void setTutorialSort()
	{
		TeamData.GetInstance().m_HaveList[0].Sort(TeamData.sortTutorialLevel);
	}

	public void setChangeFlag()
	{
		// The flag is cleared before the counts are redrawn.
		Net_Data.GetInstance().m_bCard_Change_Flag = false;
		SetHaveCnt();
	}


    /// <summary>
    /// Order matters here. The owned lists are rebuilt first, then the top frame is reset, then the
    /// current tab's owned cards are redrawn from those lists, and only then is the selection
    /// cleared and the tab reselected.
    /// </summary>
    public void reflashPlayerCard()
    {
        TeamData.GetInstance().setHaveList(false);
        Frame_Top.GetInstance().InitFrameTop((int)EnumList.eDISPALY_TOP.MYPAGE);

        m_bStart = false;
        if (m_nSelectTab == 0)
        {
            InitHaveBatter();
        }
        else if (m_nSelectTab == 1)
        {
            InitHavePitcher();
        }
        else
        {
            InitHaveStaff();
        }
        m_bStart = true;

        // The tab is saved and m_nSelectTab is set to -1 before clearing the selection and calling
        // SelectTab. SelectTab is therefore entered with a value different from the tab it is
        // asked to show.
        int tab = m_nSelectTab;
        m_nSelectTab = -1;
        clearSelectCard(tab);
        SelectTab(tab);

        // Puts the team page back at its local origin after the redraw.
        m_TeamPage.transform.localPosition = Vector3.zero;
    }

	public void CallBack_PlayerBoast()
	{
		// While the delay counter is above zero, only a caution popup with the localized text is
		// shown and nothing is sent.
		if (Net_Data.GetInstance ().m_nBoast_Player_DelayTime > 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
			string strMsg = BpTextResourceManager.GetInstance().GetStringWithKey("chat_cardboast_pop_text1");
			PopupBox.GetInstance().SetPopupBox_TypeFree
				(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION, string.Empty, strMsg, new PopupCtrl.SelectIconDelegate(CallBack_AutoLineUpCheck), -1, 3300, -500, null);
		}
		else
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF18);
			// The delay is restarted before the boast is sent, so a second tap goes to the popup
			// branch.
			Net_Data.GetInstance().m_nBoast_Player_DelayTime = 60;
			MainMenu.GetInstance().BoastPlayerDelay(EnumList.eBOAST_TYPE.BOAST_PLAYER);

            // Index and level come from the selected card of the current tab. Batter and pitcher
            // levels pass through Utility.G_GetInt, a coach uses its level field directly, and a
            // cheer card always sends level 1. Any other tab value sends 0 for both.
            int index = 0;
            int level = 0;
            if (m_nSelectTab == 0)
            {
                index = m_SelectData[0].pBat.Index;
                level = Utility.G_GetInt(m_SelectData[0].pBat.g_level);
            }
            else if (m_nSelectTab == 1)
            {
                index = m_SelectData[0].pPit.Index;
                level = Utility.G_GetInt(m_SelectData[0].pPit.g_level);
            }
            else if (m_nSelectTab == 2)
            {
                if (m_SelectData[0].nType == 2)
                {
                    index = m_SelectData[0].pCoa.Index;
                    level = m_SelectData[0].pCoa.level;
                }
                else
                {
                    index = m_SelectData[0].pChe.Index;
                    level = 1;
                }
            }
            CNetworkManager.GetInstance().m_netsend.Send_BoastPlayer(index, m_SelectData[0].nType, level, 0);

		}
	}

    /// <summary>
    /// m_bLockFlag blocks repeated taps until ReflashLock clears it. The requested state is the
    /// opposite of the card's current bLockCard. Example: a locked card gives m_LockState false,
    /// which requests an unlock.
    /// </summary>
    public void CallBackLock()
    {
        if (!m_bLockFlag)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
            m_bLockFlag = true;

            int index = 0;
            // Batters use type 0 for the owned-list serial lookup, pitchers 1, coaches 2 and cheer
            // cards 3.
            if (m_nSelectTab == 0)
            {
                Net_Data.GetInstance().m_LockSerial = m_SelectData[0].pBat.serial_idx;
                // A lineup card reads its lock state from the team table at nSlot, and an owned
                // card reads it from m_HPInfo found by serial.
                if (!m_SelectData[0].bHave)
                {
                    Net_Data.GetInstance().m_LockState = !PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[m_SelectData[0].nSlot].bLockCard;
                }
                else
                {
                    index = PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(m_SelectData[0].pBat.serial_idx, 0);
                    Net_Data.GetInstance().m_LockState = !PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index].bLockCard;
                }
            }
            else if (m_nSelectTab == 1)
            {
                Net_Data.GetInstance().m_LockSerial = m_SelectData[0].pPit.serial_idx;
                if (!m_SelectData[0].bHave)
                {
                    Net_Data.GetInstance().m_LockState = !PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[m_SelectData[0].nSlot].bLockCard;
                }
                else
                {
                    index = PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(m_SelectData[0].pPit.serial_idx, 1);
                    Net_Data.GetInstance().m_LockState = !PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index].bLockCard;
                }
            }
            else if (m_SelectData[0].nType == 2)
            {
                Net_Data.GetInstance().m_LockSerial = m_SelectData[0].pCoa.serial_idx;
                if (!m_SelectData[0].bHave)
                {
                    Net_Data.GetInstance().m_LockState = !PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[m_SelectData[0].nSlot].bLockCard;
                }
                else
                {
                    index = PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(m_SelectData[0].pCoa.serial_idx, 2);
                    Net_Data.GetInstance().m_LockState = !PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index].bLockCard;
                }
            }
            else
            {
                Net_Data.GetInstance().m_LockSerial = m_SelectData[0].pChe.serial_idx;
                if (!m_SelectData[0].bHave)
                {
                    Net_Data.GetInstance().m_LockState = !PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[m_SelectData[0].nSlot].bLockCard;
                }
                else
                {
                    index = PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(m_SelectData[0].pChe.serial_idx, 3);
                    Net_Data.GetInstance().m_LockState = !PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index].bLockCard;
                }
            }

            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LOCKCARD);
        }
    }

    /// <summary>
    /// Applies a lock result only when _serial matches the selected card. For a lineup card it sets
    /// the table flag, redraws the card and reloads the selection from the table. For an owned card
    /// it sets m_HPInfo, rebuilds the info object, updates the TeamData entry and rebuilds the
    /// scroll. m_bLockFlag is cleared at the end even when no serial matched.
    /// </summary>
    public void ReflashLock(long _serial, bool _state)
    {
        int index = 0;
        int idx = 0;
        bool bCoach = false;
        PitcherInfo pPit;
        StaffInfo pCoa;
        CheerInfo pChe;

        if (m_nSelectTab == 0)
        {
            if (_serial == m_SelectData[0].pBat.serial_idx)
            {
                if (!m_SelectData[0].bHave)
                {
                    PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[m_SelectData[0].nSlot].bLockCard = _state;
                    DrawPlayerCard.GetInstance().ChangeMyTeamObject(m_SelectData[0].pBat.serial_idx, m_SelectData[0].pBat);
                    m_SelectData[0].pBat = PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[m_SelectData[0].nSlot];
                }
                else
                {
                    // The owned slot is found by serial, and the batter is rebuilt from that slot
                    // so the selection carries the new lock flag.
                    index = PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(m_SelectData[0].pBat.serial_idx, 0);
                    PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index].bLockCard = _state;
                    m_SelectData[0].pBat = PlayerData.GetInstance().GetBatterByIndex(m_SelectData[0].pBat.Index, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index]);
                    m_SelectData[0].pBat.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());

                    idx = TeamData.GetInstance().GetHavePlayerSlotIndex(m_SelectData[0].pBat.serial_idx, 0);
                    // stTeamHaveList is read out, its pHave is replaced, and it is stored back at
                    // the same index so the scroll rebuild sees the change.
                    TeamData.stTeamHaveList pList = TeamData.GetInstance().m_HaveList[0][idx];
                    pList.pHave = PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index];
                    TeamData.GetInstance().m_HaveList[0][idx] = pList;

                    m_bStart = false;
                    InitHaveBatter();
                    m_bStart = true;
                }

                // The popup shows exactly one of the two lock icons, chosen from the refreshed
                // selection.
                ObjectTools.findChild(m_pInforPopup[0], "lock_on", true).SetActive(m_SelectData[0].pBat.bLockCard);
                ObjectTools.findChild(m_pInforPopup[0], "lock_off", true).SetActive(!m_SelectData[0].pBat.bLockCard); //lock_off
            }
        }
        else if (m_nSelectTab == 1)
        {
            if (_serial == m_SelectData[0].pPit.serial_idx)
            {
                if (!m_SelectData[0].bHave)
                {
                    PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[m_SelectData[0].nSlot].bLockCard = _state;
                    DrawPlayerCard.GetInstance().ChangeMyTeamObject(m_SelectData[0].pPit.serial_idx, m_SelectData[0].pPit);
                    pPit = PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[m_SelectData[0].nSlot];
                }
                else
                {
                    index = PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(m_SelectData[0].pPit.serial_idx, 1);
                    PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index].bLockCard = _state;
                    pPit = PlayerData.GetInstance().GetPitcherByIndex(m_SelectData[0].pPit.Index, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index]);
                    pPit.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());

                    idx = TeamData.GetInstance().GetHavePlayerSlotIndex(m_SelectData[0].pPit.serial_idx, 1);
                    TeamData.stTeamHaveList pList = TeamData.GetInstance().m_HaveList[1][idx];
                    pList.pHave = PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index];
                    TeamData.GetInstance().m_HaveList[1][idx] = pList;

                    m_bStart = false;
                    InitHavePitcher();
                    m_bStart = true;
                }
                // pPit is assigned in both branches, so the selection is replaced whichever path
                // ran.
                m_SelectData[0].pPit = pPit;
                ObjectTools.findChild(m_pInforPopup[1], "lock_on", true).SetActive(m_SelectData[0].pPit.bLockCard);
                ObjectTools.findChild(m_pInforPopup[1], "lock_off", true).SetActive(!m_SelectData[0].pPit.bLockCard); //lock_off
            }
        }
        else
        {
            // nType 2 selects the coach; otherwise the selection is treated as a cheer card.
            if (m_SelectData[0].nType == 2) // 코치
            {
                if (_serial == m_SelectData[0].pCoa.serial_idx)
                {
                    if (!m_SelectData[0].bHave)
                    {
                        PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[m_SelectData[0].nSlot].bLockCard = _state;
                        DrawPlayerCard.GetInstance().ChangeMyTeamObject(m_SelectData[0].pCoa.serial_idx, m_SelectData[0].pCoa);
                        pCoa = PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[m_SelectData[0].nSlot];
                    }
                    else
                    {
                        index = PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(m_SelectData[0].pCoa.serial_idx, 2);
                        PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index].bLockCard = _state;
                        pCoa = PlayerData.GetInstance().GetStaffByIndex(m_SelectData[0].pCoa.Index, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index]);
                        pCoa.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
                    }
                    m_SelectData[0].pCoa = pCoa;
                    ObjectTools.findChild(m_pInforPopup[2], "lock_on", true).SetActive(m_SelectData[0].pCoa.bLockCard);
                    ObjectTools.findChild(m_pInforPopup[2], "lock_off", true).SetActive(!m_SelectData[0].pCoa.bLockCard); //lock_off

                    // index and idx are only set inside a matching branch, and bCoach records that
                    // a match happened.
                    idx = TeamData.GetInstance().GetHavePlayerSlotIndex(m_SelectData[0].pCoa.serial_idx, 2);
                    bCoach = true;
                }
            }
            else
            {
                if (_serial == m_SelectData[0].pChe.serial_idx)
                {
                    if (!m_SelectData[0].bHave)
                    {
                        PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[m_SelectData[0].nSlot].bLockCard = _state;
                        DrawPlayerCard.GetInstance().ChangeMyTeamObject(m_SelectData[0].pChe.serial_idx, m_SelectData[0].pChe);
                        pChe = PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[m_SelectData[0].nSlot];
                    }
                    else
                    {
                        index = PlayerData.GetInstance().DB_Get_HavePlayerSlotIndex_FindToSerialIndex(m_SelectData[0].pChe.serial_idx, 3);
                        PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index].bLockCard = _state;
                        pChe = PlayerData.GetInstance().GetCheerByIndex(m_SelectData[0].pChe.Index, PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index]);
                        pChe.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
                    }
                    m_SelectData[0].pChe = pChe;
                    ObjectTools.findChild(m_pInforPopup[2], "lock_on", true).SetActive(m_SelectData[0].pChe.bLockCard);
                    ObjectTools.findChild(m_pInforPopup[2], "lock_off", true).SetActive(!m_SelectData[0].pChe.bLockCard); //lock_off

                    idx = TeamData.GetInstance().GetHavePlayerSlotIndex(m_SelectData[0].pChe.serial_idx, 2);
                    bCoach = true;
                }
            }
 
            // The owned-list write-back and the staff scroll rebuild are shared by coach and
            // cheer. They run only for an owned card whose serial matched; a lineup card needs
            // nothing more.
            if (bCoach == true)
            {
                if (m_SelectData[0].bHave)
                {
                    TeamData.stTeamHaveList pList = TeamData.GetInstance().m_HaveList[2][idx];
                    pList.pHave = PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[index];
                    TeamData.GetInstance().m_HaveList[2][idx] = pList;

                    m_bStart = false;
                    InitHaveStaff();
                    m_bStart = true;
                }
            }
        }
        // Cleared unconditionally, which re-enables CallBackLock even if the serial did not match.
        m_bLockFlag = false;
    }

    public void CallBack_TeamPowInfoBox()
    {
        // Nothing happens, not even the sound, unless show_team is 1.
        if (UserInfo.GetInstance().m_stUiConcept.show_team == 1)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
            PopupBox.GetInstance().SetTeamPowInfoBox();
        }
    }

    public void callbackShowLegendCardInfo()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        // Passes the two team card counters to the legend popup, each paired with a fixed
        // constant.
        PopupBox.GetInstance().SetPopupBoxLegendInfo(changeTeamCardCount, 3, legendTeamCardCount, 5);
    }

    public void CallbackChangeMixFormula()
    {
        // The indicator is shown and the top frame switched before the formula info request is
        // sent.
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
        Indicator.GetInstance().setMainVisible(true);
        Frame_Top.GetInstance().InitFrameTop((int)EnumList.eDISPALY_TOP.CHANGE_MIX_FORMULA);
        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO);
    }
}
