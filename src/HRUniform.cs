/*
 * Shows the equipped homerun uniform as a card that slides in, plays its sounds and applies the
 * uniform's bonus to the running homerun battle, then slides out and hides itself. Every lookup
 * scans Net_Data's m_stHomerunUniform for the row whose nIndex minus 30000 equals MenuDirector's
 * m_nHomerunUniform, and falls back to row 0 when none matches. UniformCheck is the entry point:
 * it fills the card, applies the effect and starts the timed chain MoveIn, MoveOut, MoveEnd
 * through Invoke. Other callers read the uniform's value type and value, or clear the type in the
 * shared data so later reads get 0.
 */
using Network_Web;
using UIManager;
using UnityEngine;
using Util;

public class HRUniform : MonoBehaviour
{
    public GameObject GOUniformInfo;
    public UILabel UniformInfoText;
    public GameObject UniformObj;
    public UISprite UniformInfoCard;
    public UILabel UniformInfoName;
    public GameObject UniformEffect;
    private TweenPosition tsPosition_UniformInfo;
    private bool bUniformInfoIn;
    private bool bUniformMissUse;

    /// <summary>
    /// Caches the tween first, because MoveIn and MoveOut dereference it. The swing label is
    /// searched for under the parent object and left alone if it is absent.
    /// </summary>
    private void Start()
    {
        Uniform_MoveInit();
        CB_Util.GetInstance().LabelManegement(gameObject, "HRUniform_label0", 1);

        UILabel uiLabel = ObjectTools.findChild<UILabel>(transform.parent.gameObject, "swingLabel00", true);
        if (uiLabel != null)
        {
            uiLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text105");
        }
    }

    private void Update()
    {
    }

    public void Uniform_UniformMissSet(bool _miss)
    {
        bUniformMissUse = _miss;
    }

    public bool Uniform_UniformMiss()
    {
        return bUniformMissUse;
    }

    public bool Uniform_UniformInfoIn()
    {
        return bUniformInfoIn;
    }

    private void Uniform_CardInit()
    {
        // Stays 0 when no row matches, so the card then shows row 0's name.
        int nUniformRow = 0;
        for (int i = 0; i < Net_Data.GetInstance().m_stHomerunUniform.Count; i++)
        {
            if (Net_Data.GetInstance().m_stHomerunUniform[i].nIndex - 30000 == Director.MenuDirector.GetInstance().m_nHomerunUniform)
            {
                nUniformRow = i;
                break;
            }
        }
        // Only uniform numbers 1 to 17 get a card. The sprite name is zero-padded to two digits,
        // so uniform 5 uses "dress_05".
        if (Director.MenuDirector.GetInstance().m_nHomerunUniform > 0 && Director.MenuDirector.GetInstance().m_nHomerunUniform < 18)
        {
            UniformInfoCard.spriteName = string.Format("dress_{0:D2}", Director.MenuDirector.GetInstance().m_nHomerunUniform);
            UniformInfoName.text = Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].strName;
            UniformObj.SetActive(true);
        }
        else
        {
            UniformObj.SetActive(false);
        }
    }

    private void Uniform_MoveInit()
    {
        bUniformInfoIn = false;
        if (tsPosition_UniformInfo == null)
        {
            tsPosition_UniformInfo = GOUniformInfo.GetComponent<TweenPosition>();
        }
    }

    /// <summary>
    /// Activates the object before scheduling anything, then slides the info panel at y -60 from x
    /// -524 to -185 over 0.5 seconds. Sound EFF19 plays at once and EFF21 after 0.65 seconds. The
    /// slide-out is scheduled 2.3 seconds in, and MoveOut schedules MoveEnd 2 seconds after that,
    /// so the object hides about 4.3 seconds after this call.
    /// </summary>
    private void Uniform_MoveIn()
    {
        gameObject.SetActive(true);
        bUniformInfoIn = true;
        tsPosition_UniformInfo.from.y = -60f;
        tsPosition_UniformInfo.to.y = -60f;
        tsPosition_UniformInfo.from.x = -524f;
        tsPosition_UniformInfo.to.x = -185f;
        tsPosition_UniformInfo.duration = 0.5f;
        tsPosition_UniformInfo.delay = 0f;
        tsPosition_UniformInfo.ResetToBeginning();
        tsPosition_UniformInfo.PlayForward();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF19);
        Invoke("Uniform_Sound", 0.65f);
        UniformEffect.SetActive(true);
        Invoke("Uniform_MoveOut", 2.3f);
    }

    /// <summary>
    /// Mirrors MoveIn's slide, from x -185 back to -524, and turns the effect off before the final
    /// hide is scheduled.
    /// </summary>
    public void Uniform_MoveOut()
    {
        bUniformInfoIn = false;
        tsPosition_UniformInfo.from.y = -60f;
        tsPosition_UniformInfo.to.y = -60f;
        tsPosition_UniformInfo.from.x = -185f;
        tsPosition_UniformInfo.to.x = -524f;
        tsPosition_UniformInfo.duration = 0.5f;
        tsPosition_UniformInfo.delay = 0f;
        tsPosition_UniformInfo.ResetToBeginning();
        tsPosition_UniformInfo.PlayForward();
        UniformEffect.SetActive(false);
        Invoke("Uniform_MoveEnd", 2f);
    }

    public void Uniform_MoveEnd()
    {
        gameObject.SetActive(false);
    }

    private void Uniform_Sound()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF21);
    }

    public void Uniform_MoveMiss()
    {
        Uniform_MoveIn();
    }

    /// <summary>
    /// Returns true when the uniform number is 1 to 17. In that case it first sets the description
    /// text behind an NGUI colour tag, applies the bonus and starts the slide-in. Otherwise it
    /// hides the object at once and returns false.
    /// </summary>
    public bool UniformCheck()
    {
        Uniform_CardInit();
        int nUniformRow = 0;
        for (int i = 0; i < Net_Data.GetInstance().m_stHomerunUniform.Count; i++)
        {
            if (Net_Data.GetInstance().m_stHomerunUniform[i].nIndex - 30000 == Director.MenuDirector.GetInstance().m_nHomerunUniform)
            {
                nUniformRow = i;
                break;
            }
        }
        if (Director.MenuDirector.GetInstance().m_nHomerunUniform > 0 && Director.MenuDirector.GetInstance().m_nHomerunUniform < 18)
        {
            int nValueType = Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValueType1;
            int nValue = Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValue1;
            UniformInfoText.text = "[545d74]" + Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].strDesc;
            Uniform_effect((EnumList.HR_UNIFORM_TABLE)nValueType, nValue);
            Uniform_MoveIn();
            return true;
        }
        Uniform_MoveEnd();
        return false;
    }

    /// <summary>
    /// Uses a narrower range than UniformCheck: only uniform numbers 1 to 12 count as on, so 13 to
    /// 17 get a card but return false here.
    /// </summary>
    public bool UniformOn()
    {
        int nUniform = Director.MenuDirector.GetInstance().m_nHomerunUniform;
        bool result;
        if (nUniform > 0 && nUniform <= 12)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Returns row 0's type when no row matches the current uniform number.
    /// </summary>
    public int UniformOn_Type()
    {
        int nUniformRow = 0;
        for (int i = 0; i < Net_Data.GetInstance().m_stHomerunUniform.Count; i++)
        {
            if (Net_Data.GetInstance().m_stHomerunUniform[i].nIndex - 30000 == Director.MenuDirector.GetInstance().m_nHomerunUniform)
            {
                nUniformRow = i;
                break;
            }
        }
        return Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValueType1;
    }

    public int UniformOn_Value()
    {
        int nUniformRow = 0;
        for (int i = 0; i < Net_Data.GetInstance().m_stHomerunUniform.Count; i++)
        {
            if (Net_Data.GetInstance().m_stHomerunUniform[i].nIndex - 30000 == Director.MenuDirector.GetInstance().m_nHomerunUniform)
            {
                nUniformRow = i;
                break;
            }
        }
        return Net_Data.GetInstance().m_stHomerunUniform[nUniformRow].nValue1;
    }

    /// <summary>
    /// Reads the matching entry, clears nValueType1 and writes the entry back into the same row of
    /// the shared list. Afterwards UniformOn_Type returns 0 for this uniform.
    /// </summary>
    public void UniformOn_TypeReset()
    {
        int nUniformRow = 0;
        for (int i = 0; i < Net_Data.GetInstance().m_stHomerunUniform.Count; i++)
        {
            if (Net_Data.GetInstance().m_stHomerunUniform[i].nIndex - 30000 == Director.MenuDirector.GetInstance().m_nHomerunUniform)
            {
                nUniformRow = i;
                break;
            }
        }
        Net_Data.stHOMERUN_ITEM stUniform = Net_Data.GetInstance().m_stHomerunUniform[nUniformRow];
        stUniform.nValueType1 = 0;
        Net_Data.GetInstance().m_stHomerunUniform[nUniformRow] = stUniform;
    }

    /// <summary>
    /// Types other than the two handled here have no effect. The combo bonus makes _val GREAT combo
    /// checks, plus one more unless the player holds the combo plus-5 item or a random item whose
    /// kind is combo plus-5. For example, _val 3 gives four checks without that item and three with
    /// it.
    /// </summary>
    private void Uniform_effect(EnumList.HR_UNIFORM_TABLE _type, int _val)
    {
        switch (_type)
        {
            case EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_FIVERTIMEUP:
                GameManager.HRBattleManager.GetInstance().hrPiver.PiverStartTimePlus(_val);
                break;
            case EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_COMBOUP:
                for (int i = 0; i < _val; i++)
                {
                    GameManager.HRBattleManager.GetInstance().hrCombo.ComboPlusCheck(EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT);
                }
                if (!GameManager.HRBattleManager.GetInstance().hrItem.HRItem_haveItem(EnumList.HR_ITEM.HR_ITEM_COMBO_PLUS5)
                    && !(GameManager.HRBattleManager.GetInstance().hrItem.HRItem_haveItem(EnumList.HR_ITEM.HR_ITEM_RANDOM) && GameManager.HRBattleManager.GetInstance().hrItem.HRItem_haveRandomItemKind() == EnumList.HR_ITEM_RANDOM.HR_ITEM_RANDOM_COMBO_PLUS5))
                {
                    GameManager.HRBattleManager.GetInstance().hrCombo.ComboPlusCheck(EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT);
                }
                break;
        }
    }
}
