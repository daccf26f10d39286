/*
 * Drives one player's panel in the homerun mode menu. It shows that player's batter card, power
 * and contact bars, item slots, name, record, honor grade, picture, ready sprite and
 * consecutive-win badge, and it holds a 3D batter model. SetShowBatterCard stores the batter and
 * redraws the card; for the local player (ME) it also writes that batter to MenuDirector's
 * m_nHomerunPlayer. The model comes from either SetMenuBatterCharacter or
 * SetMiddleBatterCharacter, and only the first of these calls takes effect. Call SetShowBatterCard
 * and one of the model setters before ReflashBatter_HomerunOnItem.
 */
using UnityEngine;
using System.Collections;

public class HomerunModePlayer : MonoBehaviour
{
	private const int ITEM_COUNT = 4;

	/// <summary>
	/// Each value maps to one ready-text sprite in SetSpriteReadyState.
	/// </summary>
	public enum MODE_READYSTATE {
		STANDBY		= 0,
		STANDBY_OK,
	};
	
	//--------------------------------------
	public GameObject	m_CardSlot;
	public UILabel		m_PlayerName;
	public UILabel		m_WinLose;
	public UISprite		m_HonorGradeIcon;
	public UILabel		m_HonorGradeLabel;
	public UITexture	m_PlayerPicture;
	public GameObject	m_CardEff;
	
	/// <summary>
	/// Index 0 holds power and index 1 holds contact, so each of these arrays needs at least two
	/// entries.
	/// </summary>
	public UIProgressBar[]	m_ProgressBar;
	public UILabel[]		m_ProgressValue;

	/// <summary>
	/// m_Item and m_EffItem are parallel: slot i uses entry i of both.
	/// </summary>
	public UISprite[]		m_Item;
	public GameObject[]		m_EffItem;
	public UISprite m_ready_img;
	public GameObject m_Cwin_Obj;

	/// <summary>
	/// Stays null until SetMenuBatterCharacter or SetMiddleBatterCharacter assigns it.
	/// </summary>
	private MenuBatter	m_BatterChar;
	public Data_Base.BatterInfo	m_BatterInfo;
	//--------------------------------------
	private GameObject m_ShowBat;
	
	public MenuBatter GetMenuBatter(){
		return this.m_BatterChar;
	}
	
	void Start()
	{
		// Passing 0 hides the badge, because any value of 1 or less clears it.
		Set_CwinPoint(0);
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	//--------------------------------------
	public void SetShowBatterCard(Data_Base.BatterInfo Batter, HB_MODE_PLAYER_ eMyCharacter, bool bCardChange) 
	{
		m_BatterInfo = Batter;
		if(m_ShowBat == null)
		{
			m_ShowBat = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(Batter, m_CardSlot.transform, null, 0, true, false, -1, false, true);
		}
		else
		{
			m_ShowBat = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(Batter, m_CardSlot.transform, m_ShowBat, 0, true, false, -1, false, true);
		}
		
		// The casts to int drop any fraction, so 87.9 shows as 87.
		int nPow = (int)Batter.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER);
		int nCon = (int)Batter.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT);
		string strPow = string.Empty;
		string strCon = string.Empty;
		// Only the local player gets the bonus strings built from the homerun uniform; other
		// players show an empty suffix and leave MenuDirector untouched.
		if(eMyCharacter == HB_MODE_PLAYER_.ME)
		{
			strPow = Util.Utility.GetHomerunAddString(true, Batter, Director.MenuDirector.GetInstance().m_nHomerunUniform);
			strCon = Util.Utility.GetHomerunAddString(false, Batter, Director.MenuDirector.GetInstance().m_nHomerunUniform);
			Director.MenuDirector.GetInstance().m_nHomerunPlayer = Batter;
		}
		SetProgressBarInfo(nPow, nCon, strPow, strCon);
		
		if(bCardChange)
		{
			m_CardEff.SetActive(true);
			// Invoke looks the method up by its string name, so renaming Invoke_CardEffOff breaks
			// this call silently; the effect is hidden again after 1.7 seconds.
			Invoke("Invoke_CardEffOff", 1.7f);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF108);
		}
	}
	
	//--------------------------------------
	public void SetPlayerInfo(string PlayerName, string WinLose) 
	{
		m_PlayerName.text = PlayerName;
		m_WinLose.text = WinLose;
	}
	public void SetPlayerHonorInfo(int nLevel)
	{
		// The level is zero-based and the sprite number is two-digit and one-based: nLevel 0 gives
		// "HonorGrade_01" and nLevel 9 gives "HonorGrade_10".
		m_HonorGradeIcon.spriteName = string.Format("HonorGrade_{0:00}", nLevel+1);
		m_HonorGradeLabel.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("usergrade_text1", nLevel);
	}
	public void SetPlayerPicture(string strURL) 
	{
		// If the pool has no cached texture yet, a placeholder is shown and the coroutine swaps in
		// the real one once loading finishes.
		m_PlayerPicture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(strURL);
		if(m_PlayerPicture.mainTexture == null)
		{
			m_PlayerPicture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
			StartCoroutine(DownloadKakaoImage(strURL, m_PlayerPicture));
		}
	}
	
	private void SetProgressBarInfo(int nPow, int nCon, string strAddPow, string strAddCon)
	{
		// A value of 150 fills the bar: 75 gives 0.5.
		m_ProgressBar[0].value = nPow / 150.0f;
		m_ProgressBar[1].value = nCon / 150.0f;
		m_ProgressValue[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text6-1", nPow, strAddPow);
		m_ProgressValue[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_text6-2", nCon, strAddCon);
	}
	
	//--------------------------------------
	public void SetItemInfo(bool[] bItems, HB_MODE_PLAYER_ ePlayer)
	{
		// bItems must have at least m_Item.Length entries; each one toggles a slot and plays a
		// sound.
		for(int i=0; i<m_Item.Length; ++i)
		{
			SetItemInfoPiece(i, bItems[i], ePlayer);
		}
	}
	public void SetItemInfoPiece(int nIndex, bool bItem, HB_MODE_PLAYER_ ePlayer)
	{
		if(bItem)
		{
			m_Item[nIndex].GrayScale(false);
			m_EffItem[nIndex].SetActive(true);

			// Only ME and ENUMY1 have sounds; any other player value changes the slot silently.
			switch(ePlayer)
			{
			case HB_MODE_PLAYER_.ME:		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF07);	break;
			case HB_MODE_PLAYER_.ENUMY1:	Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);	break;
			}
		}
		else
		{
			m_Item[nIndex].GrayScale(true);
			m_EffItem[nIndex].SetActive(false);

			switch(ePlayer)
			{
			case HB_MODE_PLAYER_.ME:		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);	break;
			case HB_MODE_PLAYER_.ENUMY1:	Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);	break;
			}
		}
	}
	
	public void SetMenuBatterCharacter(Vector3 vPos, Vector3 vRot, Vector3 vScale)
	{
		if(m_BatterChar == null)
		{
			// Loads the low model, parents it to this panel and applies the local transform; later
			// calls keep this first model and ignore new transforms.
			GameObject obDefBatter = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Batterlow"));
			obDefBatter.transform.parent	= this.transform;
			obDefBatter.transform.localPosition	= vPos;
			obDefBatter.transform.localRotation	= Quaternion.Euler(vRot);
			obDefBatter.transform.localScale		= vScale;
			m_BatterChar			= obDefBatter.GetComponent<MenuBatter>();
		}
	}

	//메인메뉴 미들 배터
	public void SetMiddleBatterCharacter(HB_MODE_PLAYER_ ePlayer, Vector3 vPos)
	{
		if(m_BatterChar == null)
		{
			// Reuses the main menu's existing middle batter for this player index instead of
			// making a new one; the equipment always comes from entry 3 of the league team's
			// m_tblBI.
			m_BatterChar = MainMenu.GetInstance().GetMiddleBatter((int)ePlayer);
			m_BatterChar.gameObject.SetActive(true);
			m_BatterChar.SetEquipModel(Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[3]);
			m_BatterChar.transform.localPosition	= vPos;
		}	
	}
	
	public void SetMenuBatterActive(bool bActive)
	{
		if(m_BatterChar)
		{
			m_BatterChar.gameObject.SetActive(bActive);
		}
	}
	
	public void SetMenuCharacterAnimation(string strAni)
	{
		if(m_BatterChar && m_BatterChar.gameObject.activeSelf)
		{
			// The state name is prefixed, so "Idle" plays "Batter_Idle".
			string strFullAni = "Batter_" + strAni;
			Animator ani = m_BatterChar.GetComponent<Animator>();
			if( ani != null )
			{
				ani.Play(strFullAni);
			}
		}
	}
	
	public void SetSpriteReadyState(MODE_READYSTATE eState)
	{
		switch(eState)
		{
		case MODE_READYSTATE.STANDBY: m_ready_img.spriteName = "common2_ready_txt_1"; break;
		case MODE_READYSTATE.STANDBY_OK: m_ready_img.spriteName = "common2_ready_txt_2"; break;
		default: break;
		}
	}
	// cwin 보너스
	public void Set_CwinPoint(int _cwinpoint) {
		// The badge shows only for two or more wins: 3 sets alpha 1 and text "3", while 0 or 1
		// hides it.
		if( _cwinpoint > 1 ) {
			m_Cwin_Obj.GetComponentInChildren<UISprite>().alpha = 1.0f;
			m_Cwin_Obj.GetComponentInChildren<UILabel>().text = string.Format("{0}", _cwinpoint);
		}
		else {
			m_Cwin_Obj.GetComponentInChildren<UISprite>().alpha = 0.0f;
			m_Cwin_Obj.GetComponentInChildren<UILabel>().text = string.Empty;
		}
	}
	public void ReflashBatter_HomerunOnItem( bool bEnumy = false, Data_Base.BatterInfo Batter = null ) 
	{
		// Runs only after a card has been set; m_BatterChar is used without a check, so a model
		// must already exist. A non-null Batter replaces the stored info first.
		if( m_BatterInfo != null )
		{
			if( Batter != null )
				m_BatterInfo = Batter;
			m_BatterChar.Change_Homerun(bEnumy, m_BatterInfo);
		}
	}

	private IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		// Waits for the pool's load coroutine to finish, then reads the texture again from the
		// pool.
		yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
		_target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(_url);
	}
	
	/// <summary>
	/// Target of the timed Invoke in SetShowBatterCard.
	/// </summary>
	private void Invoke_CardEffOff()
	{
		m_CardEff.SetActive(false);
	}
}
