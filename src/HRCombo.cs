/*
 * Tracks the running combo and the best combo for the home-run batting mode, and drives the combo
 * label and sprite. Every judgment goes through ComboPlusCheck. PERFECT and GREAT tally the
 * judgment, add gold and extend the combo through ComboPlus, while GOOD, BAD and MISS call
 * ComboBroken unless an owned item or the uniform guards the combo. The stored count runs one
 * ahead of the shown number, so the first hit after a break shows nothing and the display starts
 * at the second. Start must cache the tweens before ComboPlus runs, and initialize reads the
 * uniform type before its ComboBroken call.
 */
using System;
using UnityEngine;
using Util;
using Director;


public class HRCombo : MonoBehaviour
{
    public UILabel UILabel_ComboNum;
    public UISprite UISprite_Combo;
    private TweenScale tsScale_comboNum;
    private TweenScale tsScale_comboText;
    /// <summary>
    /// Stored count, one more than the displayed combo, read and written only through
    /// Utility.G_GetInt and G_SetInt.
    /// </summary>
    private Data_Base.stDATAINT iComboNum = new Data_Base.stDATAINT();
    /// <summary>
    /// Best combo of the run, kept in shown units (stored count minus 1).
    /// </summary>
    private Data_Base.stDATAINT maxCombo = new Data_Base.stDATAINT();
    private EnumList.HR_UNIFORM_TABLE m_UniformType;

    private void Start()
    {
        // ComboPlus restarts these cached tweens, so it would hit a null tween if it ran before
        // Start.
        this.tsScale_comboNum = this.UILabel_ComboNum.GetComponent<TweenScale>();
        this.tsScale_comboText = this.UISprite_Combo.GetComponent<TweenScale>();
    }

    public void initialize()
    {
        Utility.G_SetInt(this.maxCombo, 0);
        Utility.G_SetInt(this.iComboNum, 0);
        this.UISprite_Combo.alpha = 0f;
        this.UILabel_ComboNum.alpha = 0f;
        // This must be read before the ComboBroken call below, because ComboBroken checks it to
        // decide whether to add the starting combo.
        this.m_UniformType = GameManager.HRBattleManager.GetInstance().hrHitDirection.uniformType;
        this.ComboBroken();
    }

    public int GetMaxCombo()
    {
        return Utility.G_GetInt(this.maxCombo);
    }

    public int GetCombo()
    {
        // Converts the stored count to the shown combo: stored 5 returns 4, and stored 0 or 1
        // returns 0.
        int storedCount = Utility.G_GetInt(this.iComboNum);
        if (storedCount > 0)
        {
            return storedCount - 1;
        }
        return 0;
    }

    public void ComboPlusCheck(EnumList.HR_JUDGMENT _kind)
    {
        int storedCount;
        switch (_kind)
        {
            case EnumList.HR_JUDGMENT.HR_JUDGMENT_PERFECT:
                GameManager.HRBattleManager.GetInstance().iJudgmentCount[6]++;
                GameManager.HRBattleManager.GetInstance().hrScore.SetGoldPlus(0xf);
                this.ComboPlus();
                break;

            case EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT:
                GameManager.HRBattleManager.GetInstance().iJudgmentCount[8]++;
                GameManager.HRBattleManager.GetInstance().hrScore.SetGoldPlus(5);
                this.ComboPlus();
                break;

            // These three judgments end the combo unless a guard holds. The guards are checked in
            // order (dedicated item, random item of the miss-defense kind, uniform shield), and
            // the first one that holds wins.
            case EnumList.HR_JUDGMENT.HR_JUDGMENT_GOOD:
            case EnumList.HR_JUDGMENT.HR_JUDGMENT_BAD:
            case EnumList.HR_JUDGMENT.HR_JUDGMENT_MISS:
                storedCount = Utility.G_GetInt(this.iComboNum);
                if (GameManager.HRBattleManager.GetInstance().hrItem.HRItem_haveItem(EnumList.HR_ITEM.HR_ITEM_MISS_DEFENSE))
                {
                    // A guard is spent only when a visible combo exists (stored count above 1).
                    // With stored 0 or 1 the case exits without using the item and without
                    // resetting, so the count stays as it was.
                    if (storedCount > 1)
                    {
                        GameManager.HRBattleManager.GetInstance().hrItem.HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_MISS_DEFENSE);
                        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_05);
                    }
                    break;
                }
                if (GameManager.HRBattleManager.GetInstance().hrItem.HRItem_haveItem(EnumList.HR_ITEM.HR_ITEM_RANDOM) && (GameManager.HRBattleManager.GetInstance().hrItem.HRItem_haveRandomItemKind() == EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_MISS_DEFENSE))
                {
                    if (storedCount > 1)
                    {
                        GameManager.HRBattleManager.GetInstance().hrItem.HRItem_useItem(EnumList.HR_ITEM.HR_ITEM_RANDOM);
                        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_05);
                    }
                    break;
                }
                // The uniform shield needs the uniform on, its type MISSNONE and
                // Uniform_UniformMiss true. Using it clears that flag, so it does not guard again
                // until the flag is set.
                if ((GameManager.HRBattleManager.GetInstance().hrUniform.UniformOn() && (GameManager.HRBattleManager.GetInstance().hrUniform.UniformOn_Type() == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_MISSNONE)) && GameManager.HRBattleManager.GetInstance().hrUniform.Uniform_UniformMiss())
                {
                    if (storedCount > 1)
                    {
                        GameManager.HRBattleManager.GetInstance().hrUniform.Uniform_MoveMiss();
                        GameManager.HRBattleManager.GetInstance().hrUniform.Uniform_UniformMissSet(false);
                        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_05);
                    }
                    break;
                }
                this.ComboBroken();
                break;
        }
    }

    private void ComboPlus()
    {
        int maxCount = Utility.G_GetInt(this.maxCombo);
        int storedCount = Utility.G_GetInt(this.iComboNum);
        ++storedCount;
        Utility.G_SetInt(this.iComboNum, storedCount);
        // Example: stored 1 becomes 2, the UI appears showing 1 and the text pops. From stored 3
        // onward only the number tween replays.
        if(storedCount > 1)
        {
            UISprite_Combo.alpha = 1.0f;
            UILabel_ComboNum.alpha = 1.0f;

            tsScale_comboNum.ResetToBeginning();
            tsScale_comboNum.PlayForward();

            if(storedCount == 2)
            {
                tsScale_comboText.ResetToBeginning();
                tsScale_comboText.PlayForward();
            }
            
            int shownCombo = storedCount - 1;
            UILabel_ComboNum.text = "" + shownCombo;

            // Achievement progress is reported only when m_networkGame is NT_INGAME_NONE.
            if(MenuDirector.GetInstance().m_networkGame == EnumList.NETWORK_TYPE.NT_INGAME_NONE)
            {
                AchieveManager.instance.SetInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.HIT_COMBO, (byte)shownCombo);
            }
        }

        // maxCombo stores the shown value (stored count minus 1), so comparing with <= against the
        // stored count minus 1 also fires when the combo just ties the best, for example max 4 and stored
        // 5.
        if(maxCount <= storedCount - 1)
        {
            // This also fires on the first hit after a break (stored 1, max 0), so
            // SetChallengeMission can receive 0.
            Utility.G_SetInt(this.maxCombo, storedCount-1);
            Data_Base.ChallengeData.GetInstance().SetChallengeMission( EnumList.eCHALLENGE_TYPE.HOMERUN_COMBO, storedCount-1 );
        }
    }

    public void ComboBroken()
    {
        Utility.G_SetInt(this.iComboNum, 0);
        this.UISprite_Combo.alpha = 0f;
        this.UILabel_ComboNum.alpha = 0f;
        GameManager.HRBattleManager.GetInstance().Balence_BallKind_Init();
        // With the combo-advance uniform, every break is followed by three GREAT judgments fed
        // through the manager's hrCombo. Each one also counts a GREAT and adds 5 gold.
        if (this.m_UniformType.Equals(EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_GET_COMBO_ADV_FIRST_HIT))
        {
            for (byte i = 0; i < 3; i = (byte)(i + 1))
            {
                GameManager.HRBattleManager.GetInstance().hrCombo.ComboPlusCheck(EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT);
            }
        }
    }
}
