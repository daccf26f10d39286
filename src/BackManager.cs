/*
 * Turns an Escape release or a Space press into a back action: it closes the topmost visible
 * popup, leaves an in-game mode, steps back a menu page, or asks to exit the game. The component
 * survives scene loads. Update gates presses with m_bKeyDown and a 0.3 second real-time delay.
 * Back finds the deepest panel with a visible close button across popup lists and tagged objects,
 * then clicks that button through whichever NGUI event component it carries.
 */
using UnityEngine;
using UIManager;

public class BackManager : MonoBehaviour 
{
	#region BackType 정의
	private enum BackType
	{
		BackType_None = 0,
		BackType_PopupBox = 1,
		BackType_ExceptionBtn = 2,
		BackType_BackPage = 3,
		BackType_InGameExit = 4,
		BackType_ExitGame = 5,
	}
	#endregion
	
	#region 팝업정보 구조체
	/// <summary>
	/// Holds the best close button found so far and its panel depth. Clear sets the depth to -1 and
	/// the searches need a strictly greater depth, so only panels with depth 0 or more can win.
	/// </summary>
	private struct PopupInfo{
		public Transform _tCloseBtn;
		public int _iDepth;

		public void Clear(){
			_tCloseBtn = null;
			_iDepth = -1;
		}
	}
	#endregion
	
	#region 멤버변수
	private const float m_fDelay = 0.3f;

	private float m_fTime;
	private float m_fRemindTime;
	/// <summary>
	/// True while a back press is accepted; Back clears it and Update sets it again once m_fDelay
	/// seconds of real time have passed since the last press.
	/// </summary>
	private bool m_bKeyDown = true;

	private PopupInfo m_stClosePopupInfo;
	#endregion
	

	#region 스타트 업데이트

	private void Awake()
	{
		DontDestroyOnLoad(this);
	}

	private void Start () 
	{
	}

	private void Update () {
		//키 체크, m_bKeyDown : 키가 풀리고 있는 중이면 true
		if( (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space)) )
		{
			// Back runs only when no indicator is showing and MenuDirector allows back.
			if(m_bKeyDown && !BpIndicatorManager.GetInstance().isActive() && Director.MenuDirector.GetInstance().m_bBackButton)
			{
				m_fTime = Time.realtimeSinceStartup;
				Back();
			}
		}
		
		//키가 해제 됐는지 체크
		if(!m_bKeyDown)
		{
			// realtimeSinceStartup ignores Time.timeScale, so the delay still ends while the game
			// is paused.
			m_fRemindTime = Time.realtimeSinceStartup - m_fTime;
			if(m_fRemindTime > m_fDelay)
			{
				m_bKeyDown = true;
			}
		}
	}
	#endregion
	
	#region 레벨 로드 됐을때
	void OnLevelWasLoaded()
	{
	}
	#endregion
	
	#region 함수

	// 뒤로가기
	void Back()
	{
		BackType stBackType = BackType.BackType_None;
		//[1] 팝업 찾기(최상단)
		m_stClosePopupInfo.Clear();
		
		Transform tBackBtn = null;

		//ErrorPopupList
		System.Collections.Generic.List<Util.stPOPUPLIST> _ErrorPopupList = Util.PopupBox.GetInstance().m_ErrorPopupList;
		// Each search receives the best result so far, so the deepest panel across all four
		// sources wins; on equal depth the earlier source is kept.
		m_stClosePopupInfo = SearchPopup(_ErrorPopupList, m_stClosePopupInfo);

		//_PopupList
		System.Collections.Generic.List<Util.stPOPUPLIST> _PopupList = Util.PopupBox.GetInstance().m_PopupList;
		m_stClosePopupInfo = SearchPopup(_PopupList, m_stClosePopupInfo);
		
		//Tag_Popups
		GameObject[] _gPopups = GameObject.FindGameObjectsWithTag("Popup");
		m_stClosePopupInfo = SearchPopup(_gPopups, m_stClosePopupInfo);
		
		//Tag_ActivePopups
		GameObject[] _gActivePopups = GameObject.FindGameObjectsWithTag("ActivePopup");
		m_stClosePopupInfo = SearchPopup(_gActivePopups, m_stClosePopupInfo);

		if(m_stClosePopupInfo._tCloseBtn != null)
		{
			stBackType = BackType.BackType_PopupBox; //팝업박스가 있음
		}
		//[1]
	
		//[2]튜토리얼 중이 아닐때
		if(!Util.TutorialMgr.GetInstance().m_bTutorial)
		{
			#region 인게임 나가기 체크 (게임 씬)
			// This check and the page-back check are skipped during a tutorial, so there only
			// popups can be closed.
			if(stBackType == BackType.BackType_None
			   && !Application.loadedLevelName.Equals("Menu_Main"))
			{
				//인게임 씬
				//PlayMode			= 0,	인게임 씬일때는 무조건(StartMode 없고)
				//SinleMode			= 4,
				//HomerunMode			= 5,
				//BattleMode			= 6,	만 해당 된다.
				if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SINGLE
				   || UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.HOMERUN
				   || UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.BATTLE)
				{
					GameObject _gCancel = GameObject.FindGameObjectWithTag("PopupCancel"); 
					if(_gCancel == null)
					{	
						// Returning here, before m_bKeyDown is cleared, leaves the next press
						// accepted at once.
						return;
					}
					if(!_gCancel.activeSelf)
					{
						return;
					}

					if(ViewPortCheck(_gCancel))
					{
						stBackType = BackType.BackType_InGameExit; 
						tBackBtn = _gCancel.transform;
					}
				}
			}
			#endregion

			#region 뒤로가기 체크(메인 페이지)
			if(stBackType == BackType.BackType_None
			   && Application.loadedLevelName.Equals("Menu_Main")
			   && !Network_Web.Net_Recv.GetInstance().m_bCreateTeam)
			{
				stBackType = BackType.BackType_BackPage;

				//홈 타입
				if(UIManager.ViewManager.GetInstance().m_eViewMode == eMANU.HOME
				   && Frame_Top.GetInstance().m_nMainType == 19)
				{
					// Main type 19 on the home view is treated as the top page, so back asks to
					// exit instead.
					stBackType = BackType.BackType_ExitGame;
				}
				//싱글 타입
				else if(UIManager.ViewManager.GetInstance().m_SingleMode == null
				        && Frame_Top.GetInstance().m_nMainType == 0)
				{
					//싱글 사운드 킨 상태에서 다른 곳 잘못된 경로로 갔을 경우
					Director.MenuDirector.GetInstance().m_bBackButton = false;
					// With no single mode and main type 0, back is switched off in MenuDirector
					// and this press does nothing.
					stBackType = BackType.BackType_None;
				}
			}
			#endregion
		}
		//[2]
		
		//멤버변수 폴스
		m_bKeyDown = false;
		
		//[3]뒤로가기 시행
		switch(stBackType)
		{
			case BackType.BackType_PopupBox:
				SelectCloseButton(m_stClosePopupInfo._tCloseBtn); //팝업 닫기
				break;

			case BackType.BackType_BackPage:
				Frame_Top.GetInstance().returnButton(); //뒤로가기
				break;
			
			case BackType.BackType_InGameExit:
				SelectCloseButton(tBackBtn); //인게임 나가기
				break;
			
			case BackType.BackType_ExitGame:
				// The kr locale gets BpMiteNiaPop's exit view; every other locale gets the native
				// exit dialog.
				if( Game_Setting.Get_Local().Equals("kr") )
				{
					BpMiteNiaPop.BpMiteNiaPopManager.GetInstance().ShowExitView();	
				}
				else
				{
					BpSystem.BpSystemManager.GetInstance().ShowNativeExitDialog();//게임 종료
				}
				break;

			case BackType.BackType_None:
				// When no action applies, the press is released at once instead of waiting out the
				// delay.
				m_bKeyDown = true;
				break;
		}
		//[3]
	}
	
	//PopupList 뎁스 찾기
	PopupInfo SearchPopup(System.Collections.Generic.List<Util.stPOPUPLIST> _PopupList, PopupInfo _stPopupInfo)
	{
		// Unlike the array overload, list entries are not checked for being active, fully opaque
		// or on screen; only their close button must be visible.
		int _iRealMinValue = _stPopupInfo._iDepth;
		int _iDepth = -1;
		
		for (int i = 0; i < _PopupList.Count; i++) 
		{
			if(_PopupList[i].pObject != null)
			{
				_iDepth = _PopupList[i].pObject.GetComponent<UIPanel>().depth; 
				
				Transform _tmp = SearchCloseBtn(_PopupList[i].pObject);
				
				if(_tmp != null && _iDepth > _iRealMinValue)
				{	
					_iRealMinValue = _iDepth;

					_stPopupInfo._tCloseBtn = _tmp;
					_stPopupInfo._iDepth = _iDepth;
				}
			}
		}
		
		return _stPopupInfo;
	}
	
	//팝업 찾기
	PopupInfo SearchPopup(GameObject[] _gPopups, PopupInfo _stPopupInfo)
	{
		int _iRealMinValue = _stPopupInfo._iDepth;
		int _iDepth = -1;
		
		for (int i = 0; i < _gPopups.Length; i++) 
		{
			if(_gPopups[i] == null) continue;
			
			UIPanel _tmpPanel = _gPopups[i].GetComponent<UIPanel>();
			if(_tmpPanel == null)
			{
				// A tagged object without its own UIPanel uses its parent's panel.
				_tmpPanel = _gPopups[i].transform.parent.GetComponent<UIPanel>();
				if(_tmpPanel == null) continue;
			}
			
			_iDepth = _tmpPanel.depth;
			
			// The popup must be active, fully opaque and deeper than the best so far before its
			// close button is looked for.
			if(_gPopups[i].activeSelf && _tmpPanel.alpha == 1.0f && _iDepth > _iRealMinValue)
			{	
				Transform _tmp = SearchCloseBtn(_gPopups[i]);
				
				if(_tmp != null && ViewPortCheck(_gPopups[i]))
				{	
					_iRealMinValue = _iDepth;
					
					_stPopupInfo._tCloseBtn = _tmp;
					_stPopupInfo._iDepth = _iDepth;
				}
			}
		}
		
		return _stPopupInfo;
	}
	
	//닫기 버튼 찾기
	Transform SearchCloseBtn(GameObject _gPopup)
	{
		Transform _tmp = null;
		// GetComponentsInChildren includes the popup itself and, by default, only objects active
		// in the hierarchy; the first active, on-screen PopupCancel transform in that order wins.
		Transform[] _gButtons = _gPopup.GetComponentsInChildren<Transform>();
		for (int i = 0; i < _gButtons.Length; i++) 
		{
			if( _gButtons[i] != null
			   && _gButtons[i].gameObject.activeSelf
			   && _gButtons[i].tag.Equals("PopupCancel")
			   && ViewPortCheck(_gButtons[i].gameObject) )
			{
				_tmp = _gButtons[i];
				break;
			}
		}

		return _tmp;
	}

	//닫기 버튼 선택
	void SelectCloseButton(Transform _tCloseBtn)
	{
		UIButtonMessage _tUiButtonMessage = _tCloseBtn.GetComponent<UIButtonMessage>();
		UIButton _tUiButton = _tCloseBtn.GetComponent<UIButton>();
		UIEventTrigger _tEventTrigger = _tCloseBtn.GetComponent<UIEventTrigger>();
		
		// Only the first of the three components present, in this order, is used.
		if(_tUiButtonMessage != null)
		{
			//SendMessage 방식
			(_tUiButtonMessage.target != null ? _tUiButtonMessage.target : _tCloseBtn.gameObject).SendMessage(_tUiButtonMessage.functionName, _tCloseBtn.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else if(_tUiButton != null)
		{
			//UIButton 방식
			if (UIButton.current == null && _tUiButton.isEnabled)
			{
				// UIButton.current is set around the call so onClick handlers can read which
				// button fired. The click is skipped while another button event is running or the
				// button is disabled.
				UIButton.current = _tUiButton;
				EventDelegate.Execute(_tUiButton.onClick);
				UIButton.current = null;
			}
		}
		else if(_tEventTrigger != null)
		{
			//UIEventTrigger 방식
			if(UIButton.current == null)
			{
				UIEventTrigger.current = _tEventTrigger;
				EventDelegate.Execute(_tEventTrigger.onClick);
				UIEventTrigger.current = null;
			}
		}
	}

	//화면 내 체크 
	bool ViewPortCheck(GameObject _gGameObject)
	{
		Camera _tCamera = NGUITools.FindCameraForLayer(_gGameObject.layer);
		// Viewport x and y run 0 to 1 across the screen and z is the distance from the camera, so
		// a point at (0.5, 0.5, 10) with clip planes 0.3 and 1000 counts as on screen.
		Vector3 _vTargetPos = _tCamera.WorldToViewportPoint(_gGameObject.transform.position);
		
		//In Camera
		if(_vTargetPos.x >= 0.0f && _vTargetPos.x <= 1.0f &&
		   _vTargetPos.y >= 0.0f && _vTargetPos.y <= 1.0f &&
		   _vTargetPos.z >= _tCamera.nearClipPlane &&
		   _vTargetPos.z <= _tCamera.farClipPlane)
		{
			return true;
		}
		
		return false;
	}
	#endregion
}
