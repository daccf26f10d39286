using UnityEngine;

/// <summary>
/// Login_Kakao 컴포넌트
/// </summary>
public class Login_Kakao : MonoBehaviour
{
    //  Public Phase
    public GameObject m_LoginPage;

    //  Local Phase
    private GameObject _KakaoLogin;

    // Use this for initialization
    void Awake()
    {
        // Requires an active object named "Panel" in the scene, or this throws before the login
        // page exists.
        Transform panel = GameObject.Find("Panel").transform;

        // The instance is parented to the panel after creation, so its scale and position are
        // reset to the panel's local space.
        _KakaoLogin = Instantiate(m_LoginPage, transform.position, transform.rotation);
        _KakaoLogin.transform.parent = panel;
        _KakaoLogin.transform.localScale = new Vector3(1, 1, 1);
        _KakaoLogin.transform.localPosition = Vector3.zero;
    }

    /// <summary> 
    /// 대화상자버튼 액티브 설정 
    /// </summary>
    public void SetKakaoBtnVisible(bool value)
    {
        // Valid only after Awake has run; before that the instance is null.
        _KakaoLogin.SetActive(value);
    }
}
