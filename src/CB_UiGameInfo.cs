/*
 * Shows the match status overlay: the strike, ball and out board, the attack arrow with its attack
 * or defence text, the result and scene-type sprites, and the game speed indicator with its two
 * buttons. CB_UiGame calls Init_GameInfo once, then calls Set_AcctackUi whenever the attacking
 * side changes and the Set_*Sprite methods as plays happen. The tween components are fetched
 * lazily from the objects they animate. Because Set_AcctackUi is where the arrow tween is fetched,
 * it has to run before Set_AcctackArrow is called on its own.
 */
using UnityEngine;

public class CB_UiGameInfo : MonoBehaviour {
  public CB_UiSingboard m_singboard;
  /// <summary>
  /// Index 0 holds the single top-speed sprite and index 1 the slow, normal or fast sprite.
  /// Set_Gamespeed keeps only one of the two active.
  /// </summary>
  public UISprite[] m_gamespeed;
  public UIButton[] m_gamespeed_btn;
  public GameObject m_atackarrow;
  public UISprite m_atacktext;
  /// <summary>
  /// Index 0 is the scene-type and result sprite. Index 1 is moved to the batter's position by
  /// Set_ResultSprite.
  /// </summary>
  public UISprite[] m_gamesresult;
  public UILabel m_label;
  // tween
  private TweenPosition m_attacarrow_tweenpos;
  private TweenScale m_attactext_tweenscale;
  private TweenAlpha[] m_gameresult_tweenalpha;
  private TweenScale[] m_gameresult_tweenscale;
  
  #region setting method
  // 공격팀, 결과 등에 대한 ui 셋팅을 처리 한다. 
  public void Init_GameInfo() {
    m_singboard.Init_SingboardData();
    if (m_label != null) {
      m_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label39");
    }
    
    UILabel t_autolabel = ObjectTools.findChild<UILabel>(this.gameObject, "joinbtnlabel", true);
    if (t_autolabel != null) {
      t_autolabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text106");
    }
    
    
  }
  
  /// <summary>
  /// Fills m_gameresult_tweenscale with the TweenScale of each result sprite, aligned by index.
  /// </summary>
  private void Check_SpriteTween() {
    if (m_gameresult_tweenalpha == null) {
      m_gameresult_tweenscale = new TweenScale[m_gamesresult.Length];
      for (int i = 0; i < m_gamesresult.Length; i++) {
        m_gameresult_tweenscale[i] = m_gamesresult[i].GetComponent<TweenScale>();
      }
    }
  }
  
  private string Set_SceneTypeSpriteName(SIMUL_SCENE_TYPE _type) {
    string t_spritename = string.Empty;
    // Batter change and pitcher change share one sprite, and any unlisted scene type leaves the
    // name unset.
    switch(_type) {
      case SIMUL_SCENE_TYPE.BATTER_CHANGE:
        t_spritename = "battle_txt_18";
        break;
      case SIMUL_SCENE_TYPE.ATTACK_CHANGE:
        t_spritename = "battle_txt_20";
        break;
      case SIMUL_SCENE_TYPE.PITCHER_CHANGE:
        t_spritename = "battle_txt_18";
        break;
    }
    return t_spritename;
  }
  
  public void Set_SceneTypeSprite(SIMUL_SCENE_TYPE _result, bool _isActive) {
    Check_SpriteTween();
    // Only sprite 0 carries the scene type, and sprite 1 is hidden in both branches.
    int t_index = 0;
    if (_isActive) {
      m_gamesresult[t_index].spriteName = Set_SceneTypeSpriteName(_result);
      m_gamesresult[t_index].MakePixelPerfect();
      m_gameresult_tweenscale[t_index].ResetToBeginning();
      m_gameresult_tweenscale[t_index].PlayForward();
      m_gamesresult[t_index].alpha = 1.0f;
    }else {
      m_gamesresult[t_index].alpha = 0.0f;
    }
    m_gamesresult[1].alpha = 0.0f;
  }
  
  
  
  // 액션에 대한 결과를 셋팅 한다. 
  public void Set_ResultSprite(EnumList.AB_RESULT _result, bool _isActive, Vector3 _pos) {
    Check_SpriteTween();
    bool t_isActive = true;
    for (int i = 0; i < m_gamesresult.Length; i++) {
      if (_isActive) {
        // Only the second sprite follows the batter item position; the first keeps its layout
        // position.
        if (i == 1) {
          m_gamesresult[i].transform.position = _pos;
        }
        if (t_isActive) {
          m_gamesresult[i].spriteName = CB_Util.GetInstance().Get_ResultSpriteName(_result);
          m_gamesresult[i].MakePixelPerfect();
          m_gameresult_tweenscale[i].ResetToBeginning();
          m_gameresult_tweenscale[i].PlayForward();
        }
        m_gamesresult[i].alpha = 1.0f;
      } else {
        m_gamesresult[i].alpha = 0.0f;
      }
    }
  }
  
  // 공격팀에 대한 ui 정보 셋팅
  public void Set_AcctackUi(int _team) {
    if (m_attacarrow_tweenpos == null) {
      m_attacarrow_tweenpos = m_atackarrow.GetComponent<TweenPosition>();
      m_attactext_tweenscale = m_atacktext.GetComponent<TweenScale>();
    }
    Set_AcctackArrow(_team);
    // The text follows the manager's attack team type, not _team: type 0 shows the attack text and
    // any other value shows the defence text.
    if (GameManager.MatchManager.GetInstance().Match_Get_AttTeamType() == 0) {
      m_atacktext.spriteName = "battle_att_txt";
    }else {
      m_atacktext.spriteName = "battle_def_txt";
    }
    m_attactext_tweenscale.ResetToBeginning();
    m_attactext_tweenscale.PlayForward();
  }
  
  // 화살표ㅡ->
  public void Set_AcctackArrow(int _team) {
    
    // Team 0 leaves the arrow unrotated and slides it from x -10 to 5. Team 1 rotates it 180
    // degrees and slides it from 10 to -5, mirroring the motion. Setting tweenFactor to 0 restarts
    // the tween from its start.
    if (_team == 0) {
      m_atackarrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
      m_attacarrow_tweenpos.from = new Vector3(-10.0f, 20, 0);
      m_attacarrow_tweenpos.to = new Vector3(5.0f, 20, 0);
      m_attacarrow_tweenpos.tweenFactor = 0;
      m_attacarrow_tweenpos.PlayForward();
    }else {
      m_atackarrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0,180));
      m_attacarrow_tweenpos.from = new Vector3(10.0f, 20, 0);
      m_attacarrow_tweenpos.to = new Vector3(-5.0f, 20, 0);
      m_attacarrow_tweenpos.tweenFactor = 0;
      m_attacarrow_tweenpos.PlayForward();
    }
    
  }
  
  // 게임 스피드 셋팅 
  public void Set_Gamespeed(int _gamespeed, int _speedmax) {
    
    // Speed 3 is shown on slot 0 with the speed-up sprite. Otherwise the value indexes the array
    // below, so 0, 1 and 2 map to slow, normal and fast.
    if (_gamespeed == 3) {
      string t_spritename = "battle_btn_speedup_1";
      m_gamespeed[1].gameObject.SetActive(false);
      m_gamespeed[0].gameObject.SetActive(true);
      m_gamespeed[0].spriteName = t_spritename;
      m_gamespeed[0].MakePixelPerfect();
    }else {
      
      string[] _speed = new string[] {
        "battle_speed_slow"
        , "battle_speed_normal"
        , "battle_speed_fast"
      };
      m_gamespeed[0].gameObject.SetActive(false);
      m_gamespeed[1].gameObject.SetActive(true);
      m_gamespeed[1].spriteName = _speed[_gamespeed];
      m_gamespeed[1].MakePixelPerfect();
    }
    
    // Speed 0 disables button 1 and _speedmax disables button 0. Only values in between enable
    // both buttons.
    if (_gamespeed == 0) {
      m_gamespeed_btn[1].isEnabled = false;
    }else if(_gamespeed == _speedmax) {
      m_gamespeed_btn[0].isEnabled = false;
    }else {
      m_gamespeed_btn[0].isEnabled = true;
      m_gamespeed_btn[1].isEnabled = true;
    }
    
  }
  #endregion
}
