/*
 * Shows two friend batter cards side by side for homerun mode, fills them from the
 * m_stHomerunFriend list in Net_Data, and handles taps that pick a friend's bat. SetFriend fills
 * one slot (index parity: even to 0, odd to 1) by calling SetFriendType, SetFriendCard and
 * SetFriendInfo. Update ticks each slot's lock countdown once per second. Whether taps and stat
 * comparisons go to HomerunBattleModePage or HomerunPage depends on MenuDirector's
 * m_nModeSelectPage and whether that page instance exists. m_nSelect remembers the last tapped
 * index, so a second tap on the same card confirms it.
 */
using UnityEngine;
using System.Collections;

using Util;
using Data_Base;
using Network_Web;
using Director;

public class HomerunFriend : MonoBehaviour
{
	/// <summary>
	/// Card object drawn into each slot; the first draw passes null, later draws pass the stored
	/// object back in and keep whatever DrawBatterCard returns.
	/// </summary>
	private GameObject[]	m_pCard = new GameObject[2];
	
	public GameObject[]		m_pFriendBox;
	public GameObject[]		m_pLock;
	public UITexture[]		m_pLockCover;
	public UILabel[]		m_pTime;
	public UISprite[]		m_pBG;
	public GameObject[]		m_pCardBG;
	public UILabel[]		m_pPow;
	public UILabel[]		m_pCon;
	public UILabel[]		m_pPowAdd;
	public UILabel[]		m_pConAdd;
	public UILabel[]		m_pNickName;
	public UILabel[]		m_pLastTime;
	public UITexture[]		m_pPicture;
	
	public UISprite[]		m_pCover;
	
	/// <summary>
	/// Remaining lock seconds per slot, set from the friend's nUseTime in SetFriendType and counted
	/// down in Update.
	/// </summary>
	private int[] nTime = new int[2];
	/// <summary>
	/// Time.time at which each slot's next one-second tick is due; SetFriendType sets it to 0 so
	/// the first tick comes on the next frame.
	/// </summary>
	private float[] m_fNextTime = new float[2];
	/// <summary>
	/// 86400 seconds, the denominator of the lock cover fill, so 43200 seconds left shows a
	/// half-filled cover.
	/// </summary>
	private int nTotalTime = 3600*24;
	public int m_nSelect = 0;
	
	// Use this for initialization
	void Start () {
		// -1 means no friend card is selected yet.
		m_nSelect = -1;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Ticks only while time remains and a second has passed. For example, 3725 becomes 3724
		// and shows 01:02:04 (3724/3600=1, 3724/60%60=2, 3724%60=4).
		if( nTime[0] > 0 && Time.time > m_fNextTime[0] )
		{
			m_fNextTime[0] = Time.time + 1.0f;
			--nTime[0];
			
			m_pTime[0].text = string.Format("{0:D2}:{1:D2}:{2:D2}",nTime[0]/3600,nTime[0]/60%60,nTime[0]%60);
			m_pLockCover[0].fillAmount = nTime[0]/(float)nTotalTime;
		}
		if( nTime[1] > 0 && Time.time > m_fNextTime[1] )
		{
			m_fNextTime[1] = Time.time + 1.0f;
			--nTime[1];
			
			m_pTime[1].text = string.Format("{0:D2}:{1:D2}:{2:D2}",nTime[1]/3600,nTime[1]/60%60,nTime[1]%60);
			m_pLockCover[1].fillAmount = nTime[1]/(float)nTotalTime;
		}
	}
	
	/// <summary>
	/// Resets every cover to the unselected sprite and hides it; m_nSelect is left as it is.
	/// </summary>
	public void ClearSelect()
	{
		int i = 0;
		for( i = 0 ; i < m_pCover.Length ; ++i )
		{
			m_pCover[i].spriteName = "common_card_select_1";
			m_pCover[i].alpha = 0.0f;
		}
	}
	
    /// <summary>
    /// A missing entry at nIndex hides only box 1, whatever nIndex is. Otherwise both boxes are
    /// shown and the slot given by nIndex%2 is filled.
    /// </summary>
    public void SetFriend(int nIndex)
    {
        if( Net_Data.GetInstance().m_stHomerunFriend.Count <= nIndex )
        {
            m_pFriendBox[1].SetActive(false);
            return;
        }

        m_pFriendBox[0].SetActive(true);
        m_pFriendBox[1].SetActive(true);

        SetFriendType(nIndex);							//카드 타입
        SetFriendCard(nIndex);							//선수 정보.
        SetFriendInfo(nIndex);							//유저 정보.
    }
	
	/// <summary>
	/// The rank comes from the four characters after position 5 in the button name (int.Parse
	/// throws if they are not digits). The slot comes from which half of the screen the first touch
	/// is on. For example, rank 3 tapped on the right half gives i = 3*2+1 = 7.
	/// </summary>
	public void CallBackFriendBtn(GameObject obj)
	{
		float x = 0.0f;
		x = Input.GetTouch(0).position.x;

		int nRank = int.Parse(obj.name.Substring(5, 4));
		int nSlot = Screen.width/2 > x ? 0 : 1;
		int i = nRank * 2 + nSlot;

		//잠겼으면 버튼 동작되지 않도록 리턴
		if( m_pLock[nSlot].activeSelf == true ) return;
		
        // The owning page clears its selection before this card's cover is set, using the same
        // page test as SetFriendCard.
        if( MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance() )
        {
            HomerunBattleModePage.GetInstance().ClearSelect();
        }
        else
        {
            HomerunPage.GetInstance().ClearSelect();
        }

		
		
		// A repeat tap on the selected index confirms it: the cover switches to the second sprite
		// and the page selects bat i. A tap on a hidden cover shows it and plays a sound. A tap on
		// a confirmed cover hides it. Every branch ends with m_nSelect set to i.
		if( m_nSelect == i )
		{
			m_pCover[nSlot].alpha = 1.0f;
			m_pCover[nSlot].spriteName = "common_card_select_2";
            
            if (MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance())
            {
                HomerunBattleModePage.GetInstance().SelectFriendBat(i);
            }
            else
            {
                HomerunPage.GetInstance().SelectFriendBat(i);
            }
        }		
		else if( m_pCover[nSlot].alpha == 0.0f )
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
			m_pCover[nSlot].alpha = 1.0f;

		}
		else if( m_pCover[nSlot].spriteName == "common_card_select_2" )
		{
			m_pCover[nSlot].alpha = 0.0f;
			m_pCover[nSlot].spriteName = "common_card_select_1";
			m_nSelect = -1;
		}
		m_nSelect = i;
	}
	
	void SetFriendType(int nIndex)
	{
		// Even indices draw in slot 0, odd ones in slot 1.
		int nSlot = nIndex%2 == 0 ? 0 : 1;
		
        // Only the "kr" locale with nType 0 gets the friend background; every other case uses the
        // other background.
        if (Game_Setting.Get_Local().Equals("kr") == true)
        {
            if (Net_Data.GetInstance().m_stHomerunFriend[nIndex].nType == 0)
            {
                m_pBG[nSlot].spriteName = "common2_bgbg_friend";
            }
            else
            {
                m_pBG[nSlot].spriteName = "common2_bgbg_another";
            }
        }
        else
        {
            m_pBG[nSlot].spriteName = "common2_bgbg_another";
        }
		
		// The lock overlay shows while bUse is true, and taps on that slot are ignored.
		m_pLock[nSlot].SetActive( Net_Data.GetInstance().m_stHomerunFriend[nIndex].bUse );
		// nUseTime is in minutes, so 90 becomes 5400 seconds and shows 01:30:00. When it is zero,
		// nTime keeps the slot's earlier value.
		if( Net_Data.GetInstance().m_stHomerunFriend[nIndex].nUseTime > 0 )
		{
			m_fNextTime[nSlot] = 0;
			nTime[nSlot] = Net_Data.GetInstance().m_stHomerunFriend[nIndex].nUseTime*60;
			m_pTime[nSlot].text = string.Format("{0:D2}:{1:D2}:{2:D2}",nTime[nSlot]/3600,nTime[nSlot]/60%60,nTime[nSlot]%60);
		}
	}
	
	void SetFriendCard(int nIndex)
	{
		int nSlot = nIndex%2 == 0 ? 0 : 1;
		// The friend's level is written into the BatterInfo before the card is drawn and its
		// homerun values are read.
		BatterInfo bat = PlayerData.GetInstance().GetBatterByIndex(Net_Data.GetInstance().m_stHomerunFriend[nIndex].nPlayerIndex);
		Utility.G_SetInt(bat.g_level, Net_Data.GetInstance().m_stHomerunFriend[nIndex].nPlayerLevel);
		
		if( m_pCard[nSlot] == null)
		{
			m_pCard[nSlot] = DrawPlayerCard.GetInstance().DrawBatterCard(
			    bat,
			    m_pCardBG[nSlot].transform,
			    null,
			    0,
			    true,
			    false,
			    -1,
			    false ,
			    true);
		}
		else
		{
			m_pCard[nSlot] = DrawPlayerCard.GetInstance().DrawBatterCard(
			    bat,
			    m_pCardBG[nSlot].transform,
			    m_pCard[nSlot],
			    0,
			    true,
			    false,
			    -1,
			    false ,
			    true);
		}
		
		// 파워
		m_pPow[nSlot].text = bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER).ToString();
		m_pCon[nSlot].text = bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT).ToString();

        // Compares against the battle page when mode select is active and that page exists,
        // otherwise against HomerunPage.
        if (MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance())
        {
            SetHBMode_PowCon_Text(bat, nSlot); // 비교 대상으로 Power, Contect 값 비교 하여 더 높으면 Green, 낮으면 Red
        }
        else
        {
            SetHomerunPage_PowCon_Text(bat, nSlot);
        }
	}

	void SetFriendInfo(int nIndex)
	{
		int nSlot = nIndex%2 == 0 ? 0 : 1;
		m_pNickName[nSlot].text = Net_Data.GetInstance().m_stHomerunFriend[nIndex].strGameName;
		
		// 마지막 로그인.
		if( Net_Data.GetInstance().m_stHomerunFriend[nIndex].nTime > 24 )
			m_pLastTime[nSlot].text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunFriend_text0", new object[]{Net_Data.GetInstance().m_stHomerunFriend[nIndex].nTime/24, Net_Data.GetInstance().m_stHomerunFriend[nIndex].nTime%24});
		else
			m_pLastTime[nSlot].text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunFriend_text1", new object[]{Net_Data.GetInstance().m_stHomerunFriend[nIndex].nTime});
	}
	
	/// <summary>
	/// Waits for PicturePool to finish loading the URL, then assigns the pooled texture to the
	/// target.
	/// </summary>
	IEnumerator DownloadKakaoImage( string _url, UITexture _target )
	{
		yield return StartCoroutine( PicturePool.GetInstance().load(_url) );
		
		_target.mainTexture = PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
	}

    /// <summary>
    /// Shows the friend's homerun value minus the player's own bat value for power and contact. For
    /// example, own 50 against friend 58 shows green "(+8)", and own 60 against 58 shows red
    /// "(-2)". An equal value shows "0" and keeps the label's previous color.
    /// </summary>
    void SetHBMode_PowCon_Text(BatterInfo bat, int nSlot)
    {
        /// 파워
        if(HomerunBattleModePage.GetInstance().GetMyBat_Pow() < bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER))
        {
            m_pPowAdd[nSlot].color = Color.green;
            m_pPowAdd[nSlot].text = "(+" + (bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER) - HomerunBattleModePage.GetInstance().GetMyBat_Pow()) + ")";
        }
        else if(HomerunBattleModePage.GetInstance().GetMyBat_Pow() > bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER))
        {
            m_pPowAdd[nSlot].color = Color.red;
            m_pPowAdd[nSlot].text = "(-" + (HomerunBattleModePage.GetInstance().GetMyBat_Pow() - bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER)) + ")";
        }
        else
        {
            m_pPowAdd[nSlot].text = "0";
        }

        // 컨택트
        if(HomerunBattleModePage.GetInstance().GetMyBat_Con() < bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT))
        {
            m_pConAdd[nSlot].color = Color.green;
            m_pConAdd[nSlot].text = "(+" + (bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT) - HomerunBattleModePage.GetInstance().GetMyBat_Con()) + ")";
        }
        else if(HomerunBattleModePage.GetInstance().GetMyBat_Con() > bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT))
        {
            m_pConAdd[nSlot].color = Color.red;
            m_pConAdd[nSlot].text = "(-" + (HomerunBattleModePage.GetInstance().GetMyBat_Con() - bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT)) + ")";
        }
        else
        {
            m_pConAdd[nSlot].text = "0";
        }
    }

    /// <summary>
    /// Same comparison as SetHBMode_PowCon_Text, but against the bat values from HomerunPage.
    /// </summary>
    void SetHomerunPage_PowCon_Text(BatterInfo bat, int nSlot)
    {
        /// 파워
        if(HomerunPage.GetInstance().GetMyBat_Pow() < bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER))
        {
            m_pPowAdd[nSlot].color = Color.green;
            m_pPowAdd[nSlot].text = "(+" + (bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER) - HomerunPage.GetInstance().GetMyBat_Pow()) + ")";
        }
        else if(HomerunPage.GetInstance().GetMyBat_Pow() > bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER))
        {
            m_pPowAdd[nSlot].color = Color.red;
            m_pPowAdd[nSlot].text = "(-" + (HomerunPage.GetInstance().GetMyBat_Pow() - bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER)) + ")";
        }
        else
        {
            m_pPowAdd[nSlot].text = "0";
        }

        // 컨택트
        if(HomerunPage.GetInstance().GetMyBat_Con() < bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT))
        {
            m_pConAdd[nSlot].color = Color.green;
            m_pConAdd[nSlot].text = "(+" + (bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT) - HomerunPage.GetInstance().GetMyBat_Con()) + ")";
        }
        else if(HomerunPage.GetInstance().GetMyBat_Con() > bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT))
        {
            m_pConAdd[nSlot].color = Color.red;
            m_pConAdd[nSlot].text = "(-" + (HomerunPage.GetInstance().GetMyBat_Con() - bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT)) + ")";
        }
        else
        {
            m_pConAdd[nSlot].text = "0";
        }
    }
}
