/*
 * Runs the popup for inviting a friend to a PvP match. InitFriend_new resets the selection, builds
 * a scroll whose rows each show two friends through ModeInviteFriend, and shows the empty-list
 * panel when there are no friends. Rows report taps back through SetSelectIndex and
 * PrevClearSelect, which keep m_nSelect as a flat friend index (row * 2 + side) or -1.
 * CallBackInviteFriend_Invite checks the selected friend and shows a confirmation, and
 * SendInviteFriend either sends a push request or opens a friend match and asks the server to
 * create a room.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UIManager;
using Util;
using static Network_Web.Net_FriendManagement;

public class Mode_InvitePopup : MonoBehaviour {

	public GameObject m_FriendInvitePop;
	public GameObject m_FriendInivatePop_None;
	public UIDraggablePanel2 m_ScrollFriend;
	// The URL each row's picture was last given, so a download that ends after its row was
	// reused for another friend is not drawn on it.
	private Dictionary<UITexture, string> m_PhotoURL = new Dictionary<UITexture, string>();
	public Transform m_PopupPanel;
	public GameObject m_btnInvite;


	/// <summary>
	/// -1 means no friend is selected; otherwise the flat index into the friend list.
	/// </summary>
	int m_nSelect				= -1;
	bool m_bInitFriendList;
	/// <summary>
	/// Row holding the current selection, whose covers are cleared when a different friend is
	/// picked.
	/// </summary>
	ModeInviteFriend m_PrevSelect;
	eINVITE_MODE_FR m_eMatchMode;
	

	// Use this for initialization
	void Start () {
		m_bInitFriendList = false;
		Util.Utility.GetInstance().SetLabel(this.gameObject, "HomerunPage_label22", "HB_Mode_text1");
		Util.Utility.GetInstance().SetLabel(this.gameObject, "2_title_sub", "pvp_text2");
		Util.Utility.GetInstance().SetLabel(this.gameObject, "InviteLabel_00", "HB_Mode_text2");
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void InitFriend_new(eINVITE_MODE_FR eMode)
	{
		m_nSelect = -1;
		m_eMatchMode = eMode;
		InitFriendScroll(eMode);
		InitPopup();
		Indicator.GetInstance().Disabled();
	}

	void InitFriendScroll(eINVITE_MODE_FR eMode)
	{
		int nIdx = 0;
		// Rows are the friend count halved and rounded up: 5 friends give 2 + 1 = 3 rows, the last
		// holding only index 4.
		int nMaxCount = ModeFriendListManager.GetInstance().GetFriendCount() / 2;
		if (ModeFriendListManager.GetInstance().GetFriendCount() % 2 == 1)
			nMaxCount++;

		//  프리팹 로드하기.
		if (null == m_ScrollFriend.TemplatePrefab)
			m_ScrollFriend.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/InviteFriendRes");

		m_ScrollFriend.Init(
			  nMaxCount
			, (item, index) =>
			{
				GameObject objTarget = item.Target;
				// This four-digit name is what ModeInviteFriend parses back into the row number on
				// a tap.
				objTarget.transform.name = string.Format("clip_{0:D4}", index);
				objTarget.transform.localScale = Vector3.one;
				objTarget.transform.localPosition = new Vector3(5f, 0.0f, -440.0f);

				// nIdx is shared by every call of this callback, so it is set from the row index
				// each time before use.
				nIdx = index * 2;

				ModeInviteFriend Script = objTarget.GetComponent<ModeInviteFriend>();
				Script.SetFriend(eMode, nIdx);
				Script.SetFriend(eMode, nIdx + 1);
				Script.SetSelectDelegate(new ModeInviteFriend.SelectDelegate(SetSelectIndex), new ModeInviteFriend.PrevClearSelect(PrevClearSelect));
				// Covers are cleared and then shown again only when this row holds the current
				// selection, so a redrawn row's highlight matches m_nSelect.
				Script.ClearSelect();

				if (-1 != m_nSelect)
				{
					if (m_nSelect == nIdx || m_nSelect == nIdx + 1)
					{
						Script.SetSelectAlpha(m_nSelect);
						m_PrevSelect = Script;
					}
				}

				// FriendURL skips an index past the list, so the empty right box of an odd last
				// row gets no picture.
				FriendURL(nIdx, Script.m_pPicture[0]);
				FriendURL(nIdx + 1, Script.m_pPicture[1]);
			},
			  1.0f
			);
		// With fewer than three rows the scroll is switched off.
		if (nMaxCount < 3)
			m_ScrollFriend.enabled = false;

		m_bInitFriendList = true;
	}

	public void InitPopup()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF16);

		if (ModeFriendListManager.GetInstance().GetFriendCount() > 0)
		{
			m_FriendInivatePop_None.SetActive(false);
		}
		else
		{
			m_FriendInivatePop_None.SetActive(true);
		}
	}

	void FriendURL(int nIndex, UITexture pPicture)
	{
		if (nIndex >= ModeFriendListManager.GetInstance().GetFriendCount())
			return;

		string strFriendURL = ModeFriendListManager.GetInstance().GetFriendData(nIndex).urlKakaoPhoto;
		if( null != pPicture )
		{
			// The URL is recorded before any download starts, so DownloadKakaoImage can tell later
			// whether the texture still belongs to this friend.
			m_PhotoURL[pPicture] = strFriendURL;
			pPicture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(strFriendURL);
			// A texture already in the pool is used at once; otherwise the empty texture is shown
			// while the picture downloads.
			if (null == pPicture.mainTexture)
			{
				pPicture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
				StartCoroutine(DownloadKakaoImage(strFriendURL, pPicture));
			}
		}
		
	}

	//	친구 사진
	IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
		if (m_PhotoURL[_target] == _url)
			_target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
	}


	void SetSelectIndex(int nIndex, ModeInviteFriend Select)
	{
		// A tap on the friend already selected counts as a request to invite them; any other index
		// becomes the new selection, and the invite button is grayed when that friend cannot be
		// invited.
		if (-1 != m_nSelect && m_nSelect == nIndex)
		{
			CallBackInviteFriend_Invite();
		}
		else if( -1 != nIndex )
		{
			m_nSelect = nIndex;
			m_PrevSelect = Select;

			ST_FRIEND_DATA stFriendData
				= ModeFriendListManager.GetInstance().GetFriendData(m_nSelect);

			if (stFriendData.stPvpInfo.bInviteFlag)
				InviteButtonGrayScale(false);
			else
				InviteButtonGrayScale(true);
		}
	}

	void PrevClearSelect(int nCurrent)
	{
		// Clears the earlier row only when a different friend is tapped; tapping the same friend
		// again leaves its cover shown.
		if (null != m_PrevSelect && m_nSelect != nCurrent)
		{
			m_PrevSelect.ClearSelect();
			m_PrevSelect = null;
		}
	}

	public void CallBackInviteFriend_Close()
	{
		m_FriendInvitePop.gameObject.SetActive(false);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
	}

	public void CallBackInviteFriend_Invite()
	{
		// With nothing selected a prompt popup is shown; a friend who cannot be invited is ignored
		// without a popup. An offline friend who allows push, or an online one, gets a
		// confirmation popup naming them; an offline friend without push gets an error popup
		// instead.
		if ( -1 != m_nSelect )
		{
			string strContext = string.Empty;
			ST_FRIEND_DATA stFriendData 
				= ModeFriendListManager.GetInstance().GetFriendData(m_nSelect);

			if (stFriendData.stPvpInfo.bInviteFlag == false)
				return;

			if (stFriendData.stPvpInfo.bLogin == false)				//접속 중이 아님.
			{
				if (stFriendData.bPush)								//푸시알림 허용.
				{
					strContext = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text52", ModeFriendListManager.GetInstance().GetUserNickName(m_nSelect));
				}
				else
				{	
					strContext = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_10");
					SetTextPopupBox(ePopup_TextUp._Ok, BpTextResourceManager.GetInstance().GetStringWithKey("ui_single_rewardOK_label7"), strContext);
					return;
				}
			}
			else												//접속 중이라면
			{
				strContext = BpTextResourceManager.GetInstance().GetStringWithKey("Invite_Popup_text0", ModeFriendListManager.GetInstance().GetUserNickName(m_nSelect));
			}

			SetTextPopupBox(ePopup_TextUp._InviteCheck,
				BpTextResourceManager.GetInstance().GetStringWithKey("ui_single_rewardOK_label7"), strContext);
		}
		else
		{
			string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("User_UpGrade_label1");
			string strContext = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text38");
			SetTextPopupBox(ePopup_TextUp._Ok, strTitle, strContext);
		}
	}

	bool IsPushTime(int nUserSeq)
	{
		// Returns true when there is no record of an earlier invite to this user, when month, day
		// or hour differ from it, or when more than one minute has passed within the same hour.
		// For a record at 10:15:30, 10:16:31 and 10:17:00 give true while 10:16:20 gives false;
		// any change of hour counts, however short the gap.
		int nMonth		= System.DateTime.Now.Month;
		int nDay		= System.DateTime.Now.Day;
		int nHour		= System.DateTime.Now.Hour;
		int nMinute		= System.DateTime.Now.Minute;
		int nSecond		= System.DateTime.Now.Second;

		ModeFriendListManager.ST_INVITEDATA stData = ModeFriendListManager.GetInstance().GetTimeInviteData(nUserSeq);
		if (stData != null)
		{
			if (nMonth != stData.nMonth || nDay != stData.nDay || nHour != stData.nHour)
				return true;

			if (nMinute > stData.nMinute + 1)		//분 체크
				return true;

			if (nMinute == stData.nMinute + 1 && nSecond > stData.nSecond)		//초 체크
				return true;
		}
		else
		{
			return true;
		}

		return false;
	}

	public void SendInviteFriend()
	{
		if (m_nSelect != -1)
		{
			ST_FRIEND_DATA stFriendData
			= ModeFriendListManager.GetInstance().GetFriendData(m_nSelect);

			// Offline friends who allow push get a push request, at most once per the window
			// IsPushTime checks, with the stored invite record deleted first. Every other case
			// opens a friend match, but only when no PvP room info is held yet.
			if (stFriendData.stPvpInfo.bLogin == false && stFriendData.bPush)
			{
				bool bCheckTime = IsPushTime(stFriendData.nUserIndex);
				if (bCheckTime == true)
				{
					ModeFriendListManager.GetInstance().Del_PvPInviteData(stFriendData.nUserIndex);
					SendPushMessageInvite();
				}
				else
				{
					string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("User_UpGrade_label1");
					string strContext = BpTextResourceManager.GetInstance().GetStringWithKey("Invite_Popup_text15", stFriendData.strUserName);
					SetTextPopupBox(ePopup_TextUp._Ok, strTitle, strContext);
					return;
				}
			}
			else if (null == Network.CPacketProcessFunction.GetInstance().PvPRoomInfoCreate)
			{
				//	유저 Seq
				ModeFriendListManager.GetInstance().SetUserSeqForIndex(m_nSelect);

				switch (m_eMatchMode)
				{
				case eINVITE_MODE_FR._Season:
					CNetworkManager.GetInstance().MatchNetworking(Network.E_SOCKETTYPE.GAME, Network.E_PVPGAME_TYPE.PVPGAME_LEAGUE,
						Network.E_PVPMATCH_TYPE.PVPMATCH_FRIENDS);
					Network.CPacketProcessFunction.GetInstance().sendBattleCreateRoom(Network.E_PVPGAME_TYPE.PVPGAME_LEAGUE);
					break;
				case eINVITE_MODE_FR._Homerun:
					CNetworkManager.GetInstance().MatchNetworking(Network.E_SOCKETTYPE.GAME, Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN,
						Network.E_PVPMATCH_TYPE.PVPMATCH_FRIENDS);
					Network.CPacketProcessFunction.GetInstance().sendBattleCreateRoom(Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN);
					break;
				}
			}
			else
			{
				// With room info already held, an error popup is shown and the game socket is
				// disconnected instead of matching.
				string strTitle		= BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text7");
				string strContext	= BpTextResourceManager.GetInstance().GetStringWithKey("Net_Mgr_text0");

				Util.PopupBox.GetInstance().SetPopupBox_TypeA(
											strTitle, strContext,"common2_icon_nono", string.Empty);

				CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.GAME);
			}

			// The popup closes after the push path or either matching path; only a push attempted
			// too soon returns early and leaves it open.
			m_FriendInvitePop.gameObject.SetActive(false);
		}
	}

	void SetTextPopupBox(Util.ePopup_TextUp eState, string strTitle = "", string strDesc = "")
	{
		Util.PopupBox.GetInstance().SetPopupBox_TextUp(eState, strTitle, strDesc);
	}

	void SendKakaoMessageInvite()
	{
		Network_Web.Net_Data.GetInstance().m_nHelpAndBoastSend = (int)Network_Web.eNotiPopup_Type.PVP_INVITE;
		// The "tw" locale sends a Facebook message with fixed texts, every other locale a Kakao
		// message carrying the player's nickname.
		if (Game_Setting.Get_Local() == "tw")
		{
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forFB(-1, 
				ModeFriendListManager.GetInstance().GetUserKakaoID(m_nSelect), "NoString", BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text30"));
		}
		else
		{
			SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forKakao(-1,
				ModeFriendListManager.GetInstance().GetUserKakaoID(m_nSelect),
				SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo.NickName,		//	닉네임
				BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text49"),//	메시지 
				string.Empty);															//	이미지 전송
		}
	}

	void SendPushMessageInvite()
	{
		// The web request takes only its type, so the selected friend is handed to the list
		// manager first.
		ModeFriendListManager.GetInstance().SetUserSelectIndex(m_nSelect);
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PVPREQUESTPUSH);
	}

	void CallBackKaKaoInvite()
	{
		Util.Utility.GetInstance().KakaoCallbackDelegate(SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Success, 0, "success_msg");
	}

	public void InviteButtonGrayScale(bool bGray)
	{
		// Both the button sprite and its "Check" child are grayed so the whole button changes
		// together.
		m_btnInvite.GetComponent<UISprite>().GrayScale(bGray);
		GameObject objSprite = ObjectTools.findChild(m_btnInvite, "Check");
		objSprite.GetComponent<UISprite>().GrayScale(bGray);
	}

}
