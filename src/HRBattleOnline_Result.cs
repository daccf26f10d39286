/*
 * Shows the end-of-battle screen for an online home-run battle: both players' names, pictures,
 * batter cards, score-history graph lines and the win/lose outcome. GetInstance returns one shared
 * instance, finding it in the scene or creating it from an asset-bundle prefab.
 * Show_HRBattleOnline_Result starts a chain INIT → COUNT → VIEW → END.
 * Change_HRBattleOnline_Result carries out each step and Next_Stete advances it. INIT prepares the
 * widgets and shifts the panel clip a full width aside, and a 1.5-second Invoke moves on. Update,
 * for state value 1, slides the clip back while counting the score labels up, then advances when
 * the offset reaches zero. From VIEW, CallBack_MainMenu either advances to END, which passes
 * control to the battle manager's reward state, or for a challenge home-run battle switches
 * straight to the challenge state.
 */
using System.Collections.Generic;

using Data_Base;

using UnityEngine;

public class HRBattleOnline_Result : MonoBehaviour
{
    public UITexture[] m_picture; // my 0, other 1
    public UILabel[] m_nickname;  // my 0, other 1
    public UILabel[] m_winlose;
    public UILabel[] m_score;
    public UnityEngine.GameObject[] m_battercard;
    public UnityEngine.GameObject[] m_winlose_particle;
    public Transform m_line_root;
    public Transform m_startpos;
    public Transform m_endpos;
    public UIButton m_retyr_btn;
    
    public UILabel[] m_ImageLabel;   //BattleResult_Label7, HomerunPage_label20, BattleResult_Label7

#region variable
    /// <summary>
    /// Found by object name on the first INIT and disabled there; they are enabled again only in
    /// VIEW, so press input stays off during the count-up.
    /// </summary>
    TweenPosition                         m_presstween;
    UnityEngine.BoxCollider                   m_pressbox;
    /// <summary>
    /// Loaded from the asset bundle on the first INIT and reused on every later show.
    /// </summary>
    UnityEngine.GameObject[]              m_line_prefabs;       // my 0, other 1

    UIPanel                               m_root_panel;

    /// <summary>
    /// Current step of the result chain; Update, Next_Stete and Change_HRBattleOnline_Result all
    /// switch on it.
    /// </summary>
    [HideInInspector]
    public int                            m_state;

    // 카운트용
    float                                 m_incluede              = 4;
    /// <summary>
    /// Per-frame score step for each side, computed in COUNT so that the count-up lasts as many
    /// frames as the clip reveal.
    /// </summary>
    int[]                                 m_includevalue          = new int[2];
    /// <summary>
    /// Score value currently shown for each side during the count-up.
    /// </summary>
    int[]                                 m_includetotal          = new int[2];
    UnityEngine.Vector3                       m_distance;
    /// <summary>
    /// Starting clip x recorded in INIT, equal to minus the panel width; COUNT uses its size to
    /// work out how many frames the reveal takes.
    /// </summary>
    float                                 m_clipoffsetx;

    /// <summary>
    /// Win-streak marker sprite and value label per side, found by name once in INIT.
    /// </summary>
    UISprite[]                 m_cwin_sprite;
    UILabel[]                  m_cwin_label;

    List<GameObject>                      battlelineMyList        = new List<GameObject>();        // 플레이된 라인 저장용
    List<GameObject>                      battlelineOtherList     = new List<GameObject>();        // 플레이된 라인 저장용

    // 2013-09-17 HomeRun_Confirm 팝업 버튼 제거 부분 수정
    bool                                  m_check_retry = false; // Confirm 팝업 뛰우지 않는 경우 체크하기 위해.
#endregion

#region unity class funtion
    private static  HRBattleOnline_Result pInstance = null;
          
    /// <summary>
    /// Returns the cached instance; if none is cached, it searches the scene, and only if that also
    /// finds nothing does it build one from the prefab.
    /// </summary>
    public static HRBattleOnline_Result GetInstance ()  
    {
        if (pInstance == null) 
        {
            pInstance = FindObjectOfType(typeof(HRBattleOnline_Result)) as HRBattleOnline_Result;
            if (pInstance == null)
            {
                pInstance = ObjectTools.CreatePrefabs_AssetBundle("Panel_Homerun", "g_game/", "HRBattleOnline_Result", null).GetComponent<HRBattleOnline_Result>();
            }
        }
        return pInstance;
    }
 
    void    OnDestroy ()
    {
        // Clearing the static makes the next GetInstance search or create again instead of
        // returning a destroyed object.
        if (pInstance != null)      pInstance = null;
    }

    // 2013-09-17 HomeRun_Confirm 팝업 버튼 제거 부분 수정.
    void    Set_RetryValue ( bool _isCheck)
    {
           m_check_retry = _isCheck;
           // The retry button is disabled while the flag is set.
           m_retyr_btn.isEnabled = !m_check_retry;
    }
    bool    Get_RetryValue ()
    {
           return m_check_retry;
    }


    void    Start()
    {


        // 텍스트 입력
        m_ImageLabel[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("grade_rewardtext3");
        m_ImageLabel[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_label20");

        // Draws the graph once at start; each INIT draws it again from the score lists as they are
        // at that moment.
        Init_ScoreGrape();
    }
    void    Update()
    {
        switch(m_state)
        {
         case   1:
                  // Moves the clip window 4 units per frame, so reveal speed depends on frame
                  // rate.
                  m_root_panel.clipOffset = new Vector2( m_root_panel.clipOffset.x + m_incluede , m_root_panel.clipOffset.y);

                  // Example: a panel width of 400 gives 400 / 4 = 100 frames, and a score of 2530
                  // gets a step of 25, so the label reaches 2500 when the reveal ends. A score
                  // below 100 gets a step of 0 and stays at 0 until VIEW.
                  if( GameManager.HRBattleManager.GetInstance().Get_BattleScore(0) > m_includetotal[0] )
                  {
                        m_includetotal[0] += m_includevalue[0];
                        m_score[0].text = m_includetotal[0].ToString();
                  }
                  if( GameManager.HRBattleManager.GetInstance().Get_BattleScore(1) > m_includetotal[1] )
                  {
                        m_includetotal[1] += m_includevalue[1];
                        m_score[1].text = m_includetotal[1].ToString();
                  }

                  // The exact final scores are written by VIEW, because the integer steps can stop
                  // short of the real value.
                  if( m_root_panel.clipOffset.x >= 0 )  Next_Stete();
                  break;
        }
    }
#endregion

    public void Show_HRBattleOnline_Result()
    {
        this.gameObject.SetActive(true);
        Change_HRBattleOnline_Result((int)HRRESULT_STATE.INIT);
    }

    public void Hide_HRBattleOnline_Result()
    {
        this.gameObject.SetActive(false);
    }

    public void Change_HRBattleOnline_Result(int _state)
    {
        m_state = _state;

        switch((HRRESULT_STATE)m_state)
        {
         case       HRRESULT_STATE.INIT  :
                                if(m_pressbox == null) 
                                {
                                    // Both objects are looked up by scene name and cached, so they
                                    // must exist the first time INIT runs.
                                    m_pressbox  = GameObject.Find("0_press_btn").GetComponent<BoxCollider>();
                                    m_presstween = GameObject.Find("0_main_btn").GetComponent<TweenPosition>();
                                }
                                m_presstween.enabled = false;
                                m_pressbox.enabled = false;

                                // 라인 프리팹 요구.
                               if(m_line_prefabs==null)
                               {
                                  m_line_prefabs = new GameObject[2];
                                  m_line_prefabs[0] =  AssetBundleManager.GetInstance().LoadAsset_GameObject("g_game/10_my_line" );
                                  m_line_prefabs[1] =  AssetBundleManager.GetInstance().LoadAsset_GameObject("g_game/11_other_line" );
                               }

                               if( m_cwin_sprite == null )
                               {
                                    m_cwin_sprite = new UISprite[2];
                                    m_cwin_label  = new UILabel[2];

                                    m_cwin_sprite[0] = GameObject.Find("10_cwin_point").GetComponent<UISprite>();
                                    m_cwin_label[0] = GameObject.Find("10_cwin_value").GetComponent<UILabel>();

                                    m_cwin_sprite[1] = GameObject.Find("11_cwin_point").GetComponent<UISprite>();
                                    m_cwin_label[1] = GameObject.Find("11_cwin_value").GetComponent<UILabel>();
                               }

                                    // Both streak markers start hidden at 0, and VIEW later sets
                                    // only the winner's. Just below, a battle win id of 0 sets the
                                    // retry flag, which disables the retry button.
                                    Set_CwinPoint(0 , 0 );
                                    Set_CwinPoint(1 , 0 );

                                // 2013-09-17 HomeRun_Confirm 팝업 버튼 제거 부분 수정.
                                if( GameManager.HRBattleManager.GetInstance().m_battlewinid == 0)  Set_RetryValue( true );
                                else                                                                                               Set_RetryValue( false );

                                // Fills names, zeroed scores, cards and pictures, then redraws the
                                // graph and turns off the old win/lose particles.
                                HRBattleOnline_Result_Initialize();
                                Init_ScoreGrape();
                                Init_Particle();

                               
                                if( m_root_panel == null ) m_root_panel = m_line_root.GetComponent<UIPanel>();
                                // Shifting the clip by the full region width puts the graph
                                // outside the visible window; Update slides it back to zero to
                                // reveal the lines.
                                m_root_panel.clipOffset = new Vector2( -m_root_panel.baseClipRegion.z , m_root_panel.clipOffset.y);
                                m_clipoffsetx = m_root_panel.clipOffset.x;
                                
                                
                                // After 1.5 seconds Next_Stete moves on from INIT.
                                this.Invoke("Next_Stete" , 1.5f );
                                break;
         case       HRRESULT_STATE.COUNT :  // 스코어 카운터.
                                m_includetotal[0] = 0;
                                m_includetotal[1] = 0;
                                // The step is the final score divided by the number of reveal
                                // frames (|start x| / 4), so that the count ends close to the
                                // final value.
                                m_includevalue[0] = (int)(GameManager.HRBattleManager.GetInstance().Get_BattleScore(0)  /  (Mathf.Abs(m_clipoffsetx) / m_incluede ));
                                m_includevalue[1] = (int)(GameManager.HRBattleManager.GetInstance().Get_BattleScore(1)  /  (Mathf.Abs(m_clipoffsetx) / m_incluede ));
                                break;
         case       HRRESULT_STATE.VIEW  :   // win/lose 판별 표기.
                                // Snaps the clip fully open in case the reveal ended a little past
                                // zero.
                                m_root_panel.clipOffset = new Vector2( 0 , 0 );
                                // 마지막 점수 입력.
                                m_score[0].text = GameManager.HRBattleManager.GetInstance().Get_BattleScore(0).ToString();
                                m_score[1].text = GameManager.HRBattleManager.GetInstance().Get_BattleScore(1).ToString();
                                m_pressbox.enabled = true;
                                m_presstween.enabled = true;

                                // The outcome flag comes from the battle manager and picks which
                                // side's particle and streak marker appear.
                                HRBattleOnline_Result_winlose(GameManager.HRBattleManager.GetInstance().m_isbattlewinlose);
                                break;
         case       HRRESULT_STATE.END   :  // 광고 시작.

                                // Hands control to the battle manager's end-reward state before
                                // this screen hides.
                                GameManager.HRBattleManager.GetInstance().ChangeState(EnumList.HR_STATE.HR_STATE_END_REWARD, 0f);

                                 Hide_HRBattleOnline_Result();
                                 break;
        }
    }

    /// <summary>
    /// Advances INIT → COUNT → VIEW → END; in any other state it does nothing, so a repeated call
    /// at END has no effect.
    /// </summary>
    void    Next_Stete()
    {
        switch(m_state)
        {
         case   (int)HRRESULT_STATE.INIT  :  Change_HRBattleOnline_Result((int)HRRESULT_STATE.COUNT);   break;
         case   (int)HRRESULT_STATE.COUNT :  Change_HRBattleOnline_Result((int)HRRESULT_STATE.VIEW);    break;
         case   (int)HRRESULT_STATE.VIEW  :  Change_HRBattleOnline_Result((int)HRRESULT_STATE.END);     break;
        }
    }

    void    Init_ScoreGrape()
    {
        // 텍스트 입력
        m_ImageLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("hrBattleResult_text1");
        m_ImageLabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleModePage_label48");
        m_ImageLabel[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text1");

        // 최대 데이터수 제한
        int scoreValueCnt = (HRBattleOnline_Game.GetInstance().battleTMyScoreList.Count / 20);
        
        // Both lists are thinned with the same stride, taken from the own list's length divided by
        // 20, so the two lines sample the same positions when the lists are the same length.
        int[] myscore = Get_FliterValue( HRBattleOnline_Game.GetInstance().battleTMyScoreList.ToArray(), scoreValueCnt );
        int[] otherscore =  Get_FliterValue( HRBattleOnline_Game.GetInstance().battleTOtherScoreList.ToArray() , scoreValueCnt );
        
        // One shared maximum keeps both lines on the same vertical scale.
        int maxscore = Mathf.Max(Mathf.Max(myscore), Mathf.Max(otherscore));
        Util.Utility.GetInstance().Draw_ValueLineSprite( myscore , maxscore ,  m_startpos.localPosition , m_endpos.localPosition ,
                                                                           m_line_root , m_line_prefabs[0] , ref battlelineMyList );
        Util.Utility.GetInstance().Draw_ValueLineSprite( otherscore , maxscore , m_startpos.localPosition , m_endpos.localPosition,
                                                                           m_line_root , m_line_prefabs[1] , ref battlelineOtherList );
    }

    // 최대 데이터수 제한으로 필터를 거친 데이터 가져옴
    int[] Get_FliterValue( int[] _value , int _flitercnt )
    {
        List<int> returnvalue = new List<int>();
        int fliter = 0;
        
        for(int i = 0 ; i < _value.Length;  i ++)
        {
                 // Keeps the first and last values and every (stride + 1)-th value in between.
                 // Example: 100 values give a stride of 5, which keeps indices 0, 6, …, 96 and 99,
                 // for 18 points. A stride of 0 keeps every value.
                 if( i == 0 || i == _value.Length - 1 || fliter == _flitercnt  )
                 {
                         returnvalue.Add( _value[i] );
                         fliter = 0;
                 }
                 else
                 {
                         fliter ++;
                 }
        }

        return returnvalue.ToArray();
    }

#region Other Function

    void    HRBattleOnline_Result_Initialize()
    {
            // Index 0 is the local player, and index 1 is the opponent from the battle join data.
            m_nickname[0].text = CNetworkManager.GetInstance().Get_nickname();
            m_nickname[1].text = CNetworkManager.GetInstance().m_BattleJoin.strNickName;

        m_score[0].text = string.Format("{0}" , 0 );
        m_score[1].text = string.Format("{0}" , 0 );
        
            m_winlose[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Result_text2" ,  Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_score);
            // In a challenge home-run battle the opponent's point label is hidden; in every other
            // case it shows the opponent's battle points.
            if(Director.MenuDirector.GetInstance().m_bChallengeMode)
            {
               if(CNetworkManager.GetInstance().isChallengeHomerunBattle)
               {
                   m_winlose[1].gameObject.SetActive(false);
               }
               else
               {
                   m_winlose[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Result_text2" ,  CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint);
                   m_winlose[1].gameObject.SetActive(true);
               }
            }
            else
            {
              m_winlose[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Result_text2" ,  CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint);
              m_winlose[1].gameObject.SetActive(true);
            }
            // my battercard view
            BatterInfo batterCard = Director.MenuDirector.GetInstance().m_nHomerunPlayer;

            // Draws the local player's card from the batter selected in the menu.
            DrawPlayerCard.GetInstance().DrawBatterCard(batterCard, m_battercard[0].transform, null, 0, true, false, -1, false, true);

            // other battercard view
            BatterInfo _otherbatterdata = PlayerData.GetInstance().GetBatterByIndex(CNetworkManager.GetInstance().m_BattleJoin.ncardindex);
            // The opponent's equipment from the join data is written onto the looked-up batter
            // before the card is drawn, so the card shows the opponent's gear.
            SetBatterEquipData(_otherbatterdata);
            // Forces a level of at least 1 before drawing.
            if(Util.Utility.G_GetInt(_otherbatterdata.g_level) <= 0)
                Util.Utility.G_SetInt(_otherbatterdata.g_level, 1);
            DrawPlayerCard.GetInstance().DrawBatterCard(_otherbatterdata, m_battercard[1].transform, null, 0, true, false, -1, false, true);

            // Player Picture
            string url = Network_Web.Net_Data.GetInstance().m_nLoginData.profile_url;
            // A cached texture is used when present; otherwise a placeholder is shown and a
            // download coroutine replaces it later.
            m_picture[0].mainTexture = PicturePool.GetInstance().GetRoadTexture( url);
            if(m_picture[0].mainTexture == null)
            {
                m_picture[0].mainTexture  =  PicturePool.GetInstance().GetEmptyTexture();
                StartCoroutine(DownloadKakaoImage(url , m_picture[0]));
            }
            
            // challenge Picture
            if(Director.MenuDirector.GetInstance().m_bChallengeMode)
            {
               	// Here the picture field holds a team logo number, parsed with int.Parse, instead
               	// of a URL.
               	if(CNetworkManager.GetInstance().isChallengeHomerunBattle)
               	{
               	   // team로고 일때.
               		m_picture[1].mainTexture  =   CB_Util.GetInstance().Get_UITeamLogoTexture( int.Parse(CNetworkManager.GetInstance().m_BattleJoin.strPictureUrl) );
               	}
               	else
               	{
               	   url = CNetworkManager.GetInstance().m_BattleJoin.strPictureUrl;
                   m_picture[1].mainTexture = PicturePool.GetInstance().GetRoadTexture( url);
                }
            }
            else
            {
               url = CNetworkManager.GetInstance().m_BattleJoin.strPictureUrl;
              m_picture[1].mainTexture = PicturePool.GetInstance().GetRoadTexture( url);
            }

            // Same fallback as for the local picture: placeholder first, then a download using the
            // current value of url.
            if(m_picture[1].mainTexture == null)
            {
                m_picture[1].mainTexture  =  PicturePool.GetInstance().GetEmptyTexture();
                StartCoroutine(DownloadKakaoImage(url , m_picture[1]));
            }
  }

    // 상대 아이템 장착 출력.
    public void SetBatterEquipData(BatterInfo Batter)
    {
        int[] nParts = CNetworkManager.GetInstance().m_BattleJoin.nParts;
        int[] nEqipIndex = CNetworkManager.GetInstance().m_BattleJoin.nEqipIndex;
        long[] nEqipSerial = CNetworkManager.GetInstance().m_BattleJoin.EqipSerial;
        
        // The three join arrays are read in parallel by position, and only entries with a serial
        // above 0 are applied.
        for (int j = 0; j < nEqipIndex.Length; j++)
        {
            if (nEqipSerial[j] > 0)
            {
                // The equip table gives the part slot for the item index, and that slot receives
                // the part, index and serial.
                int iPos = PlayerData.GetInstance().m_dicEquipTable[ nEqipIndex[j] ].parts;

                Batter.m_equipData_new.nParts[iPos] = nParts[j];
                Batter.m_equipData_new.nIndex[iPos] = nEqipIndex[j];
                Batter.m_equipData_new.serial[iPos] = nEqipSerial[j];
            }
        }
    }

    void    Set_CwinPoint( int _index , int _cwinpoint  )
    {
         // The marker shows only for a streak of 2 or more; for example, 1 leaves it hidden while
         // the label still reads "1".
         if(_cwinpoint > 1   )     m_cwin_sprite[_index].alpha = 1;
         else                                       m_cwin_sprite[_index].alpha = 0;

        m_cwin_label[_index].text = string.Format("{0}" , _cwinpoint);
    }

    /// <summary>
    /// Inits the particle.
    /// </summary>
    public void Init_Particle()
    {
        // Turns off every win/lose particle so only the one picked in VIEW is visible.
        for (int i = 0; i < m_winlose_particle.Length; ++i)
            if (m_winlose_particle[i].activeSelf)
                m_winlose_particle[i].SetActive(false);
    }

    /// <summary>
    /// HRs the battle online_ result_winlose.
    /// </summary>
    /// <param name='_isMyWin'>
    /// Is my.
    /// </param>
    void    HRBattleOnline_Result_winlose( bool _isMyWin)
    {
        int mycwin             = Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_cwin;
        int myscore       = Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_score;
        int othercwin = CNetworkManager.GetInstance().m_BattleJoin.hr_cwin;
        int otherscore = CNetworkManager.GetInstance().m_BattleJoin.hr_battlepoint;

        // A win activates particle 0 and shows the local streak; a loss activates particle 1 and
        // shows the opponent's streak.
        if ( _isMyWin )
        {
            GameManager.HRBattleManager.GetInstance().Active_ResultEffect(true);
            m_winlose_particle[0].SetActive(true);
            Set_CwinPoint( 0 , mycwin );
        }
        else
        {            
            GameManager.HRBattleManager.GetInstance().Active_ResultEffect(false);
            m_winlose_particle[1].SetActive(true);
            Set_CwinPoint( 1 , othercwin);
        }

        // Rewrites both point labels with the values from the current game-mode info and the join
        // data.
        m_winlose[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Result_text2" ,  myscore);
        m_winlose[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Result_text2" ,  otherscore);

        //! SND-MEFF-12-01 승/패 시
        Sound_Control.GetInstance().Play_MultySound( CM_SOUND.EFF12 );
    }

    System.Collections.IEnumerator DownloadKakaoImage(string _url ,UITexture _target)
    {
        // Waits for the picture pool to finish loading, then assigns its texture for the URL to
        // the target widget.
        yield return StartCoroutine(PicturePool.GetInstance().load(_url));
        _target.mainTexture = PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
    }

#endregion
    // 2013-09-17 HomeRun_Confirm 팝업 버튼 제거 부분 수정.
    public void CallBack_MainMenu()
    {
            // This is the screen's exit path. A challenge home-run battle hides the screen and
            // switches state directly, skipping END and its reward state.
            if(Director.MenuDirector.GetInstance().m_bChallengeMode)
            {
               if(CNetworkManager.GetInstance().isChallengeHomerunBattle)
               {
                    Hide_HRBattleOnline_Result();
                    GameManager.HRBattleManager.GetInstance().ChangeState(EnumList.HR_STATE.HR_STATE_CHALLENGE, 0f);
               }
               else
               {
                   // In an online game a leave packet is sent before advancing.
                   if (Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.ONLINE)
                       CNetworkManager.GetInstance().m_netsend.Send_Battle(Network.E_TCPPACKET.COMM_CS_BATTLELEAVE);
                   
                   Next_Stete();
               }
            }
            else
            {
             // Outside challenge mode, this advances the chain; from VIEW that leads to END.
             Next_Stete();
            }
    }
}
