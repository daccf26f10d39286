/*
 * Drives the in-game options panel, which has a sound tab and a settings tab. Values are read from
 * Database's option record, and each change is written straight back with DB_Save_Option.
 * Show_Gameoption attaches the slider and gauge callbacks, opens the sound tab and fills in the
 * labels. Hide_GameOption detaches every callback and, in challenge mode, has Menu_ChallengePause
 * re-enable its options button. Volumes are stored as whole percents and shown on the sliders as 0
 * to 1. Each Gauge_Option reports back through CallBack_ResultValue with its OPTION_MEMBER number,
 * which picks the field to update.
 */
using UnityEngine;
using Data_Base;
using Util;

public class Menu_InGameOption : MonoBehaviour {
	/// <summary>
	/// The tab selector is used only by Change_InGameOption. SOUND is the tab every opening starts
	/// on.
	/// </summary>
	private enum INGAMEOPTION_STATE
	{
		SOUND = 0,	
		GAMESET,
	};	
	public GameObject m_opiton_sound;
	public GameObject m_opiton_gameset;
	public UIButton m_btn_sound;
	public UIButton m_btn_gameset;
	public UISlider m_sound_bg;
	public UISlider m_sound_effect;
	public Gauge_Option m_opt_explain;
	public Gauge_Option m_opt_vib;
	public Gauge_Option m_opt_playername;
	public Gauge_Option m_opt_weather;
	public Gauge_Option m_opt_autorun;
	public Gauge_Option m_opt_autodefense;
	public Gauge_Option m_opt_picture;

	public Gauge_Option m_opt_ingamechat;

	// 옵션 보이기 + default selected
	public void Show_GameOption() {
		// 살아있는 상황에서 호출 가정
		gameObject.SetActive(true);
		// The callbacks are assigned with = rather than +=, so opening the panel again replaces
		// them instead of stacking duplicate handlers.
		m_sound_bg.onDragFinished = CallBack_BgSound;
		m_sound_effect.onDragFinished = CallBack_EffectSound;
		m_opt_explain.onGaugeOptionFinished = CallBack_ResultValue;
		m_opt_vib.onGaugeOptionFinished = CallBack_ResultValue;
		m_opt_playername.onGaugeOptionFinished = CallBack_ResultValue;
		m_opt_weather.onGaugeOptionFinished = CallBack_ResultValue;
		m_opt_autorun.onGaugeOptionFinished = CallBack_ResultValue;
		m_opt_autodefense.onGaugeOptionFinished = CallBack_ResultValue;
		m_opt_picture.onGaugeOptionFinished = CallBack_ResultValue;
		m_opt_ingamechat.onGaugeOptionFinished = CallBack_ResultValue;

		// 탭 default 선택
		Change_InGameOption(INGAMEOPTION_STATE.SOUND);
		// 음소거 표시 관련..
		if (m_sound_bg.value <= 0) {
			m_sound_bg.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
		}
		else {
			m_sound_bg.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";
		}
		if(m_sound_effect.value <= 0) {
			m_sound_effect.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
		}
		else {
			m_sound_effect.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";
		}

		// Labels are refreshed on every opening, after the tab and thumb setup.
		LabelSetting();
	}

	void LabelSetting() {
		// Each label is found by child name under its control. Slider labels are named "name", the
		// explain and vibration toggles use "Label", and the settings toggles use
		// "01_option_text". A child that is not found leaves its text unchanged.
		UILabel _label = ObjectTools.findChild<UILabel> (m_sound_effect.gameObject, "name", true);
		if (_label != null) {
			_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label8");
		}
		
		_label = ObjectTools.findChild<UILabel> (m_sound_bg.gameObject, "name", true);
		if (_label != null) {
			_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label7");
		}
		
		_label = ObjectTools.findChild<UILabel> (m_opt_explain.gameObject, "Label", true);
		if (_label != null) {
			_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label5");
		}
		
		_label = ObjectTools.findChild<UILabel> (m_opt_vib.gameObject, "Label", true);
		if (_label != null) {
			_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label6");
		}
		
		_label = ObjectTools.findChild<UILabel> (m_opt_autorun.gameObject, "01_option_text", true);
		if (_label != null) {
			_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label17");
		}
		
		_label = ObjectTools.findChild<UILabel> (m_opt_weather.gameObject, "01_option_text", true);
		if (_label != null) {
			_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label10");
		}
		
		_label = ObjectTools.findChild<UILabel> (m_opt_picture.gameObject, "01_option_text", true);
		if (_label != null) {
			_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label15");
		}
		
		_label = ObjectTools.findChild<UILabel> (m_opt_autodefense.gameObject, "01_option_text", true);
		if (_label != null) {
			_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label18");
		}
		
		_label = ObjectTools.findChild<UILabel> (m_opt_playername.gameObject, "01_option_text", true);
		if (_label != null) {
			_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label16");
		}
		
		// The tab buttons carry their own "Label" children, which get the tab titles here.
		UILabel _btn = ObjectTools.findChild<UILabel> (m_btn_sound.gameObject, "Label", true);
		if (_btn != null) {
			_btn.text = BpTextResourceManager.GetInstance().GetStringWithKey("HelpPopUp_label4");
		}
		
		UILabel _btn2 = ObjectTools.findChild<UILabel> (m_btn_gameset.gameObject, "Label", true);
		if (_btn2 != null) {
			_btn2.text = BpTextResourceManager.GetInstance().GetStringWithKey("OptionPage_label2");
		}
		// Label은 저절로 정해지도록
		Utility.GetInstance().SetLabel (gameObject, "10_option_text", "IngameChat", null);
	}
	// 옵션 닫기 + 이전 상태로 돌아감.
	public void Hide_GameOption() {
		// 이벤트 delegate null 처리
		m_sound_bg.onDragFinished = null;
		// Once these are cleared, later drags or gauge changes no longer write to Database or
		// save.
		m_sound_effect.onDragFinished = null;
		m_opt_explain.onGaugeOptionFinished = null;
		m_opt_vib.onGaugeOptionFinished = null;
		m_opt_playername.onGaugeOptionFinished = null;
		m_opt_weather.onGaugeOptionFinished = null;
		m_opt_autorun.onGaugeOptionFinished = null;
		m_opt_autodefense.onGaugeOptionFinished = null;
		m_opt_picture.onGaugeOptionFinished = null;
		m_opt_ingamechat.onGaugeOptionFinished = null;

		// 챌린지 인계인 경우
		if (Director.MenuDirector.GetInstance().m_bChallengeMode) {
			Menu_ChallengePause.GetInstance().Hide_GameOption();
		}
		
		// The panel is deactivated last, after the callbacks are cleared.
		gameObject.SetActive(false);
	}	

	// 2개의 탭 = 사운드, 설정
	private void Change_InGameOption(INGAMEOPTION_STATE _state) {
		// Switching tabs reloads only that tab's controls from Database, so values changed
		// elsewhere show up on each switch.
		switch( _state ) {
		case INGAMEOPTION_STATE.SOUND:
			m_opiton_sound.SetActive(true);
			m_opiton_gameset.SetActive(false);
			m_btn_sound.normalSprite = "common_tab_btn_2";
			m_btn_gameset.normalSprite = "common_tab_btn_1";
			// sound는 실시간 반영....
			m_sound_bg.value = Database.GetInstance().m_stOption.nBackSound / 100.0f;
			m_sound_effect.value = Database.GetInstance().m_stOption.nEffectSound / 100.0f;
			// Gauge_Option에 초기화.
			m_opt_explain.Init_ChangeValue((int)OPTION_MEMBER.OPTION_EXPLAINVOICE, Database.GetInstance().m_stOption.bExplainVoice);
			m_opt_vib.Init_ChangeValue((int)OPTION_MEMBER.OPTION_VIBRATION, Database.GetInstance().m_stOption.bVibration);
			break;
		case INGAMEOPTION_STATE.GAMESET:
			m_opiton_sound.SetActive(false);
			m_opiton_gameset.SetActive(true);
			m_btn_sound.normalSprite = "common_tab_btn_1";
			m_btn_gameset.normalSprite = "common_tab_btn_2";
			// Gauge_Option에 초기화.
			m_opt_playername.Init_ChangeValue((int)OPTION_MEMBER.OPTION_PLAYNAMEVIEW, Database.GetInstance().m_stOption.bPlayNameView);
			m_opt_weather.Init_ChangeValue((int)OPTION_MEMBER.OPTION_WEATHER, Database.GetInstance().m_stOption.bWeather);
			m_opt_autorun.Init_ChangeValue((int)OPTION_MEMBER.OPTION_AUTORUNNING, Database.GetInstance().m_stOption.bAutoRunning);
			m_opt_autodefense.Init_ChangeValue((int)OPTION_MEMBER.OPTION_AUTODEFENDING, Database.GetInstance().m_stOption.bAutoDefending);
			m_opt_picture.Init_ChangeValue((int)OPTION_MEMBER.OPTION_PHOTOPUBLIC, Database.GetInstance().m_stOption.bPhotoPublic);
			m_opt_ingamechat.Init_ChangeValue((int)OPTION_MEMBER.OPTION_INCAMECHAT, Database.GetInstance().m_stOption.bInGameChat);
			break;
		}
	}
	public void Click_Sound() {
		Change_InGameOption(INGAMEOPTION_STATE.SOUND);
	}
	public void Click_GameSet() {
		Change_InGameOption(INGAMEOPTION_STATE.GAMESET);
	}
	
	// 슬라이더바 -> 실시간 사운드 셋팅
	private void CallBack_BgSound() {
		// A slider at 0.756 stores (int)75.6 = 75, because the cast truncates. The volume applied
		// is then 75 / 100 = 0.75, the same as the saved value rather than the raw slider
		// position.
		Database.GetInstance().m_stOption.nBackSound = (int)(m_sound_bg.value * 100);
		Sound_Control.GetInstance().Set_MusicVolume(Database.GetInstance().m_stOption.nBackSound / 100.0f);

		// A sample sound plays at the new music volume as soon as the drag ends.
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.EFF02);

		// 버튼 모양 조절
		if (m_sound_bg.value <= 0) {
			m_sound_bg.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
		}
		else {
			m_sound_bg.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";
		}

		// The option record is saved after every finished drag, not only when the panel closes.
		Database.GetInstance().DB_Save_Option();
	}
	private void CallBack_EffectSound() {
		// The same truncation applies here: 0.999 stores 99.
		Database.GetInstance().m_stOption.nEffectSound = (int)(m_sound_effect.value * 100);
		Sound_Control.GetInstance().Set_EffectVolume(Database.GetInstance().m_stOption.nEffectSound / 100.0f);

		// The effect sample plays after Set_EffectVolume, so it is heard at the new level.
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.EFF01);

		// 버튼 모양 관련..
		if (m_sound_effect.value <= 0) {
			m_sound_effect.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn_off";
		}
		else {
			m_sound_effect.thumb.GetComponent<UISprite>().spriteName = "etc_config_sound_btn";
		}

		Database.GetInstance().DB_Save_Option();
	}

	// Gauge_Option -> Database의 n_StOption값 셋팅
	public void CallBack_ResultValue(int _type, bool _isvalue) {
		// A number that matches no case changes no field, but DB_Save_Option below still runs.
		switch((OPTION_MEMBER)_type) {
		case OPTION_MEMBER.OPTION_EXPLAINVOICE:	
			Database.GetInstance().m_stOption.bExplainVoice = _isvalue;
			break;
		case OPTION_MEMBER.OPTION_VIBRATION:		
			Database.GetInstance().m_stOption.bVibration = _isvalue;
			break;
		case OPTION_MEMBER.OPTION_PLAYNAMEVIEW:
			Database.GetInstance().m_stOption.bPlayNameView = _isvalue;
			break;
		case OPTION_MEMBER.OPTION_WEATHER:			
			Database.GetInstance().m_stOption.bWeather = _isvalue;
			// SetWeather(0) is called whether weather was turned on or off.
			baseBallManager.CITEMMANAGER().SetWeather(0);
			break;
		case OPTION_MEMBER.OPTION_AUTORUNNING:	
			Database.GetInstance().m_stOption.bAutoRunning = _isvalue;
			break;
		case OPTION_MEMBER.OPTION_AUTODEFENDING:	
			Database.GetInstance().m_stOption.bAutoDefending = _isvalue;
			break;
		case OPTION_MEMBER.OPTION_PHOTOPUBLIC:	
			Database.GetInstance().m_stOption.bPhotoPublic = _isvalue;
			break;
		case OPTION_MEMBER.OPTION_INCAMECHAT:	
			Database.GetInstance().m_stOption.bInGameChat = _isvalue;
			break;
		}
		// Every gauge change is saved at once, like the slider changes.
		Database.GetInstance().DB_Save_Option();
	}
}
