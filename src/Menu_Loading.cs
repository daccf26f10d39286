/*
 * Shows a randomly chosen loading page while the next scene, named by MenuDirector's
 * m_strloadScene, loads. Start picks the page and clears sound and unused memory. After 1.5 s a
 * flag lets Update begin the asynchronous load exactly once.
 */
using UnityEngine;
using Network_Web;
using Util;
using Data_Base;


public class Menu_Loading : MonoBehaviour {
	
	public TweenScale[] m_tweenscale;
		
	public GameObject[] m_page_obj;
	
	private bool isLoadActive=false;
	
	
	void Start () {
		
		Time.timeScale = 1.0f;

		Init_Loading();
		
		Sound_Control.GetInstance ().Stop_Music();
		Sound_Control.GetInstance ().Clear();
		
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		Indicator.GetInstance().Disabled();
		Indicator.GetInstance().setMainVisible(false);
		Invoke("Start_LoadActive",1.5f);	
			

	} // Start
	
	
	private void Start_LoadActive(){
		
		isLoadActive=true;
	}
	
	/// <summary>
	/// In card battle mode, rolls 51-99 out of 0-99 (49%) show the deck list page. The three game
	/// scenes show the image page on rolls 81-99 (19%). Every other case goes to Set_RandomPage.
	/// </summary>
	private void Init_Loading(){
		
		if(Director.MenuDirector.GetInstance().m_nGameMode==EnumList.GAMEMODE.CARDBATTLE)
		{
			int load_gacha=Random.Range(0,100);
			
			if(load_gacha>50)
				m_page_obj[1].GetComponent<Menu_Loading_Decklist>().Init_Loading();
			else
				Set_RandomPage();
		}
		else if(Director.MenuDirector.GetInstance().m_strloadScene=="baseballGame" || 
				Director.MenuDirector.GetInstance().m_strloadScene=="Game_CardBattle" || 
				Director.MenuDirector.GetInstance().m_strloadScene=="Game_HomerunBattle"){
			
			int load_gacha=Random.Range(0,100);
			if(load_gacha>80)
				m_page_obj[5].GetComponent<Menu_Loading_Imgage>().Init_Loading();
			else
				Set_RandomPage();
			
		}
		else
			Set_RandomPage();
	}
	
	
	/// <summary>
	/// Splits rolls 0-89 into bands of 90/_gachanum. With 4 bands of 22, rolls 0-21, 22-43 and
	/// 44-65 pick card pages and rolls 66-89 pick the texture page. Taiwan uses 3 bands of 30 that
	/// cover every roll, so its texture page is never chosen.
	/// </summary>
	private void Set_RandomPage(){
		
		
		int _gachanum=4;
		
		if(Game_Setting.Get_Local().Equals("tw")){
			_gachanum=3;
		}
		
		int _maxNum=90;
		int _gib=_maxNum/_gachanum;
		int _random_page=Random.Range(0,_maxNum);
		
		if(_random_page<_gib)
		{
			int is_card=Random.Range(0,2);
			
				if(is_card==0)
				{
					// 0 means no event data, 1 means data but no event page shown, and 2 means an
					// event page was shown, which skips the fallback card page below.
					int is_evnet=0;
					
					if(PlayerData.GetInstance().m_stEventCardData!=null){
						is_evnet=1;
						
						if(PlayerData.GetInstance().m_stEventCardData.Count>0){
							
						if(Game_Setting.Get_Local().Equals("kr"))
						{
							if(PlayerData.GetInstance().m_stEventCardData[0].eventType==9)
						{
							is_evnet=2;
							m_page_obj[6].GetComponent<Menu_Loading_EventCard>().Init_Loading();
							
						}
						}
						else 
						{
							if(PlayerData.GetInstance().m_stEventCardData[0].eventType==9)
						{
							is_evnet=2;
							m_page_obj[3].GetComponent<Menu_Loading_Card>().Init_Loading();
							
						}
						}
							
							
						}
						
					}
					
					if(Game_Setting.Get_Local().Equals("kr"))
					{
						if(is_evnet!=2)
							m_page_obj[2].GetComponent<Menu_Loading_Card3>().Init_Loading((CARD3_TYPE)Random.Range(0,2));
					}
					else
					{
						if(is_evnet!=2)
							m_page_obj[3].GetComponent<Menu_Loading_Card>().Init_Loading();
					}
				
				}
				else
				{
					if(Game_Setting.Get_Local().Equals("kr"))
							m_page_obj[2].GetComponent<Menu_Loading_Card3>().Init_Loading((CARD3_TYPE)Random.Range(0,2));
					else
							m_page_obj[3].GetComponent<Menu_Loading_Card>().Init_Loading();
				}
		
		}
		else if(_random_page<_gib*2)
		{
			m_page_obj[3].GetComponent<Menu_Loading_Card>().Init_Loading();	
		}
		else if(_random_page<_gib*3)
		{
				if(Game_Setting.Get_Local().Equals("kr"))
					m_page_obj[2].GetComponent<Menu_Loading_Card3>().Init_Loading((CARD3_TYPE)Random.Range(0,2));
				else
					m_page_obj[3].GetComponent<Menu_Loading_Card>().Init_Loading();
		}else
		{
			m_page_obj[7].GetComponent<Menu_loading_texture>().Init_Loading();			
		}
	
	}
	
	
	
	void Update () {
		
	
		if(isLoadActive){
			
			// Cleared before loading so the load is requested only once.
			isLoadActive=false;
			Application.LoadLevelAsync(Director.MenuDirector.GetInstance().m_strloadScene);
			
		}
	}
	
	
	
	public void CallBack_Point(){
		
		for(int i=0;i<m_tweenscale.Length;i++){
			m_tweenscale[i].ResetToBeginning();
			m_tweenscale[i].PlayForward();
		}
	}
	
	
	
	void OnApplicationPause(bool paused)
	{
		Indicator.GetInstance().setOnApplicationPause(paused);
		Indicator.GetInstance().setMainVisible(false);
		
		if(Utility.GetInstance().PauseTimeCheck (paused)){
			return;
		}
		
	}
	
	
}
