/*
 * Runs the terms-agreement page, with one layout for the "kr" locale and another for every other
 * locale. Awake picks the layout, sizes the web views and fills the labels. CallBackAgree handles
 * each tap. Once the required boxes are checked, it blocks further taps and, half a second later,
 * setNextPage turns on the login button on Login_Title.
 */
using UnityEngine;
using BpWebView;
using Util;

public class AgreePage : MonoBehaviour {
	public GameObject	Kr;
	public GameObject 	Tw;
	public BpWebViewUnit m_pWeb1;
	public BpWebViewUnit m_pWeb2;
	public BpWebViewUnit m_pWeb3;
	/// <summary>
	/// Set once agreement is complete, and no shown code clears it, so every later tap returns at
	/// once.
	/// </summary>
	private bool		m_bCheck;
	void Awake()
	{
		if(Game_Setting.Get_Local().Equals("kr")) {
			Kr.SetActive(true);
			Tw.SetActive(false);

			// Screen.width cancels out, so the width is the same fraction on any screen: 350 / 800
			// = 0.4375 (and 350 / 400 = 0.875 for the other locale).
			m_pWeb1.Width 		= 350.0f *  Screen.width / 800.0f / Screen.width;
			m_pWeb2.Width 		= 350.0f *  Screen.width / 800.0f / Screen.width;
			// Width over height; e.g. 1920x1080 gives about 1.78 and takes the 0.42 branch, while
			// 1024x768 gives about 1.33 and takes 0.32.
			float fRate = Screen.width / (float)Screen.height;
			if(fRate > 1.7f) {
				m_pWeb1.Height		= 0.42f;
				m_pWeb2.Height		= 0.42f;
			}
			else if(fRate < 1.4f) {
				m_pWeb1.Height		= 0.32f;
				m_pWeb2.Height		= 0.32f;
			}
			else {
				m_pWeb1.Height		= 0.37f;
				m_pWeb2.Height		= 0.37f;			
			}
			
			Utility.GetInstance().SetLabel(gameObject, "Title1", "agree_text01");
			Utility.GetInstance().SetLabel(gameObject, "Title2", "agree_text02");
			Utility.GetInstance().SetLabel(gameObject, "Title3", "agree_text03");	
			Utility.GetInstance().SetLabel(gameObject, "AgreeLabel00", "agree_text04");	
			Utility.GetInstance().SetLabel(gameObject, "AgreeLabel01", "agree_text04");				
		}
		else {
			Kr.SetActive(false);
			Tw.SetActive(true);
			m_pWeb3.Width 		= 350.0f * Screen.width / 400.0f / Screen.width;
			float fRate = Screen.width / (float)Screen.height;
			if(fRate > 1.7f) {
				m_pWeb1.Height		= 0.42f;
				m_pWeb2.Height		= 0.42f;
			}
			else if(fRate < 1.4f) {
				m_pWeb1.Height		= 0.32f;
				m_pWeb2.Height		= 0.32f;
			}
			else {
				m_pWeb1.Height		= 0.37f;
				m_pWeb2.Height		= 0.37f;			
			}		
			Utility.GetInstance().SetLabel(gameObject, "Title1_tw", "agree_text01");
			Utility.GetInstance().SetLabel(gameObject, "Title2_tw", "agree_text02");
			Utility.GetInstance().SetLabel(gameObject, "AgreeLabel00_tw", "agree_text04");
		}
	}

	// Use this for initialization
	void Start () {	

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CallBackAgree(GameObject obj)
	{
		//동의 체크2	중복 클릭 월권하지 않게끔만
		if(m_bCheck)
			return;
		// The tapped object's name must be an integer string or int.Parse throws; 0 selects Check0
		// and any other number Check1.
		int nAgreeIdx = int.Parse(obj.name);
		GameObject pCheck = null;;
		// 한국
		if(Game_Setting.Get_Local().Equals("kr")) {
			// 약관 동의
			if(nAgreeIdx == 0) {
				// The check marks are looked up under the tapped object's grandparent, so the
				// buttons must sit two levels below the object holding Check0 and Check1.
				pCheck =  ObjectTools.findChild(obj.transform.parent.parent.gameObject,"Check0");
				if(pCheck.activeSelf) {
					pCheck.SetActive(false);
				}
				else {
					pCheck.SetActive(true);
					// 둘다 터치하면 로그인 화면호 감
					if(ObjectTools.findChild(obj.transform.parent.parent.gameObject,"Check1").activeSelf) 
					{
						m_bCheck = true;
						Invoke("setNextPage",0.5f);
					}
				}
				
			}
			else {
				pCheck = ObjectTools.findChild(obj.transform.parent.parent.gameObject,"Check1");
				if(pCheck.activeSelf) {
					pCheck.SetActive(false);
				}
				else {
					pCheck.SetActive(true);
					// 둘다 터치하면 로그인 화면호 감
					if(ObjectTools.findChild(obj.transform.parent.parent.gameObject,"Check0").activeSelf) 
					{
						m_bCheck = true;
						Invoke("setNextPage",0.5f);
					}
				}
			}
		}
		else {
			// Outside "kr" a single tap completes agreement; the mark is only ever turned on here.
			pCheck = ObjectTools.findChild(obj.transform.parent.parent.gameObject,"Check0");
			pCheck.SetActive(true);
			m_bCheck = true;
			Invoke("setNextPage",0.5f);
		}
	}

	void setNextPage()
	{
		Login_Title.GetInstance().SetKakaoBtnVisible(true);
	}
}
