/*
 * Pauses a challenge match and offers the in-game options panel and a way to quit. GetInstance
 * reuses a panel already in the scene or builds one from an asset bundle, and it sets the button
 * labels once per cached instance. Hiding the panel deactivates it, and OnDisable then destroys
 * the object and clears the cache, so the next GetInstance starts fresh. Show_Pause saves
 * Time.timeScale and freezes it, and Hide_Pause restores it from that single saved field. While
 * the options panel is open, the second button stays disabled.
 */
using UnityEngine;
using Util;

public class Menu_ChallengePause : MonoBehaviour {
	public Menu_InGameOption m_ingameopiton;
	float m_savetimescale;		// 게임의 현재 timescale 값을 저장하고 있기.

	static Menu_ChallengePause pInstance = null;
	public static Menu_ChallengePause GetInstance () {
		if(pInstance==null) {
			// FindObjectOfType only sees active objects, so an inactive panel in the scene is not
			// found and a new one is created instead.
			pInstance = (Menu_ChallengePause)FindObjectOfType(typeof(Menu_ChallengePause));
			if( pInstance == null ) {
				// 생성을 하면서 초기화까지 다 해줌.
				GameObject pauseObject = ObjectTools.CreatePrefabs_AssetBundle("Panel", "g_game/","pause_challenge", null);
				pInstance = pauseObject.GetComponent<Menu_ChallengePause>();
			}
			// Init runs whenever the cache was empty, whether the panel was found or freshly
			// created, so the labels are always set before first use.
			pInstance.Init();
		}
		return pInstance;
	}

	/// <summary>
	/// Any deactivation, including the one in Hide_Pause, destroys the panel, so every pause builds
	/// a new one.
	/// </summary>
	void OnDisable () {
		if (gameObject != null) {
			Destroy (gameObject);
		}
		if( pInstance != null ) {
			pInstance = null;
		}
	}

	void Init() {
		// 한글화.....
		UILabel _btn1Label = ObjectTools.findChild<UILabel>(gameObject, "btn1Label", true);
		if (_btn1Label != null) {
			_btn1Label.text = BpTextResourceManager.GetInstance().GetStringWithKey ("Jp_text121");
		}
		UILabel _btn2Label = ObjectTools.findChild<UILabel>(gameObject, "btn2Label", true);
		if (_btn2Label != null) {
			_btn2Label.text = BpTextResourceManager.GetInstance().GetStringWithKey ("Jp_text122");
		}
		UILabel _btn3Label = ObjectTools.findChild<UILabel>(gameObject, "btn3Label", true);
		if (_btn3Label != null) {
			_btn3Label.text = BpTextResourceManager.GetInstance().GetStringWithKey ("Jp_text123");
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void Show_Pause() {
		// During a tutorial nothing happens: time is not frozen and m_savetimescale keeps its old
		// value.
		if (Util.TutorialMgr.GetInstance().m_bIsTutorial) {
			return;
		}

		gameObject.SetActive (true);
		// 여기가 pause의 핵심.
		m_savetimescale = Time.timeScale;
		// Zero stops every time-scaled update while the panel is shown, and the value saved just
		// above is what Hide_Pause brings back.
		Time.timeScale = 0;
		Sound_Control.GetInstance ().Stop_Effect ();

		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF21);
		Sound_Control.GetInstance ().Pause_MainPlay ();

		Util.PopupBox.GetInstance().SetChallengePopup1(true, true);
	}
	
	public void Hide_Pause() {
		Sound_Control.GetInstance ().Reaume_MainPlay ();
		// A saved value of 0.1 restores to 1 and a saved 0.5 restores as 0.5. If Show_Pause ran
		// twice, the second call saved 0, and this threshold turns that back into 1.
		if (m_savetimescale < 0.2f) {
			//0.0f으로 쓰면 이펙트 쪽에서 오류.
			Time.timeScale = 1;
		} else {
			Time.timeScale = m_savetimescale;
		}

		gameObject.SetActive (false);
		// The options panel is switched off directly here, so Menu_InGameOption.Hide_GameOption,
		// which clears its callbacks, does not run on this path.
		if (m_ingameopiton.gameObject.activeSelf) {
			m_ingameopiton.gameObject.SetActive (false);
		}
		
		Util.PopupBox.GetInstance().SetChallengePopup1(false, false);
		// 환경설정과 game end 공용
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_25);	// 클릭사운드
	}
	
	public void Show_GameOption() {
		m_ingameopiton.Show_GameOption ();
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_25);	// 클릭사운드
		// Disabling btn2 keeps the options from being opened again while they are open.
		// Menu_ChallengePause.Hide_GameOption re-enables it when Menu_InGameOption closes in
		// challenge mode.
		ObjectTools.findChild (gameObject, "btn2", true).GetComponent<UIButton> ().isEnabled = false;
	}
	
	public void Hide_GameOption() {
		ObjectTools.findChild (gameObject, "btn2", true).GetComponent<UIButton> ().isEnabled = true;
	}	

	public void Game_End() {
		// The sequence sends the game-out request first, then resumes and stops the music and loop
		// sounds, and then moves to the main menu.
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_GAMEOUT);

		Sound_Control.GetInstance().Reaume_MainPlay();
		
		Sound_Control.GetInstance().Stop_Music();
		Sound_Control.GetInstance().Stop_Loop();
		Util.Utility.GetInstance ().Next_MenuMain ();
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_25);	// 클릭사운드
	}
}
