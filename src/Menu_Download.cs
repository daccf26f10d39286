/*
 * Runs the startup download screen in three stages: a logo phase, one-time SDK and network setup,
 * then a CDN resource download whose progress feeds two gauges and rotating hint text.
 * Change_DownloadState and the timer-driven Next_State move between states. Update polls the
 * downloader while in CHECK_D0WN, and KDMBpCDNEventProcess reacts to downloader events by showing
 * an intro web view or error popups. Popup callbacks restore the web view, then retry through the
 * stored recall function, open the store, or quit. On success the common, menu and game asset
 * bundles load one after another, and then the login scene is loaded.
 */
using UnityEngine;
using Util;
using Data_Base;
using Network_Web;
using SeldeTraAccount;
using SeldeTraCoupon;
using BpGooglePlayService;
using SeldeTraInApp;
using SeldeTraCustomerSupport;



public class Menu_Download : MonoBehaviour {
	
	/// <summary>
	/// Tweens that CallBack_Point restarts together.
	/// </summary>
	public TweenScale[] m_tweenscale;
	
	public Change_Fenreto m_BGFenreto;
	
	public UILabel m_gameVer;
	
	public bool isLoadActive = false;
	
	public UITexture m_back_img;

	/// <summary>
	/// Index 0 shows a rotating hint line and index 1 shows the overall percent and file count.
	/// Init_Loading looks both up by name.
	/// </summary>
	private UILabel[] m_CDN_Text=new UILabel[2];
	/// <summary>
	/// Replaced on every downloader event, so a retry reruns the step that raised the most recent
	/// event.
	/// </summary>
	private BpCDNRecallFunction m_errorRecallFunction;				// 에러 발생시 실행할 수 있는 Recall Function
	
	private BpCDNResourceDownloader m_resourceDownloader;			// 리소스 다운로더
	
	
	private UIProgressBar m_percent_gauge;
	private UIProgressBar m_file_gauge;
	private 	UILabel[] m_Test_Text;
	private 	UILabel m_DownFirst_Text;
	
	/// <summary>
	/// Localized lines loaded in Init_Loading. Entries 0 to 2 are status messages for
	/// m_DownFirst_Text, a middle range supplies random hints during the download, and the last two
	/// are the completion hints.
	/// </summary>
	private string[] m_dwonloadtxt;
	
	/// <summary>
	/// The highest 15-percent band of progress shown so far; the hint text changes only when this
	/// band rises.
	/// </summary>
	private int m_changeVaule=0;
	
	private DOWNLOAD_STATE m_downladstate;
	
	private BpWebView.BpWebViewUnit web;
	
	/// <summary>
	/// Indexed directly by the integer value of the downloader's error code, so the entry order
	/// must follow that code's order.
	/// </summary>
	private static string[] errorCodeMsg = {
		"Menu_Download_text6",                // SSE_1
        "Menu_Download_text4",                // SSE_5
        "Menu_Download_text5",                // SSE_3
        "Menu_Download_text5",                // SSE_4
        "Menu_Download_text2-1",               // SSE_6
        "Menu_Download_text6"                 // PatchMaster/MinimumVersionDataJson/LocationData 정보가 조건에 만족하지 않음 
										};		
	
	private static Menu_Download pInstance = null;
	
	/// <summary>
	/// Finds the scene's instance on the first call and caches it; returns null while no instance
	/// exists.
	/// </summary>
	public static Menu_Download GetInstance()
	{
		if(pInstance==null)
		{
			pInstance = FindObjectOfType(typeof(Menu_Download)) as Menu_Download;
		}
		
		return pInstance;
	}
	
	
	/// <summary>
	/// Clears the cache so a later call searches the scene again instead of returning a destroyed
	/// object.
	/// </summary>
	void OnDestroy()
	{
		if (pInstance != null)
		{
			pInstance = null;
		}
	}
	
	
	
	/// <summary>
	/// Ends the logo phase early by moving straight to INIT.
	/// </summary>
	public void FenretoTitleFinish()
	{
		Change_DownloadState(DOWNLOAD_STATE.INIT);
	}
	
	
	void Start () {
		Change_DownloadState(DOWNLOAD_STATE.FENRETO_LOGO);
	} // Start

	
	
	private void Start_Download()
	{
	}
	
	
	
	/// <summary>
	/// Hides the indicator on both pause and resume.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		Indicator.GetInstance().setOnApplicationPause(paused);
		Indicator.GetInstance().setMainVisible(false);
		
		if(Utility.GetInstance().PauseTimeCheck (paused)){
			return;
		}
		
	}
	
	
	
	/// <summary>
	/// Records the state before acting on it, so Next_State and Update see the new value. INIT runs
	/// its setup and then recurses straight into CHECK_D0WN, after which the downloader drives the
	/// rest through events.
	/// </summary>
	private void Change_DownloadState(DOWNLOAD_STATE _state)
	{
		m_downladstate = _state;
		
		switch(_state)
		{
			case DOWNLOAD_STATE.FENRETO_LOGO :
				m_BGFenreto.Show_Fenreto();
				// Keeps the screen awake for the whole download.
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				
				// Component를 다운로드 할때 xml을 먼저 Loading하기 위해서 추가
				Database.GetInstance().m_isXmlTextRoad =
				BpTextResourceManager.GetInstance().LoadWithInResourceXMLFile("StringTable/magutext", "kr");
				
				// Next_State only advances while still in FENRETO_LOGO, so a state change within
				// 2.5 s turns this timer into a no-op.
				Invoke("Next_State", 2.5f);
			break;

			
			case DOWNLOAD_STATE.INIT :

				Utility utility = Utility.GetInstance();
				
				Application.targetFrameRate = 60;

				
				// The Korean locale routes account events to the Kakao handler; every other locale
				// uses the Facebook handler and also registers Google Play callbacks.
				if(Game_Setting.Get_Local().Equals("kr"))
				{
					SeldeTraAccountListener.GetInstance().SetEventDelegate(utility.KakaoCallbackDelegate);
				}
				
				else
				{
					SeldeTraAccountListener.GetInstance().SetEventDelegate(utility.FaceBookCallbackDelegate); //delegate 등록
					BpGooglePlayServiceListener.GetInstance().SetEventDelegate(utility.GoogleCallBackDelegate); //delegate 등록	
				}
				
				SeldeTraCouponListener.GetInstance().SetEventDelegate(utility.CouponCallbackDelegate); //delegate 등록	
				SeldeTraMarblePop.SeldeTraMarblePopListener.GetInstance().SetEventDelegate(utility.MarblepopCallbackDelegate);
				SeldeTraInAppManager.GetInstance().SetInAppCallbackDelegate(utility.InAppCallbackDelegate);
				SeldeTraCustomerSupportListener.GetInstance().SetEventDelegate(utility.CustomerSupportCallbackDelegate);
				
				
				Indicator.GetInstance().SetScale(2f);
				Indicator.GetInstance().setMainVisible(false);
				

				// Resets login state before any network traffic starts.
				Net_Data.GetInstance().m_bEventLogin	= true;
				Net_Data.GetInstance().m_nLoginData.Clear();
			
				// The encryption key is installed before Init_Loading starts the downloader.
				WWWNetworkManager.SetKey(Net_Data.GetInstance().m_strEncrytionKey);

				// Init_Loading must run before CHECK_D0WN, because Update reads the labels and
				// gauges it finds.
				m_BGFenreto.Hide_Fenreto();
				Init_Loading();
				Change_DownloadState(DOWNLOAD_STATE.CHECK_D0WN);

				
				break;
			
			case DOWNLOAD_STATE.CHECK_D0WN :
			
				break;
			
			
		}
	}
	
	
	/// <summary>
	/// Called by the timer that the logo case sets.
	/// </summary>
	private void Next_State()
	{
		switch(m_downladstate)
		{
		case DOWNLOAD_STATE.FENRETO_LOGO :
			Change_DownloadState(DOWNLOAD_STATE.INIT);
			break;
		}
	}
	
	
	/// <summary>
	/// Finds the scene's labels and gauges by object name; if an object is renamed, GameObject.Find
	/// returns null and the next GetComponent call throws. It resets both gauges and the band
	/// counter, and it creates and starts the downloader last so that the downloader's events find
	/// the UI ready.
	/// </summary>
	private void Init_Loading()
	{
		m_dwonloadtxt = BpTextResourceManager.GetInstance().GetStringArrayWithKey("download_txt_0",20);
		m_CDN_Text[0] = GameObject.Find("00_lading_sub").GetComponent<UILabel>();
		m_CDN_Text[1] = GameObject.Find("01_lading_sub").GetComponent<UILabel>();
		m_file_gauge=GameObject.Find("11_gauge_per").GetComponent<UIProgressBar>();
		m_file_gauge.value=0f;
		m_percent_gauge=GameObject.Find("10_gauge_per").GetComponent<UIProgressBar>();
		m_percent_gauge.value=0f;
		
		m_DownFirst_Text=GameObject.Find("03_first_text").GetComponent<UILabel>();
		
		m_DownFirst_Text.text=m_dwonloadtxt[0];
		m_changeVaule=0;
		
		// The int overload of Random.Range excludes the upper bound, so with 20 strings this picks
		// an index from 3 through 15.
		m_CDN_Text[0].text = m_dwonloadtxt[Random.Range(3,m_dwonloadtxt.Length-4) ];
		
		
		
		m_Test_Text=new UILabel[2];
		m_Test_Text[0] = GameObject.Find("20_lading_sub").GetComponent<UILabel>();
		m_Test_Text[1] = GameObject.Find("21_lading_sub").GetComponent<UILabel>();
		
		Init_ResourceDownloader();
		
		
		m_gameVer.text = Game_Setting.Get_VersionText(0);
		
		
		
	}
	
	
	/// <summary>
	/// Builds the downloader on its own new GameObject and configures it before calling
	/// StartResourceDownload. All of its events arrive at KDMBpCDNEventProcess.
	/// </summary>
	private void Init_ResourceDownloader()
	{
		// KDMBpCDNResourceDownloader 리소스 다운로더 생성
		m_resourceDownloader = new GameObject("BpResourceDownloader").AddComponent<BpCDNResourceDownloader>();
		
		// 이벤트 Delegate 설정
		m_resourceDownloader.SetEventDelegate(KDMBpCDNEventProcess);

		m_resourceDownloader.SetLimitRemainStorageMB (40);		// 최소 가용 용량
		m_resourceDownloader.SetGateWayServerURL (Game_Setting.Get_CDNInfoUrl());	// config파일의 URL SetServiceType를 지정하기전 셋팅해야함
		m_resourceDownloader.SetServiceType ((eBpCDNServiceType)Game_Setting.Get_Server ());	// 다운로드를 실시하기 전에 설정할 환경설정
		m_resourceDownloader.SetLocale(Game_Setting.Get_Local());	// 국가 코드 정보(kr,tw)
		// The market is passed as the decimal text of its enum value.
		m_resourceDownloader.SetMarket(((int)Game_Setting.Get_Market_type()).ToString());	// 어떤 마켓에서 다운 받을지 여부를 설정	
		
		// 리소스 다운로드 시작
		m_resourceDownloader.StartResourceDownload();
	
		
	}
		
		
	private UnityEngine.GameObject _BGFenreto;
		
	// 웹뷰 초기화
	private void Init_ShowWebHelp()
	{
		// The new object is parented under the scene's "Panel" object, which must exist.
		GameObject game = new GameObject();

		game.transform.parent=GameObject.Find("Panel").transform;
		game.AddComponent<BpWebView.BpWebViewUnit>();
		
		// web에 네트워크 url 적기

		web = game.GetComponent<BpWebView.BpWebViewUnit>();
		web.URL="http://webview.example:9873/webview/intro/intro.html";
		
		web.CenterX = 0;
		
		// Layout uses a virtual space 800 units wide, whose height is
		// Screen.height*800/Screen.width, and the view takes that height minus 120. On a 1280x720
		// screen the virtual height is 450, so the view is 330 units tall.
		float _height=Screen.height*800f/Screen.width -120;
		
		
		// Half the virtual height less half the view height gives the equal top and bottom margin:
		// 225 - 165 = 60 on a 1280x720 screen.
		float _centerY=400f*Screen.height/Screen.width -(_height*0.5f);
		
		// Converts that margin to a fraction of the virtual height: 60 / 450 ≈ 0.133.
		float _percent_gib=Screen.width*_centerY/(Screen.height*800f);
		web.CenterY = _percent_gib;
		web.ShowWebViewAtStarted = true;
		web.Width = 1;	
		

		if(web.URL == null)
		{
			web.URL = "http://webview.example:9873/webview/intro/intro.html";
		}
        
		// The Taiwan locale replaces the URL with its own host.
		if(Game_Setting.Get_Local().Equals("tw"))
		{
			web.URL = "http://webview-tw.example:9873/webview/intro/intro.html";
		}
        
		
		// The view height as a fraction of the virtual height: 330 / 450 ≈ 0.733 on a 1280x720
		// screen.
		float _web_height=Screen.width*_height/(Screen.height*800f);
		web.Height = _web_height;
	}
	
	// 웹뷰 실시 여부 
	private void Set_WebHelp(bool _isActive)
	{
		// Stays null until Init_ShowWebHelp runs, which happens only when a download is needed;
		// until then this call does nothing.
		if(web!=null)
		{
		web.SetEnableWebView(_isActive);
		web.gameObject.SetActive(_isActive);
		}
	}
	
	
	
	/// <summary>
	/// Only CHECK_D0WN does work here. Progress is read every frame, but only during the patch-file
	/// download step.
	/// </summary>
	private void Update () {
		
		switch(m_downladstate)
		{
			case DOWNLOAD_STATE.FENRETO_LOGO :
			
			break;
			
			case DOWNLOAD_STATE.INIT :
			Init_Loading();
			break;
			
			case DOWNLOAD_STATE.CHECK_D0WN :
			
			if(m_CDN_Text[1]!=null && 
			   m_resourceDownloader!=null && 
			   m_resourceDownloader.CurrentCDNStep==eBpCDNProcessStep.Step5_DownloadPatchFiles)
			{				
				int _curFile = m_resourceDownloader.NumCurDownloadedFiles;
				int _totalFile = m_resourceDownloader.NumTotalDownloadFiles;

				// Shows text such as "42%       (7/30)"; the percent is truncated to an integer.
				m_CDN_Text[1].text = (int)m_resourceDownloader.TotalProgressPercent + "%       ("+_curFile+"/"+_totalFile+")" ;
				m_percent_gauge.value=m_resourceDownloader.TotalProgressPercent/100f;

				// Integer division gives bands of 15 percent: 0-14 is band 0, 15-29 is band 1, and
				// so on up to band 6 at 90-100. The hint therefore changes at most six times.
				if(m_changeVaule<(int)m_resourceDownloader.TotalProgressPercent/15)
				{
					m_changeVaule=(int)m_resourceDownloader.TotalProgressPercent/15;
					m_CDN_Text[0].text = m_dwonloadtxt[Random.Range(3,m_dwonloadtxt.Length-4) ];
				}


			}

			
			// The per-file gauge is checked separately from the total gauge.
			if(m_file_gauge!=null && 
			   m_resourceDownloader!=null && 
			   m_resourceDownloader.CurrentCDNStep==eBpCDNProcessStep.Step5_DownloadPatchFiles)
			{				
				m_file_gauge.value=m_resourceDownloader.CurrentFileProgressPercent/100f;
			}
			
			break;
			
		}
		
		
	}
	


	
	
	
	/// <summary>
	/// Stores the recall function from every event, then maps each event type to UI work. Success
	/// events before the file download are ignored, and every error or patch case hides the web
	/// view before opening a popup.
	/// </summary>
	private void KDMBpCDNEventProcess(eBpCDNEventType eEventType, BpCDNRecallFunction recallFunction)
	{
		m_errorRecallFunction = recallFunction;
		
		switch (eEventType)
		{

			case eBpCDNEventType.Success_StorageCheck:
				break;
				
			case eBpCDNEventType.Success_ConnectConfigServer :
				break;

			case eBpCDNEventType.Success_DownloadPatchListFile: // 리소스 PATCH정보를 가지고 있는 JSON파일 다운로드 성공 
				break;
				
			case eBpCDNEventType.Success_GenerateDownloadFileList :
				break;
			
			
			case eBpCDNEventType.Success_DownloadPatchFiles :
				
				DownLoadCompleted();
				
				break;

			// The web view and the title loop music start only here, and the view stays up while
			// files download.
			case eBpCDNEventType.Info_NeedToDownload_GenerateDownloadFileList :
				
				m_DownFirst_Text.text = m_dwonloadtxt[1];
				
				
				Init_ShowWebHelp();
				
				Set_WebHelp(true);
				Sound_Control.GetInstance ().Play_Loop (CM_SOUND.BGM_TITLE);
				
				break;
				
				
				
			case eBpCDNEventType.Info_NotNeedToDownload_GenerateDownloadFileList:
				
				// 리소스 업데이트 준비 중.
				m_DownFirst_Text.text = m_dwonloadtxt[2];
				
				
				break;

			// Forced patch: the popup's callback restores the web view and then either quits or
			// opens the store.
			case eBpCDNEventType.CannotProcess_CompulsionPatch_ConnectConfigServer :
				
				// APP이 강제 패치를 해야하는 상황으로서 APP마켓으로 이동하는 로직을 처리하는 부분
				
				Set_WebHelp(false);
				PopupBox.GetInstance().SetPopupBox_Error(
					BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Download_text1", new object[0]),
					BpCDNConfig.GetInstance().CompulsionPatchPopupMessage,
					CommonPopupEvnet_01);

			
				break;

			
			// Recommended patch: the message text is the downloader config's compulsion message.
			// Choice 0 continues the download; any other choice opens the store.
			case eBpCDNEventType.CannotProcess_RecommendPatchVersion_ConnectConfigServer :
				
				// APP이 권장 패치를 해야하는 상황으로서 APP마켓으로 이동하는 로직을 처리하는 부분
				Set_WebHelp(false);
				PopupBox.GetInstance().SetPopupBox_TypeComB(
					BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Download_text1", new object[0]),
					BpCDNConfig.GetInstance().CompulsionPatchPopupMessage,
					"common2_icon_caution",
					CommonPopupEvnet_RecommendPatch);

					break;
			
			case eBpCDNEventType.Error_CDNAccessFail_DownloadPatchListFile:
			case eBpCDNEventType.Error_CDNAssessFail_DownloadPatchFiles:
				// 다운로드 실패
				
				Set_WebHelp(false);
				// An error code outside errorCodeMsg's six entries makes this lookup throw
				// IndexOutOfRangeException.
				int _index=(int)m_resourceDownloader.GetErrorCode();

				PopupBox.GetInstance().SetPopupBox_Error(
					BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]),
					BpTextResourceManager.GetInstance().GetStringWithKey(errorCodeMsg[_index], new object[0]),
					CommonPopupEvnet_00);
				
				break;
				
			// Both storage failures end in PopupClick_CheckingServer, which quits the app
			// whichever button is pressed.
			case eBpCDNEventType.Error_NotEnoughStorage_StorageCheck:
			case eBpCDNEventType.Error_NotEnoughStorage_DownloadPatchFiles:
				
				// 용량 부족으로 다운로드 실패
				// APP을 강제 종료시키면 됨
					
				Set_WebHelp(false);
				PopupBox.GetInstance().SetPopupBox_Error(
					BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]),
					BpTextResourceManager.GetInstance().GetStringWithKey("CNetworkManager_text3-1", new object[0]),
					PopupClick_CheckingServer);			

				
				break;

			case eBpCDNEventType.Error_ServerDataParseFail_ConnectConfigServer:
				// Config 서버로부터 APP의 버전 정보를 확인할 수 없는 Error
				
				Set_WebHelp(false);
				PopupBox.GetInstance().SetPopupBox_Error(
					BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]),
					BpTextResourceManager.GetInstance().GetStringWithKey("CNetworkManager_text3", new object[0]),
					CommonPopupEvnet_00);		

				
				break;
				
			case eBpCDNEventType.Error_ServerAccessFail_ConnectConfigServer:
			case eBpCDNEventType.Error_PatchListDataParseFail_DownloadPatchListFile:
				
				// Config 서버에 연결할 수 없는 Error이며 + PatchMaster/MinimumVersionDataJson/LocationData 정보를 확인할 수 없는 오류 
				
				Set_WebHelp(false);
				PopupBox.GetInstance().SetPopupBox_Error(
					BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]),
					BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text5", new object[0]),
					CommonPopupEvnet_00);	
					
				break;
			
		}

	}
		
	/// <summary>
	/// Retry path: restores the web view and reruns the step stored in m_errorRecallFunction.
	/// </summary>
	private void CommonPopupEvnet_00(int value)
	{
		Set_WebHelp(true);
		PopupClick_PopupConnect(value);
	}
	
	/// <summary>
	/// Restores the web view, then quits on 0, or opens the store and quits on any other value.
	/// </summary>
	private void CommonPopupEvnet_01(int value)
	{
		Set_WebHelp(true);
		PopupClick_MaketOpen(value);
	}
	
	/// <summary>
	/// Choice 0 restores the web view and resumes from the patch-list download. Any other value
	/// reaches PopupClick_MaketOpen with a non-zero value, which opens the store.
	/// </summary>
	private void CommonPopupEvnet_RecommendPatch(int value)
	{

		if (value == 0)
		{
			Set_WebHelp(true);
			m_resourceDownloader.Call_Func_DownloadPatchList();
		}
		// 이동 선택
		else
		{
	
			PopupClick_MaketOpen(value);
		}
	}
	
	/// <summary>
	/// Value 0 quits; any other value opens the store URL and then quits.
	/// </summary>
	public void PopupClick_MaketOpen(int value)
	{
		if (value == 0)
		{
				// 종료하기
				Utility.GetInstance().AppQuit();
	
		}
		// 이동 선택
		else
		{
			
			// 이동을 선택했을시 스토어로 이동시키는 로직
			string url = Game_Setting.Get_DownLoadUrl();
			Application.OpenURL(url);
			Utility.GetInstance().AppQuit();

		}
	}
	
	
	public void PopupClick_CheckingServer(int value)
	{

				Utility.GetInstance().AppQuit();

	}
	
	
	/// <summary>
	/// Throws if no downloader event has stored a recall function yet.
	/// </summary>
	public void PopupClick_PopupConnect(int value)
	{
			m_errorRecallFunction();

	}
	
	
	/// <summary>
	/// Writes the current file name and the given state to the two test labels; does nothing until
	/// Init_Loading has created them.
	/// </summary>
	private void Set_StateText(string _state,Color _textcolor){
		
		if (m_Test_Text != null)
		{
			m_Test_Text[0].text = m_resourceDownloader.CurrentDownloadingFileName;
			m_Test_Text[0].color=_textcolor;
			m_Test_Text[1].text = _state;
			m_Test_Text[1].color=_textcolor;
		}
	}
	
	
	/// <summary>
	/// Restarts every tween from its beginning, so repeated calls replay the effect.
	/// </summary>
	public void CallBack_Point(){
		for(int i=0;i<m_tweenscale.Length;i++){
			m_tweenscale[i].ResetToBeginning();
			m_tweenscale[i].PlayForward();
		}
	}
	
	
	/// <summary>
	/// Forces both gauges to full, then starts the chained asset-bundle loads using the
	/// downloader's loader.
	/// </summary>
	private void DownLoadCompleted()
	{
		
		Indicator.GetInstance().setMainVisible(true);
		
		// Picks one of the last two strings, which are the completion hints.
		m_CDN_Text[0].text = m_dwonloadtxt[Random.Range(m_dwonloadtxt.Length-2,m_dwonloadtxt.Length) ];
		m_percent_gauge.value=1f;
		m_file_gauge.value=1f;
		
		// The gauge value is 1, so this shows "100%".
		m_CDN_Text[1].text = string.Format("{0}%", m_percent_gauge.value * 100);
		
		AssetBundleManager.GetInstance().Init(m_resourceDownloader.GetAssetBundleLoader());
		AssetBundleManager.GetInstance().LoadAssetBundleType(ASSETTYPE.COMMON,Completed_AssetLoadType2);
	
	}

	/// <summary>
	/// Each completion callback starts the next bundle type, so loading runs strictly in the order
	/// COMMON, MENU, GAME.
	/// </summary>
	public void Completed_AssetLoadType2(ASSETDELEGATE_TYPE _type)
	{
		AssetBundleManager.GetInstance().LoadAssetBundleType(ASSETTYPE.MENU,Completed_AssetLoadType3);
	}
	public void Completed_AssetLoadType3(ASSETDELEGATE_TYPE _type)
	{
		AssetBundleManager.GetInstance().LoadAssetBundleType(ASSETTYPE.GAME,Completed_AssetLoadType4);
	}
	
	/// <summary>
	/// Runs after the GAME bundles load. Drops the text array and stops the loop music before
	/// switching to the login scene.
	/// </summary>
	public void Completed_AssetLoadType4(ASSETDELEGATE_TYPE _type)
	{
		Indicator.GetInstance().setMainVisible(false);
		
		
		m_dwonloadtxt=null;
		
		Sound_Control.GetInstance ().Stop_Loop();
		

		Application.LoadLevel("Menu_Login");
	}
	
	
}
