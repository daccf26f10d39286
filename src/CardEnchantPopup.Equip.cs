/*
 * Runs the equipment page of the card enchant popup. It draws the batter or pitcher card with a 3D
 * model, adds up base stats, equipment bonuses and set bonuses into up to eight stat rows, and
 * handles slot filtering, picking owned items, buying slots and the wear, unequip and sell confirm
 * popup. Create_Character picks batter or pitcher from its argument, SetPlayerState from whether
 * m_MainBat is set, and the later handlers from m_stEnchantData.nType. SetPlayerState fills
 * m_bWearEquip, which SetFilter reads to paint the slot icons. SetFilter stores the chosen slot in
 * m_nSortType_equip and Select stores the chosen owned item in m_nWearSelect; the popup builders
 * read these and set m_nPopupType, which EventBtn uses to run the matching action on confirm.
 */
using Data_Base;
using Network_Web;
using UIManager;
using Util;
using UnityEngine;
using EnumList;

public partial class CardEnchantPopup : MonoBehaviour
{
    /// <summary>
    /// Draws the main card and shows the matching 3D model for the given player type. Each model is
    /// built only once, the first time its type is shown, and then reused; switching type only
    /// toggles which of the two m_Character holders is active.
    /// </summary>
    private void Create_Character(PLAYER_TYPE type)
    {
        if (type == PLAYER_TYPE.BATTER)
        {
            // If a card is already drawn, it is drawn again from the m_MainBat already held.
            // Otherwise the batter is first taken from the enchant data, so a first call needs
            // m_stEnchantData.batter to be set.
            if (m_MainPlayerCard != null)
                m_MainPlayerCard = m_DrawPlayerCard.DrawBatterCard(m_MainBat, m_MainCard_equip.transform, null, 0, true, false);
            else
            {
                m_MainBat = m_Card_Utill.m_stEnchantData.batter;
                m_MainPlayerCard = m_DrawPlayerCard.DrawBatterCard(m_MainBat, m_MainCard_equip.transform, m_MainPlayerCard, 0, true, false);
            }

            // 캐릭터 생성 
            if (m_BICharacter == null)
            {
                // The model is parented under m_Character[0] and given a fixed local pose and
                // scale, so it follows that holder when the holder is turned on or off.
                GameObject CharObj = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Batterlow2"));
                CharObj.transform.parent = m_Character[0].transform;
                CharObj.transform.localPosition = new Vector3(-70.0f, -60.0f, 0.0f);
                CharObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 143.8f, 0f));
                CharObj.transform.localScale = new Vector3(90f, 90f, 90f);
                m_BICharacter = CharObj.GetComponent<MenuBatter>();
                // The model's starting equipment is set once, at creation; later calls only change
                // it through SetEquipModel.
                m_BICharacter.Change_Equip(true, false, false, ITEM_TYPE.BAT, 0);
            }

            m_Character[0].SetActive(true);
            m_Character[1].SetActive(false);

            // With no card drawn, SetEquipModel gets null, so the model is shown without the
            // card's equipment.
            if (m_MainPlayerCard != null)
                m_BICharacter.SetEquipModel(m_MainBat);
            else
                m_BICharacter.SetEquipModel(null);

            m_BatOrPit.text = m_BpText.GetStringWithKey("EquipPage_text9");
        }
        else
        {
            // Same steps as the batter branch, using m_MainPit and the pitcher model under
            // m_Character[1].
            if (m_MainPlayerCard != null)
                m_MainPlayerCard = m_DrawPlayerCard.DrawPitcherCard(m_MainPit, m_MainCard_equip.transform, null, 0, true, false);
            else
            {
                m_MainPit = m_Card_Utill.m_stEnchantData.pitcher;
                m_MainPlayerCard = m_DrawPlayerCard.DrawPitcherCard(m_MainPit, m_MainCard_equip.transform, m_MainPlayerCard, 0, true, false);

            }

            // 캐릭터 생성 
            if (m_PICharacter == null)
            {
                GameObject CharObj = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Pitcherlow2"));
                CharObj.transform.parent = m_Character[1].transform;
                CharObj.transform.localPosition = new Vector3(-70.0f, -60.0f, 0.0f);
                CharObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 165.0f, 0f));
                CharObj.transform.localScale = new Vector3(90f, 90f, 90f);
                m_PICharacter = CharObj.GetComponent<MenuPitcher>();
                // As the Korean comment notes, this is the one-time character creation. Face and
                // hand are also set once here, at creation.
                m_PICharacter.Change_Equip(true, false, false, ITEM_TYPE.BAT, 0);
                m_PICharacter.setFace(0, 0);
                m_PICharacter.setHand(0);
            }

            // Only one of the two model holders is active at a time, so the batter model stays
            // hidden while a pitcher is shown.
            m_Character[0].SetActive(false);
            m_Character[1].SetActive(true);
            if (m_MainPlayerCard != null)
                m_PICharacter.SetEquipModel(m_MainPit);
            else
                m_PICharacter.SetEquipModel(null);

            m_BatOrPit.text = m_BpText.GetStringWithKey("EquipPage_text8");
        }


    }

    // 능력치 셋팅 
    public void SetPlayerState()
    {
        // Fills the stat rows with base values and equipment bonuses, adds a set bonus when every
        // counted slot holds equipment of the card's own team, then shows the team name and logo
        // and records which slots hold equipment. It does nothing until Create_Character has drawn
        // a card.
        int i = 0;

        if (m_MainPlayerCard == null)
            return;

        int nTeam = 0;          //  구단 
        int nSlotCount = 0;     // 슬롯 갯수 
        // Team of each counted equipment piece, passed to CheckEquipSet. Four entries cover the
        // largest case, the batter's four counted slots.
        int[] nEquipTeam = new int[4] { 0, 0, 0, 0 };       //  장착하려는 카드 팀들 
        // Starts at 10 and drops to the lowest grade among worn pieces. Example: pieces of grade 3
        // and 5 leave 3.
        int nEquipGrade = 10;   // 장착하려는 카드 전체 중에 가장 낮은 등급 (세트효과용)
        bool bFind = false;

        if (m_MainBat != null)
        {
            // Base totals in slot order: power, contact, speed, fielding, throwing. The matching
            // bonus from worn equipment sits at the same index in nValue_Equip.
            int[] nValue = new int[5]{ (int)m_MainBat.get_TotalPower(null, -1, false, true), (int)m_MainBat.get_TotalContact(null, -1, false, true),
                                       (int)m_MainBat.get_TotalSpeed(-1, true), (int)m_MainBat.get_TotalFielding(-1, true), (int)m_MainBat.get_TotalThrowing(-1, true)};

            int[] nValue_Equip = new int[5]{ m_MainBat.m_equipData_new.pow, m_MainBat.m_equipData_new.con,
                                             m_MainBat.m_equipData_new.spd, m_MainBat.m_equipData_new.def, m_MainBat.m_equipData_new.thro};

            // 구단 활성화 하기 
            nTeam = m_Database.GetTeamIndexDBToClient(m_MainBat.team);

            i = 0;
            for (; i < 5; i++)      //  스피드는 장비 장착 안 됨 
            {
                bFind = false;

                // The SPEED index is skipped, so at most four slots are visited and the write into
                // nEquipTeam never goes past index 3.
                if (i != (int)BAT_STATE_TYPE.SPEED)
                {
                    int nIdx = m_MainBat.m_equipData_new.nIndex[i];
                    if (nIdx > 0)
                    {
                        // A piece counts toward the lowest grade whether or not its team matches.
                        if(nEquipGrade > m_PlayerData.m_dicEquipTable[nIdx].grade)
                            nEquipGrade = m_PlayerData.m_dicEquipTable[nIdx].grade;

                        // The team is written at the current count, but the count only goes up
                        // when the piece matches the card's team. A piece with no match therefore
                        // has its entry taken over by the next piece.
                        nEquipTeam[nSlotCount] = m_Database.GetTeamIndexClientToDB(m_PlayerData.m_dicEquipTable[nIdx].team[0]);

                        int j = 0;
                        for (j = 0; j < 4; j++)
                        {
                            // Negative team entries are skipped. The piece matches if any of its
                            // four team entries, turned into a DB index, equals the card's team.
                            if (m_PlayerData.m_dicEquipTable[nIdx].team[j] >= 0)
                            {
                                if (m_MainBat.team == m_Database.GetTeamIndexClientToDB(m_PlayerData.m_dicEquipTable[nIdx].team[j]))
                                    bFind = true;
                            }
                        }

                        if (bFind)
                            nSlotCount++;
                    }
                }
            }

            // A set is only looked up when all four counted slots hold team-matching equipment.
            if (nSlotCount == 4)
            {
                // A set applies only when the returned index is above zero. In that case the set
                // box turns light blue and shows the set name.
                PlayerData.stEquip_Set nEquipSet = m_PlayerData.CheckEquipSet((int)PLAYER_TYPE.BATTER, nEquipGrade, nEquipTeam);
                if (nEquipSet.index > 0)
                {
                    if (m_SetDeck.spriteName == "check_box_darkblue")
                        m_SetDeck.spriteName = "check_box_lightblue";
                    m_SetDeckName.text = string.Format("[8AFF00]{0}[-]\n{1}", m_BpText.GetStringWithKey("newusergrade_text4"), nEquipSet.name);

                    // A set type between 0 and PITCHERCTRL (both excluded) maps to stat row type
                    // minus one, with the BUNT and CHANSU rows swapped. Example: type 1 adds
                    // ab_value[1] to row 0, the first bonus entry.
                    if (nEquipSet.ab_type[1] < (int)EquipSetType.PITCHERCTRL && nEquipSet.ab_type[1] > 0)
                    {
                        int nRow = nEquipSet.ab_type[1] - 1;
                        if (nRow == (int)BAT_STATE_TYPE.BUNT)
                            nRow = (int)BAT_STATE_TYPE.CHANSU;
                        else if (nRow == (int)BAT_STATE_TYPE.CHANSU)
                            nRow = (int)BAT_STATE_TYPE.BUNT;

                        nValue_Equip[nRow] += nEquipSet.ab_value[1];
                    }
                }                    
                else
                {
                    // Only a box that is currently light blue is switched back to dark with the
                    // set-off text, so a box that is already dark is left as it is.
                    if (m_SetDeck.spriteName == "check_box_lightblue")
                    {
                        m_SetDeck.spriteName = "check_box_darkblue";
                        m_SetDeckName.text = string.Format("[00EFFE]{0}[-]\n{1}", m_BpText.GetStringWithKey("newusergrade_text4"), m_BpText.GetStringWithKey("EquipSet_Off"));
                    } 
                }
            } 

            // There are eight fixed rows. A batter uses the first five, and for rows 5 to 7 only
            // the bonus label and bar are hidden.
            for (i = 0; i < 8; i++)
            {
                if (i < 5)  // 타자는 5개 능력치 씀 힘 컨 파워 수 어 
                {
                    m_StateName[i].gameObject.SetActive(true);
                    m_StateValue[i].gameObject.SetActive(true);
                    m_StateAdd[i].gameObject.SetActive(true);
                    m_StatePro[i].gameObject.SetActive(true);

                    // The bonus text is green with a plus sign when positive, plain when zero, and
                    // red when negative (the minus comes from the number).
                    if (nValue_Equip[i] > 0) 
                        m_StateAdd[i].text = string.Format("[00ff00]+{0}[-]", nValue_Equip[i]);
                    else if (nValue_Equip[i] == 0)
                        m_StateAdd[i].text = string.Format("{0}", nValue_Equip[i]);
                    else
                        m_StateAdd[i].text = string.Format("[ff0000]{0}[-]", nValue_Equip[i]);

                    // All three bars start at the base width. A positive bonus widens the upper
                    // bar to base plus bonus, and a negative one sets the base bar to the lower
                    // total. Example: base 60 with +5 gives U the width for 65, while B and D keep
                    // the width for 60.
                    int nState = m_Card_Utill.GetCardState(nValue[i], 100);
                    m_StatePro_B[i].width = m_StatePro_U[i].width = m_StatePro_D[i].width = nState;
                    if (nValue_Equip[i] >= 0)
                        m_StatePro_U[i].width = m_Card_Utill.GetCardState(nValue[i] + nValue_Equip[i], 100);
                    else
                        m_StatePro_B[i].width = m_Card_Utill.GetCardState(nValue[i] + nValue_Equip[i], 100);
                }
                else
                {
                    m_StateAdd[i].gameObject.SetActive(false);
                    m_StatePro[i].gameObject.SetActive(false);
                }
            }
            // Row names and values, with their colors, are set by Get_myState_Color for the
            // batter; the pitcher branch sets its names and values directly.
            m_Card_Utill.Get_myState_Color(m_StateValue, m_StateName, m_MainBat, null, true ,false);
        }
        else
        {
            // Two fixed rows, stamina and control, then one row for each pitch. Example: three
            // pitches give five rows.
            int nValueCnt = 2 + m_MainPit.balltype_count;
            int[] nValue = new int[nValueCnt];
            
            nValue[(int)PITCHER_STATE_TYPE.STAMINA] = m_MainPit.sta;
            nValue[(int)PITCHER_STATE_TYPE.CONTROL] = (int)m_MainPit.Get_TotalControl(5, false);
            i = 0;
            for (; i < m_MainPit.balltype_count; i++)
            {
                nValue[i + 2] = (int)m_MainPit.get_BallPow(i, 0, true);
            }

            // Only control and the pitch rows get an equipment bonus. The stamina entry stays 0.
            int[] nValue_Equip = new int[nValueCnt];
            nValue_Equip[(int)PITCHER_STATE_TYPE.CONTROL] = m_MainPit.m_equipData_new.cont;

            i = 0;
            for (; i < m_MainPit.balltype_count; i++)
            {
                // Straight pitches take the fast bonus and every other pitch takes the changeup
                // bonus.
                if (m_MainPit.ball[i].type == (int)P_BALL_TYPE.STRAIGHT)
                    nValue_Equip[i + 2] = m_MainPit.m_equipData_new.fast;
                else
                    nValue_Equip[i + 2] = m_MainPit.m_equipData_new.changeup;
            }


            // 구단 활성화 하기 
            nTeam = m_Database.GetTeamIndexDBToClient(m_MainPit.team);

            int nIdx = 0;
            i = 0;
            // A pitcher has three counted slots, checked by the same lowest-grade and team-match
            // rules as the batter loop.
            for (; i < 3; i++)      
            {
                bFind = false;

                nIdx = m_MainPit.m_equipData_new.nIndex[i];
                if (nIdx > 0)
                {
                    if(nEquipGrade > m_PlayerData.m_dicEquipTable[nIdx].grade)
                        nEquipGrade = m_PlayerData.m_dicEquipTable[nIdx].grade;

                    nEquipTeam[nSlotCount] = m_Database.GetTeamIndexClientToDB(m_PlayerData.m_dicEquipTable[nIdx].team[0]);
                    int j = 0;
                    for (j = 0; j < 4; j++)
                    {
                        if (m_PlayerData.m_dicEquipTable[nIdx].team[j] >= 0)
                        {
                            if (m_MainPit.team == m_Database.GetTeamIndexClientToDB(m_PlayerData.m_dicEquipTable[nIdx].team[j]))
                                bFind = true;
                        }
                    }

                    if (bFind)
                        nSlotCount++;
                }
            }

            // A set is looked up only when all three slots match the card's team. Only the
            // found-set case changes the set box here.
            if (nSlotCount == 3)
            {
                PlayerData.stEquip_Set nEquipSet = m_PlayerData.CheckEquipSet((int)PLAYER_TYPE.PITCHER, nEquipGrade, nEquipTeam);
                if (nEquipSet.index > 0)
                {
                    m_SetDeck.spriteName = "check_box_lightblue";
                    m_SetDeckName.text = string.Format("[8AFF00]{0}[-]\n{1}", m_BpText.GetStringWithKey("newusergrade_text4"), nEquipSet.name);

                    // The set bonus goes to control (index 1), to every straight pitch, or to
                    // every other pitch, depending on the set type. Other types add nothing.
                    if (nEquipSet.ab_type[1] == (int)EquipSetType.PITCHERCTRL)
                    {
                        nValue_Equip[1] += nEquipSet.ab_value[1];
                    }
                    else if (nEquipSet.ab_type[1] == (int)EquipSetType.STRIAGHTPOWER)
                    {
                        for (i = 0; i < m_MainPit.balltype_count; i++)
                        {
                            if (m_MainPit.ball[i].type == (int)P_BALL_TYPE.STRAIGHT)
                                nValue_Equip[i + 2] += nEquipSet.ab_value[1];
                        }
                    }
                    else if (nEquipSet.ab_type[1] == (int)EquipSetType.OFFSPEEDPOWER)
                    {
                        for (i = 0; i < m_MainPit.balltype_count; i++)
                        {
                            if (m_MainPit.ball[i].type != (int)P_BALL_TYPE.STRAIGHT)
                                nValue_Equip[i + 2] += nEquipSet.ab_value[1];
                        }
                    }
                }
            } 

            for (i = 0; i < 8; i++)
            {
                // Rows at or past nValueCnt are fully hidden, so at most eight values are shown.
                // Example: three pitches show rows 0 to 4 and hide 5 to 7.
                if (i < nValueCnt)
                {
                    m_StateName[i].gameObject.SetActive(true);
                    m_StateValue[i].gameObject.SetActive(true);
                    m_StateAdd[i].gameObject.SetActive(true);
                    m_StatePro[i].gameObject.SetActive(true);

                    // Rows before BALL_FASTBALL take localized names with the row index as suffix;
                    // pitch rows use the pitch name at i - 2.
                    if (i < (int)PITCHER_STATE_TYPE.BALL_FASTBALL)
                        m_StateName[i].text = m_BpText.GetStringWithKey(string.Format("PITCHER_STATE_NAME_{0}", i));
                    else
                        m_StateName[i].text = m_MainPit.ball[i - 2].kor_name;

                    m_StateValue[i].text = nValue[i].ToString();

                    if (nValue_Equip[i] > 0)
                        m_StateAdd[i].text = string.Format("[00ff00]+{0}[-]", nValue_Equip[i]);
                    else if (nValue_Equip[i] == 0)
                        m_StateAdd[i].text = string.Format("{0}", nValue_Equip[i]);
                    else
                        m_StateAdd[i].text = string.Format("[ff0000]{0}[-]", nValue_Equip[i]);

                    // Same bar rule as the batter rows: B, U and D start at the base width, and
                    // the bonus sign decides whether U or B shows the changed total.
                    m_StatePro_B[i].width = m_Card_Utill.GetCardState(nValue[i], 100);
                    m_StatePro_U[i].width = m_Card_Utill.GetCardState(nValue[i], 100);
                    m_StatePro_D[i].width = m_Card_Utill.GetCardState(nValue[i], 100);
                    if (nValue_Equip[i] >= 0)
                        m_StatePro_U[i].width = m_Card_Utill.GetCardState(nValue[i] + nValue_Equip[i], 100);
                    else
                        m_StatePro_B[i].width = m_Card_Utill.GetCardState(nValue[i] + nValue_Equip[i], 100);
                }
                else
                {
                    m_StateName[i].gameObject.SetActive(false);
                    m_StateValue[i].gameObject.SetActive(false);
                    m_StateAdd[i].gameObject.SetActive(false);
                    m_StatePro[i].gameObject.SetActive(false);
                }
            }
            m_Card_Utill.Get_myState_Color(m_StateValue, m_StateName, null, m_MainPit, true, false);
        }

        
        // The short team name is the nTeam-th entry of the team-name string list, and the logo is
        // loaded for the same client team index.
        m_MainTeamName.text = m_BpText.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", nTeam);
        m_MainTeam.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(m_SingleTeamData.m_stTeamInfo.UiTeamLogo(nTeam, true));

        

        // m_bWearEquip records which of the five slot indices hold equipment, read from the batter
        // or pitcher by enchant type. SetFilter uses it to paint the slot icons.
        i = 0;
        for (; i < 5; i++)
        {
            m_bWearEquip[i] = false;
            if (m_Card_Utill.m_stEnchantData.nType == (int)PLAYER_TYPE.BATTER)
            {
                if(m_MainBat.m_equipData_new.nIndex[i] > 0)
                    m_bWearEquip[i] = true;
            }
            else
            {
                if (m_MainPit.m_equipData_new.nIndex[i] > 0)
                    m_bWearEquip[i] = true;
            }
        }
    }

    /// <summary>
    /// Leaves the popup for the equipment view. The enchant data is cleared and TEAM is set as the
    /// previous view before the switch. Both this popup's key and the next key are deleted.
    /// </summary>
    public void CallBackGoEquip()
    {
        m_Indicator.Active();
        m_Card_Utill.m_stEnchantData.Clear();
        m_ViewManager.m_nMainPrevView = eMANU.TEAM;
        m_ViewManager.ChangeView(eMANU.EQUIT);
        PopupBox.GetInstance().DeletePopup(m_nKey);
        PopupBox.GetInstance().DeletePopup(m_nKey + 1);
    }

    public void Select(GameObject _Button)
    {
        // The button name must have a digit at index 10, and the parent's name must be an integer,
        // or int.Parse throws. Example: parent "3" and digit 1 give list index 3 * 2 + 1 = 7.
        int nGrade = int.Parse(_Button.name.Substring(10, 1));
        int nSel = int.Parse((_Button.transform.parent).name) * 2 + nGrade;

        bool bBatEquip = (m_Card_Utill.m_stEnchantData.nType == (int)PLAYER_TYPE.BATTER) ? true : false;

        m_nWearSelect = nSel;

        // Tapping an item that is already selected opens the wear popup. The first tap only
        // selects it.
        if (_Button.GetComponent<EquipCard>().m_Select.activeSelf)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
            CallBackWear();
        }
        else
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);

            int i = 0;
            // Only one owned item keeps its selection mark; null entries in the list are skipped.
            for (i = 0; i < m_HaveCard_item.Length; i++)
            {
                if (m_HaveCard_item[i] != null)
                    m_HaveCard_item[i].m_Select.SetActive(false);
            }

            _Button.GetComponent<EquipCard>().m_Select.SetActive(true);

            m_ItemTitle.gameObject.SetActive(true);
            m_ItemDesc.gameObject.SetActive(true);
            m_ItemDesc2.gameObject.SetActive(false);

            int nIdx = 0;

            // nSel indexes the owned-equipment list for the card's type, and its nIndex is the key
            // into the equipment table.
            if (bBatEquip)
                nIdx = m_UserInfo.m_stBatEquipHaveList_new[m_nWearSelect].nIndex;
            else
                nIdx = m_UserInfo.m_stPitEquipHaveList_new[m_nWearSelect].nIndex;

            m_ItemTitle.text = m_PlayerData.m_dicEquipTable[nIdx].name2;
            m_ItemDesc.text = m_PlayerData.m_dicEquipTable[nIdx].desc;

            // After an owned item is picked, only the wear, unequip and sell buttons stay shown.
            m_EquipSelect[(int)EQUIP_BUTTON_TYPE.WEAR].SetActive(false);          // ("장착하기");        
            m_EquipSelect[(int)EQUIP_BUTTON_TYPE.WEAR2].SetActive(true);         //("장착")
            m_EquipSelect[(int)EQUIP_BUTTON_TYPE.WEAR_CANCLE].SetActive(true);    //("장착해제"); 
            m_EquipSelect[(int)EQUIP_BUTTON_TYPE.SELL].SetActive(true);          //("판매");                          
            m_EquipSelect[(int)EQUIP_BUTTON_TYPE.BUY_SLOT].SetActive(false);      //("슬롯 확장");                   
            m_EquipSelect[(int)EQUIP_BUTTON_TYPE.BUY].SetActive(false);          //("구매하기")
        }
    }

    /// <summary>
    /// Ignored until a card is drawn. The clicked object's name must be the slot index as an
    /// integer.
    /// </summary>
    public void CallBackFilter(GameObject _obj)
    {
        if (m_MainPlayerCard == null)
            return;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
        int nSel = 0;
        nSel = int.Parse(_obj.name);
        SetFilter(nSel);
    }

    /// <summary>
    /// First repaints every slot icon from m_bWearEquip. A slot index of -1 leaves all slots
    /// unhighlighted and skips the info and button changes.
    /// </summary>
    void SetFilter(int nSel)
    {
        bool bBatEquip = (m_Card_Utill.m_stEnchantData.nType == (int)PLAYER_TYPE.BATTER) ? true : false;

        int i = 0;
        for (i = 0; i < 5; i++)
        {
            if (m_bWearEquip[i])
            {
                m_playerEquipCheck[i].SetActive(true);
                m_playerEquipBG[i].spriteName = "common2_item_random";
            }
            else
            {
                m_playerEquipCheck[i].SetActive(false);
                m_playerEquipBG[i].spriteName = "common2_item_box";
            }
        }

        // The chosen slot gets the active background, which replaces the worn or empty sprite set
        // just above. Its index is kept in m_nBeforeSortType_equip.
        if (nSel != -1)
        {
            m_playerEquipBG[nSel].spriteName = "common2_item_box_active";

            m_nBeforeSortType_equip = nSel;

            bool bWear = false;
            if (bBatEquip)
            {
                if (m_MainBat.m_equipData_new.nIndex[nSel] > 0)
                {
                    bWear = true;
                    m_ItemTitle.text = m_PlayerData.m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[nSel]].name2;
                    m_ItemDesc.text = m_PlayerData.m_dicEquipTable[m_MainBat.m_equipData_new.nIndex[nSel]].desc;
                }
            }
            else
            {
                if (m_MainPit.m_equipData_new.nIndex[nSel] > 0)
                {
                    bWear = true;
                    m_ItemTitle.text = m_PlayerData.m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[nSel]].name2;
                    m_ItemDesc.text = m_PlayerData.m_dicEquipTable[m_MainPit.m_equipData_new.nIndex[nSel]].desc;
                }
            }

            // A worn slot shows its item text and offers wear, slot purchase and buy. An empty
            // slot keeps the previous item text and offers sell, slot purchase and buy.
            if (bWear)
            {
                m_ItemTitle.gameObject.SetActive(true);
                m_ItemDesc.gameObject.SetActive(true);
                m_ItemDesc2.gameObject.SetActive(false);

                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.WEAR].SetActive(true);           // ("장착하기");        
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.WEAR2].SetActive(false);         //("장착")
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.WEAR_CANCLE].SetActive(false);    //("장착해제"); 
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.SELL].SetActive(false);          //("판매");                          
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.BUY_SLOT].SetActive(true);
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.BUY].SetActive(true);          //("구매하기")
            }
            else
            {
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.WEAR].SetActive(false);          // ("장착하기");        
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.WEAR2].SetActive(false);         //("장착")
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.WEAR_CANCLE].SetActive(false);    //("장착해제"); 
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.SELL].SetActive(true);           //("판매");                          
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.BUY_SLOT].SetActive(true);
                m_EquipSelect[(int)EQUIP_BUTTON_TYPE.BUY].SetActive(true);          //("구매하기")
            }
        }

        // The chosen slot, -1 included, becomes the list filter before the owned list is rebuilt.
        // CallBackWearCancle also reads it as the slot to unequip.
        m_nSortType_equip = nSel;
        InitHaveItemList();
    }

    /// <summary>
    /// Returns true when any of the first four team entries of the equipment row equals the card's
    /// team in client index form. Unlike SetPlayerState, no entry is turned into a DB index here.
    /// </summary>
    bool CheckTeam(int idx)
    {
        int i = 0, nTeam = 0;

        bool bBatEquip = (m_Card_Utill.m_stEnchantData.nType == (int)PLAYER_TYPE.BATTER) ? true : false;
        
        bool bCheck = false;
        if (bBatEquip)
        {
            nTeam = m_Database.GetTeamIndexDBToClient(m_MainBat.team);
        }
        else
        {
            nTeam = m_Database.GetTeamIndexDBToClient(m_MainPit.team);
        }

        i = 0;
        for (; i < 4; i++)
        {
            if (m_PlayerData.m_dicEquipTable[idx].team[i] == nTeam)
            {
                bCheck = true;
                break;
            }
        }
        return bCheck;
    }

    public void SelectSortType_equip()
    {
        // The last label is replaced with the Equip_Sort text, so the popup's current text can be
        // matched against every label.
        string[] sSortTypeText = m_BpText.GetStringArrayWithKey("TeamManagerment_text47_1", (int)CARD_EQUIP_SORT_TYPE.Max);
        sSortTypeText[(int)CARD_EQUIP_SORT_TYPE.Max - 1] = m_BpText.GetStringWithKey("Equip_Sort");
        for (int i = 0; i < (int)CARD_EQUIP_SORT_TYPE.Max; i++)
        {
            // If no label matches, the selected and previous sort stay as they were, and the list
            // is still rebuilt.
            if (sSortTypeText[i] == m_UIPopupList_equip.value)
            {
                m_nBeforeSort_equip = m_nSelectSort_equip;
                m_nSelectSort_equip = i;
                break;
            }
        }
        InitHaveItemList();
    }

    // 슬롯 구매 하기 
    public void SlotBuy()
    {
        // Sets the slot-expansion quantity from the current slot total: 50 gives quantity 1 and
        // count 20, 100 gives 2 and 50, 150 gives 3 and 80. At 200 a notice is shown instead and
        // the method returns.
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF09);

        string name = m_Database.m_stUseItemInfo[100].strName;
        string NameSub = m_BpText.GetStringWithKey("EquipBuyPopup_text1", m_Database.m_stUseItemInfo[100].strName);
        // The item description is a format string, and the current slot total is put into it.
        string TextSub = string.Format(m_Utility.ChangeStringColorFormat(m_Database.m_stUseItemInfo[100].strDesc), m_UserInfo.m_stUserInfo.nEquipSlot);

        int nCount = 0;
        // For any other slot total, nCount stays 0 and m_nItemCnt keeps its earlier value.
        if (m_UserInfo.m_stUserInfo.nEquipSlot == 50)
        {
            m_Net_Data.m_nItemCnt = 1;
            nCount = 20;
        }
        else if (m_UserInfo.m_stUserInfo.nEquipSlot == 100)
        {
            m_Net_Data.m_nItemCnt = 2;
            nCount = 50;
        }
        else if (m_UserInfo.m_stUserInfo.nEquipSlot == 150)
        {
            m_Net_Data.m_nItemCnt = 3;
            nCount = 80;
        }
        else if (m_UserInfo.m_stUserInfo.nEquipSlot == 200)
        {
            PopupBox.GetInstance().SetPopupBox_TypeA(m_BpText.GetStringWithKey("ui_itemTab_text8") , m_BpText.GetStringWithKey("EquipBuyPopup_text2"), "common2_icon_nono");
            return;
        }

        string strIcon = string.Empty;
        // m_nItemCnt and m_nItemSerialIdx must be set before the popup opens, because SlotBuyEvent
        // sends the request after the user confirms.
        m_Net_Data.m_nItemSerialIdx = 100;

        PopupBox.GetInstance().SetPopupBox_TypeD(m_BpText.GetStringWithKey("EquipBuyPopup_text3"), TextSub, NameSub, "card_icon_32", name , 1, nCount, strIcon, SlotBuyEvent);
    }
    public void SlotBuyEvent(int value)
    {            
        // The popup passes 0 when the user declines, so no request is sent.
        if (value == 0)
            return;

        Net_Mgr.GetInstance().Web_Request(eWEBCOMM.ITEM_EXPANDSLOT);
    }

    /// <summary>
    /// Builds the wear confirm popup for the owned item at m_nWearSelect. If the item's teams do
    /// not include the card's team, a caution with the item's debuf value is added after the
    /// description.
    /// </summary>
    public void CallBackWear()
    {
        bool bBatEquip = (m_Card_Utill.m_stEnchantData.nType == (int)PLAYER_TYPE.BATTER) ? true : false;
        int nIdx = bBatEquip ? m_UserInfo.m_stBatEquipHaveList_new[m_nWearSelect].nIndex : m_UserInfo.m_stPitEquipHaveList_new[m_nWearSelect].nIndex;

        bool bTeamCheck = CheckTeam(nIdx);

        m_Popup.SetActive(true);
        m_PopTitle.text = m_BpText.GetStringWithKey("ui_itemTab_text1_1");
        m_PopDesc1.text = m_PlayerData.m_dicEquipTable[nIdx].name2;

        if (bTeamCheck)
        {
            m_PopDesc2.text = m_PlayerData.m_dicEquipTable[nIdx].desc;
        }
        else
        {
            string Text = string.Format(m_BpText.GetStringWithKey( "Equip_Set_caution"), m_PlayerData.m_dicEquipTable[nIdx].debuf);
            m_PopDesc2.text = string.Format("{0}\n\n{1}", m_PlayerData.m_dicEquipTable[nIdx].desc, Text);
        }

        m_PopMainDesc.text = m_BpText.GetStringWithKey("Equip_Set_Popup");

        // Only the first button layout is shown for wearing; unequip and sell use the second, with
        // a price.
        m_PopBtn[0].SetActive(true);
        m_PopBtn[1].SetActive(false);

        // The old preview card is destroyed right away, before the new one is created, so only one
        // preview stays under m_PopCard.
        if (m_PopEquipCard != null)
            DestroyImmediate(m_PopEquipCard);

        m_PopEquipCard = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_PopEquipCard.GetComponent<EquipCard>().DrawWearEquipCard_new(nIdx);
        m_PopEquipCard.transform.parent = m_PopCard.transform;
        m_PopEquipCard.transform.transform.localPosition = Vector3.zero;
        m_PopEquipCard.transform.localScale = Vector3.one;
        // Turning off the collider keeps the preview card from taking taps meant for the popup.
        m_PopEquipCard.GetComponent<BoxCollider>().enabled = false;
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        // Tells EventBtn to run WearEvent on confirm.
        m_nPopupType = 0;
    }
    /// <summary>
    /// Builds the unequip popup for the slot stored in m_nSortType_equip. The cost is looked up in
    /// the price table by the item's grade and shown with comma grouping, and m_nPopupType 1 sends
    /// the confirm to WearCancleEvent.
    /// </summary>
    public void CallBackWearCancle()
    {
        bool bBatEquip = (m_Card_Utill.m_stEnchantData.nType == (int)PLAYER_TYPE.BATTER) ? true : false;
        int nIdx = bBatEquip ? m_MainBat.m_equipData_new.nIndex[m_nSortType_equip] : m_MainPit.m_equipData_new.nIndex[m_nSortType_equip];

        m_Popup.SetActive(true);
        m_PopTitle.text = m_BpText.GetStringWithKey("ui_itemTab_text1_2");        
        m_PopDesc1.text = m_PlayerData.m_dicEquipTable[nIdx].name2;
        m_PopDesc2.text = m_PlayerData.m_dicEquipTable[nIdx].desc;
        m_PopMainDesc.text = m_BpText.GetStringWithKey("Net_Recv_text64");

        m_PopBtn[0].SetActive(false);
        m_PopBtn[1].SetActive(true);
        m_PopBtnText[0].text = m_BpText.GetStringWithKey("Net_Recv_text61");
        m_PopBtnText[1].text = Utility.ChangeStringCommaFormat( m_PlayerData.m_dicEquipPriceTable[m_PlayerData.m_dicEquipTable[nIdx].grade].unequip_value.ToString());
        m_PopBtntype.spriteName = m_CB_Util.Get_PriceType(m_PlayerData.m_dicEquipPriceTable[m_PlayerData.m_dicEquipTable[nIdx].grade].unequip_type);
        
        if (m_PopEquipCard != null)
            DestroyImmediate(m_PopEquipCard);

        m_PopEquipCard = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_PopEquipCard.GetComponent<EquipCard>().DrawWearEquipCard_new(nIdx);
        m_PopEquipCard.transform.parent = m_PopCard.transform;
        m_PopEquipCard.transform.transform.localPosition = Vector3.zero;
        m_PopEquipCard.transform.localScale = Vector3.one;
        m_PopEquipCard.GetComponent<BoxCollider>().enabled = false;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        m_nPopupType = 1;
    }

    /// <summary>
    /// Builds the sell popup for the owned item at m_nWearSelect, which must not be -1. It shows
    /// the item's sell value and price icon, and m_nPopupType 2 sends the confirm to SellEvent.
    /// </summary>
    public void CallBackSell()
    {
        if (m_nWearSelect == -1)
            return;

        int nIdx = 0;
        bool bBatEquip = (m_Card_Utill.m_stEnchantData.nType == (int)PLAYER_TYPE.BATTER) ? true : false;
        nIdx = bBatEquip ? m_UserInfo.m_stBatEquipHaveList_new[m_nWearSelect].nIndex : m_UserInfo.m_stPitEquipHaveList_new[m_nWearSelect].nIndex;

        m_Popup.SetActive(true);
        m_PopTitle.text = m_BpText.GetStringWithKey("EquipPage_label2");        
        m_PopDesc1.text = m_PlayerData.m_dicEquipTable[nIdx].name2;
        m_PopDesc2.text = m_PlayerData.m_dicEquipTable[nIdx].desc;
        m_PopMainDesc.text = m_BpText.GetStringWithKey("Net_Recv_text63");

        m_PopBtn[0].SetActive(false);
        m_PopBtn[1].SetActive(true);
        m_PopBtnText[0].text = m_BpText.GetStringWithKey("Net_Recv_text62");
        m_PopBtnText[1].text = m_PlayerData.m_dicEquipTable[nIdx].sell_value.ToString();
        m_PopBtntype.spriteName = m_CB_Util.Get_PriceType(m_PlayerData.m_dicEquipTable[nIdx].sell_type);
        
        if (m_PopEquipCard != null)
            DestroyImmediate(m_PopEquipCard);

        m_PopEquipCard = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/Equip_Card_new")));
        m_PopEquipCard.GetComponent<EquipCard>().DrawWearEquipCard_new(nIdx);
        m_PopEquipCard.transform.parent = m_PopCard.transform;
        m_PopEquipCard.transform.transform.localPosition = Vector3.zero;
        m_PopEquipCard.transform.localScale = Vector3.one;
        m_PopEquipCard.GetComponent<BoxCollider>().enabled = false;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

        m_nPopupType = 2;
    }


    /// <summary>
    /// The clicked object's name is parsed as an integer: 0 closes the popup with the cancel sound,
    /// and any other value runs the action for the last popup that was built. The popup is hidden
    /// in both cases.
    /// </summary>
    public void EventBtn(GameObject _obj)
    {
        int nSel = int.Parse(_obj.name);

        m_Popup.SetActive(false);
        if (nSel == 0)
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
            return;
        }
        else
        {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
            if (m_nPopupType == 0)
                WearEvent();
            else if (m_nPopupType == 1)
                WearCancleEvent();
            else if (m_nPopupType == 2)
                SellEvent();
        }
    }
}
