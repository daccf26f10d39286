using UnityEngine;
using Util;

/// <summary>
/// The pause screen of a match outside challenge mode: stops time and sound while shown, and
/// offers the game options and leaving the match.
/// </summary>
public class Menu_InGamePause : MonoBehaviour {
	public Menu_InGameOption m_ingameopiton;
	float m_savetimescale;

	static Menu_InGamePause pInstance = null;
	/// <summary>
	/// Uses an instance already in the scene, or else builds one from the asset bundle prefab.
	/// </summary>
	public static Menu_InGamePause GetInstance () {
		if(pInstance==null) {
			pInstance = (Menu_InGamePause)FindObjectOfType(typeof(Menu_InGamePause));
			if( pInstance == null ) {
				GameObject obj = ObjectTools.CreatePrefabs_AssetBundle("Panel", "g_game/","pause", null);
				pInstance = obj.GetComponent<Menu_InGamePause>();
				obj.SetActive(false);
			}
		}
		return pInstance;
	}

	void OnDestroy () {
		if( pInstance == this ) {
			pInstance = null;
		}
	}

	public void Show_Pause() {
		if (Util.TutorialMgr.GetInstance().m_bIsTutorial) {
			return;
		}

		gameObject.SetActive (true);
		m_savetimescale = Time.timeScale;
		Time.timeScale = 0;
		Sound_Control.GetInstance ().Stop_Effect ();

		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF21);
		Sound_Control.GetInstance ().Pause_MainPlay ();
	}

	public void Hide_Pause() {
		Sound_Control.GetInstance ().Reaume_MainPlay ();
		// A scale saved at 0 (paused twice) comes back as 1.
		if (m_savetimescale < 0.2f) {
			Time.timeScale = 1;
		} else {
			Time.timeScale = m_savetimescale;
		}

		gameObject.SetActive (false);
		if (m_ingameopiton != null && m_ingameopiton.gameObject.activeSelf) {
			m_ingameopiton.gameObject.SetActive (false);
		}
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_25);
	}

	public void Show_GameOption() {
		m_ingameopiton.Show_GameOption ();
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_25);
	}

	/// <summary>
	/// Leaves the match: reports the game out, restores time and sound, and goes back to the menu.
	/// </summary>
	public void Game_End() {
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_GAMEOUT);

		Time.timeScale = 1;
		Sound_Control.GetInstance().Reaume_MainPlay();
		Sound_Control.GetInstance().Stop_Music();
		Sound_Control.GetInstance().Stop_Loop();
		Util.Utility.GetInstance ().Next_MenuMain ();
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_25);
	}
}
