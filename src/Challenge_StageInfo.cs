/*
 * Fills a challenge-stage info panel from shared singletons: the world list in Net_Data, stage
 * definitions in PlayerData and friend lists in Challenge_Mode. Show_StageInfo and
 * Show_InGameStageInfo both go through Init_StageInfo. It sets the labels, draws the stage's
 * player card, calls Set_MissionRewardData and Set_FriendData, and then enables or grays the start
 * button. The EVENT_02 world takes its own branch at almost every step: difficulty-based titles, a
 * single reward card instead of reward text, and a daily play-count limit instead of stage
 * progress. CallBack_Ok copies the chosen stage into Net_Data, builds the team, and then branches
 * by stage type to the single-play popup, the battle menu or a game-info web request.
 */
using UnityEngine;
using System.Collections;

public class Challenge_StageInfo : MonoBehaviour
{
    [HideInInspector] public UILabel 			m_gamemode_label;
    [HideInInspector] public UILabel 			m_gamename_label;
    [HideInInspector] public Transform 			m_card_trasform;
    [HideInInspector] public UILabel 			m_stage_sub;
    [HideInInspector] public UILabel 			m_mission_text;
    /// <summary>
    /// Indexed by mission slot. Set_MissionRewardData loops over m_mission_sub.Length and uses the
    /// same index into the stage's mission and reward arrays and into m_reward_sub, so all of those
    /// must be at least this long.
    /// </summary>
    [HideInInspector] public UILabel[] 			m_mission_sub;
    [HideInInspector] public UISprite[] 		m_mission_check;
    [HideInInspector] public UILabel 			m_reward_text;
    [HideInInspector] public UILabel[] 			m_reward_sub;
    [HideInInspector] public UISprite[] 		m_reward_check;
    [HideInInspector] public UILabel 			m_stage_tip;
    [HideInInspector] public UILabel 			m_friend_text;
    [HideInInspector] public UIDraggablePanel2 	m_ScrollFriend;
    [HideInInspector] public UISprite 			m_stageboss_sprite;
    [HideInInspector] public UILabel 			m_start_label;
    [HideInInspector] public UIButton			m_start_btn;
    [HideInInspector] public UISprite			m_stageTitleSprite;
    
    //
    // Variables
    //
    private GameObject m_SinglePopupPrefab = null;
    /// <summary>
    /// Card object returned by Draw_PlayerCardWithIndex. It is passed back into the next draw call
    /// and destroyed in Hide_WorldInfo.
    /// </summary>
    private GameObject 		m_drawplayercard;
    /// <summary>
    /// Stage index from the last Init_StageInfo call. Set_MissionRewardData reads it to find the
    /// stage's reward state in m_stChallengeStage.
    /// </summary>
    private int				m_stageindex;
    

    /// <summary>
    /// Holds at most one reward card. InitRewardCard destroys the previous card before creating a
    /// new one.
    /// </summary>
    private RewardCard m_RewardCard;


    //
    // Functions
    //
    /// <summary>
    /// 스테이지 Init
    /// </summary>
    public void Show_StageInfo()
    {
        //
        gameObject.SetActive(true);

        //
        Init_StageInfo(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx, Challenge_Mode.GetInstance().stageindex, false);
    }

    /// <summary>
    /// 인게임 스테이지 Init
    /// </summary>
    public void Show_InGameStageInfo()
    {
        //
        Init_StageInfo(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx, Network_Web.Net_Data.GetInstance().m_nChallengeCur, true);
    }

    /// <summary>
    /// 스테이지 hide
    /// </summary>
    public void Hide_WorldInfo()
    {
        //
        GameObject.DestroyImmediate(m_drawplayercard);
        // Cleared so that the next Init_StageInfo passes null to Draw_PlayerCardWithIndex rather
        // than a destroyed object.
        m_drawplayercard = null;

        //
        gameObject.SetActive(false);    
    }

    /// <summary>
    /// 스테이지 destroy
    /// </summary>
    public void Destroy_WorldInfo()
    {
        //
        GameObject.DestroyImmediate(gameObject);    
    }

    /// <summary>
    /// net 월드의 array 인덱스얻기
    /// </summary>
    public int Get_NetWorldArrayIndex(int _worldindex)
    {
        //
        int rep = 0;

        //
        for(int i=0; i<Network_Web.Net_Data.GetInstance().m_stChallengeWorld.Count; i++)
        {
            // Linear search for the first world whose nWorldIndex matches. For example, worlds
            // [3,5,7] with _worldindex 5 give 1.
            if(_worldindex == Network_Web.Net_Data.GetInstance().m_stChallengeWorld[i].nWorldIndex)
            {
                //
                rep = i;

                //
                break;
            }
        }

        // When nothing matches, rep stays 0, so callers silently use the first world in the list.
        return rep;
    }


    //
    #region [Base 함수]  
    /// <summary>
    /// 스테이지 Init
    /// </summary>
    private void Init_StageInfo(int _worldindex, int _stageindex, bool _isIngame)
    {
        //
        string[] str_game = BpTextResourceManager.GetInstance().GetStringArrayWithKey("Challenge_WorldInfo1", 4);

        //
        int ncurworld = Get_NetWorldArrayIndex(_worldindex);
        // This array index, not _stageindex, is used for m_ChallengeStageList here and for
        // m_friendstage_list in Set_FriendData.
        int playerindex  = Data_Base.PlayerData.GetInstance().Get_PlayerDataArrayIndex(_stageindex);

        //
		m_stageindex = _stageindex;

		// Non-event worlds show "stage number.mode name". For example, _stageindex 2 with
		// nGameMode 1 gives "3." followed by str_game[1].
		if(_worldindex != (int)WORLD_INDEX.EVENT_02)
        {
            m_gamemode_label.text = string.Format("{0}.{1}",
                (_stageindex + 1), str_game[  Network_Web.Net_Data.GetInstance().m_stChallengeWorld[ncurworld].nGameMode]);

            m_gamename_label.text = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[playerindex].name;
        }
        else
		{
            //
            string str_mode = string.Empty;
            string str_challenge = string.Empty;

            //
            switch(Data_Base.PlayerData.GetInstance().m_ChallengeStageList[playerindex].difficulty)
            {
            // Difficulty 0, 1 and 2 each pick a title key and a background sprite. Any other value
            // leaves both strings empty, so the label ends in an empty mode and the sprite name is
            // set to empty.
            case 0:
                str_mode = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo14");
                str_challenge = "common3_mission_txt_bg_h_01";
                break;
            case 1:
                str_mode = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo15");
                str_challenge = "common3_mission_txt_bg_h_02";
                break;
            case 2:
                str_mode = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo16");
                str_challenge = "common3_mission_txt_bg_h";
                break;
            }

			//
            m_gamemode_label.text = string.Format("{0} / {1}", BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo13"), str_mode);
			m_gamename_label.text = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[playerindex].name;

			//
			if(Challenge_Mode.GetInstance() != null)
			{
                // ShowSinglePage deactivates Challenge_Mode's object, so the event world turns it
                // back on here.
                if (Challenge_Mode.GetInstance().gameObject.activeSelf.Equals(false))
				{
                    Challenge_Mode.GetInstance().gameObject.SetActive(true);
				}
			}

			//
			m_gamemode_label.parent.gameObject.GetComponent<UISprite>().spriteName = str_challenge;
        }

        //
        if( Data_Base.PlayerData.GetInstance().m_ChallengeStageList[playerindex].cardindex > 200000
            && Data_Base.PlayerData.GetInstance().m_ChallengeStageList[playerindex].cardindex <= 700000)
        {
            //
            CNetworkManager.GetInstance().isChallengeHomerunBattle = true;
        }
        else
        {
            //
            CNetworkManager.GetInstance().isChallengeHomerunBattle = false;
        }
        //
        m_drawplayercard = CB_Util.GetInstance().Draw_PlayerCardWithIndex(Data_Base.PlayerData.GetInstance().m_ChallengeStageList[playerindex].cardindex, m_card_trasform, m_drawplayercard);
        m_stage_sub.text = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[playerindex].sub;
        // m_start_label is only set when m_stage_tip exists.
        if(m_stage_tip != null)
        {
            if( _worldindex != (int)WORLD_INDEX.EVENT_02)
            {
                m_stage_tip.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo6");
                m_start_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo2");
            }
            else
            {
                m_stage_tip.text = BpTextResourceManager.GetInstance().GetStringWithKey("dailymission_text3");
                m_start_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("dailymission_text4");
            }
        }

        //
        if(Data_Base.PlayerData.GetInstance().m_ChallengeStageList[playerindex].boss_type == 0)
        {
            // The boss marker is hidden through alpha, not deactivated, so it keeps its place in
            // the layout.
            m_stageboss_sprite.alpha = 0.0f;
        }
        else
        {
            m_stageboss_sprite.alpha = 1.0f;
        }

        //
        Set_MissionRewardData(playerindex, _isIngame);
        Set_FriendData(playerindex);            


        //
        if(m_start_btn != null)
        {
            UISprite sprite_img = m_start_btn.GetComponent<UISprite>();

            if(_worldindex != (int)WORLD_INDEX.EVENT_02)
            {
                // Non-event start rule: enabled when the world's nCurrentStage is at least
                // _stageindex. For example, nCurrentStage 3 enables stages 0 through 3 and grays
                // stage 4. CallBack_Ok repeats this check before sending its request.
                if( (Network_Web.Net_Data.GetInstance().m_stChallengeWorld[ncurworld].nCurrentStage == (int)WORLD_CLEAR_COUNT.ZERO 
                    && _stageindex == (int)WORLD_CLEAR_COUNT.ZERO) 
                    || Network_Web.Net_Data.GetInstance().m_stChallengeWorld[ncurworld].nCurrentStage >= _stageindex)
                {
                    m_start_btn.isEnabled = true;
                    sprite_img.GrayScale(false);
                }
                else
                {
                    m_start_btn.isEnabled = false;
                    sprite_img.GrayScale(true);

                    //
                    TweenColor t_color = m_start_btn.GetComponent<TweenColor>();
                    // The tween target is only changed on the disabled path. Enabling leaves
                    // whatever target was last set.
                    t_color.to = new Color32(202,227,255,255);
                }

            }
            else
            {
			// Event start rule: enabled while the daily play count is below the max. For example,
			// 3 of 3 grays the button.
			if(Network_Web.Net_Data.GetInstance().m_DailyChallengePlayCount < Network_Web.Net_Data.GetInstance().m_DailyChallengeMaxCount)
                {
                    m_start_btn.isEnabled = true;
                    sprite_img.GrayScale(false);
                }
                else
                {
                    m_start_btn.isEnabled = false;
                    sprite_img.GrayScale(true);

                    //
                    TweenColor t_color = m_start_btn.GetComponent<TweenColor>();
                    t_color.to = new Color32(202,227,255,255);
                }            
            }          
        }
    }

    /// <summary>
    /// MissionData 셋팅
    /// </summary>
    private void Set_MissionRewardData(int _stagearrwyindex, bool _isIngame)
    {
        // Reads the world from Net_Data's global m_nChallengeWorldIdx rather than from a
        // parameter, so it matches Init_StageInfo's _worldindex only when that value came from the
        // same field.
        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == (int)WORLD_INDEX.EVENT_02)
        {
            m_mission_text.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo11");
            m_reward_text.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo12");
        }
        else
        {
            m_mission_text.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo3");
            m_reward_text.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo4");
        }


        //
        Data_Base.stCHALLENGE t_stagedata = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[_stagearrwyindex];

        //
        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != (int)WORLD_INDEX.EVENT_02)
        {
            // The title sprite follows the stage type only outside the event world.
            if(t_stagedata.nType == (int)CHALLENGETYPE.HOMERUN)
            {
                m_stageTitleSprite.spriteName = "common3_mission_txt_bg_h";
            }
            else if(t_stagedata.nType == (int)CHALLENGETYPE.ATTACK)
            {
                m_stageTitleSprite.spriteName = "common3_mission_txt_bg_h_03";
            }
            else
            {
                m_stageTitleSprite.spriteName = "common3_mission_txt_bg_h_01";
            }
        }

        // Counts missions marked GET. It is only incremented on the non-event, out-of-game path,
        // so in-game every reward check ends up hidden.
        int successCount = 0;
        // 미션 상하한 텍스트 셋팅
        for(int i=0; i< m_mission_sub.Length; i++)
        {
			//HOMERUN 스테이지 답변을 이벤트로 처리
			if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == (int)WORLD_INDEX.EVENT_02)
			{
				// mission_target is 1-based into m_strMission. A value of 0 or less hides the
				// slot, and the continue also skips that slot's reward.
				if(t_stagedata.mission_target[i] - 1 < 0)
				{
					//빈 항목은 숨겨서 표시.
					m_mission_sub[i].alpha = 0.0f;
					m_mission_sub[i].parent.gameObject.GetComponent<UISprite>().alpha = 0.0f;
					continue;
				}
				else
				{
					m_mission_sub[i].alpha = 1.0f;
					m_mission_sub[i].parent.gameObject.GetComponent<UISprite>().alpha = 1.0f;
				}

				// The mission string is a format pattern whose {0} receives mission_value; for
				// example, target 2 uses m_strMission[1].
				m_mission_sub[i].text = string.Format(EnumList.CHALLENGE_STRING.m_strMission[t_stagedata.mission_target[i] - 1],t_stagedata.mission_value[i]);
			}
			else
			{
				//
				m_mission_sub[i].text = string.Format(EnumList.CHALLENGE_STRING.m_strMission[t_stagedata.mission_target[i] - 1],t_stagedata.mission_value[i]);
			}

            // 보상 상하한 텍스트 셋팅
            if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == (int)WORLD_INDEX.EVENT_02)
            {
                //
                if(t_stagedata.reward_type[i].Equals(0) && t_stagedata.reward_value[i].Equals(0))
                {
                    // A slot whose reward type and value are both 0 is treated as empty and draws
                    // no card.
                    continue;
                }

                //
                InitRewardCard();
                // InitRewardCard recreates the card on each call, so when several slots have
                // rewards, only the last one remains on screen.
                m_RewardCard.DrawRewardCard( t_stagedata.reward_type[i], t_stagedata.reward_value[i], t_stagedata.reward_count[i], 0, null,null, false,false);

                //
                if(t_stagedata.reward_type[i] == (int)PRIZE_TYPE.ITEM)
                {
                    //
                    if(Util.Utility.GetInstance().DB_Use_CardItemCheck( t_stagedata.reward_value[i], false)
                        || Util.Utility.GetInstance().DB_Use_EquipItemCheck(t_stagedata.reward_value[i], false))
                    {              
                        // For ITEM rewards that either DB check accepts, the card's name label is
                        // hidden.
                        m_RewardCard.m_CardName.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Outside the event world each slot gets a text name instead of a card.
                m_reward_sub[i].text = Util.Utility.GetItemBasicName( t_stagedata.reward_type[i], t_stagedata.reward_value[i], t_stagedata.reward_count[i], 0, false);
            }
        }

        //
        if(_isIngame)
        {
            //
            if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != (int)WORLD_INDEX.EVENT_02)
            {
                // In-game checks come from m_bChallengeComp indexed by slot, so that array must
                // cover m_mission_check.Length.
                for(int i=0; i<m_mission_check.Length; ++i)
                {
                    //
                    if(Network_Web.Net_Data.GetInstance().m_bChallengeComp[i] == true)
                    {
                        //
                        m_mission_check[i].alpha = 1.0f;
                    }
                    else
                    {
                        //
                        m_mission_check[i].alpha = 0.0f;
                    }
                }
            }
        }
        else
        {
            //
			if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != (int)WORLD_INDEX.EVENT_02)
            {
                //
                if(Network_Web.Net_Data.GetInstance().m_stChallengeStage.Count > m_stageindex)
                {
                    // Outside the game, checks come from the stage's nReward flags. A stage with
                    // no entry yet in m_stChallengeStage hides every check.
                    for(int i=0; i<m_mission_check.Length; ++i)
                    {
	                    //
	                    if(Network_Web.Net_Data.GetInstance().m_stChallengeStage[m_stageindex].nReward[i] == (int)Challenge_Stage.REWARD_COMP.GET)
	                    {
	                        //
	                        m_mission_check[i].alpha = 1.0f;
	                        // Only the number of completed missions matters below, not which ones
	                        // were completed.
	                        successCount++;
	                    }
	                    else
	                    {
	                        //
	                        m_mission_check[i].alpha = 0.0f;
	                    }
                    }
                }
                else
                {
                    //
                    for(int i=0; i<m_mission_check.Length; ++i)
                    {
                        //
                        m_mission_check[i].alpha = 0.0f;
                    }
                }
            }          
        }

        // 보상 체크 이미지 얻기
        if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != (int)WORLD_INDEX.EVENT_02)
        {
			// The first successCount reward checks are lit. For example, missions 0 and 2 complete
			// give successCount 2, which lights reward checks 0 and 1.
			for(int i=0; i<m_reward_check.Length; i++)
			{
				if(successCount > i)
				{
					m_reward_check[i].alpha = 1.0f;
				}
				else
				{
					m_reward_check[i].alpha = 0.0f;
				}
			}
		}
    }

    /// <summary>
    /// FriendData 셋팅
    /// </summary>
    private void Set_FriendData(int _stagearrayindex)
    {
        // Without a friend scroll panel, the friend text and list are left untouched.
        if(m_ScrollFriend == null)
        {
            return;
        }

        
        //
        int icount = Challenge_Mode.GetInstance().m_challengestage.m_friendstage_list[_stagearrayindex].Count;
        
        //
        m_friend_text.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo5"), icount);

        //
        if(m_ScrollFriend.TemplatePrefab == null)
        {
            // The list template is loaded once and reused on later calls.
            m_ScrollFriend.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format( "m_popup/ChallengeFriend" ));
        }

        // The callback fills one list row from the friend entry at the same index in this stage's
        // friend list.
        m_ScrollFriend.Init(icount, delegate(UIListItem item, int index) {        

            //
            Challenge_FriendItem t_frienditem = item.Target.GetComponent<Challenge_FriendItem>();
            // Rows are named by zero-padded index; for example, index 7 becomes "clip_007".
            t_frienditem.transform.name = string.Format("clip_{0:D3}", index);
            t_frienditem.transform.localScale = Vector3.one;

            //
            Network_Web.Net_Data.stCHALLENGE_FRIEND_LIST t_list 
                                    = Challenge_Mode.GetInstance().m_challengestage.m_friendstage_list[_stagearrayindex][index];
      
            //
            t_frienditem.Init_FriendItem(t_list.strName);
     
			//
			t_frienditem.Get_FriendPhoto().mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(t_list.strURL);
			// When the pool has no texture for the URL, an empty placeholder is shown and a
			// download starts. The coroutine runs on this component, so Unity stops it if this
			// object is deactivated or destroyed first.
			if( t_frienditem.Get_FriendPhoto().mainTexture == null)
			{
				t_frienditem.Get_FriendPhoto().mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
				StartCoroutine(DownloadKakaoImage(t_list.strURL, t_frienditem.Get_FriendPhoto()));
			}
        }, 1.0f);

        //
        if(icount < 1)
        {
            // Scrolling is turned off when there are no friends to show.
            m_ScrollFriend.enabled = false;
        }
        else
        {
            m_ScrollFriend.enabled = true;
        }

        //
        m_ScrollFriend.verticalScrollBar.value = 0.0f;                
    }
    
    /// <summary>
    /// Waits for the pool to finish loading the URL, then assigns whatever texture the pool now
    /// returns for it.
    /// </summary>
    IEnumerator DownloadKakaoImage(string _url, UITexture _target)
    {
        yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
        _target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
    }

    /// <summary>
    /// OK 
    /// </summary>
    public void CallBack_Ok()
    {
        //
        Network_Web.Net_Data.GetInstance().m_nChallengeCur 
            = Challenge_Mode.GetInstance().stageindex;  


        //
        Network_Web.Net_Data.GetInstance().m_nChallengeFirst 
            = Challenge_Mode.GetInstance().m_challengestage.Check_StageFirst( Network_Web.Net_Data.GetInstance().m_nChallengeCur);
        
		
        //페널팀 세팅으로 변경
        Data_Base.PlayerData.GetInstance().Set_ChallengeModeWorldData(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx);

        //스테이지의 선수라인업 읽어들여 팀등록
        Data_Base.stCHALLENGE t_stagedata = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[Network_Web.Net_Data.GetInstance().m_nChallengeCur];
        // m_nChallengeCur, set from Challenge_Mode.stageindex, is used directly as the
        // m_ChallengeStageList index. The stage's lineup then becomes the team.
        Data_Base.PlayerData.GetInstance().SetChallengeTeam(t_stagedata.lineup);

        // Clears ChallengeData before any of the branches below start play.
        Data_Base.ChallengeData.GetInstance().ClearData();

		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF02);
        // HOMERUN opens the single-play popup, ATTACK prepares a battle, and every other type
        // sends the game-info request if the same start rule as the button allows it.
        if(t_stagedata.nType == (int)CHALLENGETYPE.HOMERUN)
        {
            Challenge_Mode.GetInstance().stageInfo.ShowSinglePage();
        }
        else if(t_stagedata.nType == (int)CHALLENGETYPE.ATTACK)
        {
            //
            Indicator.GetInstance().Active();
            
            //
            Network_Web.Net_Data.GetInstance().m_nRecv_OtherSeq = 0;
            // Clears the opponent sequence and nickname, and passes the stage's battle_idx on to
            // the battle menu through Net_Data.
            Network_Web.Net_Data.GetInstance().m_strSend_OtherNick = null;
            Network_Web.Net_Data.GetInstance().m_NetCB_nOtherSkill = t_stagedata.battle_idx;
            
            //
            CB_Util.GetInstance().Set_BattleMenu(false);
        }
        else
        {
            //
			if(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx != (int)WORLD_INDEX.EVENT_02)
            {
                //
                int nwarindex = Get_NetWorldArrayIndex(Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx);

                //
                if( (Network_Web.Net_Data.GetInstance().m_stChallengeWorld[nwarindex].nCurrentStage == (int)WORLD_CLEAR_COUNT.ZERO
                    && Challenge_Mode.GetInstance().stageindex == (int)WORLD_CLEAR_COUNT.ZERO) 
                    || Network_Web.Net_Data.GetInstance().m_stChallengeWorld[nwarindex].nCurrentStage >= Challenge_Mode.GetInstance().stageindex)
                {
                    //
                    Indicator.GetInstance().Active();
                    // When the start rule fails, nothing happens: no indicator is shown and no
                    // request is sent.
                    Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO);
                }
            }    
            else
            {
			if(Network_Web.Net_Data.GetInstance().m_DailyChallengePlayCount < Network_Web.Net_Data.GetInstance().m_DailyChallengeMaxCount)
                {
                    //
                    Indicator.GetInstance().Active();
                    Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO);
                }   
            }   
                    
        }
    }

    /// <summary>
    /// Cancel
    /// </summary>
    public void CallBack_Cancel()
    {
        // Resets the mode to STAGE and destroys whatever stageInfo Challenge_Mode currently holds.
        Challenge_Mode.GetInstance().challengetype = CHALLENGETYPE.STAGE;
        GameObject.DestroyImmediate(Challenge_Mode.GetInstance().stageInfo.gameObject);
    }


	/// <summary>
	/// Hides this panel, which destroys the drawn card, then opens the single-play popup under the
	/// active object named "Panel". It places the popup at z -400 with panel depth 10, initialises
	/// it, and deactivates Challenge_Mode. If no active "Panel" exists, the parenting line throws.
	/// </summary>
	public void ShowSinglePage()
    {
        //
        Hide_WorldInfo();
        
        //
        m_SinglePopupPrefab = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("m_popup/Challenge_single")));
        m_SinglePopupPrefab.transform.parent = GameObject.Find("Panel").transform;
        m_SinglePopupPrefab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        m_SinglePopupPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, -400.0f);
        m_SinglePopupPrefab.GetComponent<UIPanel>().depth = 10;

        //
        m_SinglePopupPrefab.GetComponent<Challenge_Single>().InitData();
        Challenge_Mode.GetInstance().gameObject.SetActive(false);
   	}
    
    /// <summary>
    /// True from ShowSinglePage until CloseSingle runs.
    /// </summary>
    public bool IsSinglePop()
    {
        if( m_SinglePopupPrefab != null)
        {
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// Destroy is deferred to the end of the frame, but the field is nulled at once, so IsSinglePop
    /// returns false immediately.
    /// </summary>
    public void CloseSingle()
    {
        if( m_SinglePopupPrefab != null)
        {
            Destroy(m_SinglePopupPrefab);
            m_SinglePopupPrefab = null;
        }
    }

    /// <summary>
    /// Replaces any existing reward card with a new instance from the c_popup/RewardCard asset,
    /// parented to the grandparent of m_reward_text.
    /// </summary>
    private void InitRewardCard()
    {
        if(m_RewardCard != null)
        {
            GameObject.DestroyImmediate(m_RewardCard.gameObject);
        }
        GameObject t_ori = AssetBundleManager.GetInstance().LoadAsset_GameObject( string.Format("c_popup/RewardCard"));

        //
        GameObject t_rewardcard = Instantiate(t_ori, Vector3.zero, Quaternion.identity);
        t_rewardcard.transform.parent = m_reward_text.transform.parent.parent;
        // Scale is 0.9 in both cases; only the y offset differs, -100 in the Menu_Main scene and
        // -96.89 elsewhere.
        if(Application.loadedLevelName.Equals("Menu_Main"))
        {
	        t_rewardcard.transform.localPosition = new Vector3(0.0f, -100.0f, 0.0f);
            t_rewardcard.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        else
        {
	        t_rewardcard.transform.localPosition = new Vector3(0.0f, -96.89f, 0.0f);
            t_rewardcard.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }

        //
        m_RewardCard = t_rewardcard.GetComponent<RewardCard>();
    }        
    #endregion       
}
