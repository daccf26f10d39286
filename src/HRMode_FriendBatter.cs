/*
 * Runs the friend-batter popup: it counts the friends already used, lists all friends two to a row
 * in a reusable scroll panel, loads their photos and writes the help-reward text. InitFriend_new
 * is the entry point and hides the loading indicator when it is done. The shared friend list in
 * Net_Data is sorted in place by total, so the indexes later passed to SelectFriendBat follow that
 * sorted order.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using Data_Base;
using Network_Web;
using Network;
using Util;

public class HRMode_FriendBatter : MonoBehaviour 
{
	public GameObject				m_FriendBatterPop;
	public GameObject				m_FriendBatPop_None;
	public UILabel					m_FriendUseCount;
	public UIDraggablePanel2		m_ScrollFriend;
	// The URL each row's picture was last given, so a download that ends after its row was
	// reused for another friend is not drawn on it.
	private Dictionary<UITexture, string> m_PhotoURL = new Dictionary<UITexture, string>();

	private int						m_nUseFriend;
	private bool					m_bInitFriendList;
	HomerunFriend[] Gameobjectitem = new HomerunFriend[5];

	// Use this for initialization
	void Start () 
	{
		m_nUseFriend = 0;
		m_bInitFriendList = false;

		Util.Utility.GetInstance().SetLabel( gameObject, "HomerunPage_label22", "HomerunPage_label22", null);
		Util.Utility.GetInstance().SetLabel( gameObject, "HomerunPage_label23", "HomerunPage_label23", null);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Used friend indexes arrive as a comma-separated string, and each entry must parse as an
	/// integer. Entries of -1 do not count, so "3,-1,7" adds 2. The count is not reset here.
	/// </summary>
	public void InitFriend_new()
	{
		char[] szSpace = { ',' };
		string[] strUseFrindIndex = Net_Data.GetInstance ().m_stHomerunGameInfo.friend.Split (szSpace);
		for (int i = 0; i < strUseFrindIndex.Length; ++i) 
		{
			int nIndex = System.Int32.Parse( strUseFrindIndex[i] ); 
			if (nIndex != -1)
				++m_nUseFriend;
		}
		   
		InitFriendScroll();
		
		InitPopup();
		
		Indicator.GetInstance().Disabled();
	}
	
	void InitFriendScroll()
	{
		HomerunFriend script;
        int nTempIndex = 0;
        int nIdx = 0;
		// Rows hold two friends each, rounded up. For example, 5 friends give 2 rows plus 1 for
		// the odd friend, so 3.
		int nScrollCount = Net_Data.GetInstance().m_stHomerunFriend.Count / 2;

		if (Net_Data.GetInstance().m_stHomerunFriend.Count % 2 == 1)
			nScrollCount++;
		
		Net_Data.GetInstance().m_stHomerunFriend.Sort(sortTotal2);
		// The label's current text serves as the format string, and the used-friend count fills
		// its placeholder.
		m_FriendUseCount.text = string.Format( m_FriendUseCount.text, m_nUseFriend );
		
		if( m_ScrollFriend.TemplatePrefab == null )
			m_ScrollFriend.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject ("m_popup/HomerunFriend");

		// The callback runs whenever the panel binds a row item to a row index. Row n shows
		// friends 2n and 2n+1, and FriendURL skips the second friend on the last row of an
		// odd-sized list.
		m_ScrollFriend.Init( nScrollCount,
		   (item, index) => {
				var render = item.Target;
				render.transform.name = string.Format("clip_{0:D4}", index);
				render.transform.localScale = Vector3.one;
			    render.transform.localPosition = new Vector3(5, 0, -440);
			    nIdx = index * 2;
				
				script = render.GetComponent<HomerunFriend>();
				script.SetFriend( nIdx );
				script.SetFriend( nIdx+1 );

				FriendURL( nIdx, script.m_pPicture[0] );
				FriendURL( nIdx+1, script.m_pPicture[1] );

				// The five most recently bound rows are kept in a ring so ClearSelect can reach
				// them. The sixth row overwrites the first.
				Gameobjectitem[nTempIndex] = script;
				Gameobjectitem[nTempIndex].ClearSelect();
				++nTempIndex;
			   
				if( nTempIndex >= 5 )
					 nTempIndex = 0;
		   }, 1f );

		// With fewer than three rows, the panel does not scroll.
		if( nScrollCount < 3)
			m_ScrollFriend.enabled = false;

		m_bInitFriendList = true;
	}
	
	public void InitPopup()
	{
		// If more than two friends have already been used, only an info popup is shown, and the
		// labels and the empty-list cover are left untouched.
		if(Net_Data.GetInstance().m_stHomerunFriendUse != null && Net_Data.GetInstance().m_stHomerunFriendUse.Length > 2)
		{
			string strText = BpTextResourceManager.GetInstance().GetStringWithKey( "HomerunPage_text7" );
			Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE,EnumList.eP_F_SUB.NONE,EnumList.eP_F_ICON.NONO,string.Empty, strText, null, -1, 3350, -500, null);
			return;
		}
		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

		string strRewardCount = string.Empty;
		// A value of -1 means there is no help reward. Any reward type other than the four below
		// leaves the reward text empty.
		if( Net_Data.GetInstance().m_nHR_Help_Reward_Type == -1)
		{
			m_FriendUseCount.text = string.Format( BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text28"), Net_Data.GetInstance().m_stHomerunFriendUse.Length );	
		}
		else
		{
			switch( Net_Data.GetInstance().m_nHR_Help_Reward_Type )
			{
				#region Case
				case CM_ItemInven.HOE:
					strRewardCount = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text5", Net_Data.GetInstance().m_nHR_Help_Reward_Cnt );
					break;
				case CM_ItemInven.ENERGY:
					strRewardCount = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text6", Net_Data.GetInstance().m_nHR_Help_Reward_Cnt );
					break;
				case CM_ItemInven.MYSTONE:
					strRewardCount = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text7", Net_Data.GetInstance().m_nHR_Help_Reward_Cnt );
					break;
				case CM_ItemInven.BOOSTER:
					strRewardCount = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text8", Net_Data.GetInstance().m_nHR_Help_Reward_Cnt );
					break;
				#endregion
			}
			
			m_FriendUseCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text100", strRewardCount, Net_Data.GetInstance().m_stHomerunFriendUse.Length );
		}

		if( Net_Data.GetInstance().m_stHomerunFriend.Count > 0 )
			m_FriendBatPop_None.SetActive(false);
		else
			m_FriendBatPop_None.SetActive(true);
	}
	
	/// <summary>
	/// Returns without change for an index past the list. Otherwise it records which URL this
	/// picture now belongs to before loading, so an older download for the same texture is dropped
	/// when it ends.
	/// </summary>
	private void FriendURL( int nIndex, UITexture pPicture )
	{
		if( nIndex >= Net_Data.GetInstance().m_stHomerunFriend.Count )
			return;
		
		string friend_url = Net_Data.GetInstance().m_stHomerunFriend[nIndex].strURL;
		
		if( pPicture != null )
		{
			m_PhotoURL[pPicture] = friend_url;
			pPicture.mainTexture = PicturePool.GetInstance ().GetRoadTexture ( friend_url );
			if ( pPicture.mainTexture == null )
			{
				pPicture.mainTexture = PicturePool.GetInstance ().GetEmptyTexture ();
				StartCoroutine (DownloadKakaoImage ( friend_url, pPicture ));
			}
		}
	}

	/// <summary>
	/// Orders friends by fTotal from highest to lowest, and equal totals compare as 0.
	/// </summary>
	public int sortTotal2(Net_Data.stHOMERUN_FRIEND st1, Net_Data.stHOMERUN_FRIEND st2)
	{
		if( st1.fTotal > st2.fTotal )		
			return -1;
		else if( st1.fTotal < st2.fTotal )		
			return 1;
		
		return 0;
	}
	
	private IEnumerator DownloadKakaoImage( string _url, UITexture _target)
	{	
		yield return StartCoroutine( PicturePool.GetInstance().load( _url ) );
		// A row item that was reused for another friend during the download has a different URL
		// stored, so the old picture is not put on it.
		if( m_PhotoURL[_target] == _url )
			_target.mainTexture = PicturePool.GetInstance().GetRoadNEmptyTexture( _url );
	}

	public void ClearSelect()
	{
		for (int i = 0; i < Gameobjectitem.Length; i++) {
						
			if (Gameobjectitem [i] != null) 
			{
				Gameobjectitem [i].ClearSelect ();
			}
		}
	}
	
	/// <summary>
	/// The friend's level is written through G_SetInt into the batter that PlayerData returns for
	/// the friend's player index, and then the detail request is sent.
	/// </summary>
	public BatterInfo SelectFriendBat(int _index)
	{
		Director.MenuDirector.GetInstance().m_nBatNum = Net_Data.GetInstance().m_stHomerunFriend[_index].nUserIndex;
		BatterInfo batterinfo = PlayerData.GetInstance().GetBatterByIndex(Net_Data.GetInstance().m_stHomerunFriend[_index].nPlayerIndex);
		Utility.G_SetInt(batterinfo.g_level, Net_Data.GetInstance().m_stHomerunFriend[_index].nPlayerLevel);

		Director.MenuDirector.GetInstance().m_strBatInfo = string.Format("{0}",batterinfo.Index,batterinfo.grade,Utility.G_GetInt(batterinfo.g_level));

		Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_FRIENDBATTERDETAILINFO );
		
		return batterinfo;
	}

	public void		CallBackChangeFriendBatClose()
	{
		m_FriendBatterPop.gameObject.SetActive (false);

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
	}
}
