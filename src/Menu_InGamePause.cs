using UnityEngine;

/// <summary>
/// The pause screen of a match outside challenge mode: stops time and sound while shown.
/// </summary>
public class Menu_InGamePause : MonoBehaviour {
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
		Time.timeScale = 0;
		Sound_Control.GetInstance ().Stop_Effect ();

		Sound_Control.GetInstance ().Play_MultySound (CM_SOUND.MEFF21);
		Sound_Control.GetInstance ().Pause_MainPlay ();
	}
}
