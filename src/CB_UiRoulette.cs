/*
 * Runs a slot-machine style roulette overlay that reveals a batting result and, in some cases, a
 * reward card. Set_Roulette stores the result and enters INIT. INIT resets every tween, fills the
 * reel labels with random result names but gives the first label the real one, shows the occupied
 * bases and moves straight to TWEENMOVE, which plays the intro at a time scale of 1.3. After that,
 * outside calls and Update drive it. CallBack_StopMove schedules START, and each OnFinish call
 * steps the reels down and slows them until the target label lands in the stop window. STOP,
 * GETWAIT, GETITEM and END then follow on timed delays that Change_TimeState stores and Update
 * fires. Finish_Roulette enters NULL, which allows the next game read again and hides the overlay.
 */
using Director;
using UnityEngine;
using Util;

public class CB_UiRoulette : MonoBehaviour
{
    /// <summary>
    /// Indices into m_particle_obj, so the inspector array must list the particles in this order.
    /// </summary>
    private enum ROULETTE_PARTICLE
    {
        CARD_FX1,
        CARD_FX2,
        ROULETTE_FX,
        ITEM_FX,
    }

    /// <summary>
    /// Reel labels, spaced 80 units apart starting at y = 225, that OnFinish moves down one slot
    /// per call.
    /// </summary>
    public UILabel[] m_sprResult = null;
    /// <summary>
    /// Counts OnFinish calls since INIT, and the count decides how fast the reels step.
    /// </summary>
    int m_nFinishCount = 0;
    bool m_bFinish = false;
    /// <summary>
    /// Text of the real result. The reel stops when a label with this text reaches the stop window.
    /// </summary>
    string m_strCheck = "";
    public GameObject m_roulette_title = null;
    public GameObject m_roulette_sub = null;
    public GameObject m_roulette_back = null;

    public UISprite[] m_roulette_base = null;
    UILabel[] m_base_name = null;
    UISprite[] m_base_team = null;
    public TweenAlpha m_tweenalpha_box = null;

    public UISprite[] m_roulette_item = null;
    public GameObject m_roulette_card = null;

    public UISprite m_roulette_cover;
    public UILabel m_roulette_itemtitle = null;
    public UILabel m_roulette_itemsub = null;
    public GameObject[] m_particle_obj = null;
    public UISpriteAnimation m_spritAnimation = null;
    GameObject m_RewardCard = null;

    TweenPosition m_tweenpos_back;

    TweenPosition m_tweenpos_title;
    TweenAlpha m_tweenalpha_title;

    TweenPosition m_tweenpos_sub;
    TweenAlpha m_tweenalpha_sub;


    EnumList.AB_RESULT m_result = 0;
    UIPanel m_panel;
    TweenAlpha m_tweenalpha_panel;

    /// <summary>
    /// Current state, plus a pending timed state in which NULL means nothing is scheduled.
    /// </summary>
    CB_ROULETTE m_rolutte_state;
    CB_ROULETTE m_next_state;

    TweenPosition[] m_tweenpos = null;
    /// <summary>
    /// Time scale saved on entering TWEENMOVE and restored in END.
    /// </summary>
    float m_savetimescale = 1.0f;

    float m_delayTime = 0.0f; // 흘러간 딜레이 시간.
    /// <summary>
    /// Delay that m_delayTime must exceed before Update fires the pending state.
    /// </summary>
    float ui_delay_time = 0.0f;

    public CB_ROULETTE Get_RouletteState()
    {
        return m_rolutte_state;
    }

    public void Set_Roulette( EnumList.AB_RESULT _result )
    {
        m_result = _result;
        Change_RoulettState(CB_ROULETTE.INIT);
    }

    /// <summary>
    /// Caches tween and child references the first time they are needed. Three separate null checks
    /// guard the reel and base arrays, the title and sub tweens, and the background tween.
    /// </summary>
    void Init_ValueRoulette()
    {
        if(m_tweenpos == null)
        {
            m_tweenpos = new TweenPosition[m_sprResult.Length];

            for (int ii = 0; ii < m_sprResult.Length; ++ii)
            {
                m_tweenpos[ii] = m_sprResult[ii].GetComponent<TweenPosition>();
            }

            m_panel = GetComponent<UIPanel>();
            m_tweenalpha_panel = GetComponent<TweenAlpha>();


            m_base_name = new UILabel[m_roulette_base.Length];
            m_base_team = new UISprite[m_roulette_base.Length];

            for (int ii = 0; ii < m_base_name.Length; ++ii)
            {
                m_base_name[ii] = m_roulette_base[ii].GetComponentInChildren<UILabel>();
                m_base_team[ii] = ObjectTools.findChild<UISprite>(m_roulette_base[ii].gameObject, "10_base_team");
                
            }
        }
        if(m_tweenpos_title == null)
        {
            m_tweenpos_title = m_roulette_title.GetComponent<TweenPosition>();
            m_tweenalpha_title = m_roulette_title.GetComponent<TweenAlpha>();

            m_tweenpos_sub = m_roulette_sub.GetComponent<TweenPosition>();
            m_tweenalpha_sub = m_roulette_sub.GetComponent<TweenAlpha>();



        }

        if(m_tweenpos_back == null)
        {
            m_tweenpos_back = m_roulette_back.GetComponent<TweenPosition>();
        }

    }

    /// <summary>
    /// 각 강제 상태 호출함수
    /// </summary>
    /// <param name="_state">State.</param>
    void Change_RoulettState(CB_ROULETTE _state)
    {
        // Clears any pending timed transition, so a direct state change cancels one that was
        // scheduled. States that need a follow-up schedule it inside the switch, after this reset.
        m_delayTime = 0.0f;
        m_next_state = CB_ROULETTE.NULL;

        m_rolutte_state = _state;
        switch (_state)
        {
            case CB_ROULETTE.INIT:

                gameObject.SetActive(true);
                m_roulette_card.SetActive(false);
                // Blocks the next game read until the NULL state allows it again.
                CB_Manager.GetInstance().Set_nextReadGame(false);
                Init_ValueRoulette();

                m_nFinishCount = 0;
                for (int ii = 0; ii < m_sprResult.Length; ++ii)
                {
                    // Unity's integer Random.Range excludes its upper bound, so the random names
                    // cover results below EDGE_CASE.
                    m_sprResult[ii].text = CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)UnityEngine.Random.Range(0, (int)EnumList.AB_RESULT.EDGE_CASE));
                    // Stacks the labels from the top down. For example, label 0 goes to y = 225,
                    // label 1 to 145 and label 2 to 65.
                    Vector3 vctinit = new Vector3(0, (225 - ii * 80), 0);
                    TweenPosition.Begin(m_sprResult[ii].gameObject, 0.1f, vctinit);

                    m_tweenpos[ii].ResetToBeginning();
                }



                // Puts the real result on label 0 so the reel always contains it. A random label
                // with the same text can also stop the reel, because matching is done by text.
                m_strCheck = CB_Util.GetInstance().Get_ResultTextName(m_result);
                m_sprResult[0].text = m_strCheck;


                m_tweenpos_back.ResetToBeginning();
                m_tweenpos_title.ResetToBeginning();
                m_tweenpos_sub.ResetToBeginning();

                m_tweenalpha_title.ResetToBeginning();
                m_tweenalpha_sub.ResetToBeginning();
                m_tweenalpha_box.ResetToBeginning();

                m_panel.alpha = 1.0f;

                m_roulette_cover.alpha = 1.0f;

                m_roulette_item[0].spriteName = "common_card_back";
                m_roulette_item[1].spriteName = "etc_card_kkoang";

                m_roulette_item[0].alpha = 1.0f;
                m_roulette_item[1].alpha = 0.0f;

                m_roulette_itemtitle.alpha = 1.0f;
                m_roulette_itemsub.alpha = 1.0f;

                m_roulette_itemtitle.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiRoulette_text0", new object[] { });

                m_spritAnimation.framesPerSecond = 30;
                m_spritAnimation.loop = true;
                m_spritAnimation.namePrefix = "T_Battle_Roulette";
                for (int ii = 0; ii < m_particle_obj.Length; ++ii)
                {
                    m_particle_obj[ii].SetActive(false);
                }

                int attTeamType = GameManager.MatchManager.GetInstance().Match_Get_AttTeamType();
                string baseSpriteName = attTeamType == 1 ? "battle_juja_icon_red" : "battle_juja_icon";
                // Base ii shows runner ii + 1. A runner with a negative idx leaves its base
                // hidden, and an occupied base gets the attacking team's logo, an icon (red when
                // attTeamType is 1) and the runner's name.
                for (int ii = 0; ii < m_roulette_base.Length; ++ii)
                {
                    // 베이스 비활성화 여부
                    if (baseBallManager.CRUNNER(ii + 1).m_data.m_idx >= 0)
                    {
                        m_base_team[ii].spriteName = CB_Util.GetInstance().Get_TeamsLogo(attTeamType, GameManager.MatchManager.GetInstance().Match_Get_AttTeam());
                        m_roulette_base[ii].spriteName = baseSpriteName;
                        m_roulette_base[ii].alpha = 1.0f;
                        m_base_name[ii].text = baseBallManager.CRUNNER(ii + 1).m_data.m_colorName;
                    }
                    else
                    {
                        m_roulette_base[ii].alpha = 0.0f;
                    }
                }

                Change_RoulettState(CB_ROULETTE.TWEENMOVE);
                break;

            case CB_ROULETTE.TWEENMOVE:
                // Saves the time scale and speeds play up to 1.3 until END restores it.
                m_savetimescale = Time.timeScale;
                Time.timeScale = 1.3f;

                m_tweenalpha_panel.ResetToBeginning();

                m_tweenpos_back.PlayForward();
                m_tweenpos_title.PlayForward();
                m_tweenpos_sub.PlayForward();

                m_tweenalpha_title.PlayForward();
                m_tweenalpha_sub.PlayForward();
                m_tweenalpha_box.PlayForward();

                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF13);


                // TWEENMOVE schedules nothing, so the roulette waits here until CallBack_StopMove
                // arrives.
                break;
            case CB_ROULETTE.START:

                // Starts the reel tweens together with the spinning animation and the roulette
                // particle.
                for (int ii = 0; ii < m_sprResult.Length; ++ii)
                {
                    m_tweenpos[ii].PlayForward();
                }
                m_spritAnimation.gameObject.SetActive(true);
                m_spritAnimation.ResetToBeginning();

                m_particle_obj[(int)ROULETTE_PARTICLE.ROULETTE_FX].SetActive(true);

                break;

            case CB_ROULETTE.STOP:
                for (int ii = 0; ii < m_sprResult.Length; ++ii)
                {
                    // Disabling the reel tweens freezes the labels where they are.
                    m_tweenpos[ii].enabled = false;
                }

                m_spritAnimation.isPlaying = false;
                m_spritAnimation.gameObject.SetActive(false);


                Sound_Control.GetInstance().Stop_OneShot();


                // Waits 0.2 s of scaled time before GETWAIT, and GETWAIT then waits 0.4 s before
                // GETITEM.
                Change_TimeState(CB_ROULETTE.GETWAIT, 0.2f);
                break;

            case CB_ROULETTE.GETWAIT:

                m_particle_obj[(int)ROULETTE_PARTICLE.CARD_FX1].SetActive(true);
                m_particle_obj[(int)ROULETTE_PARTICLE.CARD_FX2].SetActive(true);
                Change_TimeState(CB_ROULETTE.GETITEM, 0.4f);

                break;

            case CB_ROULETTE.GETITEM:

                Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF14);

                m_roulette_cover.alpha = 0.0f;

                // No reward card appears when the result comes before CHANCE in the enum or when
                // the reward list has no entry at the current card index. For example, with 3
                // rewards and a card index of 3, only the second item sprite and text1 are shown.
                if ((int)m_result < (int)EnumList.AB_RESULT.CHANCE ||
                    Network_Web.Net_Data.GetInstance().m_GameRewardList.Count <= CB_Manager.GetInstance().Get_GameCard())
                {
                    m_roulette_card.SetActive(false);

                    m_roulette_item[0].alpha = 0.0f;
                    m_roulette_item[1].alpha = 1.0f;

                    m_roulette_itemsub.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiRoulette_text1", new object[] { });
                }
                else
                {
                    m_roulette_item[0].alpha = 0.0f;
                    m_roulette_item[1].alpha = 0.0f;

                    if (Network_Web.Net_Data.GetInstance().m_GameRewardList.Count > 0 &&
                        Network_Web.Net_Data.GetInstance().m_GameRewardList.Count > CB_Manager.GetInstance().Get_GameCard())
                    {
                        // The reward entry at the manager's current card index supplies the kind
                        // and value.
                        int kind = Network_Web.Net_Data.GetInstance().m_GameRewardList[CB_Manager.GetInstance().Get_GameCard()].nIndex;
                        int value = Network_Web.Net_Data.GetInstance().m_GameRewardList[CB_Manager.GetInstance().Get_GameCard()].value;

                        m_roulette_card.SetActive(true);

                        // The reward card is loaded from the asset bundle and instantiated once,
                        // then redrawn on later spins.
                        if (m_RewardCard == null)
                        {
                            m_RewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
                            m_RewardCard = Instantiate(m_RewardCard, m_roulette_card.transform.localPosition, m_roulette_card.transform.rotation);
                        }
                            m_RewardCard.GetComponent<RewardCard>().DrawRewardCard(kind, value, 1, 0, m_roulette_card, null, false, false);

                        // 액티브 스킬 카드 
                        if (kind == 2)
                        {
                            // For kind 2 the card name is hidden when either item check passes for
                            // this value, and it is shown otherwise. Every other kind shows the
                            // name.
                            if (Utility.GetInstance().DB_Use_CardItemCheck(value, false) == true || Utility.GetInstance().DB_Use_EquipItemCheck(value, false) == true)
                            {
                                m_RewardCard.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
                            }
                            else
                            {
                                m_RewardCard.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(true);
                            }

                        }
                        else
                        {
                            m_RewardCard.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(true);
                        }

                        m_roulette_itemsub.text = CB_Util.GetInstance().Get_RewardItemName(kind, value);

                        // Advances the manager's card counter by CARD_COUNT, which moves the
                        // reward index used above for the next spin.
                        CB_Manager.GetInstance().Add_GameCard((int)EnumList.AB_COUNT.CARD_COUNT);

                        m_particle_obj[(int)ROULETTE_PARTICLE.ITEM_FX].SetActive(true);
                    }
                }

                // Both branches reach END 2 s later.
                Change_TimeState(CB_ROULETTE.END, 2.0f);
                break;

            case CB_ROULETTE.END:
                // END restores the saved time scale, fades the panel out and turns off every
                // particle. It schedules nothing, so only Finish_Roulette leads on to NULL.
                Time.timeScale = m_savetimescale;

                m_tweenalpha_panel.PlayForward();


                for (int ii = 0; ii < m_particle_obj.Length; ++ii)
                {
                    m_particle_obj[ii].SetActive(false);
                }

                break;

            case CB_ROULETTE.NULL:
                // Allows the next game read again and hides the overlay.
                CB_Manager.GetInstance().Set_nextReadGame(true);
                gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Time.deltaTime is scaled by the time scale, so at 1.3 a 0.2 s delay passes in about 0.154 s
    /// of real time. Firing calls Change_RoulettState, which clears m_next_state, so each scheduled
    /// state fires only once.
    /// </summary>
    void Update()
    {
        if (m_next_state != CB_ROULETTE.NULL)
        {
            m_delayTime += Time.deltaTime;
            if (ui_delay_time < m_delayTime)
            {
                Change_RoulettState(m_next_state);
            }
        }
    }

    /// <summary>
    /// Only records the target state and delay, and Update fires it later. A second call before
    /// then replaces the pending state.
    /// </summary>
    void Change_TimeState(CB_ROULETTE _state, float _delayTime)
    {
        m_next_state = _state;
        ui_delay_time = _delayTime;
        m_delayTime = 0.0f;
    }

    public void Finish_Roulette()
    {
        Change_RoulettState(CB_ROULETTE.NULL);
    }

    /// <summary>
    /// Picks the step time from the call count before incrementing it. Counts 0 to 12 keep 0.1 s
    /// without changing the frame rate, 13 to 17 use 0.1 s at 30 fps, 18 to 20 use 0.3 s at 20 fps,
    /// 21 and 22 use 0.7 s at 10 fps, and anything above 22 uses 1.3 s at 7 fps.
    /// </summary>
    public void OnFinish()
    {
        float roulette_time = 0.1f;
        if(m_nFinishCount > 12 && m_nFinishCount <= 17)
        {
            roulette_time = 0.1f;
            m_spritAnimation.framesPerSecond = 30;
        }
        else if (m_nFinishCount > 17 && m_nFinishCount <= 20)
        {
            roulette_time = 0.3f;
            m_spritAnimation.framesPerSecond = 20;
        }
        else if (m_nFinishCount > 20 && m_nFinishCount <= 22)
        {
            roulette_time = 0.7f;
            m_spritAnimation.framesPerSecond = 10;
        }
        else if (m_nFinishCount > 22)
        {
            roulette_time = 1.3f;
            m_spritAnimation.framesPerSecond = 7;
        }
        
        ++m_nFinishCount;

        for (int ii = 0; ii < m_sprResult.Length; ++ii)
        {
            Vector3 vct = m_sprResult[ii].transform.localPosition;
            // A label below -255 wraps to 225 and still moves down 80 this call, so it tweens to
            // 145. A label at exactly -255 first moves on to -335 and wraps on the following call.
            if (vct.y < -255)
            {
                vct = new Vector3(0, 225, 0);
                m_sprResult[ii].transform.localPosition = vct;

                
            }
            else if(vct.y <= -14 && vct.y >= -15.5 && roulette_time == 1.3f)
            {
                // Stopping is only possible in the slowest phase, when a label sits between -15.5
                // and -14 and its text matches m_strCheck. For example, a label starting at 225
                // reaches -15 after three steps. The early return leaves the remaining labels
                // unmoved.
                if(string.Compare(m_sprResult[ii].text, m_strCheck) == 0)
                {
                    Change_RoulettState(CB_ROULETTE.STOP);

                    return;
                }
            }

            vct.y -= 80;
            TweenPosition.Begin(m_sprResult[ii].gameObject, roulette_time, vct);
        }


    }

    /// <summary>
    /// Schedules START 0.1 s of scaled time later instead of starting it immediately.
    /// </summary>
    public void CallBack_StopMove()
    {
        Change_TimeState(CB_ROULETTE.START, 0.1f);
    }
}
