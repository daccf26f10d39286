/*
 * Controls one batter row in a team panel: the name coloured by grade, the weather icon and arrow,
 * the hit record, the penalty mark, the background and slide tween, and a change-request mark.
 * Init_BatterData must run first because it caches the sprite, button and tween components that
 * the other methods use. Clicks toggle the change state between INIT and CHANGE. The NOPLAYER
 * state shows a mark that Update fades out before the state returns to INIT.
 */
using UnityEngine;

public class CB_UiItem_Batter : MonoBehaviour {
  private CBMOVE_STATE m_state;
  private TweenPosition m_tweenpos;
  
  public UILabel m_playername;
  public UISprite m_weaterh_icon;
  public UISprite m_weaterh_point;
  public UILabel m_record_label;
  public UISprite m_change_sprite;
  public UISprite m_penalty_sprite;
  public UISprite m_cover_sprite;
  
  private UIButton m_change_btn;
  
  private UISprite m_back_sprite;
  
  private Data_Base.BatterInfo m_pBatter;
  private CBCHANGE_STATE m_changeState;
  
  private EnumList.TEAM_DATA1 m_teamdata;
  
  public void Init_BatterData(Data_Base.BatterInfo pBatter, EnumList.TEAM_DATA1 _teamdata) {
    m_teamdata = _teamdata;
    if (m_back_sprite == null) {
      m_back_sprite = this.GetComponent<UISprite>();
      m_change_btn = this.GetComponent<UIButton>();
      m_tweenpos = this.GetComponent<TweenPosition>();
    }
    m_pBatter = pBatter;
		m_playername.text = string.Format("{0}", pBatter.getPlayerName());
		m_playername.color = Util.Utility.GetInstance().GetCardColor(pBatter.grade);
    m_weaterh_icon.spriteName = string.Format("card_weather_{0}", pBatter.weather);
    // A weather factor of exactly 1 hides the arrow. Above 1 the arrow is rotated 180 degrees, and
    // below 1 it is upright.
    if (pBatter.getCheckWeather() == 1.0f) {
      m_weaterh_point.alpha = 0.0f;
    }else {
      m_weaterh_point.alpha = 1.0f;
      if (pBatter.getCheckWeather() > 1.0f) {
        m_weaterh_point.transform.localRotation = Quaternion.Euler(new Vector3(0, 0,180));
      }else {
        m_weaterh_point.transform.localRotation = Quaternion.Euler(Vector3.zero);
      }
    }
    Set_BatterHitText();
    
    Set_AnimationEffect(CBMOVE_STATE.INIT);
    // The penalty mark is shown whenever the position comparison is not exactly 1.
    if (pBatter.get_ComparePosition(true) == 1.0f) {
      m_penalty_sprite.alpha = 0.0f;
    }else {
      m_penalty_sprite.alpha = 1.0f;
    }
    
    // The row's change button is enabled only when the manager's away/home lookup for this team
    // returns 0.
    if (GameManager.MatchManager.GetInstance().Match_Get_AWAYHOME((int)_teamdata) == 0) {
      m_change_btn.isEnabled = true;
    }else {
      m_change_btn.isEnabled = false;
    }
    Set_Playerchange(CBCHANGE_STATE.INIT);
  }
  
  void OnFinished(UITweener tween) {
  }
  
  void OnFinished() {
  }
  
  public void Set_BatterHitText() {
    
    m_record_label.alpha = 1.0f;
    // Shows hits over at-bats, for example "2/4".
    m_record_label.text = string.Format("{0}/{1}", m_pBatter.Get_RecordHIT(1), m_pBatter.Get_Record(EnumList.BAT_RECORD.AB, 1) );
  }
  
  public void Set_BatterHitText(string _str) {
    m_record_label.alpha = 1.0f;
    m_record_label.text = string.Format("{0}",_str);
  }
  
  public CBMOVE_STATE Get_TweenState() {
    return m_state;
  }
  
  public void Set_AnimationEffect(CBMOVE_STATE _state) {
    
    m_state = _state;
    switch (m_state) {
      case CBMOVE_STATE.INIT:// 초기화 
        m_back_sprite.spriteName = "battle_batter_bg";
        // INIT sets the slide to run from x 0 to 15 for away or -15 for home at the current y,
        // then rewinds it without playing.
        m_tweenpos.from = new Vector3(0,m_tweenpos.transform.localPosition.y);
        if(m_teamdata == EnumList.TEAM_DATA1.AWAY){
          m_tweenpos.to = new Vector3(15,m_tweenpos.transform.localPosition.y);
        }else{
          m_tweenpos.to = new Vector3(-15,m_tweenpos.transform.localPosition.y);
        }
        m_tweenpos.ResetToBeginning();
        break;
      case CBMOVE_STATE.FORWARD:// 타석에 들어감
        m_back_sprite.spriteName = "battle_batter_bg_on";
        m_tweenpos.PlayForward();
        Set_ViewCover(false);
        break;
      case CBMOVE_STATE.SETRUNNER://  주자위치로
        m_back_sprite.spriteName = "battle_batter_bg_on_2";
        break;
      case CBMOVE_STATE.CHANGE:// 교체
        m_back_sprite.spriteName = "battle_batter_bg_on";
        // CHANGE starts from x -260 for away or 260 for home and slides to the target set by INIT.
        if(m_teamdata == EnumList.TEAM_DATA1.AWAY){
          m_tweenpos.from = new Vector3(-260, m_tweenpos.transform.localPosition.y);
        }else{
          m_tweenpos.from = new Vector3(260, m_tweenpos.transform.localPosition.y);
        }
        m_tweenpos.ResetToBeginning();
        m_tweenpos.PlayForward();
        Set_ViewCover(false);
        break;
    }
  }
  
  public void Set_ViewCover(bool _isActive) {
    m_cover_sprite.alpha = (_isActive) ? 1 : 0;
  }
    
  public CBCHANGE_STATE Get_PlayerChange() {
    return m_changeState;
  }
  
  
  public void Set_Playerchange(CBCHANGE_STATE _state) {
    m_changeState = _state;
    Show_ChangeCheck(m_changeState);
  }
  
  public void Click_PlayerChange() {
    // Clicks only toggle between INIT and CHANGE and are ignored during NOPLAYER. Marking CHANGE
    // also turns global auto-change off, so the manual choice is kept.
    if (m_changeState == CBCHANGE_STATE.INIT || m_changeState == CBCHANGE_STATE.CHANGE) {
      Set_Playerchange((Get_PlayerChange() == CBCHANGE_STATE.CHANGE)? CBCHANGE_STATE.INIT : CBCHANGE_STATE.CHANGE);
      CB_UiGame t_uigame = CB_Manager.GetInstance().m_uigame;
      if (m_changeState == CBCHANGE_STATE.CHANGE) {
        if (t_uigame.Get_AutoChange()){
          t_uigame.Set_AutoChangeButton(false);
        }
      }
    }
  }
  
  private void Show_ChangeCheck(CBCHANGE_STATE _state) {
    if (_state == CBCHANGE_STATE.INIT) {
      m_change_sprite.alpha = 0.0f;
    }else if(_state == CBCHANGE_STATE.CHANGE) {
      m_change_sprite.spriteName = "battle_icon_change";
      m_change_sprite.alpha = 1.0f;
    }else if(_state == CBCHANGE_STATE.NOPLAYER) {
      m_change_sprite.spriteName = "battle_icon_change_null";
      m_change_sprite.alpha = 1.0f;
    }
  }
  
  private void Update() {
    if(m_changeState == CBCHANGE_STATE.NOPLAYER) {
      // Alpha drops by 0.01 each frame, so a mark at full alpha fades in about 100 frames before
      // the state returns to INIT.
      m_change_sprite.alpha -= 0.01f; 
      if (m_change_sprite.alpha <= 0.0f) {
        Set_Playerchange(CBCHANGE_STATE.INIT);
      }
    }
  }
}
