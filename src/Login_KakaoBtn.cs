/*
 * Sets up the login buttons from locale and platform on wake, then turns presses into sign-in or
 * guest-login requests or a move to the main menu scene. Repeated sign-in presses are blocked by
 * the m_bLoginCheck flag on Login_Title, which that class clears again after the app is paused.
 */
using UnityEngine;

/// <summary>
/// Login_KakaoBtn 컴포넌트
/// </summary>
public class Login_KakaoBtn : MonoBehaviour
{
    //  Local Phase
    public GameObject m_pGuestLoginBtn;
    public GameObject[] m_gLoginBtn;
    public GameObject Asia;
    public UILabel m_ImageLabel;
    // Use this for initialization
    void Awake()
    {
        if(Asia != null)
        {
            if (Game_Setting.Get_Local().Equals("kr"))
            {
                Asia.SetActive(false);
            }
            else
            {
                Asia.SetActive(true);
            }
        }
        // A non-empty m_gLoginBtn needs at least two entries: entry 0 shows for "kr" and entry 1
        // for any other locale.
        if (m_gLoginBtn.Length > 0)
        {

            if (Game_Setting.Get_Local().Equals("kr"))
            {
                m_gLoginBtn[0].SetActive(true);
                m_gLoginBtn[1].SetActive(false);

            }
            else
            {
                m_gLoginBtn[0].SetActive(false);
                m_gLoginBtn[1].SetActive(true);

            }
        }
        if(m_pGuestLoginBtn != null)
        {
            // Android never shows the guest button. Elsewhere it shows only when BpCDNConfig
            // enables the guest popup, and in that case m_ImageLabel must be assigned.
            if (Application.platform == RuntimePlatform.Android)
            {
                m_pGuestLoginBtn.SetActive(false);
            }
            else
            {
                if ( BpCDNConfig.GetInstance().GuestLoginPopupEnable )
                {
                    m_pGuestLoginBtn.SetActive( true );
                    m_ImageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("imagelabel_text32");
                }
                else
                {
                    m_pGuestLoginBtn.SetActive( false );
                }
            }
        }
    }

    /// <summary>
    /// 로그인 콜백
    /// </summary>
    public void CallBackLogin()
    {
        // 로그인 연속 터지는 경우
        if (!Login_Title.GetInstance().m_bLoginCheck)
        {
            SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_AccountSignIn();
            Login_Title.GetInstance().m_bLoginCheck = true;
        }
    }

    /// <summary>
    /// 게스트 로그인 팝업
    /// </summary>
    void CallBackGuestLogin()
    {
        // For "kr" with the popup enabled, a guest-message web request is sent instead of logging
        // in directly. Every other case requests guest login at once.
        if (Game_Setting.Get_Local().Equals("kr"))
        {
			if ( BpCDNConfig.GetInstance().GuestLoginPopupEnable )
			{
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_GUESTMESSAGE);
			}
			else
			{
				setGuestLogin();
			}
        }
        else
        {
            setGuestLogin();
        }
    }

    public void GuestLoginPopupEvent( int value )
    {
        // A value of 0 cancels, and any other value proceeds to guest login.
        if ( value == 0 )
        {
            return;
        }
        
        setGuestLogin();
    }

    /// <summary>
    /// 게스트 로그인 처리
    /// </summary>
    void setGuestLogin()
    {
	    SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_GuestLogin();
    }
    
    void OnFinished()
    {
        
    }

    /// <summary>
    /// 로비로 이동
    /// </summary>
    public void CallBackGoMainLobby()
    {
        // Ignored while the indicator is active, so a second tap then does not start another scene
        // load.
        if (BpIndicatorManager.GetInstance().isActive() == true)
        {
            return;
        }

        Indicator.GetInstance().setMainVisible(true);
        Application.LoadLevel("Menu_Main");
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
    }
}
