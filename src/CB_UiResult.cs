/*
 * Shows the end-of-match result panel for the card battle. Set_GameResult or Show_GameResult
 * starts a state chain in Change_ResultState, and INIT, COUNT and EFFECT run one after another
 * inside that single call. INIT shows the panel, looks up child widgets once through Init_Value,
 * reads both scores and the team data from the match manager, and fills the two team slots. Where
 * the player appears depends on whether they are the away team. COUNT plays the outcome sound and
 * shows the win, lose or draw object, and EFFECT updates the consecutive-win display. A profile
 * picture not yet in the picture pool shows the pool's empty texture until a coroutine loads it,
 * and the click handlers then hand off to the challenge popup, the reward-select scene or the
 * reward screen.
 */
using System.Collections;
using UnityEngine;
using Define.Match;
using Director;

public class CB_UiResult : MonoBehaviour
{
    /// <summary>
    /// Team slot roots searched by Init_Value for their nickname, score, marker, logo anchor and
    /// consecutive-win children. It needs exactly two entries, because the cached arrays are sized
    /// 2 and the consecutive-win loop indexes slots 0 and 1.
    /// </summary>
    public GameObject[] m_teamobj;
    /// <summary>
    /// Four deck boxes. In both branches of INIT, entries 0 and 1 are filled under the comment
    /// marking the player's deck, and entries 2 and 3 under the opponent's.
    /// </summary>
    public UISprite[] m_deck;
    /// <summary>
    /// Profile picture textures for slots 0 and 1, placed in the same slots as the nicknames.
    /// </summary>
    public UITexture[] m_playerpic;
    public GameObject m_winparticle;
    /// <summary>
    /// Outcome objects: COUNT enables index 0 on a win, 1 on a loss and 2 on a draw, and Init_Value
    /// hides them all first.
    /// </summary>
    public GameObject[] m_winlose_obj;

    public UILabel m_ImageLabel;

    /// <summary>
    /// These four slot arrays are built on the first Init_Value call and reused on later shows.
    /// </summary>
    private UILabel[] m_teamnick;
    private Transform[] m_teamlogo_pos;
    private UILabel[] m_gamescore;
    private UISprite[] m_myteamsprite;

    /// <summary>
    /// Both scores are read in INIT with team index 0 for the player and 1 for the opponent, and
    /// every later outcome check compares them.
    /// </summary>
    private int m_myscore;
    private int m_otherscore;

 
    private UISprite[] m_info_cwinSprite; //연속승 이미지
    private UILabel[] m_info_cwinLabel; //연속승 라벨

    /// <summary>
    /// Static handle that GetInstance refreshes and OnDestroy clears.
    /// </summary>
    private static CB_UiResult pInstance = null;
    /// <summary>
    /// Searches the scene on every call instead of trusting the cached handle. Unity's
    /// FindObjectOfType only sees active objects, so when nothing active is found the result prefab
    /// is instantiated from the asset bundle and its component returned.
    /// </summary>
    public static CB_UiResult GetInstance()
    {
        pInstance = FindObjectOfType(typeof(CB_UiResult)) as CB_UiResult;

        if (pInstance == null)
        {
            pInstance = ObjectTools.CreatePrefabs_AssetBundle("Panel", "g_game/", "04_cardbattle_result", null).GetComponent<CB_UiResult>();
        }

        return pInstance;
    }

    void OnDestroy()
    {
        pInstance = null;
    }
    
    public void Set_ResultActive(bool _isActive)
    {
        gameObject.SetActive(_isActive);
    }

    /// <summary>
    /// Runs on every INIT. The label texts and the hidden outcome and particle objects are reset
    /// each time, while the child lookups happen only on the first call.
    /// </summary>
    void Init_Value()
    {
        if (m_ImageLabel != null)
        {
            m_ImageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("single_menu_text_06", new object[] {});
        }

        // The Unity object-to-bool conversion makes this true only when the director's label
        // exists and has not been destroyed. In that case the labels with suffix 0 and 1 get the
        // player text and are shown.
        if(MenuDirector.GetInstance().m_ImageLabel)
        {
            UILabel label = null;
            for (int ii = 0; ii < 2; ++ii)
                {
                    label = ObjectTools.findChild<UILabel>(this.gameObject, string.Format("07_myteam_spriteLabel{0}", ii), true); 

                    if (label != null)
                    {
                        label.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0", new object[] { });
                        label.gameObject.SetActive(true);
                    }
                }

        }

        // Uses the logo anchor array as the marker that the slot lookups have already been done.
        if (m_teamlogo_pos == null)
        {
            m_teamnick = new UILabel[2];
            m_gamescore = new UILabel[2];
            m_myteamsprite = new UISprite[2];
            m_teamlogo_pos = new Transform[2];

            for (int ii = 0; ii < m_teamobj.Length; ++ii)
            {
                m_teamnick[ii] = ObjectTools.findChild(m_teamobj[ii], "02_nick_label").GetComponent<UILabel>();
                m_gamescore[ii] = ObjectTools.findChild(m_teamobj[ii], "08_score_label").GetComponent<UILabel>();
                m_myteamsprite[ii] = ObjectTools.findChild(m_teamobj[ii], "07_myteam_sprite").GetComponent<UISprite>();
                m_teamlogo_pos[ii] = ObjectTools.findChild(m_teamobj[ii], "10_team_pos").GetComponent<Transform>();
                
            }
        }

        //연속승 이미지
        if (m_info_cwinSprite == null)
        {
            m_info_cwinSprite = new UISprite[2];
            m_info_cwinLabel = new UILabel[2];
            for(int i=0; i<m_info_cwinSprite.Length; i++)
            {
                m_info_cwinSprite[i] = ObjectTools.findChild<UISprite>(m_teamobj[i], "12_cwin_sprite", true);
                m_info_cwinLabel[i] = ObjectTools.findChild<UILabel>(m_teamobj[i], "12_cwin_value", true);
                // On the first build each slot starts at streak 0, which hides the sprite and
                // shows "0". Later shows keep whatever EFFECT last wrote.
                Set_CwinPoint(i, 0);
            }
        }

        // Hides the win particle and every outcome object so that COUNT can enable just the one
        // for this result.
        m_winparticle.SetActive(false);

        for (int ii = 0; ii < m_winlose_obj.Length; ++ii)
        {
            m_winlose_obj[ii].SetActive(false);
        }
    }

    /// <summary>
    /// The label always shows the number, but the sprite appears only for a streak above 1. For
    /// example, 1 gives a hidden sprite and the label "1", while 3 gives a visible sprite and "3".
    /// </summary>
    void Set_CwinPoint(int _index, int _cwinpoint)
    {
        if (_cwinpoint > 1)
            m_info_cwinSprite[_index].alpha = 1.0f;
        else
            m_info_cwinSprite[_index].alpha = 0.0f;

        m_info_cwinLabel[_index].text = string.Format("{0}", _cwinpoint);
    }


    /// <summary>
    /// Each state runs its work and then calls the next state directly, so INIT leads to COUNT and
    /// then EFFECT with no delay. EFFECT ends the chain.
    /// </summary>
    void Change_ResultState(CBRESULT_STATE _state)
    {
        switch(_state)
        {
            case CBRESULT_STATE.INIT:

                Set_ResultActive(true);
                Init_Value();
                // Resets the game speed to normal while the result is shown.
                Time.timeScale = 1;
                Data_Base.TeamInfo[] TeamInfo = GameManager.MatchManager.GetInstance().matchInfo.teamInfo;
                m_myscore = GameManager.MatchManager.GetInstance().Match_Get_Score(0, 15);
                m_otherscore = GameManager.MatchManager.GetInstance().Match_Get_Score(1, 15);
                
                //내가 어웨이다
                if (GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(Define.Match.MatchRule.AWAY) == true)
                {
                    // When the player is away, the player's marker, score, nickname and picture go
                    // to slot 1, and the opponent's go to slot 0.
                    m_myteamsprite[0].alpha = 0.0f;
                    m_myteamsprite[1].alpha = 1.0f;
                    
                    // Here TeamInfo[0]'s logo is placed under slot 1's anchor and TeamInfo[1]'s
                    // under slot 0's.
                    Set_TeamInfo(TeamInfo[0], m_teamlogo_pos[1]);
                    Set_TeamInfo(TeamInfo[1], m_teamlogo_pos[0]);

                    m_gamescore[0].text = string.Format("{0}", m_otherscore);
                    m_gamescore[1].text = string.Format("{0}", m_myscore);
                    m_teamnick[0].text = Network_Web.Net_Data.GetInstance().m_strSend_OtherNick;
                    m_teamnick[1].text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName;

                    string profile_text = Network_Web.Net_Data.GetInstance().m_strRecv_ProfileURL; //상대
                    // Uses the pool's cached texture for the URL. If the result is null, the empty
                    // texture is shown and the download coroutine replaces it once loading
                    // finishes.
                    m_playerpic[0].mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(profile_text);
                    if (m_playerpic[0].mainTexture == null)
                    {
                        m_playerpic[0].mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                        StartCoroutine(DownloadKakaoImage(profile_text, m_playerpic[0]));
                    }

                    profile_text = Network_Web.Net_Data.GetInstance().m_nLoginData.profile_url; //나
                    m_playerpic[1].mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(profile_text);
                    if (m_playerpic[1].mainTexture == null)
                    {
                        m_playerpic[1].mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                        StartCoroutine(DownloadKakaoImage(profile_text, m_playerpic[1]));
                    }

                    //상대덱
                    Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_deck[2], TeamInfo[0].m_setDeck[0].idx, TeamInfo[0].m_setDeck[0].team[0], TeamInfo[0].m_setDeck[0].year, 0 );
                    // The last argument is the set deck index (0 or 1) and matches the m_setDeck
                    // entry passed in.
                    Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_deck[3], TeamInfo[0].m_setDeck[1].idx, TeamInfo[0].m_setDeck[1].team[0], TeamInfo[0].m_setDeck[1].year, 1);

                    //내덱
                    Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_deck[0], TeamInfo[1].m_setDeck[0].idx, TeamInfo[1].m_setDeck[0].team[0], TeamInfo[1].m_setDeck[0].year, 0);
                    Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_deck[1], TeamInfo[1].m_setDeck[1].idx, TeamInfo[1].m_setDeck[1].team[0], TeamInfo[1].m_setDeck[1].year, 1);
                }

                else

                {
                    // When the player is home, the layout is mirrored: the player's marker, score,
                    // nickname and picture go to slot 0, and TeamInfo[0] and TeamInfo[1] fill
                    // slots 0 and 1 in order.
                    m_myteamsprite[0].alpha = 1.0f;
                    m_myteamsprite[1].alpha = 0.0f;
                    
                    Set_TeamInfo(TeamInfo[0], m_teamlogo_pos[0]);
                    Set_TeamInfo(TeamInfo[1], m_teamlogo_pos[1]);

                    m_gamescore[0].text = string.Format("{0}", m_myscore);
                    m_gamescore[1].text = string.Format("{0}", m_otherscore);
                    m_teamnick[0].text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName;
                    m_teamnick[1].text = Network_Web.Net_Data.GetInstance().m_strSend_OtherNick;

                    string profile_text = Network_Web.Net_Data.GetInstance().m_nLoginData.profile_url; //나
                    m_playerpic[0].mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(profile_text);
                    if (m_playerpic[0].mainTexture == null)
                    {
                        m_playerpic[0].mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                        StartCoroutine(DownloadKakaoImage(profile_text, m_playerpic[0]));
                    }

                    profile_text = Network_Web.Net_Data.GetInstance().m_strRecv_ProfileURL; //상대
                    m_playerpic[1].mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(profile_text);
                    if (m_playerpic[1].mainTexture == null)
                    {
                        m_playerpic[1].mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                        StartCoroutine(DownloadKakaoImage(profile_text, m_playerpic[1]));
                    }
            
                    //내덱
                    Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_deck[0], TeamInfo[0].m_setDeck[0].idx, TeamInfo[0].m_setDeck[0].team[0], TeamInfo[0].m_setDeck[0].year, 0 );
                    Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_deck[1], TeamInfo[0].m_setDeck[1].idx, TeamInfo[0].m_setDeck[1].team[0], TeamInfo[0].m_setDeck[1].year, 1);

                    //상대덱
                    Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_deck[2], TeamInfo[1].m_setDeck[0].idx, TeamInfo[1].m_setDeck[0].team[0], TeamInfo[1].m_setDeck[0].year, 0);
                    Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_deck[3], TeamInfo[1].m_setDeck[1].idx, TeamInfo[1].m_setDeck[1].team[0], TeamInfo[1].m_setDeck[1].year, 1);

                }

                // Copies the player's level from the game-end reward data and then rebuilds the
                // grade string from that new level.
                Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel = Network_Web.Net_Data.GetInstance().m_nGameEndRewardExp[4];
                Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade = string.Format("{0}", BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel));
                
                // The sound is picked by comparing scores. For example, 3 to 2 plays EFF24, 2 to 2
                // plays EFF25, and 1 to 2 plays EFF26.
                if(m_myscore > m_otherscore)
                {
                    Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF24, false);
                }
                else if(m_myscore == m_otherscore)
                {
                    Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF25, false);
                }
                else
                {
                    Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF26, false);
                }

                // Enters COUNT right away within the same call.
                Change_ResultState(CBRESULT_STATE.COUNT);
            break;

            case CBRESULT_STATE.COUNT:

                // COUNT makes the same score comparison to choose a sound as INIT does.
                if(m_myscore > m_otherscore)
                {
                    Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF24, false);
                }
                else if(m_myscore == m_otherscore)
                {
                    Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF25, false);
                }
                else
                {
                    Sound_Control.GetInstance().Play_Music(CM_SOUND.EFF26, false);
                }

                if(m_myscore > m_otherscore)
                {
                    m_winlose_obj[0].SetActive(true);
                }
                else if(m_myscore == m_otherscore)
                {
                    m_winlose_obj[2].SetActive(true);
                }
                else
                {
                    m_winlose_obj[1].SetActive(true);
                }

                // The win particle is shown only when the player's score is strictly higher.
                if (m_myscore > m_otherscore)
                {
                    m_winparticle.SetActive(true);
                }

                Change_ResultState(CBRESULT_STATE.EFFECT);
            break;

            case CBRESULT_STATE.EFFECT:
                
                // Only a win redraws the streak, using the slot on the player's side (1 when away,
                // 0 when home). A draw sets the stored streak to 0 without redrawing the label,
                // and a loss changes nothing.
                if(m_myscore > m_otherscore)
                {
                    if (GameManager.MatchManager.GetInstance().Match_isAWAYHOME_TEAM(Define.Match.MatchRule.AWAY))
                        Set_CwinPoint(1, Network_Web.Net_Data.GetInstance().m_NetCB_nMyContinueWin);
                    else
                        Set_CwinPoint(0, Network_Web.Net_Data.GetInstance().m_NetCB_nMyContinueWin);
                }
                else if (m_myscore == m_otherscore)
                {
                    Network_Web.Net_Data.GetInstance().m_NetCB_nMyContinueWin = 0;
                }

            break;
        }
    }

    /// <summary>
    /// Attaches the scoreboard to this panel first and then runs the result chain from INIT.
    /// </summary>
    public void Set_GameResult( ScoreBoardInfo _scoreboardinfo )
    {
        Set_ScoreBoard(_scoreboardinfo);
        Change_ResultState(CBRESULT_STATE.INIT);
    }

    /// <summary>
    /// Runs the result chain from INIT without touching the scoreboard.
    /// </summary>
    public void Show_GameResult()
    {
        Change_ResultState(CBRESULT_STATE.INIT);
    }

    public void Set_ScoreBoard( ScoreBoardInfo _scoreboardinfo )
    {
        _scoreboardinfo.setCarBattleVisible(true, transform);
    }

    /// <summary>
    /// In challenge mode this hides the panel and opens the challenge result popup. Otherwise it
    /// asks the battle manager to switch to the reward-select scene and leaves the panel as it is.
    /// </summary>
    public void Click_NextStep()
    {
        if (MenuDirector.GetInstance().m_bChallengeMode == true)
        {
            Set_ResultActive(false);
            Util.PopupBox.GetInstance().SetChallengePopup_Result(true);
        }
        else
        {
            //GetReward
            CB_Manager.GetInstance().Change_SimulState(SIMUL_SCENE_TYPE.GAME_SELECT_REWARD);
        }
    }

    /// <summary>
    /// Instantiates a team logo prefab under the given anchor. In challenge or tutorial mode the
    /// logo name comes from the team's teamLogo, and otherwise from its client_idx.
    /// </summary>
    void Set_TeamInfo(Data_Base.TeamInfo _teaminfo, Transform _root)
    {
        GameObject logoframe = null;
        if (_teaminfo.client_idx == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
        {
            if (MenuDirector.GetInstance().m_bChallengeMode || MenuDirector.GetInstance().m_bTutorial)
            {
                logoframe = ObjectTools.CreatePrefabs_AssetBundle(_root.gameObject, "c_teamlogo/", CB_Util.GetInstance().Get_TeamLogoName(_teaminfo.teamLogo));
            }
            else
            {
                logoframe = ObjectTools.CreatePrefabs_AssetBundle(_root.gameObject, "c_teamlogo/", CB_Util.GetInstance().Get_TeamLogoName(_teaminfo.client_idx));
            }
        }
        else
        {
            if (MenuDirector.GetInstance().m_bChallengeMode || MenuDirector.GetInstance().m_bTutorial)
            {
                logoframe = ObjectTools.CreatePrefabs_AssetBundle(_root.gameObject, "c_teamlogo/", CB_Util.GetInstance().Get_TeamLogoName(_teaminfo.teamLogo));
            }
            else
            {
                logoframe = ObjectTools.CreatePrefabs_AssetBundle(_root.gameObject, "c_teamlogo/", CB_Util.GetInstance().Get_TeamLogoName(_teaminfo.client_idx));
            }
        }

        // Position and scale are set after instantiation, so the prefab's own transform values are
        // overwritten.
        logoframe.transform.localPosition = new Vector3(0,0,-60);
        logoframe.transform.localScale = new Vector3(50,50f,50f);
    }
    
    /// <summary>
    /// Waits for the picture pool to finish loading the URL, then assigns the pool's texture for
    /// that URL to the target.
    /// </summary>
    IEnumerator DownloadKakaoImage(string _url, UITexture _target)
    {
        yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
        _target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
    }

    /// <summary>
    /// Hides this panel before asking the reward screen to show itself.
    /// </summary>
    public void Click_ShowResultData()
    {
        Set_ResultActive(false);
        Single_ResultReward.GetInstance().Show_ResultReward();
    }
}
