/*
 * Shows a popup that shows off the player's league team, then screenshots it and posts the image.
 * Init fills the popup from the current team, user info and game-mode grades, and ends by
 * disabling the Indicator. Saving has three steps that must run in order: CallBackSave starts
 * ScreenShot, which writes a JPG to m_path and sets m_bSave. Update sees that flag and starts
 * ClosePopup, which posts the saved image or a text link depending on the locale. m_path is set in
 * Start, so a save should not begin before Start has run.
 */
using System.Collections;
using System.IO;
using UnityEngine;

using SeldeTraAccount;

public class BoastPopup : MonoBehaviour
{
	private UnityEngine.GameObject	m_pCheer;
	public UnityEngine.GameObject[]	m_pBatterBG;
	public UnityEngine.GameObject[]	m_pPitcherBG;
	public UnityEngine.GameObject[]	m_pCoachBG;
	public UnityEngine.GameObject	m_pCheerBG;
	/// <summary>
	/// Card objects drawn so far, one per lineup slot; a later Init passes each one back to be
	/// redrawn instead of drawing a new one.
	/// </summary>
	private UnityEngine.GameObject[]	m_pBatter = new UnityEngine.GameObject[9]{ null, null, null, null, null, null, null, null, null };
	private UnityEngine.GameObject[]	m_pPitcher = new UnityEngine.GameObject[10]{ null, null, null, null, null, null, null, null, null, null };
	private UnityEngine.GameObject[]	m_pCoach = new UnityEngine.GameObject[6]{ null, null, null, null, null, null };

	public UITexture		m_LogoChild;
	public UISprite[]		m_pSetDeck;
	public UILabel			m_pNickName;
	public UILabel			m_pGradeName;

	public UISprite[]		m_LeagueIcon;
	public UISprite[]		m_LeagueNum;

	public UnityEngine.GameObject	BoastButton;
	public UnityEngine.GameObject	TeamPower;

	public UISprite[]		m_GradeIcon;
	public UILabel[]		m_Grade;
	public UILabel[]		m_TeamPow;

	public UITexture[]		m_tLeagueIcon;
	/// <summary>
	/// Indexed by a grade from stGetUseGameModeInfo, so the grade must lie in 0..12. Indices 0–3,
	/// 4–6, 7–9 and 10–12 share one key each, and LeagueNumSet uses the key's last digit.
	/// </summary>
	private string[]		m_battleName = new string[]{ "Battle_1", "Battle_1", "Battle_1", "Battle_1",
										   "Battle_2", "Battle_2", "Battle_2",
										   "Battle_3", "Battle_3", "Battle_3",
										   "Battle_4", "Battle_4", "Battle_4" };

	private string[]		m_hr_single_Name = new string[]{ "HomerunS_1", "HomerunS_1", "HomerunS_1", "HomerunS_1",
											   "HomerunS_2", "HomerunS_2", "HomerunS_2",
											   "HomerunS_3", "HomerunS_3", "HomerunS_3",
											   "HomerunS_4", "HomerunS_4", "HomerunS_4" };
	private string[]		m_hr_pvp_Name = new string[]{ "HomerunB_1", "HomerunB_1", "HomerunB_1", "HomerunB_1",
											 "HomerunB_2", "HomerunB_2", "HomerunB_2",
											 "HomerunB_3", "HomerunB_3", "HomerunB_3",
											 "HomerunB_4", "HomerunB_4", "HomerunB_4" };
	public UITexture[]		m_tLeagueNum;

	MenuBatter		m_ModelBat		= null;
	
	/// <summary>
	/// Set by ScreenShot once the file is written and cleared by Update. Passing the flag through
	/// Update starts ClosePopup from the main loop, not from inside the screenshot coroutine.
	/// </summary>
	bool			m_bSave			= false;
	UnityEngine.GameObject m_Btn		= null;
	private string	m_path			= string.Empty;
	void Start()
	{
		// The path comes from the file manager once here; ScreenShot writes there and the story
		// request reads it.
		CB_Util.GetInstance().LabelManegement(gameObject, "BoastPopup_label0", 3);
		m_path = File_Mgr.FileManager.GetInstance().GetBoastName();
	}

	void Update()
	{
		if( m_bSave )
		{
			m_bSave = false;
			StartCoroutine( ClosePopup( m_Btn));
		}
	}

	/// <summary>
	/// Each call redraws the whole popup from PlayerData, so it can be called again on the same
	/// instance without creating duplicate cards.
	/// </summary>
	public void Init()
	{
		int		nIndex = 0;
		// When the locale is "tw", this moves the team-power block down to y = -30 and hides
		// BoastButton.
		if( Game_Setting.Get_Local().Equals("tw") )
		{
			UnityEngine.Vector3	pos = TeamPower.transform.localPosition;
			pos.y = -30f;
			TeamPower.transform.localPosition = pos;
			BoastButton.SetActive(false);
		}
	
		Data_Base.BatterInfo		pBatter  = null;
		Data_Base.PitcherInfo		pPitcher = null;
		Data_Base.StaffInfo			pStaff = null;
		
		nIndex = 0;
		// Batters fill slots 0–8 from m_tblBI. If a card already exists for a slot, it is passed
		// back in so the draw call can reuse it.
		for ( ; nIndex < 9; nIndex++)
		{
			pBatter = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[nIndex];
			if( m_pBatter[nIndex] == null )
			{
				m_pBatter[nIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(pBatter, m_pBatterBG[nIndex].transform, null, 0, true, false, -1, false, true);
			}
			else
			{
			   m_pBatter[nIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(pBatter, m_pBatterBG[nIndex].transform, m_pBatter[nIndex], 0, true, false, -1, false, true);
			}
		}
	
		nIndex = 0;
		for ( ; nIndex < 10; nIndex++)
		{
			pPitcher = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblPI[nIndex];
			if( m_pPitcher[nIndex] == null )
			{
				m_pPitcher[nIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pPitcher, m_pPitcherBG[nIndex].transform, null, 0, true, false, -1, false, true);
			}
			else
			{
				// When a pitcher card is reused, its current parent is passed as the parent
				// instead of the m_pPitcherBG entry.
				m_pPitcher[nIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(pPitcher, m_pPitcher[nIndex].transform.parent, m_pPitcher[nIndex], 0, true, false, -1, false, true);
			}
		}

		nIndex = 0;
		for ( ; nIndex < 6; nIndex++)
		{
			pStaff = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblSI[nIndex];
			// A staff Index of 0 or less means the slot is empty. A card already drawn for that
			// slot is hidden, not destroyed.
			if( pStaff.Index > 0 )
			{
				if( m_pCoach[nIndex] == null )
				{
					m_pCoach[nIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(pStaff, m_pCoachBG[nIndex].transform, null, 0, true, false);
				}
				else 
				{
					m_pCoach[nIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(pStaff, m_pCoachBG[nIndex].transform, m_pCoach[nIndex], 0, true, false);
				}
				m_pCoach[nIndex].SetActive(true);
			}
			else
			{
				if( m_pCoach[nIndex] != null )
					m_pCoach[nIndex].SetActive(false);
			}
		}
		
		Data_Base.CheerInfo	pCheer = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblCI[0];
		// Only the first cheer entry is shown, using the same rule as coaches: Index above 0 draws
		// the card, otherwise any old card is hidden.
		if( pCheer.Index > 0 )
		{
			if( m_pCheer == null )
			{
				m_pCheer = Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(pCheer, m_pCheerBG.transform, null, 0, true, false);
			}
			else
			{
				m_pCheer = Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(pCheer, m_pCheerBG.transform, m_pCheer, 0, true, false);
			}
			m_pCheer.SetActive(true);
		}
		else
		{
			if( m_pCheer != null )
				m_pCheer.SetActive(false);
		}
		
		//팀로고
		m_LogoChild.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().client_idx, true));
		// The logo object's name is set to the team's client index.
		m_LogoChild.name = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().client_idx.ToString();

		Data_Base.setDeckInfo[] aSetDeck = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().Get_SetDeck();
		Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_pSetDeck[0], aSetDeck[0].idx, aSetDeck[0].team[0], aSetDeck[0].year, 0);
		Data_Base.PlayerData.GetInstance().CreateSetDeckBox(m_pSetDeck[1], aSetDeck[1].idx, aSetDeck[1].team[0], aSetDeck[1].year, 1);

		//닉네임 등급
		m_pNickName.text = Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName;
		
		m_Grade[0].text = string.Format("{0}", Data_Base.UserInfo.GetInstance().m_stUserInfo.strGrade);
		m_Grade[1].text = string.Format("{0}", Data_Base.UserInfo.GetInstance().m_stUserInfo.strHonorGrade);
		
		// Levels count from zero but sprite names count from one and use two digits, so nLevel 4
		// gives "PlayerGrade_05".
		m_GradeIcon[0].spriteName = string.Format("PlayerGrade_{0:00}", Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel+1);
		m_GradeIcon[1].spriteName = string.Format("HonorGrade_{0:00}", Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel+1);
		
		//배트
		if( m_ModelBat == null )
		{
			Transform pTrans = GameObject.Find("5.Model").transform;

			GameObject NewObj = GameObject.Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Batterlow") );
			NewObj.transform.parent = pTrans;
			NewObj.transform.localPosition = new Vector3(-152, -124, 400);
			NewObj.transform.localRotation = Quaternion.Euler( new Vector3(0, 160, 0) );
			NewObj.transform.localScale = new Vector3(60, 60, 60);

			m_ModelBat = NewObj.GetComponent<MenuBatter>();
		}
		m_ModelBat.m_bLineupPopup = true;
		m_ModelBat.CallBackWearReflash2();
		m_ModelBat.CallBackWearReflash();
		
		// The same grade picks both the league texture here and the number texture in
		// LeagueNumSet, so the two always match.
		m_tLeagueIcon[0].mainTexture	= AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_hr_single_Name[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade]));
		m_tLeagueIcon[1].mainTexture	= AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_hr_pvp_Name[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_grade]));
		m_tLeagueIcon[2].mainTexture	= AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/{0}", m_battleName[Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade]));


		LeagueNumSet(Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_single_grade, 0, m_hr_single_Name);
		LeagueNumSet(Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.hr_pvp_grade, 1, m_hr_pvp_Name);
		LeagueNumSet(Network_Web.Net_Data.GetInstance().stGetUseGameModeInfo.battle_grade, 2, m_battleName);

		m_TeamPow[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_TeamInfo_label3");
		// Team power is recomputed from the current lineup on each Init.
		m_TeamPow[1].text = string.Format("{0}", Data_Base.Database.GetInstance().DB_Update_LineUp_TotalRating(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam()));

		Indicator.GetInstance().Disabled();
	}
	
	/// <summary>
	/// Takes the tier from the last character of the grade's key ('1' to '4' pick the b, s, g or w
	/// prefix) and the step from 1 + (_idx - 1) % 3. For example, _idx 5 is "HomerunS_2", giving
	/// "ui_s_2". For _idx 0, C# remainder gives -1, so the name is "ui_b_0". Any other last
	/// character leaves the texture unchanged.
	/// </summary>
	private void LeagueNumSet(int _idx, int _numIdx, string[] _keyArray)
	{
		string	_temp = _keyArray[_idx];
		char	_temp_Char = _temp[_temp.Length-1];
		switch (_temp_Char)
		{ 
			case '1':
				m_tLeagueNum[_numIdx].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_b_{0}", 1 + (_idx - 1) % 3));
				break;
			case '2':
				m_tLeagueNum[_numIdx].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_s_{0}", 1 + (_idx - 1) % 3));
				break;
			case '3':
				m_tLeagueNum[_numIdx].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_g_{0}", 1 + (_idx - 1) % 3));
				break;
			case '4':
				m_tLeagueNum[_numIdx].mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_image/ui_w_{0}", 1 + (_idx - 1) % 3));
				break;
		}
	}
	
	public void CallBackClose(UnityEngine.GameObject _Button)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

		// The popup's index is stored as the name of the button's fourth ancestor; int.Parse
		// throws if that name is not a number.
		int		nPopupIndex = int.Parse(_Button.transform.parent.parent.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup( nPopupIndex );
		
		TeamManagerment.GetInstance().m_TeamPage.transform.localPosition = new Vector3(0,0,0);
		Frame_Top.GetInstance().Show_FrameTop();
	}
	
	/// <summary>
	/// Shows the Indicator; ClosePopup hides it again after the post is requested.
	/// </summary>
	public void CallBackSave(UnityEngine.GameObject _Button)
	{
		Indicator.GetInstance().Active();

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		m_bSave  = false;
		m_Btn    = _Button;
		StartCoroutine(ScreenShot());
	}
	
	/// <summary>
	/// Waiting for the end of the frame ensures ReadPixels captures the fully rendered popup.
	/// </summary>
	IEnumerator ScreenShot()
	{
	    // We should only read the screen buffer after rendering is complete
	    yield return new WaitForEndOfFrame();
	    
	    // Create a texture the size of the screen, ARGB32 format
	    Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, true);
	    
	    // Read screen contents into the texture
	    tex.ReadPixels (new Rect(0,0,Screen.width, Screen.height),0,0);
	    tex.Apply ();
	    
	    // Encode texture into JPG
	    byte[] imageByte = tex.EncodeToJPG();
		// The texture is only needed for encoding, so it is destroyed before the file write.
		Destroy( tex);
	   	File.WriteAllBytes( m_path, imageByte);
	   
	    m_bSave = true;
	}

	public void CallBackKakaoStory()
	{
	}

	public void CallBackTeamInfo(UnityEngine.GameObject _Button)
	{
		Util.PopupBox.GetInstance().SetTeamInfoBox();
	}
	
	/// <summary>
	/// The two-second wait comes before the post request, with the Indicator still showing.
	/// </summary>
	IEnumerator ClosePopup( UnityEngine.GameObject	_Button)
	{
		yield return new WaitForSeconds(2f);
		Indicator.GetInstance().Disabled();

		if( Game_Setting.Get_Local() == "tw")
		{
			// For the "tw" locale only a text and a link are posted; the saved image at m_path is
			// sent only by the story request below.
			SeldeTraAccountManager.GetInstance().Request_PostWall_forFB( BpTextResourceManager.GetInstance().GetStringWithKey("BoastPopup_text0"), "http://m.gamesite.example", null);
		}
		else
		{
			SeldeTraAccountManager.GetInstance().Request_PostStory_forKakao( BpTextResourceManager.GetInstance().GetStringWithKey("BoastPopup_text0"), m_path);
		}
	}
	public void CallBack_TeamPowInfoBox()
	{
		// The team-power info box opens only when the UI concept's show_team equals 1; any other
		// value makes the tap do nothing.
		if( Data_Base.UserInfo.GetInstance().m_stUiConcept.show_team == 1 )
		{
			Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_22);
			
			Util.PopupBox.GetInstance().SetTeamPowInfoBox();
		}
	}
}
