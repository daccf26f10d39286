/*
 * Drives four Google Play buttons: index 0 is login, 1 branding, 2 achievements and 3 leaderboard,
 * matching the textures IconTextureSet assigns. Login state is read from and written to
 * Director.MenuDirector. InitIcon rebuilds button visibility from that state, both after texture
 * setup and after each login callback. Once the player is logged in, the branding button shows or
 * hides the achievement and leaderboard buttons; before that it starts a login request.
 */
using UnityEngine;

public class GooglePlay : MonoBehaviour
{
	public GameObject[] m_gBtn;
	/// <summary>
	/// Slots are 40 units apart along x, and active buttons are placed in consecutive slots so the
	/// row has no gaps.
	/// </summary>
	Vector3[] m_vBtnPos = new Vector3[4] {new Vector3(0f, 0f, 0f),  new Vector3(40f, 0f, 0f), new Vector3(80f, 0f, 0f), new Vector3(120f, 0f, 0f)};

	public void IconTextureSet()
	{
		TextureSetting(0.75f, m_gBtn[0], "m_image/GoogleLogin");
		TextureSetting(0.8f, m_gBtn[1], "m_image/GoogleGameBranding");
		TextureSetting(0.8f, m_gBtn[2], "m_image/GoogleAchievement");
		TextureSetting(0.8f, m_gBtn[3], "m_image/GoogleLeaderboard");
		InitIcon();	
	}

	void TextureSetting(float _mul, GameObject _button, string _textureName)
	{
		Vector3 t;
		// Z stays 1, so only on-screen width and height are scaled.
		t = new Vector3 (_mul, _mul, 1f);

		_button.GetComponent <UITexture> ().mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture (_textureName);
		// MakePixelPerfect sizes the widget to the texture first, so the scale below is applied
		// relative to the texture's own size.
		_button.GetComponent <UITexture> ().MakePixelPerfect ();
		_button.transform.localScale = t;	
	}

	public void LoginBtnCallBack()
	{
		BpGooglePlayService.BpGooglePlayServiceManager.GetInstance ().Request_Login ();
	}
	
	public void GameBrandingBtnCallBack()
	{
		if (Director.MenuDirector.GetInstance ().m_eGoogleLoginState != BpGooglePlayService.BpGooglePlayServiceEventType.LoginSuccess) {
			LoginBtnCallBack ();
			return;
		}

		// Opening puts achievements and leaderboard in slots 1 and 2, to the right of branding in
		// slot 0. Any other state, including only one of them showing, hides both.
		if (m_gBtn [2].activeSelf == false && m_gBtn [3].activeSelf == false) {
			m_gBtn[2].SetActive(true);
			m_gBtn[2].transform.localPosition = m_vBtnPos[1];
			m_gBtn[3].SetActive(true);
			m_gBtn[3].transform.localPosition = m_vBtnPos[2];
		}
		else {
			m_gBtn[2].SetActive(false);
			m_gBtn[3].SetActive(false);
		}
	}
	
	public void AchievementBtnCallBack()
	{
		if(Director.MenuDirector.GetInstance().m_eGoogleLoginState == BpGooglePlayService.BpGooglePlayServiceEventType.LoginSuccess)
		{
			int lv = Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel;
			// Unlocks one achievement per level reached, so level 5 unlocks keys 0 to 4 of row 0.
			// The honor loop below does the same with row 1, and each row needs at least as many
			// keys as the level.
			for(int i = 0; i < lv; i++)
			{
				BpGooglePlayService.BpGooglePlayServiceManager.GetInstance().Achievement_Unlock(Data_Base.Database.m_sGoogleAchievementKey[0][i]);
			}
			
			lv = Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel;
			for(int i = 0; i < lv; i++)
			{
				BpGooglePlayService.BpGooglePlayServiceManager.GetInstance().Achievement_Unlock(Data_Base.Database.m_sGoogleAchievementKey[1][i]);
			}
		}
		
		// The achievements screen is requested whether or not the unlock loops ran.
		BpGooglePlayService.BpGooglePlayServiceManager.GetInstance().Request_onShowAchievements ();
	}
	
	public void LeaderboardCallBack()
	{
		BpGooglePlayService.BpGooglePlayServiceManager.GetInstance().Request_onShowLeaderboards ();
	}

	public void CallBackLogin(BpGooglePlayService.BpGooglePlayServiceEventType _eLoginState, string _Id)
	{
		Director.MenuDirector.GetInstance().m_eGoogleLoginState = _eLoginState;
		Director.MenuDirector.GetInstance().m_sGoogleID = _Id;

		InitIcon ();
	}

	public void InitIcon()
	{
		// Hiding every button first also clears the achievement and leaderboard buttons the
		// branding toggle may have shown.
		for (int i = 0; i < m_gBtn.Length; i++) {
			m_gBtn[i].SetActive(false);
		}

		if (Director.MenuDirector.GetInstance ().m_eGoogleLoginState == BpGooglePlayService.BpGooglePlayServiceEventType.LoginSuccess) {
			m_gBtn[1].SetActive(true);
			m_gBtn[1].transform.localPosition = m_vBtnPos[0];
		}
		else {
			m_gBtn[0].SetActive(true);
			m_gBtn[1].SetActive(true);
			m_gBtn[0].transform.localPosition = m_vBtnPos[0];
			m_gBtn[1].transform.localPosition = m_vBtnPos[1];
		}
	}
}
