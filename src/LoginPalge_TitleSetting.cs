using UnityEngine;

/// <summary>
/// LoginPage_TitleSetting 컴포넌트
/// </summary>
public class LoginPalge_TitleSetting : MonoBehaviour
{
    //  Local Phase
    public GameObject KoreaTitle;
	public GameObject TwTitle;
	
    // Use this for initialization
    void Start()
    {
		// Only "kr" and "tw" switch the titles; any other locale leaves both objects in whatever
		// active state the scene gave them.
		switch(Game_Setting.Get_Local())
		{
			case "kr":
				KoreaTitle.SetActive(true);
				TwTitle.SetActive(false);
				break;
			case "tw":
				KoreaTitle.SetActive(false);
				TwTitle.SetActive(true);
				break;
		}
    }

    // Update is called once per frame
    void Update()
    {

    }
}
