/*
 * Automatically fills the enchant popup's material slots for whichever tab is open: level-up,
 * grade-up, or evolution. Each tab first sorts its candidate list by sortGrade2_Mat and walks it
 * in that order. Every row is resolved to a batter, pitcher, staff or cheer card through
 * m_PlayerData. Locked cards and cards already in a slot are skipped, and the rest are drawn into
 * the first empty view slot and recorded in m_Card_Utill.m_stEnchantData. The list is then put
 * back in the user's sort, and the slot background objects are renamed to the matching row
 * indices. Finally the filled slots are counted to mask the Auto button, and the tab's scroll is
 * rebuilt, followed by the exp display or the warning checks.
 */
using UnityEngine;
using Data_Base;
using System;
using Util;

public partial class CardEnchantPopup : MonoBehaviour
{
    /// <summary>
    /// Works entirely by side effects on m_Card_Utill.m_stEnchantData, the slot view arrays, the
    /// candidate lists and the button masks, and returns nothing. The branch is chosen by
    /// m_nTabSelect: LEVEL and GRADE have their own branches, and every other value falls through
    /// to the evolution branch.
    /// </summary>
    public void clickButton_Auto()
    {
        // The sound plays at the start of every call, including calls that end up placing no card
        // at all.
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

        int i, j;
        // nIndex and nUseType hold the current row's card index and type, and are reassigned for
        // every row in every pass.
        int nIndex = 0;
        int nUseType = 0;
        // nCount counts cards placed during the fill pass and is reused to count tagged slots in
        // the tagging pass. nMaxCount counts the filled view slots when the Auto mask is decided.
        int nCount = 0;
        int nMaxCount = 0;
        // isLock is reset to false for each candidate, so one rejected card never blocks the next.
        bool isLock = false;

        // These holders keep the card last resolved for each kind; every branch assigns its holder
        // before reading it.
        BatterInfo batter = null;
        PitcherInfo pitcher = null;
        CheerInfo cheer = null;
        StaffInfo staff = null;

        if(m_nTabSelect == (int)CM_TAB.LEVEL)
        {
            // Candidates are sorted by sortGrade2_Mat so the fill takes them in that order; the
            // user's chosen sort is restored after the fill so the visible list does not stay in
            // this order.
            m_TeamData.m_HaveList3.Sort(TeamData.sortGrade2_Mat);
            int grade = 0;
            long nextExp = 0;
            // exp is recomputed for each candidate from the target card's stored exp plus the exp
            // of the materials already placed.
            long exp = 0;

            // These are the card being enchanted, not materials. Both are read up front, and nType
            // decides which one feeds the threshold and the per-candidate exp.
            BatterInfo playerBatter = m_Card_Utill.m_stEnchantData.batter;
            PitcherInfo playerPitcher = m_Card_Utill.m_stEnchantData.pitcher;
            
            // nType 0 reads the batter and nType 1 the pitcher; any other value leaves nextExp at
            // 0, so the first exp check always passes and nothing is filled.
            if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
            {
                grade = playerBatter.grade;
                // Target is the exp needed to step from maxLevel - 1 to the cap, so filling stops
                // as soon as the material would lift the card to its maximum level; for example
                // with maxLevel 30, the threshold comes from GetNextExp(grade, 29).
                nextExp = m_Card_Utill.GetNextExp(grade, (playerBatter.maxLevel - 1));
            }                
            else if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.PIT)
            {
                // A pitcher target uses the same maxLevel - 1 threshold as a batter, just read
                // from the pitcher's own grade and maxLevel.
                grade = playerPitcher.grade;
                nextExp = m_Card_Utill.GetNextExp(grade, (playerPitcher.maxLevel - 1));
            }            

            // Walks the sorted candidates from the top, so higher-ordered cards are offered first
            // and the loop can end early on the exp cap or the slot limit.
            for (i = 0; i < m_TeamData.m_HaveList3.Count; i++)
            {
                isLock = false;

                // A card is resolved from the row's nIndex together with its pHave entry, so the
                // same nIndex can map to different owned copies.
                nIndex = m_TeamData.m_HaveList3[i].nIndex;
                // The level cap check is redone for every candidate because each placed material
                // raises Get_Sum_MatExp; once the current exp plus materials reaches the exp
                // needed at maxLevel - 1, no further card is added.
                nUseType = m_TeamData.m_HaveList3[i].nType;


                // Worked example: a target holding 700 exp with 300 exp of materials already
                // placed gives 1000; if nextExp is 1000, the comparison below ends the fill.
                if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
                    exp = playerBatter.exp + m_Card_Utill.Get_Sum_MatExp();
                else
                    exp = playerPitcher.exp + m_Card_Utill.Get_Sum_MatExp();

                // The comparison is >=, so reaching the threshold exactly counts as full and no
                // further material is added.
                if (exp >= nextExp)
                {
                    // The "level satisfied" popup appears only when the cap is already met before
                    // the first candidate, meaning the press added nothing; if the cap is reached
                    // part way through, the loop just stops quietly.
                    if( i == 0 )
                    {
                        // The message text comes from the localized string table by key, so its
                        // wording lives outside this code.
                        string strMessage = m_BpText.GetStringWithKey("CardEnchantPopup_text54"); //레벨 만족 문구
                        // A caution popup with a single close choice and no title shows the
                        // message. The trailing numeric arguments are passed as they stand.
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE,
                                                                    EnumList.eP_F_SUB.NONE,
                                                                    EnumList.eP_F_ICON.CAUTION,
                                                                    string.Empty,
                                                                    strMessage,
                                                                    null,
                                                                    -1,
                                                                    3300,
                                                                    -500);
                    }
                    // Leaving the loop here does not skip the later steps: the re-sort, slot
                    // tagging, masking and exp refresh still run.
                    break;
                }


                // nType 0 rows are batters; their placed copies are tracked in matBat, and their
                // drawings go into the shared m_LvCard view slots.
                if (nUseType == 0)
                {
                    // The lookup result is dereferenced right away in the duplicate scan, so every
                    // type 0 row is expected to resolve to a batter.
                    batter = m_PlayerData.GetBatterByIndex(nIndex, m_TeamData.m_HaveList3[i].pHave);

                    // A card is skipped if it is locked or already sits in any material slot,
                    // which keeps the same serial_idx from being placed twice.
                    for (j = 0; j < m_Card_Utill.m_stEnchantData.matBat.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.matBat[j] != null)
                        {
                            if (m_Card_Utill.m_stEnchantData.matBat[j].serial_idx == batter.serial_idx || batter.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            // An empty data slot still triggers the lock test, so a locked card is
                            // rejected at the first slot whether that slot is filled or not. An
                            // unlocked card keeps scanning past empty slots to look for its
                            // serial_idx.
                            if (batter.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    // Placement is attempted only for a card that passed both the lock test and
                    // the duplicate test.
                    if (isLock == false)
                    {
                        // Only the first free slot is tried: if the view slot is empty but the
                        // data slot still holds a card, the inner break leaves this candidate
                        // unplaced rather than looking at later slots.
                        for (j = 0; j < m_LvCard.Length; j++)
                        {
                            if (m_LvCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.matBat[j] == null)
                                {
                                    // The drawn object is stored back into m_LvCard[j], so later
                                    // candidates in this same call see that view slot as taken.
                                    m_LvCard[j] = m_DrawPlayerCard.DrawBatterCard(batter, m_LvCard_BG[j].transform, m_LvCard[j], 0, true, false, -1, false, true);
                                    // The data slot uses the same index j as the view slot,
                                    // keeping the view arrays and the material arrays aligned
                                    // position for position.
                                    m_Card_Utill.m_stEnchantData.matBat[j] = batter;
                                    // slot[] stores the serial_idx per slot position and is later
                                    // matched against the re-sorted list, so it has to be written
                                    // together with the material array.
                                    m_Card_Utill.m_stEnchantData.slot[j] = batter.serial_idx;
                                    // nCount rises only on a real placement; skipped or unplaced
                                    // candidates do not count toward the m_nAddSlot limit.
                                    nCount++;
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
                else if (nUseType == 1)
                {
                    // Pitchers go through the same lock, duplicate and first-free-slot steps as
                    // batters, but against matPit.
                    pitcher = m_PlayerData.GetPitcherByIndex(nIndex, m_TeamData.m_HaveList3[i].pHave);

                    // The duplicate scan looks only at matPit, so a pitcher is compared with other
                    // placed pitchers and never with batters.
                    for (j = 0; j < m_Card_Utill.m_stEnchantData.matPit.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.matPit[j] != null)
                        {
                            if (m_Card_Utill.m_stEnchantData.matPit[j].serial_idx == pitcher.serial_idx || pitcher.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            if (pitcher.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    if (isLock == false)
                    {
                        // Pitchers are drawn into the same m_LvCard view slots as batters, so a
                        // slot taken by a batter is also taken for a pitcher.
                        for (j = 0; j < m_LvCard.Length; j++)
                        {
                            if (m_LvCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.matPit[j] == null)
                                {
                                    // The pitcher is drawn with the same option arguments as a
                                    // batter card.
                                    m_LvCard[j] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_LvCard_BG[j].transform, m_LvCard[j], 0, true, false, -1, false, true);
                                    m_Card_Utill.m_stEnchantData.matPit[j] = pitcher;
                                    // slot[j] records this card's serial_idx so the tagging pass
                                    // after the re-sort can find its row.
                                    m_Card_Utill.m_stEnchantData.slot[j] = pitcher.serial_idx;
                                    nCount++;
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
                else if (nUseType == 2 && m_TeamData.m_HaveList3[i].nIndex < 800000 )
                {
                    // In this tab, a type 2 row with nIndex below 800000 is resolved as a staff
                    // card and tracked in matSttaf.
                    staff = m_PlayerData.GetStaffByIndex(m_TeamData.m_HaveList3[i].nIndex, m_TeamData.m_HaveList3[i].pHave);

                    // Staff copies are compared only with other placed staff, using the same
                    // lock-or-duplicate rule as the player cards.
                    for (j = 0; j < m_Card_Utill.m_stEnchantData.matSttaf.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.matSttaf[j] != null)
                        {
                            if (m_Card_Utill.m_stEnchantData.matSttaf[j].serial_idx == staff.serial_idx || staff.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            if (staff.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    if (isLock == false)
                    {
                        for (j = 0; j < m_LvCard.Length; j++)
                        {
                            if (m_LvCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.matSttaf[j] == null)
                                {
                                    // Staff cards are drawn with DrawCoachCard, which takes a
                                    // shorter argument list than the player-card draws.
                                    m_LvCard[j] = m_DrawPlayerCard.DrawCoachCard(staff, m_LvCard_BG[j].transform, m_LvCard[j], 0, true, false);
                                    m_Card_Utill.m_stEnchantData.matSttaf[j] = staff;
                                    // The staff serial_idx goes into the same slot[] array that
                                    // batters and pitchers use, at the view-slot index.
                                    m_Card_Utill.m_stEnchantData.slot[j] = staff.serial_idx;
                                    nCount++;
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
                else if (nUseType == 2)
                {
                    // Every other type 2 row, meaning nIndex of 800000 or more, is resolved here
                    // as a cheer card and tracked in matCheer.
                    cheer = m_PlayerData.GetCheerByIndex(m_TeamData.m_HaveList3[i].nIndex, m_TeamData.m_HaveList3[i].pHave);

                    for (j = 0; j < m_Card_Utill.m_stEnchantData.matCheer.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.matCheer[j] != null)
                        {
                            // Cheer cards follow the same rule: a card already in matCheer or one
                            // marked locked is not placed again.
                            if (m_Card_Utill.m_stEnchantData.matCheer[j].serial_idx == cheer.serial_idx || cheer.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            if (cheer.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    if (isLock == false)
                    {
                        for (j = 0; j < m_LvCard.Length; j++)
                        {
                            if (m_LvCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.matCheer[j] == null)
                                {
                                    // Cheer cards are drawn with DrawCheerCard into the same
                                    // m_LvCard slots as every other material type.
                                    m_LvCard[j] = m_DrawPlayerCard.DrawCheerCard(cheer, m_LvCard_BG[j].transform, m_LvCard[j], 0, true, false);
                                    m_Card_Utill.m_stEnchantData.matCheer[j] = cheer;
                                    m_Card_Utill.m_stEnchantData.slot[j] = cheer.serial_idx;
                                    nCount++;
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }

                // Filling ends once more than m_nAddSlot cards have been placed in this press, so
                // up to m_nAddSlot + 1 cards can be added.
                if(nCount > m_nAddSlot )
                {
                    // Worked example: with m_nAddSlot at 3, the loop ends right after the fourth
                    // placement, when nCount becomes 4.
                    break;
                }                
            }


            // This restores the list order the user picked, so the slot tags written next match
            // the rows the list will show; an unknown sort type leaves the sortGrade2_Mat order in
            // place.
            switch (mSelectSortType)
            {
                case 0://등급순
                    m_TeamData.m_HaveList3.Sort(TeamData.sortGrade1_Mat);
                    break;
                case 1://스탯순
                    // Case 1 uses the same comparator as the fill, so for that sort type the list
                    // order stays unchanged.
                    m_TeamData.m_HaveList3.Sort(TeamData.sortGrade2_Mat);
                    break;
                case 2://팀순
                    m_TeamData.m_HaveList3.Sort(TeamData.sortTeam);
                    break;
                case 3://포지션순
                    m_TeamData.m_HaveList3.Sort(TeamData.sortPosition);
                    break;
                case 4://연도순
                    m_TeamData.m_HaveList3.Sort(TeamData.sortYear);
                    break;
            }


            // Second pass: every slot whose serial_idx is found in the re-sorted list has its
            // background object renamed to that row index, which lets a slot be mapped back to its
            // row in the list.
            nCount = 0;
            // Walks the list in its restored order, so the index i written below is the row each
            // card occupies in the list the user sees.
            for (i = 0; i < m_TeamData.m_HaveList3.Count; i++)
            {
                nIndex = m_TeamData.m_HaveList3[i].nIndex;
                nUseType = m_TeamData.m_HaveList3[i].nType;


                // Each row is resolved to its card again, because the re-sort moved rows and any
                // earlier index no longer points to the same card.
                if (nUseType == 0)
                {
                    batter = m_PlayerData.GetBatterByIndex(nIndex, m_TeamData.m_HaveList3[i].pHave);

                    for (j = 0; j < m_LvCard_BG.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.slot[j] == batter.serial_idx)
                        {
                            // The slot's background object takes the row number as its name, for
                            // example "7" for the eighth row. Slots whose serial_idx matches no
                            // row keep the name they already had.
                            m_LvCard_BG[j].name = i.ToString();
                            nCount++;
                            break;
                        }
                    }
                }
                else if (nUseType == 1)
                {
                    // Pitcher rows are matched against slot[] the same way, so slots holding a
                    // batter or a pitcher are tagged by one shared rule.
                    pitcher = m_PlayerData.GetPitcherByIndex(nIndex, m_TeamData.m_HaveList3[i].pHave);

                    for (j = 0; j < m_LvCard_BG.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.slot[j] == pitcher.serial_idx)
                        {
                            m_LvCard_BG[j].name = i.ToString();
                            nCount++;
                            break;
                        }
                    }
                }
                // This is a plain if rather than else if, but nUseType 2 cannot also match the
                // batter or pitcher branch, so only one branch runs.
                if(nUseType == 2)
                {
                    // The split between staff and cheer uses the same 800000 boundary as the fill
                    // pass, so each row is resolved the same way it was when placed.
                    if ( nIndex < 800000)
                    {
                        staff = m_PlayerData.GetStaffByIndex(nIndex, m_TeamData.m_HaveList3[i].pHave);

                        for (j = 0; j < m_LvCard_BG.Length; j++)
                        {
                            if (m_Card_Utill.m_stEnchantData.slot[j] == staff.serial_idx)
                            {
                                m_LvCard_BG[j].name = i.ToString();
                                nCount++;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Rows of 800000 or more are resolved as cheer cards and matched against
                        // slot[] like the other types.
                        cheer = m_PlayerData.GetCheerByIndex(nIndex, m_TeamData.m_HaveList3[i].pHave);

                        for (j = 0; j < m_LvCard_BG.Length; j++)
                        {
                            if (m_Card_Utill.m_stEnchantData.slot[j] == cheer.serial_idx)
                            {
                                m_LvCard_BG[j].name = i.ToString();
                                nCount++;
                                break;
                            }
                        }
                    }           
                }

                // The count includes every matching slot, including materials placed before this
                // call, so tagging ends after m_nAddSlot + 1 matches in list order.
                if (nCount > m_nAddSlot)
                {
                    break;
                }
            }


            //버튼 눌러진거 초기화.
            m_LvGradeButtonMask[1].SetActive(false);

            // Counts filled slots to decide whether Auto should be masked: it is masked when all
            // 10 level-up slots are full or every listed card is already placed.
            nMaxCount = 0;
            for (j = 0; j < m_LvCard_BG.Length; j++)
            {
                // m_LvCard is indexed within m_LvCard_BG.Length, so the view array and the
                // background array must be the same length.
                if (m_LvCard[j] != null ) nMaxCount++;
            }

            //슬롯을 모두 체우거나 리스트의 개체수가 슬롯이랑 같아졌을때 Auto버튼을 막아 줍니다.
            if (nMaxCount >= 10 || nMaxCount >= m_TeamData.m_HaveList3.Count)
            {
                // Worked example: with only 4 candidates listed and all 4 placed, 4 >= 4 masks
                // Auto. With a long list, Auto is masked once all 10 slots hold a card.
                m_LvGradeButtonMask[1].SetActive(true);
            }

            // Rebuilding the scroll and the exp display happens after the masks are set, so both
            // reflect the newly placed materials.
            InitLevelUpScroll(true);

            // The exp display is refreshed last, after the slots and the scroll reflect this
            // call's placements.
            SetExp();
        }
        else if (m_nTabSelect == (int)CM_TAB.GRADE)
        {
            // The grade-up tab fills the grade materials from m_HaveList4 in the same way, but in
            // type 2 it accepts only cheer cards (nIndex over 800000) and skips staff.
            m_TeamData.m_HaveList4.Sort(TeamData.sortGrade2_Mat);

            // nCount has not been touched before this branch, so the grade fill starts counting
            // from 0.
            for (i = 0; i < m_TeamData.m_HaveList4.Count; i++)
            {
                isLock = false;

                nIndex = m_TeamData.m_HaveList4[i].nIndex;
                // The grade tab reads its candidates from m_HaveList4 and records placements in
                // the grade* arrays, not in the level-up mat* arrays.
                nUseType = m_TeamData.m_HaveList4[i].nType;

                if (nUseType == 0)
                {
                    batter = m_PlayerData.GetBatterByIndex(nIndex, m_TeamData.m_HaveList4[i].pHave);

                    // The duplicate and lock scan runs over gradeBat, using the same rule as the
                    // level tab.
                    for (j = 0; j < m_Card_Utill.m_stEnchantData.gradeBat.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.gradeBat[j] != null)
                        {
                            if (m_Card_Utill.m_stEnchantData.gradeBat[j].serial_idx == batter.serial_idx || batter.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            if (batter.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    if (isLock == false)
                    {
                        // Grade materials go into the m_NewGradeCard view slots under the same
                        // first-free-slot rule: a free view slot whose data slot is taken ends the
                        // search for this card.
                        for (j = 0; j < m_NewGradeCard.Length; j++)
                        {
                            if (m_NewGradeCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.gradeBat[j] == null)
                                {
                                    // The drawn card is parented under the matching
                                    // m_NewGradeCard_BG transform and stored, so later candidates
                                    // see this slot as taken.
                                    m_NewGradeCard[j] = m_DrawPlayerCard.DrawBatterCard(batter, m_NewGradeCard_BG[j].transform, m_NewGradeCard[j], 0, true, false, -1, false, true);
                                    m_Card_Utill.m_stEnchantData.gradeBat[j] = batter;
                                    // The grade tab writes into the same slot[] array as the level
                                    // tab, indexed by the grade view slot.
                                    m_Card_Utill.m_stEnchantData.slot[j] = batter.serial_idx;
                                    nCount++;
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
                else if (nUseType == 1)
                {
                    // Pitchers here are checked and placed against gradePit, sharing the
                    // m_NewGradeCard view slots with batters.
                    pitcher = m_PlayerData.GetPitcherByIndex(nIndex, m_TeamData.m_HaveList4[i].pHave);

                    for (j = 0; j < m_Card_Utill.m_stEnchantData.gradePit.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.gradePit[j] != null)
                        {
                            if (m_Card_Utill.m_stEnchantData.gradePit[j].serial_idx == pitcher.serial_idx || pitcher.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            if (pitcher.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    if (isLock == false)
                    {
                        // This uses the same first-free-slot rule as the grade batter branch.
                        for (j = 0; j < m_NewGradeCard.Length; j++)
                        {
                            if (m_NewGradeCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.gradePit[j] == null)
                                {
                                    m_NewGradeCard[j] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_NewGradeCard_BG[j].transform, m_NewGradeCard[j], 0, true, false, -1, false, true);
                                    m_Card_Utill.m_stEnchantData.gradePit[j] = pitcher;
                                    // slot[j] holds the pitcher's serial_idx so the tagging pass
                                    // can tie this slot back to its row.
                                    m_Card_Utill.m_stEnchantData.slot[j] = pitcher.serial_idx;
                                    nCount++;
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
                else if (nUseType == 2 && m_TeamData.m_HaveList4[i].nIndex > 800000 )
                {
                    // A type 2 row with nIndex exactly 800000 also fails this test and lands in
                    // the empty branch below, whereas the level tab treats that value as cheer.
                    cheer = m_PlayerData.GetCheerByIndex(m_TeamData.m_HaveList4[i].nIndex, m_TeamData.m_HaveList4[i].pHave);

                    for (j = 0; j < m_Card_Utill.m_stEnchantData.gradeCheer.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.gradeCheer[j] != null)
                        {
                            // A cheer card is excluded when it is already placed or locked, as in
                            // the batter and pitcher branches.
                            if (m_Card_Utill.m_stEnchantData.gradeCheer[j].serial_idx == cheer.serial_idx || cheer.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            if (cheer.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    if (isLock == false)
                    {
                        for (j = 0; j < m_NewGradeCard.Length; j++)
                        {
                            if (m_NewGradeCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.gradeCheer[j] == null)
                                {
                                    // Cheer cards are drawn without the extra option arguments
                                    // that the batter and pitcher draws pass.
                                    m_NewGradeCard[j] = m_DrawPlayerCard.DrawCheerCard(cheer, m_NewGradeCard_BG[j].transform, m_NewGradeCard[j], 0, true, false);
                                    m_Card_Utill.m_stEnchantData.gradeCheer[j] = cheer;
                                    m_Card_Utill.m_stEnchantData.slot[j] = cheer.serial_idx;
                                    // Only real placements count, so rows sent to the empty branch
                                    // never bring the loop closer to its end.
                                    nCount++;
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {

                }               

                // Filling stops once the number placed in this press reaches the number of grade
                // slots.
                if (nCount >= m_NewGradeCard.Length)
                {
                    // Worked example: with 5 grade view slots, the fill ends right after the fifth
                    // placement. The level tab uses m_nAddSlot instead of the slot count.
                    break;
                }
            }

            // The grade list is put back in the user's chosen order before tagging, with the same
            // mapping of sort types as the level tab.
            switch (mSelectSortType)
            {
                case 0://등급순
                    m_TeamData.m_HaveList4.Sort(TeamData.sortGrade1_Mat);
                    break;
                case 1://스탯순
                    m_TeamData.m_HaveList4.Sort(TeamData.sortGrade2_Mat);
                    break;
                case 2://팀순
                    m_TeamData.m_HaveList4.Sort(TeamData.sortTeam);
                    break;
                case 3://포지션순
                    m_TeamData.m_HaveList4.Sort(TeamData.sortPosition);
                    break;
                case 4://연도순
                    m_TeamData.m_HaveList4.Sort(TeamData.sortYear);
                    break;
            }

            // The counter is reset so that it now counts tagged slots rather than placements.
            nCount = 0;
            for (i = 0; i < m_TeamData.m_HaveList4.Count; i++)
            {
                isLock = false;
                nIndex = m_TeamData.m_HaveList4[i].nIndex;
                // Each row is resolved again from its type and nIndex, because the re-sort has
                // moved it.
                nUseType = m_TeamData.m_HaveList4[i].nType;


                // m_NewGradeCard_BG is indexed by nCount, so the loop must end before nCount
                // reaches the array length; the >= check below stops it at that point.
                if (m_NewGradeCard_BG[nCount] != null)
                {
                    if (nUseType == 0)
                    {
                        batter = m_PlayerData.GetBatterByIndex(nIndex, m_TeamData.m_HaveList4[i].pHave);

                        for (j = 0; j < m_NewGradeCard_BG.Length; j++)
                        {
                            if (m_Card_Utill.m_stEnchantData.slot[j] == batter.serial_idx)
                            {
                                // The grade background object is named after the card's row in the
                                // restored list; unmatched slots keep their earlier names.
                                m_NewGradeCard_BG[j].name = i.ToString();
                                nCount++;
                                break;
                            }
                        }
                    }
                    else if (nUseType == 1)
                    {
                        pitcher = m_PlayerData.GetPitcherByIndex(nIndex, m_TeamData.m_HaveList4[i].pHave);

                        for (j = 0; j < m_NewGradeCard_BG.Length; j++)
                        {
                            if (m_Card_Utill.m_stEnchantData.slot[j] == pitcher.serial_idx)
                            {
                                // Pitcher rows are tagged by the same serial_idx match against
                                // slot[].
                                m_NewGradeCard_BG[j].name = i.ToString();
                                nCount++;
                                break;
                            }
                        }
                    }
                    else if (nUseType == 2 &&   nIndex > 800000 )
                    {
                        // Only cheer rows above 800000 are tagged here, matching what the grade
                        // fill was able to place.
                        cheer = m_PlayerData.GetCheerByIndex(nIndex, m_TeamData.m_HaveList4[i].pHave);

                        for (j = 0; j < m_NewGradeCard_BG.Length; j++)
                        {
                            if (m_Card_Utill.m_stEnchantData.slot[j] == cheer.serial_idx)
                            {
                                m_NewGradeCard_BG[j].name = i.ToString();
                                nCount++;
                                break;
                            }
                        }
                    }
                    else
                    {

                    }
                }

                // This uses the same >= bound as the fill loop, so at most m_NewGradeCard.Length
                // rows are tagged.
                if (nCount >= m_NewGradeCard.Length)
                {
                    break;
                }
            }

            //버튼 눌러진거 초기화.
            m_LvGradeButtonMask[1].SetActive(false);

            // The count starts from zero and covers every filled grade slot, including materials
            // placed before this call.
            nMaxCount = 0;

            for (j = 0; j < m_NewGradeCard.Length; j++)
            {
                // A slot counts as filled when its view object exists, regardless of which
                // material type it holds.
                if (m_NewGradeCard[j] != null ) nMaxCount++;
            }

            //슬롯을 모두 체우거나 리스트의 개체수가 슬롯이랑 같아졌을때 Auto버튼을 막아 줍니다.
            if (nMaxCount >= m_NewGradeCard.Length || nMaxCount >= m_TeamData.m_HaveList4.Count)
            {
                // Auto is masked when every grade slot is full, or when the filled slots are at
                // least as many as the listed candidates.
                m_LvGradeButtonMask[1].SetActive(true);
            }

            // The scroll is rebuilt before the warning checks run, so those checks see the grade
            // slots as they are after the fill.
            InitNewGradeScroll(true);

            // The result of WarningBox_TypeC replaces the Auto mask set just above, so the
            // slot-count masking only matters when the warning check does not apply.
            if (WarningBox_TypeC())
            {
                m_LvGradeButtonMask[1].SetActive(true);
            }
            else
            {
                m_LvGradeButtonMask[1].SetActive(false);
            } 

            // When WarningBox_TypeD holds, the other button is masked and the label shows the
            // Jp_text75 warning; otherwise the mask is lifted and the label text is left as it
            // was.
            if (WarningBox_TypeD())
            {
                m_LvGradeButtonMask[0].SetActive(true);
                m_LvUpWarningLabel.text = m_BpText.GetStringWithKey("Jp_text75");
            }
            else
            {
                // When the D check does not hold, only the mask is lifted; m_LvUpWarningLabel
                // keeps whatever text it last had.
                m_LvGradeButtonMask[0].SetActive(false);
            }

            // Both buttons are shown after every grade-up press, whatever the masks say.
            m_LvGradeButton[0].SetActive(true);
            // Both buttons are set active here; the masks set above decide how each one appears.
            m_LvGradeButton[1].SetActive(true);           
        }
        else
        {
            // The evolution tab draws its materials from m_HaveList5 into m_GradeCard slots; as in
            // grade-up, type 2 accepts only cheer cards with nIndex over 800000.
            m_TeamData.m_HaveList5.Sort(TeamData.sortGrade2_Mat);

            // nCount carries over from nothing in this branch, so the evolution fill also starts
            // counting from 0.
            for (i = 0; i < m_TeamData.m_HaveList5.Count; i++)
            {
                isLock = false;

                nIndex = m_TeamData.m_HaveList5[i].nIndex;
                // Evolution candidates come from m_HaveList5 and are recorded in the evolution*
                // arrays.
                nUseType = m_TeamData.m_HaveList5[i].nType;
                if (nUseType == 0)
                {
                    batter = m_PlayerData.GetBatterByIndex(nIndex, m_TeamData.m_HaveList5[i].pHave);

                    // The duplicate and lock scan runs over evolutionBat, using the same rule as
                    // the other tabs.
                    for (j = 0; j < m_Card_Utill.m_stEnchantData.evolutionBat.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.evolutionBat[j] != null)
                        {
                            if (m_Card_Utill.m_stEnchantData.evolutionBat[j].serial_idx == batter.serial_idx || batter.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            if (batter.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    if (isLock == false)
                    {
                        // Evolution materials go into the m_GradeCard view slots, again trying
                        // only the first free view slot.
                        for (j = 0; j < m_GradeCard.Length; j++)
                        {
                            if (m_GradeCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.evolutionBat[j] == null)
                                {
                                    // The drawn card is parented under m_GradeCard_BG[j] and
                                    // stored, so later candidates see the slot as taken.
                                    m_GradeCard[j] = m_DrawPlayerCard.DrawBatterCard(batter, m_GradeCard_BG[j].transform, m_GradeCard[j], 0, true, false, -1, false, true);
                                    m_Card_Utill.m_stEnchantData.evolutionBat[j] = batter;
                                    // The evolution tab also writes to the shared slot[] array,
                                    // indexed by the evolution view slot.
                                    m_Card_Utill.m_stEnchantData.slot[j] = batter.serial_idx;
                                    nCount++;

                                    // The grade text on a filled evolution slot is hidden so it
                                    // does not overlap the drawn card.
                                    m_Grade_Text[j].gameObject.SetActive(false);
                                    // The break comes after the grade text is hidden, so the
                                    // placed slot and its label change together.
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
                else if (nUseType == 1)
                {
                    // Pitchers are checked against evolutionPit and share the m_GradeCard view
                    // slots with batters.
                    pitcher = m_PlayerData.GetPitcherByIndex(nIndex, m_TeamData.m_HaveList5[i].pHave);

                    for (j = 0; j < m_Card_Utill.m_stEnchantData.evolutionPit.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.evolutionPit[j] != null)
                        {
                            if (m_Card_Utill.m_stEnchantData.evolutionPit[j].serial_idx == pitcher.serial_idx || pitcher.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            if (pitcher.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    if (isLock == false)
                    {
                        // This loop is bounded by m_GradeCard_BG.Length while indexing
                        // m_GradeCard, evolutionPit and m_Grade_Text, so those arrays must be at
                        // least that long.
                        for (j = 0; j < m_GradeCard_BG.Length; j++)
                        {
                            if (m_GradeCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.evolutionPit[j] == null)
                                {
                                    // The pitcher draw takes the same arguments as the batter draw
                                    // in this tab.
                                    m_GradeCard[j] = m_DrawPlayerCard.DrawPitcherCard(pitcher, m_GradeCard_BG[j].transform, m_GradeCard[j], 0, true, false, -1, false, true);
                                    m_Card_Utill.m_stEnchantData.evolutionPit[j] = pitcher;
                                    m_Card_Utill.m_stEnchantData.slot[j] = pitcher.serial_idx;
                                    nCount++;

                                    // As in the batter branch, the slot's grade text is hidden
                                    // once a pitcher is placed.
                                    m_Grade_Text[j].gameObject.SetActive(false);
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
                else if (nUseType == 2 &&   nIndex > 800000 )
                {
                    // As on the grade tab, only type 2 rows above 800000 become cheer materials;
                    // every other type 2 row goes to the empty branch and is ignored.
                    cheer = m_PlayerData.GetCheerByIndex(m_TeamData.m_HaveList5[i].nIndex, m_TeamData.m_HaveList5[i].pHave);

                    for (j = 0; j < m_Card_Utill.m_stEnchantData.evolutionCheer.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.evolutionCheer[j] != null)
                        {
                            if (m_Card_Utill.m_stEnchantData.evolutionCheer[j].serial_idx == cheer.serial_idx || cheer.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                        else
                        {
                            if (cheer.bLockCard == true)
                            {
                                isLock = true;
                                break;
                            }
                        }
                    }

                    if (isLock == false)
                    {
                        // This loop is also bounded by the background array's length, with
                        // m_GradeCard and m_Grade_Text read at the same index.
                        for (j = 0; j < m_GradeCard_BG.Length; j++)
                        {
                            if (m_GradeCard[j] == null)
                            {
                                if (m_Card_Utill.m_stEnchantData.evolutionCheer[j] == null)
                                {
                                    // Cheer cards are drawn into m_GradeCard_BG[j] and stored in
                                    // evolutionCheer at the same index.
                                    m_GradeCard[j] = m_DrawPlayerCard.DrawCheerCard(cheer, m_GradeCard_BG[j].transform, m_GradeCard[j], 0, true, false);
                                    m_Card_Utill.m_stEnchantData.evolutionCheer[j] = cheer;
                                    m_Card_Utill.m_stEnchantData.slot[j] = cheer.serial_idx;
                                    nCount++;

                                    // The grade text is hidden for cheer placements as well.
                                    m_Grade_Text[j].gameObject.SetActive(false);
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {

                }                

                // Worked example: with 3 evolution slots, the fill ends right after the third
                // placement.
                if (nCount >= m_GradeCard.Length)
                {
                    break;
                }
            }

            // Restores the user's chosen order for m_HaveList5 before the evolution slots are
            // tagged.
            switch (mSelectSortType)
            {
                case 0://등급순
                    m_TeamData.m_HaveList5.Sort(TeamData.sortGrade1_Mat);
                    break;
                case 1://스탯순
                    m_TeamData.m_HaveList5.Sort(TeamData.sortGrade2_Mat);
                    break;
                case 2://팀순
                    m_TeamData.m_HaveList5.Sort(TeamData.sortTeam);
                    break;
                case 3://포지션순
                    m_TeamData.m_HaveList5.Sort(TeamData.sortPosition);
                    break;
                case 4://연도순
                    m_TeamData.m_HaveList5.Sort(TeamData.sortYear);
                    break;
            }

            // The counter is reset so it now counts tagged evolution slots.
            nCount = 0;

            // Walks the restored list so each tag is the row index the list now shows.
            for (i = 0; i < m_TeamData.m_HaveList5.Count; i++)
            {
                nIndex = m_TeamData.m_HaveList5[i].nIndex;
                nUseType = m_TeamData.m_HaveList5[i].nType;

                if (nUseType == 0)
                {
                    batter = m_PlayerData.GetBatterByIndex(nIndex, m_TeamData.m_HaveList5[i].pHave);

                    for (j = 0; j < m_GradeCard_BG.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.slot[j] == batter.serial_idx)
                        {
                            // The evolution background object is named after the card's row;
                            // unmatched slots keep their earlier names.
                            m_GradeCard_BG[j].name = i.ToString();
                            nCount++;
                            break;
                        }
                    }
                }
                else if (nUseType == 1)
                {
                    pitcher = m_PlayerData.GetPitcherByIndex(nIndex, m_TeamData.m_HaveList5[i].pHave);

                    for (j = 0; j < m_GradeCard_BG.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.slot[j] == pitcher.serial_idx)
                        {
                            // Pitcher rows are tagged by the same serial_idx match.
                            m_GradeCard_BG[j].name = i.ToString();
                            nCount++;
                            break;
                        }
                    }
                }
                else if (nUseType == 2 &&   nIndex > 800000 )
                {
                    cheer = m_PlayerData.GetCheerByIndex(nIndex, m_TeamData.m_HaveList5[i].pHave);

                    for (j = 0; j < m_GradeCard_BG.Length; j++)
                    {
                        if (m_Card_Utill.m_stEnchantData.slot[j] == cheer.serial_idx)
                        {
                            // Cheer rows above 800000 are tagged the same way, matching what the
                            // evolution fill could place.
                            m_GradeCard_BG[j].name = i.ToString();
                            nCount++;
                            break;
                        }
                    }
                }
                else
                {

                }

                // Here tagging stops only when the count goes past the slot count, whereas the
                // fill loop above stops when it reaches it.
                if (nCount > m_GradeCard.Length)
                {
                    // With 3 slots, tagging goes on until a fourth match, so every matching row up
                    // to that point gets its name.
                    break;
                }
            }

            //버튼 눌러진거 초기화.
            m_LvGradeButtonMask[1].SetActive(false);

            // Counts the filled evolution view slots, including materials placed before this call.
            nMaxCount = 0;
            for (j = 0; j < m_GradeCard.Length; j++)
            {
                if (m_GradeCard[j] != null ) nMaxCount++;
            }

            //슬롯을 모두 체우거나 리스트의 개체수가 슬롯이랑 같아졌을때 Auto버튼을 막아 줍니다.
            if (nMaxCount >= m_GradeCard.Length || nMaxCount >= m_TeamData.m_HaveList5.Count)
            {
                // Auto is masked when all evolution slots are full, or when the filled slots are
                // at least as many as the listed candidates.
                m_LvGradeButtonMask[1].SetActive(true);
            }

            // The scroll is rebuilt before the E and F checks, so those checks see the filled
            // slots.
            InitGradeScroll(true);

            // As on the grade tab, the WarningBox_TypeE result replaces the Auto mask computed
            // from the slot count.
            if (WarningBox_TypeE())
            {
                m_LvGradeButtonMask[1].SetActive(true);
            }
            else
            {
                m_LvGradeButtonMask[1].SetActive(false);
            }

            // When WarningBox_TypeF holds, the other button is masked and the label shows
            // Jp_text70.
            if (WarningBox_TypeF())
            {
                m_LvGradeButtonMask[0].SetActive(true);
                // The label is given the Jp_text70 string from the localized table.
                m_LvUpWarningLabel.text = m_LvUpWarningLabel.text = m_BpText.GetStringWithKey("Jp_text70"); ;
            }
            else
            {
                // When the F check does not hold, the mask is lifted and the label keeps its
                // previous text.
                m_LvGradeButtonMask[0].SetActive(false);
            }

            m_LvGradeButton[0].SetActive(true);
            // Both buttons end up active after every evolution press, and their masks decide how
            // they appear.
            m_LvGradeButton[1].SetActive(true);           
        }
    }
}      
