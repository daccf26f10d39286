using UnityEngine;
using System.Collections.Generic;

using Data_Base;
using EnumList;
using Network_Web;
using Util;

public partial class CardEnchantPopup : MonoBehaviour
{
    #region 그레이드 업 / 진화 : 값 세팅

    /// <summary>
    /// Material list of the grade-up tab (tab 1): the owned cards of m_HaveList4 in scroll 1.
    /// </summary>
    public void InitNewGradeScroll(bool bStart = false)
    {
        InitMaterialScroll(m_ScrollView[1], m_TeamData.m_HaveList4, m_NewGradeMainCard, bStart, true);
    }

    /// <summary>
    /// Material list of the evolution tab (tab 2): the owned cards of m_HaveList5 in scroll 2.
    /// </summary>
    public void InitGradeScroll(bool bStart = false)
    {
        InitMaterialScroll(m_ScrollView[2], m_TeamData.m_HaveList5, m_GradeMainCard, bStart, false);
    }

    /// <summary>
    /// Same layout as InitLevelUpScroll: at least 7 items, the ones past the owned count drawn
    /// empty, and the shown items kept in mainCards (7 slots, wrapping). Grade-up items mark the
    /// grade materials, evolution items the evolution materials.
    /// </summary>
    private void InitMaterialScroll(UIDraggablePanel2 scroll, List<TeamData.stTeamHaveList> list, PlayerCardItem[] mainCards, bool bStart, bool bGradeUp)
    {
        if (scroll.TemplatePrefab == null)
            scroll.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/PlayerCardItem");

        int nCount = list.Count;
        int nEmpty = nCount < 7 ? 7 - nCount : 0;
        int nSlot = 0;

        scroll.panel.depth = GetComponent<UIPanel>().depth + 1;

        scroll.Init(nCount + nEmpty, (UIListItem item, int index) =>
        {
            PlayerCardItem scr = item.Target.GetComponent<PlayerCardItem>();
            scr.transform.localScale = Vector3.one;
            scr.name = index.ToString();
            scr.GetComponent<UIButtonMessage>().target = this.gameObject;

            if (index >= nCount)
            {
                scr.DrawEmptyCard();
            }
            else
            {
                TeamData.stTeamHaveList have = list[index];
                if (bGradeUp)
                {
                    if (bStart)
                        scr.UpdateDrawCard3(have.nType, index, have.nIndex, 0, have.pHave, this.gameObject);
                    else
                        scr.InitDrawCard3(have.nType, index, have.nIndex, 0, have.pHave, this.gameObject);
                }
                else
                {
                    if (bStart)
                        scr.UpdateDrawCard2(have.nType, index, have.nIndex, 0, have.pHave, this.gameObject);
                    else
                        scr.InitDrawCard2(have.nType, index, have.nIndex, 0, have.pHave, this.gameObject);
                }
                mainCards[nSlot] = scr;
            }

            nSlot++;
            if (nSlot >= mainCards.Length || (nCount < mainCards.Length - 1 && nSlot >= nCount))
                nSlot = 0;
        }, 1f);
    }

    /// <summary>
    /// Grade-up tab: the card, its grade and the next one, the price, and the material list, or
    /// the warning when there is no material or no higher grade.
    /// </summary>
    void SetNewGrade()
    {
        int nGrade, nNextGrade;
        DrawTabMainCard((int)CM_TAB.GRADE, out nGrade, out nNextGrade);

        SetGradeName(nGrade, m_NewGrade_Text[4], m_NewGrade_Icon[0]);
        if (nNextGrade == 0 || nNextGrade == nGrade)
        {
            m_NewGrade_Text[5].text = m_NewGrade_Text[4].text;
            m_NewGrade_Icon[1].spriteName = "common2_card_select";
        }
        else
        {
            SetGradeName(nNextGrade, m_NewGrade_Text[5], m_NewGrade_Icon[1]);
        }

        m_HavingCnt[(int)CM_TAB.GRADE].text = string.Format("({0})", m_TeamData.m_HaveList4.Count);
        Get_Grade_Price(nGrade);

        if (ShowMaterialWarning(m_TeamData.m_HaveList4.Count, nGrade, nNextGrade, m_ScrollView[1]))
            return;

        InitNewGradeScroll();
        m_LvGradeButtonMask[1].SetActive(WarningBox_TypeC());
        m_LvGradeButtonMask[0].SetActive(WarningBox_TypeD());
        m_LvGradeButton[0].SetActive(true);
        m_LvGradeButton[1].SetActive(true);
    }

    /// <summary>
    /// Evolution tab: the card, the material slots of SetGradeCard, the price, and the material
    /// list, or the warning when there is no material or no higher grade.
    /// </summary>
    void SetGrade()
    {
        int nGrade, nNextGrade;
        DrawTabMainCard((int)CM_TAB.GRADE2, out nGrade, out nNextGrade);

        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            BatterInfo bat = m_Card_Utill.m_stEnchantData.batter;
            SetGradeCard(0, bat.Index, nGrade, nNextGrade, bat.serial_idx, bat.maxLevel);
        }
        else
        {
            PitcherInfo pit = m_Card_Utill.m_stEnchantData.pitcher;
            SetGradeCard(1, pit.Index, nGrade, nNextGrade, pit.serial_idx, pit.maxLevel);
        }

        m_HavingCnt[(int)CM_TAB.GRADE2].text = string.Format("({0})", m_TeamData.m_HaveList5.Count);
        Get_Grade_Price(nGrade);

        if (ShowMaterialWarning(m_TeamData.m_HaveList5.Count, nGrade, nNextGrade, m_ScrollView[2]))
            return;

        InitGradeScroll();
        m_LvGradeButtonMask[1].SetActive(WarningBox_TypeE());
        m_LvGradeButtonMask[0].SetActive(WarningBox_TypeF());
        m_LvGradeButton[0].SetActive(true);
        m_LvGradeButton[1].SetActive(true);
    }

    /// <summary>
    /// Draws the enchant card on the tab's main slot (created once, then redrawn) and gives its
    /// grade and the grade it would reach.
    /// </summary>
    private void DrawTabMainCard(int nTab, out int nGrade, out int nNextGrade)
    {
        InitWarning();
        m_LvGradePrice.text = "0";

        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            BatterInfo bat = m_Card_Utill.m_stEnchantData.batter;
            m_MainCard[nTab] = m_DrawPlayerCard.DrawBatterCard(bat, m_MainCard_BG[nTab].transform, m_MainCard[nTab], 0, true, false, -1, false, true);
            nGrade = bat.grade;
            nNextGrade = bat.nextGrade;
        }
        else
        {
            PitcherInfo pit = m_Card_Utill.m_stEnchantData.pitcher;
            m_MainCard[nTab] = m_DrawPlayerCard.DrawPitcherCard(pit, m_MainCard_BG[nTab].transform, m_MainCard[nTab], 0, true, false, -1, false, true);
            nGrade = pit.grade;
            nNextGrade = pit.nextGrade;
        }
    }

    /// <summary>
    /// Shows the warning box instead of the list when no material is owned (warning 1) or the
    /// card is at its highest grade (warning 0); true when it did.
    /// </summary>
    private bool ShowMaterialWarning(int nHaveCount, int nGrade, int nNextGrade, UIDraggablePanel2 scroll)
    {
        m_warningText[0].gameObject.SetActive(false);
        m_warningText[1].gameObject.SetActive(false);

        bool bMaxGrade = nNextGrade == 0 || nNextGrade == nGrade;
        if (nHaveCount > 0 && !bMaxGrade)
        {
            m_PopupList.gameObject.SetActive(true);
            scroll.gameObject.SetActive(true);
            return false;
        }

        m_warningBox.SetActive(true);
        m_PopupList.gameObject.SetActive(false);
        scroll.gameObject.SetActive(false);
        m_warningText[nHaveCount <= 0 ? 1 : 0].gameObject.SetActive(true);
        m_LvGradeButton[1].SetActive(false);
        return true;
    }

    /// <summary>
    /// Grade name and sprite, in the grade order 1, 2, 3, 12, 11, 4 that SetGradeCard uses.
    /// </summary>
    private void SetGradeName(int nGrade, UILabel label, UISprite icon)
    {
        int[] arrGrade = { 1, 2, 3, 12, 11, 4 };
        int idx = System.Array.IndexOf(arrGrade, nGrade);
        if (idx < 0)
            return;
        label.text = m_BpText.GetStringWithKey(string.Format("CardEnchantPopup_text{0}", 15 + idx));
        icon.spriteName = string.Format("common2_card_{0}", idx);
    }

    /// <summary>
    /// After a grade-up or an evolution, as LevelUpReflashed after a level-up: the open tab's
    /// material slots emptied (their cards and materials), sized again by the card's new grade as
    /// the tab's change sizes them, the material lists made again from the owned cards (the used
    /// ones gone, the others matched to the new grade), and the tab drawn again on that grade.
    /// </summary>
    public void GradeReflashed()
    {
        bool bGrade = m_nTabSelect == (int)CM_TAB.GRADE;
        GameObject[] cards = bGrade ? m_NewGradeCard : m_GradeCard;
        GameObject[] cardsBG = bGrade ? m_NewGradeCard_BG : m_GradeCard_BG;
        for (int i = 0; i < cardsBG.Length; i++)
        {
            if (cards != null && i < cards.Length && cards[i] != null)
                DestroyImmediate(cards[i]);
            cardsBG[i].name = (-1).ToString();
        }

        Card_Utill.ST_ENCHANT_DATA st = m_Card_Utill.m_stEnchantData;
        System.Array.Clear(bGrade ? st.gradeBat : st.evolutionBat, 0, st.gradeBat.Length);
        System.Array.Clear(bGrade ? st.gradePit : st.evolutionPit, 0, st.gradePit.Length);
        System.Array.Clear(bGrade ? st.gradeCheer : st.evolutionCheer, 0, st.gradeCheer.Length);

        int nMatCnt = m_Card_Utill.Get_MatCnt(st.nType == (int)CM_TYPE.BAT ? st.batter.grade : st.pitcher.grade);
        m_TeamData.Init3();
        if (bGrade)
        {
            m_NewGradeCard = new GameObject[nMatCnt];
            SetNewGrade();
        }
        else
        {
            m_GradeCard = new GameObject[nMatCnt];
            SetGrade();
        }
    }

    #endregion

    /// <summary>
    /// Swaps which of the two level-up material views lies on top of the list; pressing it again
    /// (or the refresh) swaps them back.
    /// </summary>
    public void MatChangeBtn()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
        m_bMatChange = !m_bMatChange;

        int nDepth = m_ScrollView[0].panel.depth;
        m_LvCardChange[0].depth = m_bMatChange ? nDepth : nDepth + 1;
        m_LvCardChange[1].depth = m_bMatChange ? nDepth + 1 : nDepth;
    }

    /// <summary>
    /// The upgrade button: a press, as the tutorial's step presses it.
    /// </summary>
    public void LevelUpBtn()
    {
        LevelUpBtnEvent(1);
    }

    /// <summary>
    /// Answer of the upgrade confirm popup: 1 sends the upgrade of the open tab (level up, grade
    /// up or evolution with the chosen materials); any other answer does nothing.
    /// </summary>
    public void LevelUpBtnEvent(int value)
    {
        if (value != 1)
            return;

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

        switch (m_nTabSelect)
        {
            case (int)CM_TAB.LEVEL:
                m_Indicator.Active();
                Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_CARDENCHANT);
                break;
            case (int)CM_TAB.GRADE:
                m_Indicator.Active();
                m_Net_Data.m_nGradeAndEvolutionType = 1;
                Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_CARDGRADEUP);
                break;
            case (int)CM_TAB.GRADE2:
                m_Indicator.Active();
                m_Net_Data.m_nGradeAndEvolutionType = 0;
                Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_CARDGRADEUP);
                break;
        }
    }
}
