/*
 * Drives the in-game battle screen. Set_GameInfo wires up the two team panels, the scoreboard, the
 * buttons, the card view and the mound once for a match. After that, the simulation calls the
 * Change_, Show_ and Update_ methods to swap and highlight batters and pitchers. Every call that
 * concerns a team goes both to the shared card view (m_uicard) and to the matching entry of
 * m_teamuimng. The last batter and pitcher rotations shown are remembered so that
 * Change_Attackteam can hide those cards. The auto-skill and auto-change flags are stored here and
 * read back through Get_AutoSkill and Get_AutoChange.
 */
using UnityEngine;

public class CB_UiGame : MonoBehaviour {
  
  /// <summary>
  /// Set_GameInfo sets up slot 0 with the away team and slot 1 with the home team. The int team
  /// arguments of the other methods index this array directly, so they are expected to be 0 or 1.
  /// </summary>
  public CB_UiManager_Team[] m_teamuimng;
  public CB_UiGameInfo m_uigameinfo;
  public CB_UiMound m_uimound;
  public CB_UiSkill m_uiskill;
  public CB_UiJoinBtn m_uijoinbtn;
  
  /// <summary>
  /// The normalSprite of these buttons is swapped to show the current speed, auto-skill and
  /// auto-change state.
  /// </summary>
  public UIButton m_speedup_spr;
  public UIButton m_autoskill_spr;
  public UIButton m_autochange_spr;
  
  
  public CB_UiCutAnimation m_cutanimation;
  public CB_UiRoulette m_roulette;
  public CB_UiSetEffect m_seteffect;
  public CB_UiTeamEffect m_teameffect;
  public CB_UiSkillEffect11 m_skilleffect;
  public CB_UiImgEffect m_imgeffect;
   
  /// <summary>
  /// These five buttons are found by child name on the first call to Set_SubBtnActive and stay null
  /// until then.
  /// </summary>
  private UIButton m_main_btn;
  private UIButton m_chat_btn;
  private UIButton m_join_btn;
  private UIButton m_change_btn;
  private UIButton m_speed_btn;
  
  
  /// <summary>
  /// Auto-change starts on and auto-skill starts off, and Set_GameInfo pushes these defaults onto
  /// the buttons.
  /// </summary>
  private bool isautochange = true;
  private bool isautoskill = false;
  
  private CB_UiCard m_uicard;
  
  /// <summary>
  /// These hold the rotations last shown by Show_AttackBatter and Show_DefencePitcher, and
  /// Change_Attackteam reads them to hide those cards. Both start at 0.
  /// </summary>
  private int m_savebatterRotation;
  private int m_savepitcherRotation;
  
  public void Set_GameInfo(ScoreBoardInfo _scoreboardinfo) {
    //    team join button
    m_uijoinbtn.Init_JoinValue(EnumList.JOINBTN_COLOR.BATTER);
    //    roster
    int _awayidx = GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex;
    Data_Base.TeamInfo _awayteam = GameManager.MatchManager.GetInstance().matchInfo.teamInfo[_awayidx];
    Data_Base.TeamInfo[] _teamlist = GameManager.MatchManager.GetInstance().matchInfo.teamInfo;
    // The home team is the teamInfo entry that is not the away index: an away index of 0 gives
    // home 1, and any other away index gives home 0.
    Data_Base.TeamInfo _hometeam = _teamlist[(_awayidx == 0) ? 1 : 0];
    
    // 팀 오더 셋팅
    m_teamuimng[0].Init_TeamData(_awayteam, EnumList.TEAM_DATA1.AWAY);
    m_teamuimng[1].Init_TeamData(_hometeam, EnumList.TEAM_DATA1.HOME);
    
    // scoreboard 
    Set_ScoreBoard(_scoreboardinfo);
    m_uigameinfo.Init_GameInfo();
    
    Set_SubBtnActive();
    // auto 버튼 셋팅
    Set_AutoSkillButton(isautoskill);
    Set_AutoChangeButton(isautochange);
    
    
    // card init
    m_uicard = GameManager.MatchManager.GetInstance().ui_Cards;
    m_uicard.Init_CBPositionSet(this.transform);
    
    // mound init
    m_uimound.Init_Mound();
    // The match starts with team 0 attacking. The saved rotations are still 0 at this point, so
    // the hide calls target slot 0.
    Change_Attackteam(0,0,0);
  }
  
  public void Set_SubBtnActive() {
    if (m_main_btn == null) {
      m_main_btn = ObjectTools.findChild(this.gameObject, "01_main_btn").GetComponent<UIButton>();
      m_chat_btn = ObjectTools.findChild(this.gameObject, "00_chat_btn").GetComponent<UIButton>();
      m_join_btn = ObjectTools.findChild(this.gameObject, "05_join_btn").GetComponent<UIButton>();
      m_change_btn = ObjectTools.findChild(this.gameObject, "72_autochange").GetComponent<UIButton>();
      m_speed_btn = ObjectTools.findChild(this.gameObject, "40_gamespeed_up").GetComponent<UIButton>();
    }
    
    UILabel t_autolabel = ObjectTools.findChild<UILabel>(this.gameObject, "autochangelabel", true);
    if (t_autolabel != null) {
      t_autolabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text107");
    }
    // In tutorial mode all five buttons are disabled; otherwise all are enabled, so calling this
    // again after the flag changes restores them.
    if (Director.MenuDirector.GetInstance().m_bTutorial) {
      m_main_btn.isEnabled = false;
      m_chat_btn.isEnabled = false;
      m_join_btn.isEnabled = false;
      m_change_btn.isEnabled = false;
      m_speed_btn.isEnabled = false;
    }else {
      m_main_btn.isEnabled = true;
      m_chat_btn.isEnabled = true;
      m_join_btn.isEnabled = true;
      m_change_btn.isEnabled = true;
      m_speed_btn.isEnabled = true;
    }
    
  }
  
  public void Set_ScoreBoard(ScoreBoardInfo _scoreboardinfo) {
    _scoreboardinfo.setCarBattleVisible(true, transform);
  }
  
  // ui game 의 메뉴를 셋팅한다. 
  public void Set_UiGameActive(bool _isActive) {
    gameObject.SetActive(_isActive);
  }
  
  public void Set_GameCountBaord() {
    m_uigameinfo.m_singboard.Set_Strike();
    m_uigameinfo.m_singboard.Set_Ball();
    m_uigameinfo.m_singboard.Set_Outcnt();
  }
  
  public void Show_GamePoint() {
    m_uigameinfo.m_singboard.Set_GamePoint();
  }
  
  public void Set_GameSceneTypeView(SIMUL_SCENE_TYPE _scenetype, bool _isActive = true) {
    m_uigameinfo.Set_SceneTypeSprite(_scenetype, _isActive);
  }
  
  public void Set_GameResultView(EnumList.AB_RESULT _result, int _attackidx, int _rotation, bool _isActive = true) {
    // The result sprite is placed at the position of the attacking team's batter item for this
    // rotation, and the same team index and result choose the image effect.
    m_uigameinfo.Set_ResultSprite(_result, _isActive, m_teamuimng[_attackidx].Get_BatterItemPos(_rotation));
    m_imgeffect.Set_ImgEffectResult(_attackidx, _result);
  }
  
  public void Change_AttackBatter(int _attackteam, int _rotation, int _current) {
    Data_Base.TeamInfo t_teaminfo; 
    // Team 0 reads the away team and any other value reads the home team. The same int is cast to
    // TEAM_DATA1 and also used as the panel index.
    if (_attackteam == 0) {
      t_teaminfo = GameManager.MatchManager.GetInstance().Match_Get_AWAYTeam();
    }else {
      t_teaminfo = GameManager.MatchManager.GetInstance().Match_Get_HOMETeam();
    }
    m_uicard.Change_CardData(t_teaminfo, (EnumList.TEAM_DATA1)_attackteam, EnumList.PLAYER_TYPE.BATTER, _current, _rotation);
    
    m_teamuimng[_attackteam].Init_BatterData(t_teaminfo, _current, _rotation, (EnumList.TEAM_DATA1)_attackteam);
    m_teamuimng[_attackteam].Set_BatterTween(_rotation, CBMOVE_STATE.CHANGE);
    
  }
  
  public void  Show_AttackBatter(int _attackteam, int _rotation, int _beforerotation) {
    
    // The rotation is remembered so that Change_Attackteam can later hide this card.
    m_savebatterRotation = _rotation;
    // The previous batter's card is hidden before the current one is shown, so if both rotations
    // are equal the card ends up visible.
    m_uicard.Set_ViewCard(_attackteam, EnumList.PLAYER_TYPE.BATTER, _beforerotation, false);
    m_uicard.Set_ViewCard(_attackteam, EnumList.PLAYER_TYPE.BATTER, _rotation, true);
    m_teamuimng[_attackteam].Set_BatterTween(_rotation, CBMOVE_STATE.FORWARD);
  }
  
  public void  Show_AttackRunner(int _attackteam, int _rotation, CBMOVE_STATE _state) {
    m_teamuimng[_attackteam].Set_BatterTween(_rotation, _state);
  }
  
  public void Update_AttackBatter(SIMUL_SCENE_TYPE _type, EnumList.AB_RESULT _result, int _attackteam, int _batterslot, int _pitcherslot) {
    // For ATTACK_CHANGE, both panels refresh every batter's hit text: true for the attacking team
    // and false for the other, because team^1 swaps 0 and 1. Any other scene type updates only
    // this batter slot and the opposing team's pitcher slot.
    if (_type == SIMUL_SCENE_TYPE.ATTACK_CHANGE) {
      m_teamuimng[_attackteam].Update_AllBatterHitText(true);
      m_teamuimng[_attackteam^1].Update_AllBatterHitText(false);
    }else {
      m_teamuimng[_attackteam].Update_BatterData(_result, _batterslot);
      m_teamuimng[(_attackteam == 0) ? 1 : 0].Update_PitcherData(_pitcherslot);
    }
  }
  
  
  
  public void Change_DefencePitcher(int _defenceteam, int _current, int _slot) {
    Data_Base.TeamInfo t_teaminfo;
    if (_defenceteam == 0) {
      t_teaminfo = GameManager.MatchManager.GetInstance().Match_Get_AWAYTeam();
    }else {
      t_teaminfo = GameManager.MatchManager.GetInstance().Match_Get_HOMETeam();
    }
    m_uicard.Change_CardData(t_teaminfo, (EnumList.TEAM_DATA1)_defenceteam, EnumList.PLAYER_TYPE.PITCHER, _current, _slot);
    
    m_teamuimng[_defenceteam].Init_PitcherData(t_teaminfo, _current,(EnumList.TEAM_DATA1)_defenceteam);
    m_teamuimng[_defenceteam].Set_PitcherTween(CBMOVE_STATE.CHANGE);
  }
  
  public void Show_DefencePitcher(int _defenceteam, int _rotation) {
    
    // The rotation is remembered so that Change_Attackteam can later hide this pitcher card.
    m_savepitcherRotation = _rotation;
    m_uicard.Set_ViewCard(_defenceteam, EnumList.PLAYER_TYPE.PITCHER, _rotation, true);
    m_teamuimng[_defenceteam].Set_PitcherTween(CBMOVE_STATE.FORWARD);
  }
  
  public void Change_Attackteam(int _team, int _batterindex, int _pitcherindex) {
    // When team 1 takes the attack, the saved cards belong to team 0's batter and team 1's
    // pitcher, so those are hidden and team 1's batter and team 0's pitcher are shown; the else
    // branch mirrors this. Example: _team 1 with saved batter 4 hides away batter 4 and home
    // pitcher 0, then shows home batter _batterindex and away pitcher _pitcherindex.
    if (_team == 1) {
      m_uicard.Set_ViewCard(1, EnumList.PLAYER_TYPE.PITCHER, m_savepitcherRotation, false);
      m_uicard.Set_ViewCard(0, EnumList.PLAYER_TYPE.BATTER, m_savebatterRotation, false);
      m_uicard.Set_ViewCard(1, EnumList.PLAYER_TYPE.BATTER, _batterindex, true);
      m_uicard.Set_ViewCard(0, EnumList.PLAYER_TYPE.PITCHER, _pitcherindex, true);
    }else {
      m_uicard.Set_ViewCard(1, EnumList.PLAYER_TYPE.BATTER, m_savebatterRotation, false);
      m_uicard.Set_ViewCard(0, EnumList.PLAYER_TYPE.PITCHER, m_savepitcherRotation, false);
      m_uicard.Set_ViewCard(1, EnumList.PLAYER_TYPE.PITCHER, _pitcherindex, true);
      m_uicard.Set_ViewCard(0, EnumList.PLAYER_TYPE.BATTER, _batterindex, true);
    }
    
    // All four tweens are reset, whichever side is attacking.
    m_teamuimng[0].Init_PitcherTween();
    m_teamuimng[0].Init_BatterTween();
    m_teamuimng[1].Init_PitcherTween();
    m_teamuimng[1].Init_BatterTween();
    
    m_uigameinfo.Set_AcctackUi(_team);
    m_uiskill.Set_AttackTeam(_team);
  }
  
  public void Update_Mound() {
    m_uimound.Update_Mound();
  }
  
  public void Tween_UiMound(int[] _base, string[] _name) {
    m_uimound.Tween_Mound(_base, _name);
  }
  
  /**
   * 적용속도에 따른 ui 변경 
   * @param _isActive   true = 1배속, false = 2배속
   */
  public void Set_SpeeUpButton(bool _isActive) {
    if (_isActive) {
      m_speedup_spr.normalSprite = "battle_btn_speedup_1";
    }else {
      m_speedup_spr.normalSprite = "battle_btn_speedup_2";
    }
  }
  
  /**
   * 수동 - 자동에 따른 버튼 
   */
  public void Click_AutoSkillButton() {
    // The toggle acts only when entry 1 of the director's item state array is 1; otherwise the
    // click is ignored.
    if (Director.MenuDirector.GetInstance().m_nUseitem_state[1] == 1) {
      Set_AutoSkillButton((isautoskill) ? false : true);
    }
  }
  
  public void Set_AutoSkillButton(bool _isActive) {
    isautoskill = _isActive;
    if (_isActive) {
      m_autoskill_spr.normalSprite = "battle_btn_skill_1";
    }else {
      m_autoskill_spr.normalSprite = "battle_btn_skill_2";
    }
    
  }
  
  
  public void Click_AutoChangeButton() {
    Set_AutoChangeButton((isautochange) ? false : true);
  }
  
  public void Set_AutoChangeButton(bool _isActive) {
    isautochange = _isActive;
    // Turning auto-change on clears the change state of both panels. Turning it off leaves them
    // alone, so marks made by CB_UiItem_Batter.Click_PlayerChange remain.
    if (_isActive) {
      m_teamuimng[0].Init_ChangeState();
      m_teamuimng[1].Init_ChangeState();
      m_autochange_spr.normalSprite = "battle_btn_autochange_1";
    }else {
      m_autochange_spr.normalSprite = "battle_btn_autochange_2";
    }
  }
  
  public bool Get_AutoChange() {
    return isautochange;
  }
  
  public bool Get_AutoSkill() {
    return isautoskill;
  }
  
  
  
  /**
   *  버튼에 따른 함수 처리 
   */
  public void Click_pause_btn() {
    // Challenge mode uses its own pause menu. In either mode the menu is opened only if it is not
    // already active, so repeated clicks do not reopen it.
    if (Director.MenuDirector.GetInstance().m_bChallengeMode) {
      if (!Menu_ChallengePause.GetInstance().gameObject.activeSelf) {
        Menu_ChallengePause.GetInstance().Show_Pause();
      }
    }else {
      if (!Menu_InGamePause.GetInstance().gameObject.activeSelf) {
        Menu_InGamePause.GetInstance().Show_Pause();
      }
    }
  }
  
  /// <summary>
  /// The chat and speed buttons only forward to CB_Manager, which owns the chat callback and the
  /// speed change.
  /// </summary>
  public void Click_Chat() {
    CB_Manager.GetInstance().CallBackChatting();
  }
  
  public void Click_SpeedUp() {
    CB_Manager.GetInstance().GameSpeed_Up();
  }
  
  public void Click_SpeedDown() {
    CB_Manager.GetInstance().GameSpeed_Down();
  }
  
}
