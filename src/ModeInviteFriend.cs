/*
 * Fills one scroll row of the friend-invite list, which shows two friends side by side: even
 * friend indices go to the left box (0) and odd ones to the right box (1). The owning popup calls
 * SetFriend once for each of the row's two indices, and each call sets that box's background, the
 * pitcher or batter card for the match mode, and the nickname with online state. Taps arrive at
 * CallBackFriendBtn, which turns the row and touch side into a flat friend index and passes it
 * back through the two delegates from SetSelectDelegate, so those must be set before any tap.
 */
using UnityEngine;
using System.Collections;
using Util;
using UIManager;
using static Network_Web.Net_FriendManagement;

public class ModeInviteFriend : MonoBehaviour
{
	public GameObject[] m_pFriendBox;
	public UISprite[] m_pBG;
	public GameObject[] m_pCardBG;
	public GameObject[] m_HRMode;
	public GameObject[] m_SBMode;
	public UILabel[] m_pPow;
	public UILabel[] m_pCon;		//홈런
	public UILabel[] m_pPowAdd;
	public UILabel[] m_pConAdd;
	public UILabel[] m_TeamPow;		//시즌
	public UILabel[] m_pNickName;
	public UILabel[] m_pLastTime;
	public UITexture[] m_pPicture;
	public UISprite[] m_pCover;
	public int m_nSelect;
	/// <summary>
	/// Card objects drawn into each box, kept so a later SetFriend redraws into the same object
	/// instead of asking the card drawer for a new one.
	/// </summary>
	GameObject[] m_pCard = new GameObject[2];
	public delegate void SelectDelegate(int nIndex, ModeInviteFriend Select);
	public delegate void PrevClearSelect(int nCurrent);
	SelectDelegate m_SelectDelegate;
	PrevClearSelect m_PreClear;

	void Start()
	{
		m_nSelect = -1;
		ClearSelect();
	}
	void Update()
	{

	}

	public void SetSelectDelegate(SelectDelegate Select, PrevClearSelect Pre)
	{
		m_SelectDelegate = Select;
		m_PreClear = Pre;
	}

	/// <summary>
	/// Hides every selection cover by setting its alpha to zero and resets m_nSelect to -1; the
	/// sprite name is also reset so each cover shows the same selection frame when it is next
	/// revealed.
	/// </summary>
	public void ClearSelect()
	{
		m_nSelect = -1;
		for (int i = 0; i < m_pCover.Length; ++i)
		{
			m_pCover[i].spriteName = "common_card_select_1";
			m_pCover[i].alpha = 0.0f;
		}
	}

	public void SetSelectAlpha(int nSelect)
	{
		// Maps a flat friend index onto this row's cover; with two covers, index 7 gives 7 % 2 =
		// 1, the right box.
		int nIndex = nSelect % m_pCover.Length;
		m_pCover[nIndex].alpha = 1.0f;
	}

	public void SetFriend(eINVITE_MODE_FR eMode, int nIndex)
	{
		// With the popup's row count of friend count / 2 rounded up, an out-of-range index is the
		// right half of an odd last row, so only box 1 is hidden: 5 friends give a last row of 4
		// and 5, where index 4 shows both boxes and index 5 hides box 1 again.
		if (ModeFriendListManager.GetInstance().GetFriendCount() <= nIndex)
		{
			m_pFriendBox[1].SetActive(false);
			return;
		}
		else
		{
			m_pFriendBox[0].SetActive(true);
			m_pFriendBox[1].SetActive(true);
		}

		// SetLeftRightBox must come after the boxes are switched on, because it copies each box's
		// activeSelf onto the mode panels.
		SetLeftRightBox(eMode);
		SetFriendType(nIndex);
		SetFriendCard(eMode, nIndex);
		SetFriendInfo(nIndex);
	}

	void SetFriendType(int nIndex)
	{
		// Only the Korean locale tells Kakao friends apart from others by background; every other
		// locale uses the plain background.
		int nBoxIndex = nIndex % 2 == 0 ? 0 : 1;
		if (Game_Setting.Get_Local().Equals("kr") == true)
		{
			if (ModeFriendListManager.GetInstance().GetSocialType(nIndex) == UserSocialType._Kakao)			//	카카오
				m_pBG[nBoxIndex].spriteName = "common2_bgbg_friend";
			else											//	페이스북
				m_pBG[nBoxIndex].spriteName = "common2_bgbg_another";
		}
		else
		{
			m_pBG[nBoxIndex].spriteName = "common2_bgbg_another";
		}
		
	}

	void SetFriendCard(eINVITE_MODE_FR eMode, int nIndex)
	{
		switch (eMode)
		{
			case eINVITE_MODE_FR._Season:		//	시즌  투수
				SetPitchInfo(nIndex);
				break;
			case eINVITE_MODE_FR._Homerun:		//	홈런    타자
				SetBatterInfo(nIndex);
				break;
		}
	}

	void SetFriendInfo(int nIndex)
	{
		int nBoxIndex = nIndex % 2 == 0 ? 0 : 1;
		
		m_pNickName[nBoxIndex].text = ModeFriendListManager.GetInstance().GetFriendData(nIndex).strUserName;		//	닉네임

		ST_FRIEND_DATA stFriendData = ModeFriendListManager.GetInstance().GetFriendData(nIndex);
		// Three states are shown: not invitable in red, online in magenta, or the time since the
		// friend's last login.
		if (stFriendData.stPvpInfo.bInviteFlag == false)
			m_pLastTime[nBoxIndex].text = "[ff0000]" + BpTextResourceManager.GetInstance().GetStringWithKey("HB_Mode_text5");		//초대 불가능. 
		else
		{
			if (stFriendData.stPvpInfo.bLogin)					//	접속중이라면 초대 가능.
			{
				m_pLastTime[nBoxIndex].text = "[ff00ff]" + BpTextResourceManager.GetInstance().GetStringWithKey("HB_Mode_text3");	//접속중
				stFriendData.nLastConnTime = 0;
			}
			else								//	아니면, 로그인 타임 디스플레이.
			{
				// Adds the seconds since game start to the stored offline seconds, then splits
				// them into whole days and leftover hours: Time.time 600 and nLastConnTime 90000
				// give 90600 seconds, 25 hours, so 1 day and 1 hour through HomerunFriend_text0.
				// Under one day only the hours go to HomerunFriend_text1.
				int nConnectTime = (int)Time.time + ModeFriendListManager.GetInstance().GetFriendData(nIndex).nLastConnTime;
				int nConnHour = nConnectTime / 3600;
				int nConnDay = nConnHour / 24;
				int nResultHour = nConnHour % 24;

				if (0 < nConnDay)
					m_pLastTime[nBoxIndex].text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunFriend_text0", nConnDay, nResultHour);
				else
					m_pLastTime[nBoxIndex].text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunFriend_text1", nResultHour);
			}
		}
	}

	//	친구 사진
	IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		// Waits until the picture pool has finished loading the URL, then takes the pool's texture
		// for that URL.
		yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
		_target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
	}

	void SetPitchInfo(int nIndex)
	{
		int nBoxIndex = nIndex % 2 == 0 ? 0 : 1;
		ST_PVP_INFO stPvp = ModeFriendListManager.GetInstance().GetFriendData(nIndex).stPvpInfo;
		Data_Base.PitcherInfo Pit = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(stPvp.pitcher1);
		Util.Utility.G_SetInt(Pit.g_level, stPvp.pitcherLv);


		// The first draw for a box creates a card under its card background; later draws pass the
		// cached card back in, and the returned object replaces the cache either way.
		if (null == m_pCard[nBoxIndex])
		{
			m_pCard[nBoxIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(Pit, m_pCardBG[nBoxIndex].transform, null, 0,
				true, false, -1, false, true);
		}
		else
		{
			m_pCard[nBoxIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(Pit, m_pCardBG[nBoxIndex].transform, m_pCard[nBoxIndex], 0,
				true, false, -1, false, true);
		}

		m_TeamPow[nBoxIndex].text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Popup_TeamInfo_label3") + " : " + stPvp.nTeamPow.ToString());
	}

	void SetBatterInfo(int nIndex)
	{
		int nBoxIndex = nIndex % 2 == 0 ? 0 : 1;
		ST_PVP_INFO stPvp = ModeFriendListManager.GetInstance().GetFriendData(nIndex).stPvpInfo;
		Data_Base.BatterInfo Bat = Data_Base.PlayerData.GetInstance().GetBatterByIndex(stPvp.batter4);
		Util.Utility.G_SetInt(Bat.g_level, stPvp.batterLv);

		if (null == m_pCard[nBoxIndex])
		{
			m_pCard[nBoxIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(Bat, m_pCardBG[nBoxIndex].transform, null, 0,
				true, false, -1, false, true);
		}
		else
		{
			m_pCard[nBoxIndex] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(Bat, m_pCardBG[nBoxIndex].transform, m_pCard[nBoxIndex], 0,
				true, false, -1, false, true);
		}

		m_pPow[nBoxIndex].text = Bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER).ToString();
		m_pCon[nBoxIndex].text = Bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT).ToString();
		// The gap to the player's own batter is shown only when the menu's mode-select page is
		// above zero and a homerun battle page exists, since the gaps are taken from that page's
		// own batter values.
		if ((Director.MenuDirector.GetInstance().m_nModeSelectPage > 0) && (null != HomerunBattleModePage.GetInstance()))
		{
			SetHBMode_PowCon_Text(Bat, nBoxIndex);
		}
	}

	void SetHBMode_PowCon_Text(Data_Base.BatterInfo bat, int nSlot)
	{
		// Each stat shows the friend's value minus the player's: green with a plus when the friend
		// is higher, red with a minus and the absolute gap when lower, "0" when equal. Own power
		// 50 against a friend's 62 shows green "(+12)"; against 40, red "(-10)". The equal case
		// keeps whatever colour the label had.
		if (HomerunBattleModePage.GetInstance().GetMyBat_Pow() < (float)bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER))
		{
			m_pPowAdd[nSlot].color = Color.green;
			m_pPowAdd[nSlot].text = string.Format("(+{0})", bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER) - HomerunBattleModePage.GetInstance().GetMyBat_Pow());
		}
		else if (HomerunBattleModePage.GetInstance().GetMyBat_Pow() > (float)bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER))
		{
			m_pPowAdd[nSlot].color = Color.red;
			m_pPowAdd[nSlot].text = string.Format("(-{0})", HomerunBattleModePage.GetInstance().GetMyBat_Pow() - bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER));
		}
		else
		{
			m_pPowAdd[nSlot].text = "0";
		}
		if (HomerunBattleModePage.GetInstance().GetMyBat_Con() < (float)bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT))
		{
			m_pConAdd[nSlot].color = Color.green;
			m_pConAdd[nSlot].text = string.Format("(+{0})", bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT) - HomerunBattleModePage.GetInstance().GetMyBat_Con());
		}
		else if (HomerunBattleModePage.GetInstance().GetMyBat_Con() > (float)bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT))
		{
			m_pConAdd[nSlot].color = Color.red;
			m_pConAdd[nSlot].text = string.Format("(-{0})", HomerunBattleModePage.GetInstance().GetMyBat_Con() - bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT));
		}
		else
		{
			m_pConAdd[nSlot].text = "0";
		}
	}

	/// <summary>
	/// Turns on only the current mode's panels, each following its box's active state, and hides
	/// the other mode's panels; m_SBMode and m_HRMode need at least as many entries as
	/// m_pFriendBox.
	/// </summary>
	void SetLeftRightBox(eINVITE_MODE_FR eMode)
	{
		switch (eMode)
		{
			case eINVITE_MODE_FR._Season:
				for (int i = 0; i < m_pFriendBox.Length; ++i)
				{
					m_SBMode[i].SetActive(m_pFriendBox[i].activeSelf);
					m_HRMode[i].SetActive(false);
				}
				break;

			case eINVITE_MODE_FR._Homerun:
				for (int i = 0; i < m_pFriendBox.Length; ++i)
				{
					m_SBMode[i].SetActive(false);
					m_HRMode[i].SetActive(m_pFriendBox[i].activeSelf);
				}
				break;
		}
	}

	public void CallBackFriendBtn(GameObject rowObject)
	{
		// The tapped side comes from the first touch's x position, the left half of the screen
		// being box 0, so this relies on a current touch.
		float fTouchPos = 0f;
		fTouchPos = Input.GetTouch(0).position.x;

		// The row number is read back from the row name the popup gives, "clip_" and four digits:
		// "clip_0003" gives 3.
		int nSelectIndex = int.Parse(rowObject.name.Substring(5, 4));

		//	Left, Right Index
		int nBoxIndex = Screen.width / 2 > fTouchPos ? 0 : 1;
		// Flat friend index: row 3 tapped on the right gives 3 * 2 + 1 = 7.
		int nSetIndex = (nSelectIndex * 2) + nBoxIndex;

		// The previous-selection clear runs first, so the popup can clear the earlier row's covers
		// before this cover is shown and the new index reported.
		m_PreClear(nSetIndex);
		if (m_pCover[nBoxIndex].alpha == 0.0f)
		{
			m_pCover[nBoxIndex].alpha = 1.0f;
		}
		m_nSelect = nSetIndex;
		// The popup's handler treats a second tap on the index it already holds as an invite
		// request.
		m_SelectDelegate(m_nSelect, this);

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
	}
}
