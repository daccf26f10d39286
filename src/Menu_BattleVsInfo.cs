//
//@file				Menu_BattleVsInfo.cs
//@brief 			인게임 준비 관련
//@date				2013_08_20
//@version			1.0	
//
using UnityEngine;
using System.Collections;
/// <summary>
/// Sets up the versus intro screen for the player and the rival. It covers profile pictures, names,
/// battle points, reward gold, set decks, logos, win streaks, the batter and pitcher models, a
/// particle effect and a delayed sound. Friend and challenge matches get a reduced variant of the
/// layout.
/// </summary>
public class Menu_BattleVsInfo : MonoBehaviour {
		
	/// <summary>
	/// Batter and pitcher models fetched from MainMenu on the first Init_BattleVs call and reused
	/// afterwards.
	/// </summary>
	private MenuBatter[] m_batterscript;
	private MenuPitcher[] m_pitcherscript;		
		
	public GameObject[] m_vsobj;
	
	public UITexture[]	m_info_texture;
	public UILabel[] 	m_info_name;
	public UILabel[] 	m_info_battlepoint;
	
	public UISprite[] m_myteam_sprite;
	public UITexture[] m_teamlogo_sprite;
	
	public UILabel m_info_gold;
	public UILabel m_info_refresh;
	
	
	public UILabel m_friend_label;
	
	public GameObject m_vsparticle;
	
	/// <summary>
	/// Six labels: 0 to 2 for the player and 3 to 5 for the rival. The third label of each side
	/// holds the lineup rating.
	/// </summary>
	public UILabel[]	m_info_teampower;
	/// <summary>
	/// Sprites 0 and 1 are the player's set deck slots and 2 and 3 the rival's. The effects are
	/// indexed by slot, then team, so m_setdeckeff 0 and 2 belong to the player and 1 and 3 to the
	/// rival.
	/// </summary>
	public UISprite[]	m_info_setdeck;
	public GameObject[]	m_setdeckeff;
	
	public UISprite m_infobg;
	
	/// <summary>
	/// Looked up by name under m_vsobj on the first call.
	/// </summary>
	private UISprite[]	m_info_cwinSprite;
	private UILabel[]	m_info_cwinLabel;
	

	// 対戦初期化	// 대전초기화
	public void Init_BattleVs()
	{		
		// プロフィール画像の設定		//프로필이미지설정
		string url = Network_Web.Net_Data.GetInstance().m_nLoginData.profile_url;
		// If the pool returns its empty texture, the picture is not cached yet. A coroutine then
		// loads it and assigns it when done.
		m_info_texture[0].mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(url);
		if( m_info_texture[0].mainTexture == Data_Base.PicturePool.GetInstance().GetEmptyTexture() )
		{
			m_info_texture[0].mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
			StartCoroutine( DownloadKakaoImage( url, m_info_texture[0] ) );
		}
		
		// 상대팀 프로필이미지 설정
		url = Network_Web.Net_Data.GetInstance().m_strRecv_ProfileURL;
		m_info_texture[1].mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(url);
		if( m_info_texture[1].mainTexture == Data_Base.PicturePool.GetInstance().GetEmptyTexture() )
		{
			m_info_texture[1].mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
			StartCoroutine( DownloadKakaoImage( url, m_info_texture[1] ) );
		}
	
		// 팀명설정		//팀명설정
		m_info_name[0].text = CNetworkManager.GetInstance().Get_nickname();
		m_info_name[1].text = Network_Web.Net_Data.GetInstance().m_strSend_OtherNick;
		
		// 대전력설정		//대전력설정
		m_info_battlepoint[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsInfo_text0", Network_Web.Net_Data.GetInstance().m_NetCB_nMyBattlePoint);
		m_info_battlepoint[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsInfo_text0", Network_Web.Net_Data.GetInstance().m_strSend_OtherBattlePoint);
	
		// 획득골드 설정		//획득골드설정
		if(Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			// Challenge mode zeroes the gold in the shared network data itself, not only the
			// label, so the range reads "0~0".
			Network_Web.Net_Data.GetInstance().m_NetCB_nGetGold = 0;
		}
		m_info_gold.text = string.Format("0~{0}", Network_Web.Net_Data.GetInstance().m_NetCB_nGetGold);

		// 상대바꾸기에 사용되는 골드량		// 상대변경에사용되는골드량
		m_info_refresh.text = string.Format("{0}", Network_Web.Net_Data.GetInstance().m_NetCB_nRefleshGold);
		
		
		m_friend_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_friendgame_label");
		
		// Both labels get the same text; the first is shown and the second is hidden.
		if(Director.MenuDirector.GetInstance().m_ImageLabel)
		{
			UILabel filp_label = null;
			filp_label = ObjectTools.findChild<UILabel> (this.gameObject, "20_my_markLabel9",true);
			if(filp_label !=null)
			{
				filp_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
				filp_label.alpha = 1;
				filp_label = null;
			}
			filp_label = ObjectTools.findChild<UILabel> (this.gameObject, "21_my_markLabel10",true);
			if(filp_label !=null)
			{
				filp_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("CB_UiItem_Player_text0");
				filp_label.alpha = 0;
			}
		}
		
		
		// The player's marker is shown and the rival's is hidden.
		m_myteam_sprite[0].alpha = 1;
		m_myteam_sprite[1].alpha = 0;

		// m_...로 시작하는 인스턴스 변수인 컨트롤을 주워오기(초기화)
		if(m_info_cwinSprite == null)
		{
			m_info_cwinSprite = new UISprite[2];
			m_info_cwinLabel = new UILabel[2];
			for(int i =0 ; i<m_info_cwinSprite.Length; i++)
			{
				m_info_cwinSprite[i] = ObjectTools.findChild<UISprite> (m_vsobj[i], "20_vsinfo_cwin",true);
				m_info_cwinLabel[i] = ObjectTools.findChild<UILabel> (m_vsobj[i], "20_vsinfo_cwin_value",true);
			}
			
		}
		
		Data_Base.TeamInfo myinfo	 = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam();
		Data_Base.TeamInfo cominfo	 = Data_Base.PlayerData.GetInstance().m_RivalTeam;

		// Init_Setdeck checks again before it reads the decks.
		myinfo.Check_SetDeck();	// SetDeckも存在しないとされているか点検しておく		//SetDeck도 존재하지않는지 점검해둔다
		cominfo.Check_SetDeck();// SetDeckも存在しないとされているか点検しておく		//SetDeck도 존재하지않는지 점검해둔다

		// BGSprite		//BGSprite
		m_infobg.alpha = 1;
	
		m_info_teampower[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text18");
		m_info_teampower[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text19");
		m_info_teampower[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsInfo_text0", Data_Base.Database.GetInstance().DB_Update_LineUp_TotalRating(myinfo));
		
		m_info_teampower[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text18");
		m_info_teampower[4].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text19");
		m_info_teampower[5].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsInfo_text0", Data_Base.Database.GetInstance().DB_Update_LineUp_TotalRating(cominfo));
		
		Init_Setdeck(0,myinfo);
		Init_Setdeck(1,cominfo);
		
		if(Game_Setting.Get_Local().Equals("kr"))
		{
			m_teamlogo_sprite[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_small_team_{0:00}",Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().teamLogo));
			m_teamlogo_sprite[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/ui_small_team_{0:00}",Data_Base.PlayerData.GetInstance().m_RivalTeam.teamLogo));
		}
		else
		{
			m_teamlogo_sprite[0].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().teamLogo, true));
			m_teamlogo_sprite[1].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.SmallTeamLogo(Data_Base.PlayerData.GetInstance().m_RivalTeam.teamLogo, true));
		}
		
		
		// Win streak icons and counts. Friend and challenge matches overwrite both with 0 below.
		Set_CwinPoint(0,Network_Web.Net_Data.GetInstance().m_NetCB_nMyContinueWin);
		Set_CwinPoint(1,Network_Web.Net_Data.GetInstance().m_strSend_OtherBattlenWin);
		
		MainMenu.GetInstance().off_BackGround();
		MainMenu.GetInstance().SetMainLobbyCameraFlag(true);
		MainMenu.GetInstance().SetStadiumAni(10);

		// Must run before Check_WearReflash, which dereferences all four entries.
		if(m_batterscript ==null ||  m_pitcherscript == null)
		{
			m_batterscript = new MenuBatter[2];
			m_pitcherscript = new MenuPitcher[2];
			
			m_batterscript[0] = MainMenu.GetInstance().GetMiddleBatter(0);
			m_batterscript[1] = MainMenu.GetInstance().GetMiddleBatter(1);
			m_pitcherscript[0] = MainMenu.GetInstance().GetMiddlePitcher(0);
			m_pitcherscript[1] = MainMenu.GetInstance().GetMiddlePitcher(1);
		}
		Check_WearReflash();
		
		// Switching the particle object off before on restarts the effect, even when a previous
		// call left it active.
		if (m_vsparticle.activeSelf)
		{
			m_vsparticle.SetActive(false);
		}
		m_vsparticle.SetActive(true);					// 対決演出		//대결연출
		
		// VS音響再生		//VS음향재생
		Invoke("Vs_Sound", 0.5f);
		
		// 友達対戦だったらまた押せない、ここ始める前に処理されたらならない		// 친구대전이었으면 또 누를수 없으며, 여기 시작하기 전에 처리되어져야만 됨
		if(Director.MenuDirector.GetInstance().m_bChallengeMode
				|| Network_Web.Net_Data.GetInstance().m_bBattleVS)
		{
			// GameObject.Find only finds active objects. Once the button has been hidden, this
			// returns null and the check skips it.
			GameObject refresh = GameObject.Find("10_refresh_btn");
			if( refresh != null )
			{
				refresh.SetActive(false);
			}
			
			Set_CwinPoint(0,0);
			Set_CwinPoint(1,0);
			
			m_friend_label.alpha = 1;
			
			m_infobg.alpha = 0;
			
			
			m_info_battlepoint[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsInfo_text0", Data_Base.Database.GetInstance().DB_Update_LineUp_TotalRating(myinfo));
			m_info_battlepoint[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsInfo_text0", Data_Base.Database.GetInstance().DB_Update_LineUp_TotalRating(cominfo));
	
			
			m_info_teampower[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text19");
			m_info_teampower[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVsItem_text19");
			
			m_info_teampower[1].alpha = 0;	
			m_info_teampower[2].alpha = 0;
			m_info_teampower[4].alpha = 0;	
			m_info_teampower[5].alpha = 0;	
		
		}
		else
		{
			// Restores the rows hidden by an earlier friend or challenge call, since this object
			// persists between calls.
			m_friend_label.alpha = 0;
			
			m_info_teampower[1].alpha = 1;
			m_info_teampower[2].alpha = 1;
			m_info_teampower[4].alpha = 1;
			m_info_teampower[5].alpha = 1;
		}
		
		// Shows the tutorial pop-up only while tutorial mode is on and this step is not yet marked
		// done.
		if(Director.MenuDirector.GetInstance().m_bTutorial && 
				Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_CAHLLENGE_24) == false)
		{
			Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.MENU_CAHLLENGE_24, 0, null, null);
		}
	}
	
	/// <summary>
	/// The streak icon appears for a count of 1 or more, and the label always shows the number. A
	/// count of 0 hides the icon and prints "0"; a count of 3 shows it and prints "3".
	/// </summary>
	private void Set_CwinPoint(int _index, int _cwinpoint)
	{
		if(_cwinpoint>=1)
		{
			m_info_cwinSprite[_index].alpha = 1;
		}
		else
		{
			m_info_cwinSprite[_index].alpha = 0;
		}
		m_info_cwinLabel[_index].text = string.Format("{0}", _cwinpoint);
	}
	
	/// <summary>
	/// After the boxes are drawn, each slot's effect is turned on unless its sprite is named
	/// common_SD_null_bg. For _type 1, sprites 2 and 3 decide effects 1 and 3.
	/// </summary>
	private void Init_Setdeck(int _type, Data_Base.TeamInfo _teaminfo)
	{
		_teaminfo.Check_SetDeck();
		Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_info_setdeck[_type*2],_teaminfo.m_setDeck[0].idx,_teaminfo.m_setDeck[0].team[0],_teaminfo.m_setDeck[0].year,0);
		Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_info_setdeck[1+(_type*2)],_teaminfo.m_setDeck[1].idx,_teaminfo.m_setDeck[1].team[0],_teaminfo.m_setDeck[1].year,1);
		
		int i = _type*2;

		
		if(m_info_setdeck[0+i].spriteName == "common_SD_null_bg")
		{
			m_setdeckeff[_type].SetActive(false);
			
		}
		else
		{
			m_setdeckeff[_type].SetActive(true);
			
		}
		
		if(m_info_setdeck[1+i].spriteName == "common_SD_null_bg")
		{
			m_setdeckeff[_type+2].SetActive(false);
			
		}
		else
		{
			m_setdeckeff[_type+2].SetActive(true);
			
		}
	}
	
	/// <summary>
	/// Activates exactly one batter and one pitcher model based on getHomeAway. When it is true,
	/// batter 1 and pitcher 0 show with the player's team image; otherwise batter 0 and pitcher 1
	/// show with the rival's. Either way, the active pitcher's face and hand are reset to 0.
	/// </summary>
	public void Check_WearReflash()
	{
		if(Director.MenuDirector.GetInstance().getHomeAway())
		{
			m_batterscript[0].gameObject.SetActive(false);
			m_batterscript[1].gameObject.SetActive(true);
			m_batterscript[1].Change_BattleHomeAway(true,false);
			
			m_pitcherscript[0].gameObject.SetActive(true);
			m_pitcherscript[1].gameObject.SetActive(false);
			m_pitcherscript[0].Change_TeamImage(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam(), true);
			
			m_pitcherscript[0].Change_Pitcher(false);
			
			m_pitcherscript[0].setFace(0,0);
			m_pitcherscript[0].setHand(0);
		}
		else
		{
			m_batterscript[0].gameObject.SetActive(true);
			m_batterscript[0].Change_BattleHomeAway(false,false);
			m_batterscript[1].gameObject.SetActive(false);
			
			m_pitcherscript[0].gameObject.SetActive(false);
			m_pitcherscript[1].gameObject.SetActive(true);
			m_pitcherscript[1].Change_TeamImage(Data_Base.PlayerData.GetInstance().m_RivalTeam, true);
			
			m_pitcherscript[1].Change_Pitcher(true);
			
			m_pitcherscript[1].setFace(0,0);
			m_pitcherscript[1].setHand(0);
		}
	}
	
	
	void Vs_Sound()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
	}
	
	/// <summary>
	/// Opens the battle popup in its CHANGE_PLAY state.
	/// </summary>
	public void Click_RefleshBtn()
	{
		Menu_Battle.GetInstance().m_popupbattle.Show_PopoupState(CBPOPUP_STATE.CHANGE_PLAY);
	}
	
	// プロフィール画像をダウンロードする	// 프로필 이미지를 다운로드한다
	private IEnumerator DownloadKakaoImage( string _url, UITexture _target )
	{
		yield return StartCoroutine( Data_Base.PicturePool.GetInstance().load( _url ) );

		_target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture( _url );
	}
}
