/*
 * Drives one player's slot on the season mode screen: name, team power, record, honor grade,
 * profile picture, item icons, ready sprite, win-streak badge, set-deck boxes, the home/away
 * marker and the shown pitcher card. It also creates or borrows a menu batter and pitcher model,
 * keeps them in m_BatterChar and m_PitcherChar, and lets callers toggle, animate and restyle them.
 * Methods that use the models directly, such as Set_CharacterHomeAway and
 * ReflashCharacter_SeasonOnItem, need both models set first through the Set...Character calls.
 * Start hides the win-streak badge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Util;
using Data_Base;

public class SeasonModePlayer : MonoBehaviour
{
    // Object Reference.
    public GameObject m_CardSlot;
    
    public UILabel m_PlayerName;
    public UILabel m_TeamPower;
    public UILabel m_WinLose;
	public UISprite m_HonorGradeIcon;
	public UILabel m_HonorGradeLabel;

    public UITexture m_PlayerPicture;

    public GameObject m_CardEff;

    public UISprite[] m_Item;
    public GameObject[] m_EffItem;

    public UISprite m_ready_img;

    public enum MODE_READYSTATE
    {
        STANDBY = 0,
        STANDBY_OK
    }

	//연승
	public GameObject m_Cwin_Obj;

	public UISprite[] m_SetDeck;

	public UISprite m_HomeAway;
	/// <summary>
	/// Indexed by Set_HomeAway, with 1 for home and 0 for away.
	/// </summary>
	private string[] strHomeAway = new string[] { "etc_away", "etc_home"};

    // Local Variable.
    private MenuBatter m_BatterChar;
    private MenuPitcher m_PitcherChar;

    /// <summary>
    /// Card object from the last DrawPitcherCard call; it is handed back on the next call so the
    /// draw gets the existing card instead of null.
    /// </summary>
    private GameObject m_ShowPit;

    void Start()
    {
		Set_CwinPoint(0);
    }

    void Update()
    {

    }

    // 투수카드를 셋팅한다.
    public void SetShowPitcherCard(PitcherInfo Pitcher, SB_MODE_PLAYER_ eMyCharacter)
    {
        if (m_ShowPit == null)
            m_ShowPit = DrawPlayerCard.GetInstance().DrawPitcherCard(Pitcher, m_CardSlot.transform, null);
        else
            m_ShowPit = DrawPlayerCard.GetInstance().DrawPitcherCard(Pitcher, m_CardSlot.transform, m_ShowPit);

        // Only the local player's pitcher is recorded in MenuDirector.
        if (eMyCharacter == SB_MODE_PLAYER_.ME)
            Director.MenuDirector.GetInstance().m_nSeasonPlayer = Pitcher;

        m_CardEff.SetActive(true);
        // Invoke finds the method by its name string, so renaming Invoke_CardEffOff would stop the
        // effect from being switched off after 1.7 seconds.
        Invoke("Invoke_CardEffOff", 1.7f);

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF108);
    }

    // 텍스트 정보를 셋팅한다.
    public void SetPlayerInfo(string PlayerName, string TeamPow, string WinLose)
    {
        m_PlayerName.text = PlayerName;
        m_TeamPower.text = TeamPow;
        m_WinLose.text = WinLose;
    }

	// 탭했을때 나오는 플레이어 레벨(승급)
	public void SetPlayerHonorInfo(int nLevel)
	{
		// Sprite numbers start at 01: level 0 gives HonorGrade_01 and level 9 gives HonorGrade_10,
		// while the label uses the level itself as its index.
		m_HonorGradeIcon.spriteName = string.Format("HonorGrade_{0:00}", (nLevel + 1));
		m_HonorGradeLabel.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("usergrade_text1", nLevel);
	}

	//순위 포인트 변경 
    public void SetPlayerRankScore(string WinLose)
    {
        m_WinLose.text = WinLose;
    }

    // 텍스쳐 셋팅.
    public void SetPlayerPicture(string strURL)
    {
        // Uses the cached texture if there is one; otherwise it shows the empty texture and starts
        // a coroutine that swaps the picture in once loading is done.
        this.m_PlayerPicture.mainTexture = PicturePool.GetInstance().GetRoadTexture(strURL);

        if (this.m_PlayerPicture.mainTexture == null)
        {
            this.m_PlayerPicture.mainTexture = PicturePool.GetInstance().GetEmptyTexture();
            StartCoroutine(DownloadKakaoImage(strURL, m_PlayerPicture));
        }
    }

    // 아이템을 셋팅한다.
    public void SetItemInfo(bool[] bItems, SB_MODE_PLAYER_ ePlayer)
    {
        // bItems must be at least as long as m_Item; slot 1 is never touched here.
        for (var i = 0; i < m_Item.Length; i++)
		{
			if (i == 1)
				continue;

            SetItemInfoPiece(i, bItems[i], ePlayer);
		}
   }

    // 개별 아이템 셋팅.
    public void SetItemInfoPiece(int nIndex, bool bItem, SB_MODE_PLAYER_ ePlayer)
    {
        // Sounds play only for ME and ENUMY1; for any other player the icon changes silently.
        if (bItem)
        {
            m_Item[nIndex].GrayScale(false);
            m_EffItem[nIndex].SetActive(true);

            if (ePlayer == SB_MODE_PLAYER_.ME)
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF07);
            if (ePlayer == SB_MODE_PLAYER_.ENUMY1)
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_17);
        }
        else
        {
            m_Item[nIndex].GrayScale(true);
            m_EffItem[nIndex].SetActive(false);

            if (ePlayer == SB_MODE_PLAYER_.ME)
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
            if (ePlayer == SB_MODE_PLAYER_.ENUMY1)
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
        }
    }

    // 메뉴 - 타자 생성 및 셋팅.
    public void SetMenuBatterCharacter(Vector3 vPos, Vector3 vRot, Vector3 vScale)
    {
        // Created only once; later calls leave the existing model where it is and ignore the new
        // transform.
        if (m_BatterChar == null)
        {
            GameObject goChar = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Batterlow"));

            goChar.transform.parent = transform;
            goChar.transform.localPosition = vPos;
            goChar.transform.localRotation = Quaternion.Euler(vRot);
            goChar.transform.localScale = vScale;

            m_BatterChar = goChar.GetComponent<MenuBatter>();
        }
    }

    // 메뉴 - 투수 생성 및 셋팅.
    public void SetMenuPitcherCharacter(Vector3 vPos, Vector3 vRot, Vector3 vScale)
    {
        if (m_PitcherChar == null)
        {
            GameObject goChar = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/Menu_Pitcherlow"));

            goChar.transform.parent = transform;

            goChar.transform.localPosition = vPos;
            goChar.transform.localRotation = Quaternion.Euler(vRot);
            goChar.transform.localScale = vScale;
            m_PitcherChar = goChar.GetComponent<MenuPitcher>();
        }
    }

    public void SetMiddleBatterCharacter(SB_MODE_PLAYER_ ePlayer, Vector3 vPos)
    {
        // Borrows the model MainMenu keeps for this player index instead of instantiating one,
        // and, like the menu version, only when none is set yet.
        if (m_BatterChar == null)
        {
            m_BatterChar = MainMenu.GetInstance().GetMiddleBatter((int)ePlayer);
            m_BatterChar.gameObject.SetActive(true);
            // Equipment always comes from entry 3 of the local player's league team, whatever
            // ePlayer is.
            m_BatterChar.SetEquipModel(PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[3]);			// Equip.
            m_BatterChar.transform.localPosition = vPos;
        }
    }

    public void SetMiddlePitcherCharacter(SB_MODE_PLAYER_ ePlayer, Vector3 vPos)
    {
        if (m_PitcherChar == null)
        {
            m_PitcherChar = MainMenu.GetInstance().GetMiddlePitcher((int)ePlayer);
            m_PitcherChar.gameObject.SetActive(true);
            m_PitcherChar.transform.localPosition = vPos;
        }
    }

    public void SetMenuCharacterActiveAll(bool bActive)
    {
        // Uses Unity's object bool check, so destroyed models are skipped as well as unset ones.
        if (m_BatterChar)
        {
            m_BatterChar.gameObject.SetActive(bActive);
        }
        if (m_PitcherChar)
        {
            m_PitcherChar.gameObject.SetActive(bActive);
        }
    }

    public void SetMenuBatterActive(bool bActive)
    {
        if (m_BatterChar)
        {
            m_BatterChar.gameObject.SetActive(bActive);
        }
    }

    public void SetMenuCharacterAnimation(string strAni)
    {
        // The clip name gets a per-model prefix, so strAni X plays Batter_X and Pitcher_X;
        // inactive or missing models are skipped.
        if (m_BatterChar && m_BatterChar.gameObject.activeSelf)
        {
            string strNewAni = "Batter_" + strAni;

            Animator animator = m_BatterChar.GetComponent<Animator>();
            if (animator != null)
            {
                animator.Play(strNewAni);
            }
        }

        if (m_PitcherChar && m_PitcherChar.gameObject.activeSelf)
        {
            string strNewAni = "Pitcher_" + strAni;

            Animator animator = m_PitcherChar.GetComponent<Animator>();
            if (animator != null)
            {
                animator.Play(strNewAni);
            }
        }
    }

    public void SetMenuPitcherActive(bool bActive)
    {
        if (m_PitcherChar)
        {
            m_PitcherChar.gameObject.SetActive(bActive);
        }
    }

    // ready 상태변경
    public void SetSpriteReadyState(MODE_READYSTATE eState)
    {
        switch (eState)
        {
            case MODE_READYSTATE.STANDBY:
                m_ready_img.spriteName = "common2_ready_txt_1";
                break;
            case MODE_READYSTATE.STANDBY_OK:
                m_ready_img.spriteName = "common2_ready_txt_2";
                break;
        }
    }

	// 연승 Object 간격,. 표시.
	public void Set_CwinPoint(int _cwinpoint)
	{
		// The streak shows only from 2 upward; 0 or 1 hides the sprite through alpha and clears
		// the label.
		if(_cwinpoint > 1)
		{
			m_Cwin_Obj.GetComponentInChildren<UISprite>().alpha = 1.0f;
			m_Cwin_Obj.GetComponentInChildren<UILabel>().text = string.Format("{0}", _cwinpoint);
		}
		else
		{
			m_Cwin_Obj.GetComponentInChildren<UISprite>().alpha = 0.0f;
			m_Cwin_Obj.GetComponentInChildren<UILabel>().text = string.Empty;
		}
	}

	public void Set_SetdeckData(setDeckInfo[] Data)
	{
		// Needs at least two entries in both Data and m_SetDeck, and uses only the first team of
		// each entry.
		PlayerData.GetInstance().CreateSetDeckBox(m_SetDeck[0], Data[0].idx, Data[0].team[0], Data[0].year, 0);
		PlayerData.GetInstance().CreateSetDeckBox(m_SetDeck[1], Data[1].idx, Data[1].team[0], Data[1].year, 1);
	}

	public void Set_HomeAway(bool bHome)
	{
	   m_HomeAway.spriteName = strHomeAway[bHome? 1:0];
   }

	public void Set_CharacterHomeAway(SB_MODE_PLAYER_ ePlayer)
	{
		// Both models must exist before this call. The first flag is true for ENUMY1, and the
		// second is false for the batter and true for the pitcher.
		m_BatterChar.Change_BattleHomeAway( ePlayer == SB_MODE_PLAYER_.ENUMY1, false);
		m_PitcherChar.Change_BattleHomeAway( ePlayer == SB_MODE_PLAYER_.ENUMY1, true);
	}

	IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		// Waits for the pool to finish loading, then reads the texture back from the same cache.
		yield return StartCoroutine(PicturePool.GetInstance().load(_url));
		_target.mainTexture = PicturePool.GetInstance().GetRoadTexture(_url);
	}

	public void ReflashCharacter_SeasonOnItem(bool bEnumy = false)
	{
	    // Both models must already exist.
	    m_BatterChar.Change_Season(bEnumy);
		m_PitcherChar.Change_Season(bEnumy);
	}

    #region Invoke_Delegate
    void Invoke_CardEffOff()
    {
        m_CardEff.SetActive(false);
    }
    #endregion
}
