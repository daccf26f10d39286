using UnityEngine;
// 제작된 Text판넬이 특정 이벤트를 수행중일때 사용자가 이벤트 혹은 버튼을 누름으로써
// 이벤트를 취소할때 사용되는 스크립트이다
// 여러 형태의 텍스트를 뿌릴수있는 판넬. Yes, No 버튼 있는 판넬.

public class PopupBox_TextUp : MonoBehaviour
{
	// 팝업박스의 기본스크립트, 팝업박스는 여기서 선언되는 값으로 셋팅된다.
	private Util.ePopup_TextUp m_eState;

	private int m_nTimeCount = 0;
	private float m_fDeltaTime = 0.0f;

    /// <summary>
    /// Fills in the title and message, then shows exactly one button group for the chosen state and
    /// hides the rest; _Indicator hides them all.
    /// </summary>
    public void TextUpPopup_Setting(Util.ePopup_TextUp eState, string strTitle, string strDesc)
    {
		// Update and CallBack_TextUpCancel both switch on this stored state, so it has to be set
		// before anything else.
		m_eState = eState;

		UILabel _txTitle = ObjectTools.findChild (this.gameObject, "TitleName").GetComponent<UILabel> ();
		UILabel _txDesc = ObjectTools.findChild (this.gameObject, "Desc").GetComponent<UILabel> ();

		_txTitle.text = strTitle;
		_txDesc.text = strDesc;
        
        switch (eState)
        {
            case Util.ePopup_TextUp._Ok:

                ObjectTools.findChild (this.gameObject, "btn_ok").SetActive (true);
				ObjectTools.findChild (this.gameObject, "btn_InviteCheck").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatch").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatchCancel").SetActive (false);
				ObjectTools.findChild (this.gameObject, "BtnFriendInvite").SetActive (false);

				ObjectTools.findChild (this.gameObject, "btn_ok").GetComponentInChildren<UILabel> ().text = BpTextResourceManager.GetInstance ().GetStringWithKey("Popup_CardInfo_label5");
                break;

            case Util.ePopup_TextUp._InviteCheck:

				ObjectTools.findChild (this.gameObject, "btn_ok").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_InviteCheck").SetActive (true);
				ObjectTools.findChild (this.gameObject, "btn_ReMatch").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatchCancel").SetActive (false);
				ObjectTools.findChild (this.gameObject, "BtnFriendInvite").SetActive (false);

				ObjectTools.findChild (this.gameObject, "Invite_ok").GetComponentInChildren<UILabel> ().text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label5");
				ObjectTools.findChild (this.gameObject, "Invite_cancel").GetComponentInChildren<UILabel> ().text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label4");

                break;

            case Util.ePopup_TextUp._FriendInvite:

				ObjectTools.findChild (this.gameObject, "btn_ok").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_InviteCheck").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatch").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatchCancel").SetActive (false);
				ObjectTools.findChild (this.gameObject, "BtnFriendInvite").SetActive (true);

				ObjectTools.findChild (this.gameObject, "FriendInvite_ok").GetComponentInChildren<UILabel> ().text = BpTextResourceManager.GetInstance().GetStringWithKey( "Invite_Popup_text9");
				ObjectTools.findChild (this.gameObject, "btn_cancel").GetComponentInChildren<UILabel> ().text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label4");

				// Seven whole seconds before the invite is declined on its own;
				// FriendInvite_CountDown only decrements while the state is _FriendInvite.
				m_nTimeCount = 7;		// 카운트 초기화

                break;

            case Util.ePopup_TextUp._PvPReMatch:

				ObjectTools.findChild (this.gameObject, "btn_ok").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_InviteCheck").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatch").SetActive (true);
				ObjectTools.findChild (this.gameObject, "btn_ReMatchCancel").SetActive (false);
				ObjectTools.findChild (this.gameObject, "BtnFriendInvite").SetActive (false);

				ObjectTools.findChild (this.gameObject, "ReMatch_ok").GetComponentInChildren<UILabel> ().text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label5");
				ObjectTools.findChild (this.gameObject, "ReMatch_cancel").GetComponentInChildren<UILabel> ().text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label4");

                break;

            case Util.ePopup_TextUp._PvPReMatch_Cancel:

				ObjectTools.findChild (this.gameObject, "btn_ok").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_InviteCheck").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatch").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatchCancel").SetActive (true);
				ObjectTools.findChild (this.gameObject, "BtnFriendInvite").SetActive (false);

				ObjectTools.findChild (this.gameObject, "ReMatchCancel_ok").GetComponentInChildren<UILabel> ().text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label5");

                break;

			case Util.ePopup_TextUp._Indicator:

				ObjectTools.findChild (this.gameObject, "btn_ok").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_InviteCheck").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatch").SetActive (false);
				ObjectTools.findChild (this.gameObject, "btn_ReMatchCancel").SetActive (false);
				ObjectTools.findChild (this.gameObject, "BtnFriendInvite").SetActive (false);

				break;
        }
    }

    /************************************************************************/
    /* 팝업 텍스트 업....                                                       */
    /************************************************************************/
    public void CallBack_InviteSend(GameObject _Button)
    {
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_21);

		// The popup's index is read from the name of the button's grandparent, so that object must
		// be named with a plain integer or int.Parse throws before the popup is deleted.
		int _nIndex = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(_nIndex);

        // 친선전 초대메세지창
        if(SeasonBattleModePage.GetInstance() != null)
        {
            SeasonBattleModePage.GetInstance().SendInviteFriend();
        }
        else if(HomerunBattleModePage.GetInstance() != null)
        {
            HomerunBattleModePage.GetInstance().SendInviteFriend();

            AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_INVITE_FRIEND, 1);
        }
    }

    /// <summary>
    /// Accepts an invite; the popups must be closed first so their cancel handlers run before the
    /// join or decline is sent.
    /// </summary>
    public void CallBack_InviteSuccess(GameObject _Button)
    {
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_21);

		int _nIndex = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(_nIndex);

		Util.PopupBox.GetInstance().InitPvPInvitePopupKey();
		// The invite data is read after InitPvPInvitePopupKey and before the popups are closed; a
		// null value means the player is not answering a received invite.
		Network.NetBattleInvite revBattleRoomInfo = Network.CPacketProcessFunction.GetInstance().m_RoomInfoInvite;

		// Every popup is closed before the ball check, so the purchase popup opened below is the
		// only one left on screen.
		Util.PopupBox.GetInstance().DeletePopupAll();
		AllDeletePopup();

		// 마구볼 부족
		if(Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
		{
			Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF02);
			
			// 마구볼 구매 팝업
			Network_Web.Net_Data.GetInstance ().m_nPricebuyTab = 2;
			Util.PopupBox.GetInstance().SetPopupBox_TypeA (BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
			                                               BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5"), 
			                                               "common2_icon_nono", 
			                                               string.Empty, 
			                                               PopupCtrl.GetInstance ().PriceBuyEvent);

			if(revBattleRoomInfo != null)
			{
				// 친선전 초대에 대한 답변 취소
				Network.CPacketProcessFunction.GetInstance().sendBattleInviteResult( revBattleRoomInfo.m_nBattleKey, false, false );
			}
			else
			{
				// 초대룸 해제...
				Network.CPacketProcessFunction.GetInstance().InitPvPRoomInfoCreate();
			}
		}
		else
		{
			// 친구초대 메세지에서 받아본것인지 체크
			if(revBattleRoomInfo != null)
			{
				// The match type has to be set before the join packet is sent.
				Network.CPacketProcessFunction.GetInstance().PvPMatchType = Network.E_PVPMATCH_TYPE.PVPMATCH_FRIENDS;

				Network.CPacketProcessFunction.GetInstance().SendServer_FriendInvite_Join();
			}
			else
			{
				// 초대룸 해제...
				Network.CPacketProcessFunction.GetInstance().InitPvPRoomInfoCreate();
			}
		}
    }

    /// <summary>
    /// Declines an invite, either by answering the server invite or by releasing the created room,
    /// then restores the web view that the popup covered.
    /// </summary>
    public void CallBack_InviteCancel(GameObject _Button)
    {
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_21);

		int _nIndex = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(_nIndex);

		Util.PopupBox.GetInstance().InitPvPInvitePopupKey();
		Network.NetBattleInvite revBattleRoomInfo = Network.CPacketProcessFunction.GetInstance().m_RoomInfoInvite;

		if(revBattleRoomInfo != null)
		{
			// 친선전 초대에 대한 답변 취소
			Network.CPacketProcessFunction.GetInstance().sendBattleInviteResult( revBattleRoomInfo.m_nBattleKey, false, false );
		}
		else
		{
			// 초대룸 해제...
			Network.CPacketProcessFunction.GetInstance().InitPvPRoomInfoCreate();
		}

        // 20140909 웹뷰 예외처리
        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
        {
            if (NewShopPage.GetInstance().m_nTopTab != 0 && NewShopPage.GetInstance().m_nMiddleTab != 0)
            {
                NewShopPage.GetInstance().WebViewEnable(0);
            }
        }
        else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
        {
            HaveItemPage.GetInstance().WebEnableEvent(0);
        }
    }

    public void CallBack_ReMatchOk(GameObject _Button)
    {
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_21);

		int _nIndex = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(_nIndex);

		// Without balls the rematch is refused with answer 0 before the notice is shown; otherwise
		// answer 1 accepts it.
		if(Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
		{
			CNetworkManager.GetInstance().m_netsend.Send_BattleRematchAnswer (0);

			Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF02);
			string _strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
			string _strDesc = BpTextResourceManager.GetInstance().GetStringWithKey( "ChallengePage_text7-1" );
			
			Util.PopupBox.GetInstance().SetPopupBox_TextUp(Util.ePopup_TextUp._Ok, _strTitle, _strDesc);
		}
		else
		{
			CNetworkManager.GetInstance().m_netsend.Send_BattleRematchAnswer (1);
		}
    }

    public void CallBack_ReMatchCancel(GameObject _Button)
    {
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_21);

		int _nIndex = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(_nIndex);

		CNetworkManager.GetInstance().m_netsend.Send_BattleRematchAnswer(0);
    }

    public void CallBack_ReMatchCancel_Ok(GameObject _Button)
    {
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_21);

		int _nIndex = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(_nIndex);
    }

    public void CallBack_BasicCancel(GameObject _Button)
    {
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_21);
		
		int _nIndex = int.Parse(_Button.transform.parent.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(_nIndex);

		// Main에서 Menu버튼터치도 Boolean변수처리
		Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
	}

    public void CallBack_PvPRePlayCancel(GameObject _Button)
	{
		Sound_Control.GetInstance().Play_MultySound (CM_SOUND.MEFF_2_21);
		
		// Unlike the other callbacks, this one reads the index from the button's direct parent, so
		// the button here sits one level higher in the hierarchy.
		int _nIndex = int.Parse(_Button.transform.parent.name);
		Util.PopupBox.GetInstance().DeletePopup(_nIndex);
	}
    /// <summary>
    /// Routes a generic cancel button to the handler that fits the current popup type; _Indicator
    /// has no buttons, so nothing happens.
    /// </summary>
    public void CallBack_TextUpCancel(GameObject _Button)
    {
        switch (m_eState)
        {
            case Util.ePopup_TextUp._Ok:
                CallBack_BasicCancel(_Button);
                break;
            case Util.ePopup_TextUp._InviteCheck:
                CallBack_InviteCancel(_Button);
                break;
            case Util.ePopup_TextUp._FriendInvite:
                CallBack_InviteCancel(_Button);
                break;
            case Util.ePopup_TextUp._PvPReMatch:
                CallBack_ReMatchCancel(_Button);
                break;
            case Util.ePopup_TextUp._PvPReMatch_Cancel:
                CallBack_ReMatchCancel_Ok(_Button);
                break;
            case Util.ePopup_TextUp._Indicator:
                break;
        }
    }
	
	/// <summary>
	/// Only the friend-invite popup runs a countdown; all other states do nothing per frame.
	/// </summary>
	void Update()
	{
		switch(m_eState)
		{
		case Util.ePopup_TextUp._FriendInvite:
			FriendInvite_CountDown();
			break;
		}
	}
	
	// 친구 초대 팝업창에 대한 카운트
	void FriendInvite_CountDown()
	{
		m_fDeltaTime += Time.deltaTime;
		
		// A tick is counted only after more than one second has passed, and the leftover fraction
		// is dropped on reset, so each tick takes slightly longer than a second.
		if(m_fDeltaTime > 1.0f)
		{
			m_fDeltaTime = 0.0f;
			m_nTimeCount--;

			// Uses <= so the decline still fires if the count was already zero or below when the
			// state was set.
			if(m_nTimeCount <= 0)
			{
				// The auto-decline reuses the manual cancel path, so the "btn_cancel" child's
				// grandparent must carry the popup index just like a real click.
				GameObject _objButton = ObjectTools.findChild(this.gameObject, "btn_cancel");

				CallBack_InviteCancel(_objButton);
			}
		}
	}

	// PvP 리플레이 진출모드 카운트
	void PvPREPlay_CountDown()
	{
		m_fDeltaTime += Time.deltaTime;
		
		if(m_fDeltaTime > 1.0f)
		{
			m_fDeltaTime = 0.0f;
			m_nTimeCount--;
		}
	}

	void AllDeletePopup()
	{
		// Only active objects tagged "PopupCancel" are pressed; the tag marks close buttons rather
		// than the popups themselves.
		GameObject[] _ObjArr =  GameObject.FindGameObjectsWithTag ("PopupCancel");
		
		for(int i = 0; i < _ObjArr.Length; i++)
		{
			if(_ObjArr[i] != null && _ObjArr[i].gameObject.activeSelf)
			{
				SelectCloseButton(_ObjArr[i].transform);
			}
		}
	}

	// 버튼중에 닫기버튼 누르기 ;;
	void SelectCloseButton( Transform _tCloseBtn )
	{
		UIButtonMessage _BtnMessage = _tCloseBtn.GetComponent<UIButtonMessage>();
		UIButton _BtnPanel = _tCloseBtn.GetComponent<UIButton>();
		UIEventTrigger _eventTrigger = _tCloseBtn.GetComponent<UIEventTrigger>();
		if( _BtnMessage != null )
		{
			// DontRequireReceiver keeps a missing handler on the target from raising an error.
			_BtnMessage.target.SendMessage(_BtnMessage.functionName, _tCloseBtn.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else if( _BtnPanel != null )
		{
			// UIButton.current is set around the call so handlers that read it see this button,
			// then it is cleared again; the click is skipped if another button is already
			// mid-click or this one is disabled.
			if( UIButton.current == null && _BtnPanel.isEnabled )
			{
				UIButton.current = _BtnPanel;
				EventDelegate.Execute( _BtnPanel.onClick );
				UIButton.current = null;
			}
		}
		else if( _eventTrigger != null )
		{
			// The check is on UIButton.current even though UIEventTrigger.current is what gets set
			// and cleared.
			if( UIButton.current == null )
			{
				UIEventTrigger .current = _eventTrigger;
				EventDelegate.Execute( _eventTrigger.onClick );
				UIEventTrigger.current = null;
			}
		}
	}
}
