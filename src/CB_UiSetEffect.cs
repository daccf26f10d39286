/*
 * Plays a timed combo set effect overlay for the attacking team. Set_SetEffect stores the batting
 * slot, rotation and effect data and enters INIT, which shows the object, draws one batter card
 * per root and opens the team's effect box. Update moves INIT to START after 1.2 seconds and START
 * to END after 4.5 more, unless Finish_SetEffect forces END sooner. While the effect runs,
 * Time.timeScale is held at 1 and the manager's next-read flag is cleared, and END restores both
 * and hides the object through the NULL state.
 */
#region

using UnityEngine;
using Data_Base;

#endregion

public class CB_UiSetEffect : MonoBehaviour {

    public UISprite m_playersprite;
    public UISprite m_textsprite;
    public UILabel m_itemsublabel;
    public UILabel[] m_cardeffectlabel;
    public Transform[] m_combocard_root;

    /// <summary>
    /// Card objects created on the first INIT, one per entry of m_combocard_root, then handed back
    /// to DrawBatterCard on later runs so existing cards are redrawn rather than new ones made.
    /// </summary>
    private GameObject[] m_combocard_obj;
    private UITexture[] m_batter_sprite;

    private Animator m_setAnimator;
    private ST_SETEFFECT m_ST_SETEFFECT;
    private CB_SETEFFECT m_comboskill_state;

    private int m_teamslottype;
    private Data_Base.TeamInfo m_teaminfo;

    private int m_rotation;

    /// <summary>
    /// Seconds spent in the current state, which Update compares against ui_delay_time.
    /// </summary>
    private float m_delayTime = 0;
    private float ui_delay_time = 0;
    /// <summary>
    /// Time.timeScale captured on entering INIT and written back on END; a second INIT before END
    /// would capture the forced value of 1.
    /// </summary>
    private float m_savetimescale;


    /// <summary>
    /// Zeroes the elapsed counter so each state measures its wait from its own start.
    /// </summary>
    private void Set_DelayTime(float _delayTime)
    {
        m_delayTime = 0;
        ui_delay_time = _delayTime;
    }

    public CB_SETEFFECT Get_ComboSkillState()
    {
        return m_comboskill_state;
    }

    public void Set_SetEffect(int _teamslotdata, int _rotation, ST_SETEFFECT _ST_SETEFFECT)
    {
        // The team is read only here, and both the uniform textures in Init_Value and the cards
        // drawn in INIT use it.
        m_teaminfo = GameManager.MatchManager.GetInstance().Match_Get_AttTeam();
        m_teamslottype = _teamslotdata;
        m_rotation = _rotation;

        // Attacking team type 0 picks the my-team caption and any other value picks the opponent
        // caption; Start_Tween branches on the same value.
        if (GameManager.MatchManager.GetInstance().Match_Get_AttTeamType() == 0)
        {
            m_playersprite.spriteName = "battte_cut_txt_my_team";
        }
        else
        {
            m_playersprite.spriteName = "battte_cut_txt_you_team";
        }
        m_playersprite.MakePixelPerfect();

        m_ST_SETEFFECT = _ST_SETEFFECT;
        // Must follow the assignment of m_ST_SETEFFECT, because INIT reads its name and effect
        // array at once.
        Change_ComboSkillState(CB_SETEFFECT.INIT);
    }

    private void Init_Value()
    {
        // The Animator is cached and disabled on first use, so it stays still until Start_Tween
        // picks a clip and enables it.
        if (m_setAnimator == null)
        {
            m_setAnimator = GetComponent<Animator>();
            m_setAnimator.enabled = false;
        }

        if (m_batter_sprite == null)
        {
            m_batter_sprite = new UITexture[3];

            for (int index = 0; index < m_batter_sprite.Length; index++)
            {
                // Finds the three child textures whose names end in 1, 2 and 3, so index 0 maps to
                // suffix 1.
                m_batter_sprite[index] = ObjectTools.findChild<UITexture>(gameObject, string.Format("SM_CH01_{0}", (index + 1)), true).GetComponent<UITexture>();
            }
        }

        for (int index = 0; index < m_batter_sprite.Length; index++)
        {
            // Under the kr locale the logo number is used directly as the two-digit suffix, e.g.
            // logo 7 gives T_Bat_uniform07; other locales convert it first with
            // GetTeamIndexClientToDB.
            switch (Game_Setting.Get_Local())
            {
            case "kr":
                m_batter_sprite[index].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(
                    string.Format("g_image/T_Bat_uniform{0:00}", m_teaminfo.teamLogo));
                break;
            default:
                    m_batter_sprite[index].mainTexture =
                        AssetBundleManager.GetInstance().LoadAsset_Texture(
                            string.Format(
                                "g_image/T_Bat_uniform{0:00}",
                                Database.GetInstance().GetTeamIndexClientToDB(m_teaminfo.teamLogo)));
                break;
            }
        }
    }

    private void Start_Tween()
    {
        if (GameManager.MatchManager.GetInstance().Match_Get_AttTeamType() == 0)
        {
            m_setAnimator.Play("Ani_SetEffect_Blue01");
        }
        else
        {
            m_setAnimator.Play("Ani_SetEffect_Red01");
        }
        m_setAnimator.enabled = true;
    }



    private void Change_ComboSkillState(CB_SETEFFECT _state)
    {
        m_comboskill_state = _state;
        switch (_state)
        {
        case CB_SETEFFECT.NULL:
            gameObject.SetActive(false);
            break;
        case CB_SETEFFECT.INIT:
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_07);

            // Forcing a scale of 1 keeps the deltaTime-based waits and the animation at normal
            // speed, whatever the game speed was.
            m_savetimescale = Time.timeScale;
            Time.timeScale = 1f;

            // The next-read flag stays false for the whole effect, and END sets it back to true.
            CB_Manager.GetInstance().Set_nextReadGame(false);
            gameObject.SetActive(true);
            Init_Value();
            m_itemsublabel.text = m_ST_SETEFFECT.name;
            if (m_combocard_obj == null)
            {
                m_combocard_obj = new GameObject[m_combocard_root.Length];

                for (int index = 0; index < m_combocard_root.Length; index++)
                {
                    // Card i shows the batter at rotation + i and label i shows effect[i] as a
                    // result name, so effect and m_cardeffectlabel need at least as many entries
                    // as m_combocard_root.
                    m_combocard_obj[index] = DrawPlayerCard.GetInstance().DrawBatterCard(m_teaminfo.Get_Batter(m_rotation + index), m_combocard_root[index]);
                    m_cardeffectlabel[index].text = CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)m_ST_SETEFFECT.effect[index]);
                }
            }
            else
            {
                for (int index = 0; index < m_combocard_root.Length; index++)
                {
                    m_combocard_obj[index] = DrawPlayerCard.GetInstance().DrawBatterCard(m_teaminfo.Get_Batter(m_rotation + index), null, m_combocard_obj[index]);
                    m_cardeffectlabel[index].text = CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)m_ST_SETEFFECT.effect[index]);
                }
            }
            // The box x offset drops by 29 per rotation step: rotation 0 gives 55, 1 gives 26, 2
            // gives -3.
            CB_Manager.GetInstance().m_uigame.m_teamuimng[m_teamslottype].Init_EffectBox(55 - (m_rotation * 29), 96);
            CB_Manager.GetInstance().m_uigame.m_teamuimng[m_teamslottype].Set_EffectBox(true);

            Set_DelayTime(1.2f);
            break;
        case CB_SETEFFECT.START:
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF102);
            Start_Tween();
            Set_DelayTime(4.5f);
            break;
        // Hides the box, reenables next-read, hides this object through NULL, and only then
        // restores the saved time scale.
        case CB_SETEFFECT.END:
            CB_Manager.GetInstance().m_uigame.m_teamuimng[m_teamslottype].Set_EffectBox(false);
            CB_Manager.GetInstance().Set_nextReadGame(true);
            Change_ComboSkillState(CB_SETEFFECT.NULL);

            Time.timeScale = m_savetimescale;
            break;
        }
    }

    /// <summary>
    /// Runs END directly from whatever state the effect is in.
    /// </summary>
    public void Finish_SetEffect()
    {
        Change_ComboSkillState(CB_SETEFFECT.END);
    }

    /// <summary>
    /// Only INIT and START advance on their own; END and NULL wait for the next Set_SetEffect.
    /// </summary>
    private void Update()
    {
        switch (m_comboskill_state)
        {
        case CB_SETEFFECT.INIT:
            m_delayTime += Time.deltaTime;
            if (m_delayTime > ui_delay_time)
            {
                m_delayTime = 0;
                Change_ComboSkillState(CB_SETEFFECT.START);
            }
            break;
        case CB_SETEFFECT.START:
            m_delayTime += Time.deltaTime;
            if (m_delayTime > ui_delay_time)
            {
                m_delayTime = 0;
                Change_ComboSkillState(CB_SETEFFECT.END);
            }
            break;
        }
    }

    /// <summary>
    /// Stateless sound hooks that each play one fixed sound.
    /// </summary>
    public void Play_SoundPlayer()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF13);
    }

    public void Play_SoundCard()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
    }

    public void Play_SoundMove()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
    }

}
