/*
 * Tracks a three-slot hit-direction goal: each accepted hit direction marks a slot and lights its
 * arrow, and when all three slots are marked the player gets gold, mission progress and the reward
 * of the item kind offered this round. HitDirection_FirstInit fills the slot markers, resets the
 * redirect counter and reads the equipped uniform type, after which HitDirection_Init starts each
 * round with an item kind and cleared slots. HitDirection_InPut marks slots and calls
 * HitDirection_FullCheck, which locks input through bHitDirectionSus and, one second later via
 * Invoke, applies or sends the item and calls HitDirection_Init(-1) to begin a new round with a
 * random kind. Two uniform types change the flow: one pre-marks the center at every round start,
 * the other redirects hits onto unmarked slots a limited number of times.
 */
using EnumList;
using GameManager;
using UnityEngine;

public class HRHitDirection : MonoBehaviour
{
    // directionhit
    public UILabel UILabel_ItemKind;
    /// <summary>
    /// Arrow sprites indexed by the integer value of HR_HITDIRECTION; HitDirection_Init gives
    /// indices 0 and 2 one sprite and index 1 another, and an accepted hit swaps in a lit sprite.
    /// </summary>
    public UISprite[] UISprite_HitDirection;
    /// <summary>
    /// Icon of the offered item kind, set from Get_ItemSpriteName at each round start.
    /// </summary>
    public UISprite UISprite_HitDirectionIcon;

    [HideInInspector]
    public int					iHitDirectionItemKind;
    [HideInInspector]
    public HR_HITDIRECTION		iHitDirectionSave;
    /// <summary>
    /// Element 0 plays on each accepted hit and is moved under the hit arrow; element 1 plays once
    /// when all three slots are marked.
    /// </summary>
    public GameObject[]			GO_HitDirectionEffect;

    /// <summary>
    /// One marker per direction, read and written only through Util.Utility.G_GetInt and G_SetInt;
    /// 0 means the direction is not yet hit and 1 means it is.
    /// </summary>
    private Data_Base.stDATAINT[]			bHitDirection = new Data_Base.stDATAINT[3];
    /// <summary>
    /// True from the moment all three slots are marked until the next HitDirection_Init; while
    /// true, HitDirection_InPut marks nothing, so the one-second wait before the reward cannot
    /// trigger a second completion.
    /// </summary>
    private bool							bHitDirectionSus;
    /// <summary>
    /// Counts hits redirected by CheckIgnoreDirection; only HitDirection_FirstInit resets it, so it
    /// carries across rounds.
    /// </summary>
    private byte							m_DirectionIgnoreCount;

    /// <summary>
    /// Set by InitUniformType; it keeps its previous value when no uniform entry matches.
    /// </summary>
    private HR_UNIFORM_TABLE				m_UniformType;

    #region[Property] m_UniformType

    /// <summary>
    /// Read-only view of the uniform type loaded by InitUniformType.
    /// </summary>
    public HR_UNIFORM_TABLE uniformType
    {
        get { return m_UniformType; }
    }

    #endregion[Property]

    /// <summary>
    /// Scans the homerun uniform list for the entry whose nIndex minus 30000 equals the selected
    /// m_nHomerunUniform and takes its nValueType1 as the uniform type; the first match wins.
    /// Example: a selected value of 5 matches an entry with nIndex 30005.
    /// </summary>
    private void InitUniformType()
    {
        for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_stHomerunUniform.Count; i++)
        {
            if (Network_Web.Net_Data.GetInstance().m_stHomerunUniform[i].nIndex - 30000 == Director.MenuDirector.GetInstance().m_nHomerunUniform)
            {
                m_UniformType = (HR_UNIFORM_TABLE)Network_Web.Net_Data.GetInstance().m_stHomerunUniform[i].nValueType1;
                break;
            }
        }
    }

    /**
     * 
     * firstinit
     * 
     * */
    public void HitDirection_FirstInit()
    {
        // Must run before the first HitDirection_Init, because it creates the three markers that
        // SetHitDirection and every later check read.
        bHitDirectionSus = false;

        for (int i = 0; i < 3; i++)
        {
            bHitDirection[i] = new Data_Base.stDATAINT();
        }

        m_DirectionIgnoreCount = 0;

        InitUniformType();
    }

    /// <summary>
    /// Writes the same value into all three slots; HitDirection_Init passes 0 to clear a round.
    /// </summary>
    public void SetHitDirection(int _isActive)
    {
        for (int i = 0; i < 3; i++)
        {
            Util.Utility.G_SetInt(bHitDirection[i], _isActive);
        }

    }

    /**
     * 
     * init func
     * 
     * */
    public void HitDirection_Init(int _kind)
    {
        // Clearing the lock here is what reopens input after a completed round.
        bHitDirectionSus = false;

        SetHitDirection(0);
        
        // Hides both the per-hit and the completion effect.
        GO_HitDirectionEffect[0].SetActive(false);
        GO_HitDirectionEffect[1].SetActive(false);

        // Puts every arrow back to its unlit sprite.
        UISprite_HitDirection[0].spriteName = "homerun_target_allow_4";
        UISprite_HitDirection[1].spriteName = "homerun_target_allow_2";
        UISprite_HitDirection[2].spriteName = "homerun_target_allow_4";

        // -1 asks for a random kind; Random.Range with int arguments excludes the upper bound, so
        // offline draws 0 through 5 and online draws 1 through 12.
        if (_kind == -1)
        {
            if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
            {
                iHitDirectionItemKind = UnityEngine.Random.Range(0, 6);
            }
            else
            {
                iHitDirectionItemKind = UnityEngine.Random.Range(1, 13);
            }
        }
        else
        {
            iHitDirectionItemKind = _kind;
        }
        // Label and icon lookups pick their table from the current network mode, so they must run
        // with the same mode that chose the kind.
        UILabel_ItemKind.text = this.Get_ItemTextSub(iHitDirectionItemKind);
        UISprite_HitDirectionIcon.spriteName = this.Get_ItemSpriteName(iHitDirectionItemKind);

        iHitDirectionSave = HR_HITDIRECTION.HR_HITDIRECTION_MISS;

        // With the always-advantage uniform the center is pre-marked through the normal input path
        // at every round start, so its arrow and effect show, iHitDirectionSave ends as CENTER
        // instead of MISS, and only the other two slots remain.
        if(m_UniformType.Equals(HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_GET_DIRECTION_ADV_ALWAYS))
        {
            HitDirection_InPut(HR_HITDIRECTION.HR_HITDIRECTION_CENTER);
        }
    }

    /**
     * 
     * 타점 succes check
     * 
     * */
    public void HitDirection_InPut(HR_HITDIRECTION _hitDirection)
    {
        // Only directions whose integer value is below 3 mark a slot, and only while the round is
        // not complete; otherwise the call just records the direction. Hitting an already marked
        // slot changes no marker but still replays the hit effect.
        if ((int)_hitDirection < 3 &&
            !bHitDirectionSus)
        {
            // Under the ignore-direction uniform the slot marked, and the direction used below,
            // may differ from the one reported.
            if (m_UniformType.Equals(HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_IGNORE_DIRECTION))
            {
                _hitDirection = CheckIgnoreDirection(_hitDirection);
            }
            else
            {
                Util.Utility.G_SetInt(bHitDirection[(int)_hitDirection], 1);
            }

            // Turning the effect off before on makes Unity run its enable logic again, so it
            // restarts even when it is still active from the previous hit.
            GO_HitDirectionEffect[0].SetActive(false);
            GO_HitDirectionEffect[0].SetActive(true);

            // Uses the possibly redirected direction, so the lit arrow and the effect position, x
            // 0 for center, -52 for left and 52 for right at y -156, match the slot actually
            // marked.
            switch (_hitDirection)
            {
                case HR_HITDIRECTION.HR_HITDIRECTION_CENTER:
                    {
                        UISprite_HitDirection[(int)_hitDirection].spriteName = "homerun_target_allow_1";
                        GO_HitDirectionEffect[0].transform.localPosition = new Vector3(0.0f, -156.0f, 0.0f);
                    }
                    break;
                case HR_HITDIRECTION.HR_HITDIRECTION_LEFT:
                    {
                        UISprite_HitDirection[(int)_hitDirection].spriteName = "homerun_target_allow_3";
                        GO_HitDirectionEffect[0].transform.localPosition = new Vector3(-52.0f, -156.0f, 0.0f);
                    }
                    break;
                case HR_HITDIRECTION.HR_HITDIRECTION_RIGHT:
                    {
                        UISprite_HitDirection[(int)_hitDirection].spriteName = "homerun_target_allow_3";
                        GO_HitDirectionEffect[0].transform.localPosition = new Vector3(52.0f, -156.0f, 0.0f);
                    }
                    break;
            }

            // Checked after every accepted hit, so the third distinct slot completes the round at
            // once.
            HitDirection_FullCheck();
        }
        this.iHitDirectionSave = _hitDirection;
    }

    /// <summary>
    /// Until 9 hits have been redirected, each hit marks the lowest-index unmarked slot and returns
    /// that slot as the direction. Example: counter 0 and slots 0,0,0; three hits in any direction
    /// mark slots 0, 1 and 2 in turn, the counter reaches 3 and the round completes. After three
    /// such rounds the counter is 9 and hits mark where they land.
    /// </summary>
    private HR_HITDIRECTION CheckIgnoreDirection(HR_HITDIRECTION _hitDirection)
    {
        if (m_DirectionIgnoreCount >= 9)
        {
            Util.Utility.G_SetInt(bHitDirection[(int)_hitDirection], 1);
            return _hitDirection;
        }

        for (int i = 0; i < 3; i++)
        {
            if (Util.Utility.G_GetInt(bHitDirection[i]) == 0)
            {
                Util.Utility.G_SetInt(bHitDirection[i], 1);
                m_DirectionIgnoreCount++;
                return (HR_HITDIRECTION)i;
            }
        }
        // With every slot already marked, the direction is returned unchanged and nothing is
        // marked or counted.
        return _hitDirection;
    }

    public void HitDirection_FullCheck()
    {
        // The round counts as complete only when no slot is still 0.
        bool isHit = true;

        for (int i = 0; i < 3; i++)
        {
            if (Util.Utility.G_GetInt(bHitDirection[i]) == 0)
            {
                isHit = false;
            }
        }

        if (isHit)
        {
            // The in-game mission is credited only in offline play.
            if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
            {
                AchieveManager.instance.AddInGameHR_Mission(EnumList.eHR_INGAME_MISSION_BYTE.HIT_3DIRECTION);
            }

            // Judgment counter 9 rises once per completed round in both modes.
            GameManager.HRBattleManager.GetInstance().iJudgmentCount[9]++;

            Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.HOMERUN_DIRECTION, 0);

            GO_HitDirectionEffect[1].SetActive(false);
            GO_HitDirectionEffect[1].SetActive(true);

            // Locks input until HitDirection_Init runs from the delayed call below.
            this.bHitDirectionSus = true;
            // Every completion pays 5 gold regardless of mode or item kind.
            GameManager.HRBattleManager.GetInstance().hrScore.SetGoldPlus(5);

            // Offline, the time item takes effect now and the other kinds one second later;
            // online, the kind is handed off one second later. Invoke calls by method name string,
            // so renaming either target method breaks the call without a compile error.
            if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
            {
                HitDirection_ApplyImmediately();
                Invoke("HitDirection_UseAndInit", 1.0f);
            }
            else
            {
                Invoke("HitDirection_Online_UseAndInit", 1.0f);
            }
        }
    }

    private void HitDirection_ApplyImmediately()
    {
        // Only the time kind acts here, adding 5 seconds and only while the main state is PLAY;
        // other kinds wait for HitDirection_UseAndInit.
        switch ((HR_DIRECTION_ITEMKIND_TABLE)iHitDirectionItemKind)
        {
            case HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_TIME_TABLE:
                {
                    if (GameManager.HRBattleManager.GetInstance().mMainState == HR_STATE.HR_STATE_PLAY)
                    {
                        GameManager.HRBattleManager.GetInstance().hrTime.PlusPlayTime(5.0f);
                    }
                }
                break;
        }
    }

    /**
     * 
     * Item use
     * 
     * */
    private void HitDirection_UseAndInit()
    {
        // Runs one second after an offline completion; the time kind reaches the default case
        // because HitDirection_ApplyImmediately already applied it.
        switch ((HR_DIRECTION_ITEMKIND_TABLE)iHitDirectionItemKind)
        {
            case HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_COMBO_TABLE:
                {
                    // The combo reward counts as five GREAT judgments in a row.
                    for (int i = 0; i < 5; i++)
                    {
                        GameManager.HRBattleManager.GetInstance().hrCombo.ComboPlusCheck(HR_JUDGMENT.HR_JUDGMENT_GREAT);
                    }
                }
                break;
            case HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_PIVER_TABLE:
                {
                    // The gauge reward is applied as one PERFECT judgment.
                    GameManager.HRBattleManager.GetInstance().hrPiver.PiverGauge_Plus(HR_JUDGMENT.HR_JUDGMENT_PERFECT);
                }
                break;
            case HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_SCORE_TABLE:
                {
                    GameManager.HRBattleManager.GetInstance().hrScore.Plus_NowScore(10000);
                }
                break;
            case HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_GOLD_TABLE:
                {
                    // The gold reward bumps judgment counter 7 and adds 250 gold, on top of the 5
                    // given at completion, so that round pays 255 in all.
                    GameManager.HRBattleManager.GetInstance().iJudgmentCount[7]++;
                    GameManager.HRBattleManager.GetInstance().hrScore.SetGoldPlus(250);
                }
                break;
            case HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_BOUNS_TABLE:
                {
                    GameManager.HRBattleManager.GetInstance().hrFinalBall.SetFinalBallNum_Plus();
                }
                break;
            default:
                break;
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF102);
        // Starts the next round with a random kind, which also clears the slots, the effects and
        // bHitDirectionSus.
        HitDirection_Init(-1);
    }

    private void HitDirection_Online_UseAndInit()
    {
        // Puts the kind into the local item slot only when play is running and the mode is
        // offline; in every other case the kind is sent through the network manager with
        // Send_BattleGetItem.
        if (GameManager.HRBattleManager.GetInstance().Get_MainState() == HR_STATE.HR_STATE_PLAY &&
            Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            GameManager.HRBattleManager.GetInstance().hrItemSlot.SetItemSlotSprite(iHitDirectionItemKind, true);
        }
        else
        {
            CNetworkManager.GetInstance().m_netsend.Send_BattleGetItem(iHitDirectionItemKind);
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF102);
        // Starts the next round with a random kind, reopening input.
        HitDirection_Init(-1);
    }

    public string Get_ItemTextSub(int _itemindex)
    {
        // Kinds that match no case return this empty string, leaving the label blank.
        string str = string.Empty;

        // Offline kinds are matched against HR_DIRECTION_ITEMKIND_TABLE and online kinds against
        // HR_DIRECTION_ITEMKIND_ONLINE_TABLE, each case reading a text resource by key.
        if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            switch (_itemindex)
            {
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_COMBO_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text0", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_TIME_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text1", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_PIVER_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text2", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_SCORE_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text3", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_GOLD_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text4", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_BOUNS_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text5", new object[0]);
                    break;
            }
        }
        else
        {
            // The online table has twelve cases, one for each value that the online random draw in
            // HitDirection_Init can name.
            switch (_itemindex)
            {
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_MSCORE_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text6", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_COMBOFIVER_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text7", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_SHAKE_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text8", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BLIND_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text9", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BSPEED_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text10", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CAMERA_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text11", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_PLSCORE_TABLE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text12", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_SCORE:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text13", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_ITEM:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text14", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_HIDDEN_BALL:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text15", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_DEFENCE_ATTACK:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text16", new object[0]);
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_RETURN_ATTACK:
                    str = BpTextResourceManager.GetInstance().GetStringWithKey("HRHitDirection_text17", new object[0]);
                    break;
            }
        }
        return str;
    }

    public string Get_ItemSpriteName(int _itemindex)
    {
        // Kinds that match no case keep this first offline icon in either mode.
        string str = "homerun_item_single_1";

        if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            switch (_itemindex)
            {
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_COMBO_TABLE:
                    str = "homerun_item_single_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_TIME_TABLE:
                    str = "homerun_item_single_2";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_PIVER_TABLE:
                    str = "homerun_item_single_3";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_SCORE_TABLE:
                    str = "homerun_item_single_4";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_GOLD_TABLE:
                    str = "homerun_item_single_5";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_BOUNS_TABLE:
                    str = "homerun_item_single_6";
                    break;
            }
        }
        else
        {
            // Online kinds use the battle icon set instead of the single-play set.
            switch (_itemindex)
            {
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_MSCORE_TABLE:
                    str = "homerun_item_battle_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_COMBOFIVER_TABLE:
                    str = "homerun_item_battle_2";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_SHAKE_TABLE:
                    str = "homerun_item_battle_3";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BLIND_TABLE:
                    str = "homerun_item_battle_4";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BSPEED_TABLE:
                    str = "homerun_item_battle_5";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CAMERA_TABLE:
                    str = "homerun_item_battle_6";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_PLSCORE_TABLE:
                    str = "homerun_item_battle_7";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_SCORE:
                    str = "homerun_item_battle_8";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_ITEM:
                    str = "homerun_item_battle_9";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_HIDDEN_BALL:
                    str = "homerun_item_battle_10";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_DEFENCE_ATTACK:
                    str = "homerun_item_battle_11";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_RETURN_ATTACK:
                    str = "homerun_item_battle_12";
                    break;
            }
        }
        return str;
    }

    /// <summary>
    /// Same offline mapping as Get_ItemSpriteName, but each online kind gets a name with a _1
    /// suffix, a separate sprite set from the one shown on the round icon.
    /// </summary>
    public string Get_SlotItemSpriteName(int _itemIndex)
    {
        // Kinds that match no case keep this first offline icon in either mode.
        string str = "homerun_item_single_1";

        if (Director.MenuDirector.GetInstance().m_networkGame == HR_ONLINEGAME.OFFLINE)
        {
            switch (_itemIndex)
            {
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_COMBO_TABLE:
                    str = "homerun_item_single_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_TIME_TABLE:
                    str = "homerun_item_single_2";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_PIVER_TABLE:
                    str = "homerun_item_single_3";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_SCORE_TABLE:
                    str = "homerun_item_single_4";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_GOLD_TABLE:
                    str = "homerun_item_single_5";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_TABLE.HR_DIRECTION_ITEMKIND_BOUNS_TABLE:
                    str = "homerun_item_single_6";
                    break;
            }
        }
        else
        {
            // Online names mirror Get_ItemSpriteName case for case with the _1 suffix added.
            switch (_itemIndex)
            {
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_MSCORE_TABLE:
                    str = "homerun_item_battle_1_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_COMBOFIVER_TABLE:
                    str = "homerun_item_battle_2_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_SHAKE_TABLE:
                    str = "homerun_item_battle_3_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BLIND_TABLE:
                    str = "homerun_item_battle_4_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_BSPEED_TABLE:
                    str = "homerun_item_battle_5_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_CAMERA_TABLE:
                    str = "homerun_item_battle_6_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_PLSCORE_TABLE:
                    str = "homerun_item_battle_7_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_SCORE:
                    str = "homerun_item_battle_8_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_STEAL_ITEM:
                    str = "homerun_item_battle_9_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_HIDDEN_BALL:
                    str = "homerun_item_battle_10_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_DEFENCE_ATTACK:
                    str = "homerun_item_battle_11_1";
                    break;
                case (int)HR_DIRECTION_ITEMKIND_ONLINE_TABLE.HR_DIRONLINE_ITEMKIND_RETURN_ATTACK:
                    str = "homerun_item_battle_12_1";
                    break;
            }
        }
        return str;
    }   
}
