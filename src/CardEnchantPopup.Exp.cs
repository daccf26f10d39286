/*
 * Builds the level-up preview in the enchant popup for the card being enchanted, which may be a
 * batter or a pitcher. SetExp reads the card's level, exp, grade and max level, then sets the
 * buttons and masks and the current-level progress bar. It adds the summed material exp and walks
 * the level thresholds to predict the reachable level and the bar fraction inside it, storing both
 * in m_Net_Data. StateCheck then reads m_Net_Data.m_nLevelUpCheck to fill the stat labels, so that
 * field must be set before each call.
 */
using UnityEngine;
using System;

using Data_Base;
using EnumList;
using Network_Web;
using Util;

public partial class CardEnchantPopup : MonoBehaviour
{
    // Card 가져와서 사용 셋지
    void SetExp()
    {
        int nearGrade = 0, i_thisLevel = 0, nearLevel;
        CARD_ENCHANT enchant = CARD_ENCHANT.NONE;
        long         i_Level = 0, i_NeedExp = 0, i_MatExp = 0, i_thisExp = 0, i_ExpReflasged = 0;

        // Both branches copy the same fields, from either the batter or the pitcher record, so the
        // code below does not depend on card type. Grade is copied into both nearGrade and
        // nearLevel, and later calls pass either one as the first GetNextExp argument.
        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            int		nLv;
            BatterInfo p = m_Card_Utill.m_stEnchantData.batter;

            nLv = Utility.G_GetInt(p.g_level);
            i_thisLevel = nLv;
            m_nMaxLevel = p.maxLevel;
            nearGrade = p.grade;
            i_thisExp = p.exp;
            nearLevel = p.grade;
            enchant = p.enchant;

        }
        else
        {
            int		nLv = 0;
            PitcherInfo p = m_Card_Utill.m_stEnchantData.pitcher;
            nLv = Utility.G_GetInt(p.g_level);
            i_thisLevel = nLv;
            m_nMaxLevel = p.maxLevel;
            nearGrade = p.grade;
            i_thisExp = p.exp;
            nearLevel = p.grade;
            enchant = p.enchant;

        }

        // When WarningBox_TypeB returns true, mask 1 is switched on before any other button state
        // is set.
        if( WarningBox_TypeB() )
            m_LvGradeButtonMask[1].SetActive(true);

        // m_nLevelUpCheck starts as the current level, so StateCheck has a level to look up even
        // on the early-return paths.
        m_Net_Data.m_nLevelUpCheck = 0;
        m_nThisLevel = i_thisLevel;
        m_Net_Data.m_nLevelUpCheck = i_thisLevel;

        m_Net_Data.m_nLevelUpExp2 = i_thisExp;
        m_nThisExp = i_thisExp;

        // A card already at or past its max level shows max-level labels and the warning text, and
        // its level-up button is hidden. No exp is computed.
        if (i_thisLevel >= m_nMaxLevel)
        {
            m_Net_Data.m_nLevelUpCheck = m_nMaxLevel;
            m_LvText[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text2", m_nMaxLevel);
            StateCheck(enchant, i_thisLevel, nearLevel, m_LvText);
            m_LvGradeButtonMask[0].SetActive(true);
            m_LvGradeButton[1].SetActive(false);
            m_LvUpWarningLabel.text = m_BpText.GetStringWithKey("Jp_text74");
            return;
        }

        m_LvGradeButton[0].SetActive(true);
        m_LvGradeButton[1].SetActive(true);

        // Compared below against the card's own exp, so the value acts as the exp threshold for
        // the current level. The threshold of the level below is the bar's zero point, and at
        // level 1 that zero point is 0.
        i_NeedExp = m_Card_Utill.GetNextExp(nearGrade, i_thisLevel);

        long i_BeforeNeedExp = 0;

        if (i_thisLevel > 1)
        {
            i_BeforeNeedExp = m_Card_Utill.GetNextExp(nearLevel, i_thisLevel - 1);
        }
        int iTest;
        long check_Exp = 0;

        //스펙업 금액
        i_Level = m_Card_Utill.Get_LevelUpPrice();

        // The cast to long truncates to whole percent before dividing back. With exp 150, lower
        // threshold 100 and upper 200: (50/100)*100 = 50, giving 0.5.
        float i_percent = (long)((i_thisExp - (float)i_BeforeNeedExp) / (i_NeedExp - (float)i_BeforeNeedExp) * 100);
        i_percent /= 100;
        m_Net_Data.m_nLevelUpExp1 =  m_LvExpBar.value = i_percent;
        // From here m_nThisExp and m_nLevelUpExp2 hold the bar fraction (0..1) taken from
        // m_nLevelUpExp1, not the raw exp.
        m_nThisExp = m_Net_Data.m_nLevelUpExp1;
        m_Net_Data.m_nLevelUpExp2 = m_nThisExp;

        m_LvText[0].text = string.Format("Lv.{0}", i_thisLevel);

        i_MatExp = m_Card_Utill.Get_Sum_MatExp();

        check_Exp = m_Card_Utill.Get_Sum_MatExp();

        // Predicted total exp after consuming all material cards. The loop compares each threshold
        // against this value.
        i_ExpReflasged = i_thisExp + i_MatExp;

        // Defaults the preview label to max level. The branches below overwrite it with the
        // predicted level.
        m_LvText[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text2", m_nMaxLevel);
        m_LvGradePrice.text = Utility.ChangeStringCommaFormat(string.Format("{0}", i_Level));

        //재료 카드 장착 X
        if (m_Card_Utill.Get_Sum_MatExp() <= 0)
        {

            // With no material exp the preview equals the current level, mask 0 covers the
            // level-up action and the warning text is shown.
            m_LvText[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text2", i_thisLevel);
            m_Net_Data.m_nLevelUpCheck = i_thisLevel;

            m_LvGradeButtonMask[1].SetActive(false);
            m_LvGradeButtonMask[0].SetActive(true);
            StateCheck(enchant, i_thisLevel, nearLevel, m_LvText);
            m_nThisLevel = i_thisLevel;
            m_Net_Data.m_nLevelUpCheck = i_thisLevel;
            m_nThisExp = m_Net_Data.m_nLevelUpExp1;
            m_Net_Data.m_nLevelUpExp2 = m_nThisExp;
            m_LvUpWarningLabel.text = m_BpText.GetStringWithKey("Jp_text74");
            return;
        }

        m_LvGradeButtonMask[0].SetActive(false);


        //재료 카드 장착 O

        for (iTest = 1; iTest < m_nMaxLevel; iTest++)
        {
            // Scans levels upward and stops at the first threshold the total exp has not reached.
            // That level becomes the preview.
            i_NeedExp = m_Card_Utill.GetNextExp(nearLevel, iTest);

            if (i_ExpReflasged < i_NeedExp)
            {
                // At level 1 there is no lower threshold, so the fraction is total divided by the
                // first threshold.
                if (iTest == 1)
                {
                    m_Net_Data.m_nLevelUpExp2 = i_ExpReflasged / (float)i_NeedExp;
                    m_Net_Data.m_nLevelUpExp2 = (float)roun(m_Net_Data.m_nLevelUpExp2, 1);
                    m_LvText[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text2", iTest);
                    m_Net_Data.m_nLevelUpCheck = iTest;
                }
                else if (iTest - 1 >= m_nMaxLevel - 1)
                {
                    m_Net_Data.m_nLevelUpExp2 = 1;
                    m_LvText[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text2", m_nMaxLevel);
                    m_Net_Data.m_nLevelUpCheck = m_nMaxLevel;
                }
                else
                {
                    i_BeforeNeedExp = m_Card_Utill.GetNextExp(nearLevel, iTest - 1);
                    // Fraction of the way from the previous threshold to this one. Example with
                    // max level 5, thresholds 100/200/300/400 and total 350: the loop stops at
                    // iTest 4, (350-300)/(400-300) = 0.5, and the preview is level 4.
                    m_Net_Data.m_nLevelUpExp2 = (i_ExpReflasged - (float)i_BeforeNeedExp) / (i_NeedExp - (float)i_BeforeNeedExp);
                    m_Net_Data.m_nLevelUpExp2 = (float)roun(m_Net_Data.m_nLevelUpExp2, 1);
                    m_LvText[3].text = m_LvText[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text2", iTest);
                    m_Net_Data.m_nLevelUpCheck = iTest;
                }
                break;
	    }
            else if( iTest >= m_nMaxLevel-1 )
            {
                // Reached on the last iteration when the total also covers threshold maxLevel-1.
                // The preview is capped at max level with a full bar, for example a total of 500
                // with the thresholds above.
                if (iTest + 1 >= m_nMaxLevel)
                {
                    m_Net_Data.m_nLevelUpExp2 = 1;
                    m_LvText[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text2", m_nMaxLevel);
                    m_Net_Data.m_nLevelUpCheck = m_nMaxLevel;
                }
                else
                {
                    i_BeforeNeedExp = m_Card_Utill.GetNextExp(nearLevel, iTest - 1);
                    m_Net_Data.m_nLevelUpExp2 = (i_ExpReflasged - (float)i_BeforeNeedExp) / (i_NeedExp - (float)i_BeforeNeedExp);
                    m_Net_Data.m_nLevelUpExp2 = (float)roun(m_Net_Data.m_nLevelUpExp2, 1);
                    m_LvText[3].text = m_BpText.GetStringWithKey("CardEnchantPopup_text2", iTest);
                    m_Net_Data.m_nLevelUpCheck = iTest;
                }
                break;
            }
        }

        // Runs after the loop so the stat labels use the predicted level stored in
        // m_nLevelUpCheck.
        StateCheck(enchant, i_thisLevel, nearLevel, m_LvText);

        m_Net_Data.m_nLEvelUpExpReflashed = i_ExpReflasged;


    }

    /// <summary>
    /// Truncates rather than rounds. It removes the remainder of num modulo 0.01^a, so with a = 1,
    /// 0.4567 becomes about 0.45, subject to floating-point error.
    /// </summary>
    public double roun(double num, int a)
    {
        double remainder;

        remainder = num % System.Math.Pow(0.01, a);

        return num - remainder;
    }

    // Stat SubtypeGroup 셋팅
    private void StateCheck(CARD_ENCHANT enchant, int level, int nGrade, UILabel[] strState)
    {
        int i_main_check;
        int i_sub_check;

        // Main and sub stat bonuses are looked up by the predicted level, not the current one.
        i_main_check = m_Database.DB_Get_Main_Level_Value(m_Net_Data.m_nLevelUpCheck);
        i_sub_check = m_Database.DB_Get_Sub_Level_Value(m_Net_Data.m_nLevelUpCheck);

        // Label 2 is moved vertically: y 12 when it is the only line (legend batter), y 25
        // otherwise.
        Vector3 statePos = strState[2].transform.localPosition;

        if (m_Card_Utill.m_stEnchantData.nType == (int)CM_TYPE.BAT)
        {
            // 타자
            if (nGrade == (int)EnumList.eCARD_GRADE.LEGEND)
            {
                // 전설 
                strState[2].transform.localPosition = new Vector3(statePos.x, 12.0f, statePos.z);
                // A legend batter shows one enchant line whose bonus is the predicted level minus
                // one, and label 1 is cleared.
                strState[2].text = string.Format("{0} (+{1})",m_BpText.GetStringWithKey("legend_enchant1"), m_Net_Data.m_nLevelUpCheck - 1);
                strState[1].text = string.Empty;

            }
            else
            {

                strState[2].transform.localPosition = new Vector3(statePos.x, 25.0f, statePos.z);


                // Each enchant value and its ALL variant share the same pair of stat names. A
                // value not listed here leaves the labels' previous text, and the bonuses are
                // still appended to it.
                switch (enchant)
                {

                case CARD_ENCHANT.PT:
                case CARD_ENCHANT.ALLPT:
                    strState[1].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_0");
                    strState[2].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_4");
                    break;

                case CARD_ENCHANT.PS:
                case CARD_ENCHANT.ALLPS:
                    strState[1].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_0");
                    strState[2].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_2");
                    break;

                case CARD_ENCHANT.PF:
                case CARD_ENCHANT.ALLPF:
                    strState[1].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_0");
                    strState[2].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_3");
                    break;

                case CARD_ENCHANT.CT:
                case CARD_ENCHANT.ALLCT:
                    strState[1].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_1");
                    strState[2].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_4");
                    break;

                case CARD_ENCHANT.CS:
                case CARD_ENCHANT.ALLCS:
                    strState[1].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_1");
                    strState[2].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_2");
                    break;

                case CARD_ENCHANT.CF:
                case CARD_ENCHANT.ALLCF:
                    strState[1].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_1");
                    strState[2].text = m_BpText.GetStringWithKey("BATTER_STATE_NAME_3");
                    break;

                    
                default:
                    break;
                }

                strState[1].text = string.Format("{0} (+{1})", strState[1].text, i_main_check);
                strState[2].text = string.Format("{0} (+{1})", strState[2].text, i_sub_check);
            }
        }
        else
        {
            // 배터리

            strState[2].transform.localPosition = new Vector3(statePos.x, 25.0f, statePos.z);

            if(nGrade == (int)EnumList.eCARD_GRADE.LEGEND)
            {
                // 전설 
                strState[1].text = string.Format("{0} (+{1})", m_BpText.GetStringWithKey("EQUIP_STATE_NAME_1"), m_Net_Data.m_nLevelUpCheck - 1);
                strState[2].text = string.Format("{0} (+{1})", m_BpText.GetStringWithKey("EQUIP_STATE_NAME_0"), m_Net_Data.m_nLevelUpCheck - 1);
            }
            else
            {

                int i_index;
                // An enchant of 35 would give group 25.
                int i_group = (int)enchant > 30 ? (int)enchant - 10 : (int)enchant;	// 30 초과 값은 10을 빼서 구종 그룹 값으로 변경해준다.


                PitcherInfo p = m_Card_Utill.m_stEnchantData.pitcher;
                // Scans the six ball slots for the first one whose group matches. If none matches,
                // both labels keep their previous text and only the bonuses are appended.
                for (i_index = 0; i_index < 6; i_index++)
                {
                    if (p.ball[i_index].group == i_group)
                    {
                        // Label 1 always takes slot 0's name, and label 2 takes the matching
                        // slot's name.
                        strState[1].text = p.ball[0].kor_name;
                        strState[2].text = p.ball[i_index].kor_name;
                        break;
                    }
                }

                // For pitchers label 1 gets the sub bonus and label 2 the main bonus, the reverse
                // of the batter order.
                strState[1].text = string.Format("{0} (+{1})", strState[1].text, i_sub_check);
                strState[2].text = string.Format("{0} (+{1})", strState[2].text, i_main_check);
            }
        }
    }
 }
