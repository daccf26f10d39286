using UnityEngine;

/// <summary>
/// The pause screen of a match outside challenge mode: stops time and sound while shown; its
/// buttons resume the match or give it up, as the challenge mode's pause does.
/// </summary>
public class Menu_InGamePause : MonoBehaviour {
	float m_savetimescale;

	static Menu_InGamePause pInstance = null;
	/// <summary>
	/// Uses an instance already in the scene, or else builds one from the asset bundle prefab.
	/// </summary>
	public static Menu_InGamePause GetInstance () {
		if(pInstance==null) {
			pInstance = (Menu_InGamePause)FindObjectOfType(typeof(Menu_InGamePause));
			if( pInstance == null ) {
				GameObject pauseObject = ObjectTools.CreatePrefabs_AssetBundle("Panel", "g_game/","pause", null);
				pInstance = pauseObject.GetComponent<Menu_InGamePause>();
				pauseObject.SetActive(false);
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
		// A pause taken while already at 0 comes back as 1.
		if (m_savetimescale < 0.2f) {
			Time.timeScale = 1;
		} else {
			Time.timeScale = m_savetimescale;
		}

		gameObject.SetActive (false);
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_25);
	}

	public void Game_End() {
		// The server counts the game as left; the match goes back to the main menu.
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_GAMEOUT);

		Sound_Control.GetInstance().Reaume_MainPlay();
		Sound_Control.GetInstance().Stop_Music();
		Sound_Control.GetInstance().Stop_Loop();
		Util.Utility.GetInstance ().Next_MenuMain ();
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_25);
	}
}
