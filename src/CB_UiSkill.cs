/*
 * Drives two skill buttons in a baseball battle screen, one per slot, where the slot number is the
 * TEAM_DATA1 side (home or away) of the team that owns it. Init_UseSkillEffect binds a skill
 * record to a slot and finds the button's child widgets on its first call. Update_SkillCoolTime is
 * polled to fill the cooldown and move a slot from UPDATE to FULL. A click or Check_AutoSkill then
 * moves it to RESERVE, and Add_ActiveSkill hands the skill to CB_Manager. For the player's own
 * skill, Make_PopupData can pause the game until PopupClick_UseSkillEvent resumes it. All methods
 * share the per-slot arrays, with m_teamMyAitype mapping slot to owner and m_teamtype mapping
 * owner to slot.
 */
using GameManager;
using System.Text;
using UnityEngine;
using Util;

public class CB_UiSkill : MonoBehaviour
{
    private enum SKILL_TYPE
    {
        MY_SKILL1,
        OTHER_SKILL1
    }

    /// <summary>
    /// Two buttons are expected, since entries 0 and 1 are read. Index 0 holds children prefixed
    /// "100_" and index 1 holds children prefixed "101_".
    /// </summary>
    public UIButton[] m_skillbtn;
    private UISprite[] m_skillsprite;
    private UISprite[] m_skillback;
    private UISprite[] m_skillReserve;
    private UILabel[] m_skillTime;
    private UILabel[] m_skillTxt;
    /// <summary>
    /// Indexed [slot, colour]. Column 0 holds the blue effect, used when the slot's owner is
    /// TEAM_DATA.NONE, and column 1 holds the red one for any other owner.
    /// </summary>
    private GameObject[,] m_fullparticle;
    private GameObject[,] m_activeparticle;
    private SKILLBTN_STATE[] m_skill_state;
    /// <summary>
    /// Elapsed cooldown in seconds per slot. Set_UseSkillCoolTime clamps it to m_skill_maxtime, and
    /// Click_UseSkillBtn compares it with that maximum to decide whether a click counts.
    /// </summary>
    private float[] m_skill_cooltime;
    /// <summary>
    /// Cooldown length per slot: the record's skillcooltime divided by 10, and possibly scaled down
    /// for the player's slot.
    /// </summary>
    private float[] m_skill_maxtime;
    /// <summary>
    /// Stays null until the first Init_UseSkillEffect, so Update_SkillCoolTime must not run before
    /// that. An entry whose index is -1 marks an empty slot.
    /// </summary>
    private ST_SKILLEFFECT[] save_useskilleffect;
    /// <summary>
    /// Slot remembered between Make_PopupData and PopupClick_UseSkillEvent, because the popup
    /// answers later through a callback.
    /// </summary>
    private int m_selectskill;
    private bool m_isMyteamAttack;
    /// <summary>
    /// Slot to owner: it holds TEAM_DATA.NONE for the player's slot and AI for the opponent's slot.
    /// </summary>
    private EnumList.TEAM_DATA[] m_teamMyAitype;
    /// <summary>
    /// Owner to slot, so m_teamtype[(int)TEAM_DATA.NONE] gives the player's slot number.
    /// </summary>
    private EnumList.TEAM_DATA1[] m_teamtype;
    /// <summary>
    /// Per-slot frame counter, so the cooldown display is refreshed only on every third update.
    /// </summary>
    private int[] m_delay_time;

    /// <summary>
    /// Allocates only the per-slot state arrays. Widget lookups wait for Init_UseSkillEffect,
    /// because they read m_skillbtn.
    /// </summary>
    public CB_UiSkill()
    {
        this.m_skill_state = new SKILLBTN_STATE[2];
        this.m_skill_cooltime = new float[2];
        this.m_skill_maxtime = new float[2];
        this.m_teamMyAitype = new EnumList.TEAM_DATA[2];
        this.m_teamtype = new EnumList.TEAM_DATA1[2];
        this.m_delay_time = new int[4];
    }

    /// <summary>
    /// Call once per team before the cooldown starts. A _skill of zero or more indexes the
    /// database's skill effect array, and a negative value hides that team's button.
    /// </summary>
    public void Init_UseSkillEffect(EnumList.TEAM_DATA _teamdata, int _skill)
    {
        // On the first call only, looks up the sprites, labels and particle objects under both
        // buttons. Later calls reuse them.
        if (this.save_useskilleffect == null)
        {
            this.save_useskilleffect = new ST_SKILLEFFECT[2];
            this.m_skillsprite = new UISprite[2];
            this.m_skillback = new UISprite[2];
            this.m_skillReserve = new UISprite[2];
            this.m_skillTime = new UILabel[2];
            this.m_fullparticle = new GameObject[2, 2];
            this.m_activeparticle = new GameObject[2, 2];
            this.m_skillTxt = new UILabel[2];
            this.m_skillsprite[0] = ObjectTools.findChild<UISprite>(this.m_skillbtn[0].gameObject, "100_skill_fore");
            this.m_skillsprite[1] = ObjectTools.findChild<UISprite>(this.m_skillbtn[1].gameObject, "101_skill_fore");
            this.m_skillback[0] = ObjectTools.findChild<UISprite>(this.m_skillbtn[0].gameObject, "100_skill_back");
            this.m_skillback[1] = ObjectTools.findChild<UISprite>(this.m_skillbtn[1].gameObject, "101_skill_back");
            this.m_skillReserve[0] = ObjectTools.findChild<UISprite>(this.m_skillbtn[0].gameObject, "100_skill_reserve");
            this.m_skillReserve[1] = ObjectTools.findChild<UISprite>(this.m_skillbtn[1].gameObject, "101_skill_reserve");
            this.m_skillTxt[0] = ObjectTools.findChild<UILabel>(this.m_skillbtn[0].gameObject, "100_skill_txt");
            this.m_skillTxt[1] = ObjectTools.findChild<UILabel>(this.m_skillbtn[1].gameObject, "101_skill_txt");
            this.m_skillTime[0] = ObjectTools.findChild<UILabel>(this.m_skillbtn[0].gameObject, "100_skill_time");
            this.m_skillTime[1] = ObjectTools.findChild<UILabel>(this.m_skillbtn[1].gameObject, "101_skill_time");
            this.m_fullparticle[0, 0] = ObjectTools.findChild(this.m_skillbtn[0].gameObject, "Uifx_SkillIcon_Blue01", true);
            this.m_fullparticle[0, 1] = ObjectTools.findChild(this.m_skillbtn[0].gameObject, "Uifx_SkillIcon_Red01", true);
            this.m_fullparticle[1, 0] = ObjectTools.findChild(this.m_skillbtn[1].gameObject, "Uifx_SkillIcon_Blue01", true);
            this.m_fullparticle[1, 1] = ObjectTools.findChild(this.m_skillbtn[1].gameObject, "Uifx_SkillIcon_Red01", true);
            this.m_activeparticle[0, 0] = ObjectTools.findChild(this.m_skillbtn[0].gameObject, "Uifx_SkillIcon_Looping_Blue01", true);
            this.m_activeparticle[0, 1] = ObjectTools.findChild(this.m_skillbtn[0].gameObject, "Uifx_SkillIcon_Looping_Red01", true);
            this.m_activeparticle[1, 0] = ObjectTools.findChild(this.m_skillbtn[1].gameObject, "Uifx_SkillIcon_Looping_Blue01", true);
            this.m_activeparticle[1, 1] = ObjectTools.findChild(this.m_skillbtn[1].gameObject, "Uifx_SkillIcon_Looping_Red01", true);
        }
        // The slot defaults to AWAY and becomes HOME when the match manager reports this team as
        // the home side.
        EnumList.TEAM_DATA1 teamSide = EnumList.TEAM_DATA1.AWAY;
        if (MatchManager.GetInstance().Match_isAWAYHOME_TEAM((int)_teamdata))
        {
            teamSide = EnumList.TEAM_DATA1.HOME;
        }
        // Both lookup maps are written here so that later code can go from slot to owner and from
        // owner to slot.
        this.m_teamMyAitype[(int)teamSide] = _teamdata;
        this.m_teamtype[(int)_teamdata] = teamSide;
        int slot = (int)teamSide;
        if (_skill > -1)
        {
            this.save_useskilleffect[slot] = CB_DataBase.GetInstance().array_useskilleffect[_skill];
            // For example, a skillcooltime of 150 gives a 15 second cooldown.
            this.m_skill_maxtime[slot] = this.save_useskilleffect[slot].skillcooltime / 10f;
            this.m_skillbtn[slot].gameObject.SetActive(true);
            this.m_skillsprite[slot].spriteName = string.Format("battle_skill_icon_{0:00}", this.save_useskilleffect[slot].icon);
            this.m_skillback[slot].spriteName = this.m_skillsprite[slot].spriteName;
            if (_teamdata == EnumList.TEAM_DATA.NONE)
            {
                this.m_skillbtn[slot].hoverSprite = "battle_skill_bg";
                this.m_skillbtn[slot].normalSprite = "battle_skill_bg";
                // Item state 0 cuts the player's cooldown to 80%, so 15 becomes 12. State 1 halves
                // it, so 15 becomes 7.5. Any other value leaves it unchanged.
                if (Director.MenuDirector.GetInstance().m_nUseitem_state[3] == 0)
                {
                    this.m_skill_maxtime[slot] *= 0.8f;
                }
                else if (Director.MenuDirector.GetInstance().m_nUseitem_state[3] == 1)
                {
                    this.m_skill_maxtime[slot] *= 0.5f;
                }
            }
            else
            {
                this.m_skillbtn[slot].hoverSprite = "battle_skill_bg2";
                this.m_skillbtn[slot].normalSprite = "battle_skill_bg2";
            }
            // INIT resets the fill to zero and disables the button. Counting only starts when an
            // UPDATE is later sent to this slot.
            this.Change_SkillUpdateAll(SKILLBTN_STATE.INIT, (int)teamSide);
        }
        else
        {
            // An empty record with index -1 makes Update_SkillCoolTime skip this slot. HIDE also
            // keeps the slot out of the all-slot broadcast.
            ST_SKILLEFFECT items;
            items = new ST_SKILLEFFECT();
            items.index = -1;
            this.save_useskilleffect[slot] = items;
            this.Change_SkillUpdateAll(SKILLBTN_STATE.HIDE, (int)teamSide);
            this.m_skillbtn[slot].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sends a state to every slot except hidden ones, so an empty slot is never woken up.
    /// </summary>
    public void Change_SkillUpdateAll(SKILLBTN_STATE _state)
    {
        for (int i = 0; i < this.m_skill_state.Length; i++)
        {
            if (this.m_skill_state[i] != SKILLBTN_STATE.HIDE)
            {
                this.Change_SkillUpdateAll(_state, i);
            }
        }
    }

    /// <summary>
    /// An UPDATE is only applied to a slot still in INIT. This way, starting the cooldown never
    /// knocks a FULL, RESERVE or ACTIVE slot back into counting. Any other state is forced.
    /// </summary>
    public void Change_SkillUpdateAll(SKILLBTN_STATE _state, int _slot)
    {
        if (_state == SKILLBTN_STATE.UPDATE)
        {
            if (this.m_skill_state[_slot] == SKILLBTN_STATE.INIT)
            {
                this.Change_SkillState(_slot, SKILLBTN_STATE.UPDATE);
            }
        }
        else
        {
            this.Change_SkillState(_slot, _state);
        }
    }

    /// <summary>
    /// Picks the particle colour from the slot's owner. The same rule applies to the looping
    /// particle below.
    /// </summary>
    private void Active_FullParticle(int _index, bool _isActive)
    {
        if (this.m_teamMyAitype[_index] == EnumList.TEAM_DATA.NONE)
        {
            this.m_fullparticle[_index, 0].SetActive(_isActive);
        }
        else
        {
            this.m_fullparticle[_index, 1].SetActive(_isActive);
        }
    }

    private void Active_ActiveParticle(int _index, bool _isActive)
    {
        if (this.m_teamMyAitype[_index] == EnumList.TEAM_DATA.NONE)
        {
            this.m_activeparticle[_index, 0].SetActive(_isActive);
        }
        else
        {
            this.m_activeparticle[_index, 1].SetActive(_isActive);
        }
    }

    /// <summary>
    /// The state is stored before the visuals change. States without a case here, such as HIDE, are
    /// only recorded.
    /// </summary>
    public void Change_SkillState(int _index, SKILLBTN_STATE _state)
    {
        this.m_skill_state[_index] = _state;
        switch (_state)
        {
            case SKILLBTN_STATE.INIT:
                {
                    this.Active_FullParticle(_index, false);
                    this.Active_ActiveParticle(_index, false);
                    this.m_skillReserve[_index].alpha = 0f;
                    this.m_skillTxt[_index].alpha = 0f;
                    this.m_skillbtn[_index].isEnabled = false;
                    this.Set_UseSkillCoolTime(_index, 0f);
                    break;
                }
            // Resets the slot and starts its cooldown in a single call.
            case SKILLBTN_STATE.INITUPDATE:
                {
                    this.Change_SkillState(_index, SKILLBTN_STATE.INIT);
                    this.Change_SkillState(_index, SKILLBTN_STATE.UPDATE);
                    break;
                }
            case SKILLBTN_STATE.UPDATE:
                {
                    if (this.m_skillTime[_index].alpha != 1f)
                    {
                        this.m_skillTime[_index].alpha = 1f;
                    }
                    break;
                }
            // Sets the cooldown to its maximum, which lets Click_UseSkillBtn accept clicks. It
            // also enables the button and hides the countdown text.
            case SKILLBTN_STATE.FULL:
                {
                    this.Active_FullParticle(_index, true);
                    this.m_skillReserve[_index].alpha = 1f;
                    this.m_skillReserve[_index].spriteName = "battle_yeyak_btn2";
                    this.m_skillTxt[_index].alpha = 1f;
                    this.m_skillTxt[_index].text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label41");
                    this.m_skillbtn[_index].isEnabled = true;
                    this.Set_UseSkillCoolTime(_index, this.m_skill_maxtime[_index]);
                    if (this.m_skillTime[_index].alpha != 0f)
                    {
                        this.m_skillTime[_index].alpha = 0f;
                    }
                    return;
                }
            // The button stays enabled and the cooldown stays at its maximum, so another click can
            // still switch the slot back to FULL.
            case SKILLBTN_STATE.RESERVE:
                {
                    this.Active_FullParticle(_index, false);
                    this.m_skillReserve[_index].alpha = 1f;
                    this.m_skillReserve[_index].spriteName = "battle_yeyak_btn";
                    this.m_skillTxt[_index].alpha = 1f;
                    this.m_skillTxt[_index].text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label40");
                    break;
                }
            // The cooldown is not reset here. It stays at its maximum until Add_ActiveSkill or a
            // later INIT sends the slot back to INIT.
            case SKILLBTN_STATE.ACTIVE:
                {
                    if (this.m_skillTime[_index].alpha != 0f)
                    {
                        this.m_skillTime[_index].alpha = 0f;
                    }
                    this.m_skillReserve[_index].alpha = 0f;
                    this.m_skillbtn[_index].isEnabled = false;
                    this.Active_FullParticle(_index, false);
                    this.Active_ActiveParticle(_index, true);
                    break;
                }
            default:
                {
                    return;
                }
        }
    }

    /// <summary>
    /// _team is ignored. An attacking-team type of 0 from the match manager is treated as the
    /// player's team batting.
    /// </summary>
    public void Set_AttackTeam(int _team)
    {
        if (MatchManager.GetInstance().Match_Get_AttTeamType() == 0)
        {
            this.m_isMyteamAttack = true;
            return;
        }
        this.m_isMyteamAttack = false;
    }

    /// <summary>
    /// Returns true when any slot changed state or a confirmation popup was raised. It does nothing
    /// while CB_Manager already has a skill effect index set. RESERVE slots fire according to
    /// skillusestate and who is batting. FULL slots are moved to RESERVE for the AI, and for the
    /// player only when auto-skill is on and the team's CB skill is zero or more.
    /// </summary>
    public bool Check_AutoSkill()
    {
        if (CB_Manager.GetInstance().Get_SeteffectIndex() > -1)
        {
            return false;
        }
        bool result = false;
        for (int i = 0; i < this.m_skill_state.Length; i++)
        {
            if (this.m_skill_state[i] == SKILLBTN_STATE.RESERVE)
            {
                // With a skillusestate of 0, the player's skill fires at any time. The AI's skill
                // fires only when skilllineup matches the AI side: 0 while the AI is defending and
                // 1 while it is batting.
                if (this.save_useskilleffect[i].skillusestate == 0)
                {
                    if (this.m_teamMyAitype[i] == EnumList.TEAM_DATA.NONE)
                    {
                        if (CB_Manager.GetInstance().m_uigame.Get_AutoSkill())
                        {
                            this.Add_ActiveSkill(i);
                        }
                        else
                        {
                            // With auto-skill off, the player is asked through a popup. result is
                            // still set, even though nothing has fired yet.
                            this.Make_PopupData((int)this.m_teamtype[(int)EnumList.TEAM_DATA.NONE]);
                        }
                        result = true;
                    }
                    else if ((this.save_useskilleffect[i].skilllineup == 0 && !this.m_isMyteamAttack) || (this.save_useskilleffect[i].skilllineup == 1 && this.m_isMyteamAttack))
                    {
                        this.Add_ActiveSkill(i);
                        result = true;
                    }
                }
                else if (this.save_useskilleffect[i].skillusestate == 1)
                {
                    if (this.m_teamMyAitype[i] == EnumList.TEAM_DATA.NONE && this.m_isMyteamAttack)
                    {
                        if (CB_Manager.GetInstance().m_uigame.Get_AutoSkill())
                        {
                            this.Add_ActiveSkill(i);
                        }
                        else
                        {
                            this.Make_PopupData((int)this.m_teamtype[(int)EnumList.TEAM_DATA.NONE]);
                        }
                        result = true;
                    }
                    else if (this.m_teamMyAitype[i] == EnumList.TEAM_DATA.AI && !this.m_isMyteamAttack)
                    {
                        this.Add_ActiveSkill(i);
                        result = true;
                    }
                }
                else if (this.m_teamMyAitype[i] == EnumList.TEAM_DATA.NONE && !this.m_isMyteamAttack)
                {
                    if (CB_Manager.GetInstance().m_uigame.Get_AutoSkill())
                    {
                        this.Add_ActiveSkill(i);
                    }
                    else
                    {
                        this.Make_PopupData((int)this.m_teamtype[(int)EnumList.TEAM_DATA.NONE]);
                    }
                    result = true;
                }
                else if (this.m_teamMyAitype[i] == EnumList.TEAM_DATA.AI && this.m_isMyteamAttack)
                {
                    this.Add_ActiveSkill(i);
                    result = true;
                }
            }
            else if (this.m_skill_state[i] == SKILLBTN_STATE.FULL)
            {
                if (this.m_teamMyAitype[i] == EnumList.TEAM_DATA.AI)
                {
                    this.Change_SkillState(i, SKILLBTN_STATE.RESERVE);
                    result = true;
                }
                else if (this.m_teamMyAitype[i] == EnumList.TEAM_DATA.NONE && CB_Manager.GetInstance().m_uigame.Get_AutoSkill() && MatchManager.GetInstance().Match_Get_MYTeam().Get_CBSkill() >= 0)
                {
                    this.Change_SkillState(i, SKILLBTN_STATE.RESERVE);
                    result = true;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Slots whose record index is -1 are skipped.
    /// </summary>
    public void Update_SkillCoolTime()
    {
        for (int i = 0; i < this.m_skill_state.Length; i++)
        {
            if (this.save_useskilleffect[i].index > -1)
            {
                this.Update_SkillCoolTime(i);
            }
        }
    }

    /// <summary>
    /// Time is added on every call while the slot is in UPDATE, but the counter only reaches 3 on
    /// every third call. Both the FULL check and the on-screen text can therefore lag by up to two
    /// frames.
    /// </summary>
    private void Update_SkillCoolTime(int _index)
    {
        if (this.m_skill_state[_index] != SKILLBTN_STATE.UPDATE)
        {
            return;
        }
        this.m_skill_cooltime[_index] += Time.deltaTime;
        this.m_delay_time[_index]++;
        if (this.m_delay_time[_index] > 2)
        {
            this.m_delay_time[_index] = 0;
            if (this.m_skill_cooltime[_index] >= this.m_skill_maxtime[_index])
            {
                this.Change_SkillState(_index, SKILLBTN_STATE.FULL);
                return;
            }
            this.Set_UseSkillCoolTime(_index, this.m_skill_cooltime[_index]);
        }
    }

    /// <summary>
    /// Clamps the cooldown and shows the fraction done. With a maximum of 12, a value of 3 gives a
    /// fill of 0.25 and the text "9". A value of 11.5 gives a remaining 0.5, shown as "0.50". A
    /// maximum of 0 goes straight to a fill of 1.
    /// </summary>
    private void Set_UseSkillCoolTime(int _index, float _value)
    {
        float fill = 0f;
        this.m_skill_cooltime[_index] = _value;
        if (this.m_skill_cooltime[_index] < this.m_skill_maxtime[_index])
        {
            fill = _value / this.m_skill_maxtime[_index];
        }
        else
        {
            this.m_skill_cooltime[_index] = this.m_skill_maxtime[_index];
            fill = 1f;
        }
        // The label is only rewritten when the fill actually changes.
        if (fill != this.m_skillsprite[_index].fillAmount)
        {
            this.m_skillsprite[_index].fillAmount = fill;
            float remaining = this.m_skill_maxtime[_index] - fill * this.m_skill_maxtime[_index];
            if (remaining < 1f)
            {
                this.m_skillTime[_index].text = string.Format("{0:0.00}", remaining);
                return;
            }
            this.m_skillTime[_index].text = string.Format("{0:0}", remaining);
        }
    }

    /// <summary>
    /// Clicks the player's own slot, whichever side it is on.
    /// </summary>
    public void Click_UseSkillBtnMy()
    {
        this.Click_UseSkillBtn((int)this.m_teamtype[(int)EnumList.TEAM_DATA.NONE]);
    }

    /// <summary>
    /// Acts only if slot 0 is the player's. During the tutorial it is accepted only at the
    /// GAME_BATTLE_3 step.
    /// </summary>
    public void Click_UseSkillBtn1()
    {
        if (this.m_teamMyAitype[0] == EnumList.TEAM_DATA.NONE)
        {
            if (Director.MenuDirector.GetInstance().m_bTutorial)
            {
                if (TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.GAME_BATTLE_3))
                {
                    this.Click_UseSkillBtn(0);
                }
            }
            else
            {
                this.Click_UseSkillBtn(0);
            }
        }
    }

    public void Click_UseSkillBtn2()
    {
        if (this.m_teamMyAitype[1] == EnumList.TEAM_DATA.NONE)
        {
            this.Click_UseSkillBtn(1);
        }
    }

    /// <summary>
    /// Clicks are ignored until the cooldown is full. When the timing allows use, the slot is
    /// reserved, and repeated clicks keep it reserved. Otherwise each click toggles between RESERVE
    /// and FULL.
    /// </summary>
    private void Click_UseSkillBtn(int _index)
    {
        if (this.m_skill_cooltime[_index] < this.m_skill_maxtime[_index])
        {
            return;
        }
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        if (this.Check_UseSkillTimming(_index))
        {
            this.Change_SkillState(_index, SKILLBTN_STATE.RESERVE);
            return;
        }
        if (this.m_skill_state[_index] == SKILLBTN_STATE.RESERVE)
        {
            this.Change_SkillState(_index, SKILLBTN_STATE.FULL);
            return;
        }
        this.Change_SkillState(_index, SKILLBTN_STATE.RESERVE);
    }

    /// <summary>
    /// Timing is allowed for usestate 0 at any time, for 1 while my team bats and for 2 while it
    /// fields. In every case there must also be fewer than three outs.
    /// </summary>
    private bool Check_UseSkillTimming(int _index)
    {
        return (this.save_useskilleffect[_index].skillusestate == 0 || (this.save_useskilleffect[_index].skillusestate == 1 && this.m_isMyteamAttack) || (this.save_useskilleffect[_index].skillusestate == 2 && !this.m_isMyteamAttack)) && CB_Manager.GetInstance().Get_OutCount() < 3;
    }

    /// <summary>
    /// Sets timeScale to 0 and stops the next game read. Both stay that way until
    /// PopupClick_UseSkillEvent runs, so every popup must be answered. The message is built from
    /// the inning, the half, attack or defence text, the outs, the occupied bases and the skill
    /// description.
    /// </summary>
    private void Make_PopupData(int _skillindex)
    {
        bool isAttacking = false;
        string text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text0");
        Time.timeScale = 0f;
        CB_Manager.GetInstance().Set_nextReadGame(false);
        this.m_selectskill = _skillindex;
        if (MatchManager.GetInstance().Match_Get_AttTeamType() == 0)
        {
            isAttacking = true;
            text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text1");
        }
        StringBuilder stringBuilder = new StringBuilder();
        // Checks bases 1 to 3, where a runner index of zero or more means occupied. Runners on
        // first and third produce "1,3" followed by the text2 suffix.
        for (int i = 1; i < 4; i++)
        {
            if (baseBallManager.CRUNNER(i).m_data.m_idx >= 0)
            {
                stringBuilder.Append(i);
                stringBuilder.Append(",");
            }
        }
        if (stringBuilder.Length > 0)
        {
            // Drops the trailing comma before the suffix is added.
            stringBuilder = stringBuilder.Remove(stringBuilder.Length - 1, 1);
            stringBuilder.Append(BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text2"));
        }
        else
        {
            stringBuilder.Append(BpTextResourceManager.GetInstance().GetStringWithKey("TeamInfoPopup_text0_1"));
        }
        string halfText;
        if (CB_Manager.GetInstance().pInfo.bhalf)
        {
            halfText = BpTextResourceManager.GetInstance().GetStringWithKey("gameInfo_text0");
        }
        else
        {
            halfText = BpTextResourceManager.GetInstance().GetStringWithKey("gameInfo_text1");
        }
        // The inning is shown one-based. An out count of zero is shown as its own text instead of
        // "0".
        string explainContext = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text4", new object[]
        {
            Utility.G_GetInt(CB_Manager.GetInstance().pInfo.inning) + 1,
            halfText,
            text,
            (CB_Manager.GetInstance().Get_OutCount() != 0) ? CB_Manager.GetInstance().Get_OutCount().ToString() : BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text7"),
            stringBuilder.ToString(),
            this.save_useskilleffect[_skillindex].description
        });
        PopupBox.GetInstance().SetPopup_UseSkill(BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiSkill_text8"), explainContext, this.save_useskilleffect[_skillindex], isAttacking, new PopupCtrl.SelectIconDelegate(this.PopupClick_UseSkillEvent));
    }

    /// <summary>
    /// A value of 1 confirms the skill. Any other value returns the player's slot to FULL so it can
    /// be tried again. Reading the game resumes in both cases.
    /// </summary>
    public void PopupClick_UseSkillEvent(int value)
    {
        CB_Manager.GetInstance().Init_GameSpeed(false);
        if (value == 1)
        {
            this.Add_ActiveSkill(this.m_selectskill);
        }
        else
        {
            this.Change_SkillState((int)this.m_teamtype[(int)EnumList.TEAM_DATA.NONE], SKILLBTN_STATE.FULL);
        }
        CB_Manager.GetInstance().Set_nextReadGame(true);
    }

    /// <summary>
    /// Registers the skill with CB_Manager using its owner, slot and skill index. A skillcount
    /// above zero shows the ACTIVE loop. Otherwise the slot drops to INIT and waits for the next
    /// UPDATE broadcast to start a new cooldown.
    /// </summary>
    private void Add_ActiveSkill(int _index)
    {
        CB_Manager.GetInstance().Add_UseSkillList(this.m_teamMyAitype[_index], _index, this.save_useskilleffect[_index].index);
        if (this.save_useskilleffect[_index].skillcount > 0)
        {
            this.Change_SkillState(_index, SKILLBTN_STATE.ACTIVE);
            return;
        }
        this.Change_SkillState(_index, SKILLBTN_STATE.INIT);
    }
}
