using UnityEngine;

public class Change_Fenreto : MonoBehaviour {
	public AudioSource m_sound;
	private UISpriteAnimation m_LogoAni;
	private bool	m_bSoundCheck;

	/// <summary>
	/// Loads the options first so the logo sound volume follows the music setting (0 to 100 scaled
	/// to 0 to 1).
	/// </summary>
	public void Show_Fenreto() {
		gameObject.SetActive(true);
		m_bSoundCheck = true;
		Data_Base.Database.GetInstance().DB_Load_Option();
		m_LogoAni = transform.FindChild("GameObject/logo").GetComponent<UISpriteAnimation>();
		m_sound.volume = Data_Base.Database.GetInstance().m_stOption.nBackSound / 100.0f;
	}

	public void Hide_Fenreto() {
		gameObject.SetActive(false);
	}

	void Update () {
		// The sound is enabled once, on the first frame the logo animation plays; Update needs
		// Show_Fenreto to have run first, or m_LogoAni is null.
		if(m_LogoAni.isPlaying && m_bSoundCheck) {
			m_bSoundCheck = false;
			m_sound.enabled = true;
		}				
	}
}
