/*
 * Keeps a chat history capped at 30 entries and drives two chat windows, a general one and a PvP
 * one chosen by whether a PvP game is running, plus a mini overlay that shows the newest line and
 * then hides itself. Chat_Manager is a lazily found singleton that builds the windows, restarts
 * the chat connection and schedules a recurring tip message when it starts. Each message goes
 * through AddChat, which trims the history and then either appends to the open window or opens the
 * mini view. Chat_Mini holds the same list object that GetListData returns, so it sees every
 * append and removal. The manager also blocks repeated sends for five seconds, masks banned words,
 * and feeds acquired-card entries, spaced 0.3 seconds apart, to the server or to local notices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// NONE means everything is hidden, MINI means the full window is closed (the mini view may or may
/// not show), and WINDOW means a full window is open.
/// </summary>
public enum CHAT_WINDOWSTATE {
	NONE,
	MINI,
	WINDOW,
}

internal class Chat_Manager : MonoBehaviour {

	/// <summary>
	/// History cap: at this count, Add_Data drops the oldest entry before adding.
	/// </summary>
	public const int m_cnChatCount = 30;
	/// <summary>
	/// Seconds a sent text stays remembered for blocking an identical resend.
	/// </summary>
	private const float m_cfPaperPreventionTime = 5;
	/// <summary>
	/// Seconds between tip notices, used both as the first delay and as the repeat interval.
	/// </summary>
	private const float m_cfTipDuration = 900.0f;
	
	private CHAT_WINDOWSTATE chat_windowstate;
	
	
	private Chat_Window m_ChatMenu = null;
	private Chat_Window m_PvPChat = null;
	
	
	
	private Chat_Mini m_ChatMini = null;
	
	private List<csChatData> m_listData = new List<csChatData>();
	
	private int m_nChatRoomNumber = 0;
	
	/// <summary>
	/// Room picked but not yet applied; SetChangeRoomNumber copies it into m_nChatRoomNumber and
	/// resets it to 0.
	/// </summary>
	private int m_nChangeChatRoomNumber = 0;
	
	
	/// <summary>
	/// Last accepted outgoing text; empty means no resend block is active.
	/// </summary>
	private string m_strPaperPrevention = string.Empty;
	
	private float m_fElapseTime = 0.0f;
	
	private int m_nMinRoomNum = 0;
	private int m_nMaxRoomNum = 0;

	private bool m_isChatConnect = false;

	private bool m_isPause  = false;

	private static Chat_Manager m_Chatcnt = null;
	

	/// <summary>
	/// The first call finds the component on the scene object and runs Init_ChatManager once, which
	/// loads the banned-word list and clears the pause flag; later calls return the cached
	/// instance.
	/// </summary>
	public static Chat_Manager GetInstance()
	{
		if (m_Chatcnt == null)
		{
			m_Chatcnt = ObjectTools.findObjectScript<Chat_Manager>("98_Chat_Manager");

			m_Chatcnt.Init_ChatManager();
		}
		
		
		return m_Chatcnt;
	}
	

	public bool ChatConnect
	{
		get{
			return m_isChatConnect;
		}
		set{
			m_isChatConnect = value;
		}
	}

	
	/// <summary>
	/// Returns null if the window for the current mode has not been created, even when the other
	/// window exists.
	/// </summary>
	public Chat_Window Get_ChatWindow()
	{
		if(Network.CPacketProcessFunction.GetInstance().GetPvPGame())
		{
			if(m_PvPChat != null)
			{
				return  m_PvPChat;
			}
		}
		else
		{
			if(m_ChatMenu != null)
			{
				return  m_ChatMenu;
			}
		}
		
		return  null;
	}
	

	#region StartChat

	public void StartChat()
	{
	}

	#endregion
	
	
	/// <summary>
	/// The windows and the mini view must be created before SetChatWindowClose and SetChatAllClose,
	/// which use them without null checks.
	/// </summary>
	private void Start () 
	{
		DontDestroyOnLoad(gameObject);

		Check_Window();
		Check_Mini();

		SetChatWindowClose();

		// If socket 0 reports a connection, the chat socket is closed first so that DoNetworking
		// starts a fresh chat connection.
		if(CNetworkManager.GetInstance().Get_TcpSoket(0).IsConnected())
		{
			CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.CHAT);
		}
		
		CNetworkManager.GetInstance().DoNetworking(Network.E_SOCKETTYPE.CHAT);
		
		// Ends with every view hidden and the state NONE, overriding the MINI state that
		// SetChatWindowClose set.
		SetChatAllClose();

		InvokeRepeating("showTipNotice", m_cfTipDuration, m_cfTipDuration);

	}

	/// <summary>
	/// Cards queued for a local notice; m_stChatSendItem below holds cards queued for sending to
	/// the server.
	/// </summary>
	public List<ST_CHAT_HAVECARD> m_stChatViewItem = new List<ST_CHAT_HAVECARD>();

	public List<ST_CHAT_HAVECARD> m_stChatSendItem = new List<ST_CHAT_HAVECARD>();


	public void Update () 
	{
		Update_PaperPrevention();
	}
	

	private void Init_ChatManager()
	{
		chat_windowstate = CHAT_WINDOWSTATE.NONE;

		Data_Base.Database.GetInstance().DB_Load_Wrongward();
		Set_ChatPause(false);
	}	

	/// <summary>
	/// Drops the view references so that the next Check_Window or Check_Mini builds new ones, and
	/// stops the tip schedule.
	/// </summary>
	public void DisableMenu()
	{
		m_ChatMini = null;
		m_ChatMenu = null;
		m_PvPChat = null;
		chat_windowstate = CHAT_WINDOWSTATE.NONE;
		
		if(IsInvoking("showTipNotice"))
		{
			CancelInvoke("showTipNotice");
		}
	}


	private void Check_Window()
	{
		if(m_ChatMenu == null)
		{
			m_ChatMenu = ObjectTools.CreatePrefabs_AssetBundle("Panel", "c_popup/", "01_chat_window").GetComponent<Chat_Window>();
			
			m_ChatMenu.Init_ChatWindow();
		}	
		
		if(m_PvPChat == null)
		{
			m_PvPChat = ObjectTools.CreatePrefabs_AssetBundle("Panel", "c_popup/", "03_PvP_Chat").GetComponent<Chat_Window>();
			
			m_PvPChat.Init_ChatWindow();
		}	
	}
	
	private void Check_Mini()
	{
		if(m_ChatMini == null)
		{
			m_ChatMini = ObjectTools.CreatePrefabs_AssetBundle("Panel","c_popup/","02_chat_mini").GetComponent<Chat_Mini>();	
		}
	}


	public void Set_ChatWindowToggle()
	{
		if(chat_windowstate == CHAT_WINDOWSTATE.WINDOW)
		{
			SetChatWindowClose();
		}
		else
		{
			SetChatWindowOpen();
		}
	}
	
	
	/// <summary>
	/// Restarts the chat connection only when it is down and auto-reconnect is off, then rebuilds
	/// any missing view, hides the mini view and shows the window for the current mode.
	/// </summary>
	public void SetChatWindowOpen()
	{
		if(!CNetworkManager.GetInstance().Get_TcpSoket(0).IsConnected() )
		{
			if( !CNetworkManager.GetInstance().m_bEnableAutoReconnectChatServer )
			{
				CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.CHAT);
				CNetworkManager.GetInstance().DoNetworking(Network.E_SOCKETTYPE.CHAT);
			}
		}
				
		
		Check_Window();
		Check_Mini();
		
		chat_windowstate = CHAT_WINDOWSTATE.WINDOW;
		
		m_ChatMini.Set_ChatMiniActive(false);
		
		if(Network.CPacketProcessFunction.GetInstance().GetPvPGame())
		{
			m_PvPChat.Set_ChatWindowActive(true);
			
			m_PvPChat.Refresh_Window();
		}
		else
		{
			m_ChatMenu.Set_ChatWindowActive(true);
			
			m_ChatMenu.Refresh_Window();
		}
	}
	
	
	public void SetChatMiniOpen()
	{
		Check_Mini();
		
		chat_windowstate = CHAT_WINDOWSTATE.MINI;
		
		m_ChatMini.Set_ChatMiniActive(true);
	}
	
	/// <summary>
	/// The state becomes MINI even when the in-game chat option leaves the mini view hidden;
	/// passing true lets the mini view skip its rebuild if its newest line is already shown.
	/// </summary>
	public void SetChatWindowClose()
	{
		chat_windowstate = CHAT_WINDOWSTATE.MINI;

		m_PvPChat.Set_ChatWindowActive(false);
		m_ChatMenu.Set_ChatWindowActive(false);
		
		if(Data_Base.Database.GetInstance().m_stOption.bInGameChat)
		{
			m_ChatMini.Set_ChatMiniActive(true, true);
		}
	}
	
	private void SetChatAllClose()
	{
		chat_windowstate = CHAT_WINDOWSTATE.NONE;
		
		m_PvPChat.Set_ChatWindowActive(false);
		m_ChatMenu.Set_ChatWindowActive(false);
		
		m_ChatMini.Set_ChatMiniActive(false);
	}
	
	public bool Get_ChatPause()
	{
		return  m_isPause;
	}

	/// <summary>
	/// With _isAcrion false, only the flag changes; with true, pausing also closes the window and
	/// resuming opens it.
	/// </summary>
	public void Set_ChatPause(bool _ispause, bool _isAcrion = false)
	{
		m_isPause = _ispause;

		if(_isAcrion)
		{
			if(_ispause)
			{
				SetChatWindowClose();
			}
			else
			{
				SetChatWindowOpen();
			}
		}
	}
	
	public void AddChat(csChatData _data)
	{
		Add_Data(_data);
		
		Refresh_ChatUI();
	}
	
	/// <summary>
	/// Outside WINDOW, SetChatMiniOpen sets MINI and shows the mini view. Either way the mini view
	/// is refreshed, which restarts its five-second hide timer.
	/// </summary>
	public void Refresh_ChatUI() 
	{
		if(chat_windowstate != CHAT_WINDOWSTATE.WINDOW)
		{
			SetChatMiniOpen();
		}
		else
		{
			if(Network.CPacketProcessFunction.GetInstance().GetPvPGame())
			{
				m_PvPChat.Add_LastLine();
			}
			else
			{
				m_ChatMenu.Add_LastLine();
			}
		}

		if(m_ChatMini == null)
		{
			Check_Mini();
			
			m_ChatMini.Refresh();
		}
		else
		{
			m_ChatMini.Refresh();
		}
		
		
	}
	
	/// <summary>
	/// With 30 entries, adding a 31st removes index 0 first, so the count stays at 30.
	/// </summary>
	public void Add_Data(csChatData Data)
	{
		if(m_listData.Count >= m_cnChatCount)
		{
			m_listData.Remove(m_listData[0]);
		}
		
		m_listData.Add(Data);
	}

	
	/// <summary>
	/// Returns the live list, not a copy; Chat_Mini keeps this reference.
	/// </summary>
	public List<csChatData> GetListData()
	{
		return  m_listData;
	}
	
	public void SetRoomNumber(int nChangeRoomNum)
	{
		m_nChangeChatRoomNumber = nChangeRoomNum;
	}


	// 채팅방 변경 버튼까지 누른 상태
	public void SetChangeRoomNumber()
	{
		// SetRoomNumber(5) followed by this call sets room 5, sets the pending room to 0, and
		// updates both window labels to 5.
		m_nChatRoomNumber = m_nChangeChatRoomNumber;
		m_nChangeChatRoomNumber = 0;
		
		Check_Window();
		
		if(m_ChatMenu != null)
		{
			m_ChatMenu.Set_ChannelNumberText(m_nChatRoomNumber);
		}
		
		if(m_PvPChat != null)
		{
			m_PvPChat.Set_ChannelNumberText(m_nChatRoomNumber);
		}
	}
	
	public int Get_ChangeRoomNumber()
	{
		return m_nChangeChatRoomNumber;
	}
	
	public int Get_RoomNumber()
	{
		return m_nChatRoomNumber;
	}
	
	
	public void Set_RoomRange(int nMin, int nMax)
	{
		m_nMinRoomNum = nMin;
		m_nMaxRoomNum = nMax;
	}
	
	public int Get_MaxRoomNum()
	{
		return  m_nMaxRoomNum;
	}
	
	public int Get_MinRoomNum()
	{
		return  m_nMinRoomNum;
	}
	
	
	/// <summary>
	/// Null input returns null, and entries with usestate 2 are never masked. With "abc" banned,
	/// "xabcx" becomes "x***x".
	/// </summary>
	public string Check_Filtering(string strText)
	{
		if(strText == null)
		{
			return null;
		}
		
		string outString = strText;
		
		// Every banned word found in the text whose usestate is not 2 is replaced.
		for(int i = 0; i < Data_Base.Database.GetInstance().m_listworngward.Count; ++i)
		{
			// Matching is an ordinal search on the untouched input, while replacement is applied
			// to outString.
			int findIndex = strText.IndexOf(Data_Base.Database.GetInstance().m_listworngward[i].message);
			
			if(findIndex != -1)
			{
				if(Data_Base.Database.GetInstance().m_listworngward[i].usestate != 2)
				{
					outString =  outString.Replace ( Data_Base.Database.GetInstance().m_listworngward[i].message ,"***");
				}
			}
		}
		return  outString;
	}
	
	
	public string Get_ChatSendString()
	{
		return  m_strPaperPrevention;
	}

	
	/// <summary>
	/// Returns false only when the text equals the remembered one within its window, and a rejected
	/// resend does not restart the timer. Any other text is accepted and restarts the five-second
	/// window: "hi", then "hi" two seconds later, is rejected.
	/// </summary>
	public bool Check_PaperPrevention(string strText)
	{
		if(m_strPaperPrevention.Length == 0)
		{
			m_strPaperPrevention = strText;
			
			m_fElapseTime = 0.0f;
			
			return  true;
		}
		
		
		if(m_strPaperPrevention == strText)
		{
			return  false;
		}
		

		m_strPaperPrevention = strText;
		m_fElapseTime = 0.0f;
		
		return  true;
	}


	/// <summary>
	/// The check comes before the increment, so the text is cleared on the first frame after the
	/// total reaches five seconds.
	/// </summary>
	private void Update_PaperPrevention()
	{
		if(m_strPaperPrevention.Length == 0)
		{
			return;
		}
		

		if(m_fElapseTime >= m_cfPaperPreventionTime)
		{
			m_fElapseTime = 0.0f;
			m_strPaperPrevention = string.Empty;
			return;
		}
		
		m_fElapseTime += Time.smoothDeltaTime;
	}
	


	/// <summary>
	/// Uses a random server-supplied message if any exist; otherwise, or if the chosen text is
	/// empty, it uses key loading_tip_1 through loading_tip_7, because the integer Range excludes
	/// 8. It goes through AddChat like any message.
	/// </summary>
	private void showTipNotice()
	{
		int cnt = Network_Web.Net_Data.GetInstance().m_stChatMsgData.Count;
		
		csChatData ChatData = new csChatData();
		
		ChatData.Clear();
		
		ChatData.m_eType = eCHAT_TYPE.TIP_NOTICE;

		if( cnt > 0 )
		{
			int idxText = Random.Range(0, cnt);
			ChatData.m_strText = Network_Web.Net_Data.GetInstance().m_stChatMsgData[ idxText ].strText;
		}
		else
		{
			int idxText = Random.Range(1, 8);
			ChatData.m_strText = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("loading_tip_{0}", idxText));
		}

		if( string.IsNullOrEmpty(ChatData.m_strText) )
		{
			ChatData.m_strText = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("loading_tip_{0}", Random.Range(1, 8)));
		}

		AddChat( ChatData );
	}
	



	/// <summary>
	/// Raid gains are ignored and costumes are always queued for sending. Other cards are queued
	/// for sending if they pass the ROOM_CHAT check, otherwise queued for a local notice if they
	/// pass ALL_CHAT, and otherwise dropped.
	/// </summary>
	public void Add_SendChatData(ST_CHAT_HAVECARD _getitem)
	{
		if(_getitem.gettype == (int)eCHAT_GAINPLACE.RAID)
		{
			return;
		}
		
		// 코스츔은 항상 보냄. 캐릭터만 갯수 체크.
		if(_getitem.cardtype == (int)eCHAT_GETITEM.COSTUME)
		{
			m_stChatSendItem.Add(_getitem);
		}
		else 
		if(Data_Base.PlayerData.GetInstance().Check_ChatViewCard(_getitem.cardindex, _getitem.grade, _getitem.cardtype, E_CHATACQUIRE.ROOM_CHAT))
		{
			m_stChatSendItem.Add(_getitem);
		}
		else
		
		if(Data_Base.PlayerData.GetInstance().Check_ChatViewCard(_getitem.cardindex, _getitem.grade, _getitem.cardtype, E_CHATACQUIRE.ALL_CHAT))
		{
			m_stChatViewItem.Add(_getitem);
		}
	}
	
	
	public void Send_ItemData()
	{
		if(m_stChatSendItem.Count > 0)
		{
			StartCoroutine("SEND_CHATHAVECARD");
		}

		if(m_stChatViewItem.Count > 0)
		{
			StartCoroutine("VIEW_CHATVIEWITEM");
		}
		
		
	}
	

	/// <summary>
	/// Sends the front card, removes it and waits 0.3 seconds, so cards added while the loop runs
	/// are still sent.
	/// </summary>
	private IEnumerator SEND_CHATHAVECARD()
	{
		while(m_stChatSendItem.Count > 0)
		{
			CNetworkManager.GetInstance().m_netsend.Send_AcquireCard(m_stChatSendItem[0].gettype, m_stChatSendItem[0].cardtype, m_stChatSendItem[0].cardindex, m_stChatSendItem[0].level);
			m_stChatSendItem.RemoveAt(0);
			
			
			yield return  new WaitForSeconds(0.3f);
		}
		
		yield return null;
	}




	/// <summary>
	/// Builds a GET_NOTICE entry with the player's own ID and nickname, and removes the card before
	/// AddChat.
	/// </summary>
	private IEnumerator VIEW_CHATVIEWITEM()
	{
		while(m_stChatViewItem.Count > 0)
		{
			csChatData ChatData = new csChatData();
			
			ChatData.Clear();
			
			ChatData.m_eType = eCHAT_TYPE.GET_NOTICE;
			
			ChatData.m_KakaoID = CNetworkManager.GetInstance().Get_GameID();
			
			ChatData.m_strNickName = CNetworkManager.GetInstance().Get_nickname();
			
			ChatData.m_eGainGet = (eCHAT_GAINPLACE)m_stChatViewItem[0].gettype;
			ChatData.m_cardindex = m_stChatViewItem[0].cardindex;
			ChatData.m_eplayertype = (eCHAT_GETITEM)m_stChatViewItem[0].cardtype;	
			ChatData.m_ecardLevel = m_stChatViewItem[0].level;
			
			m_stChatViewItem.RemoveAt(0);
			GetInstance().AddChat(ChatData);
			
			
			yield return  new WaitForSeconds(0.3f);
		}
		
		yield return null;
	}




	public void HideChatWindow()
	{
		if(Network.CPacketProcessFunction.GetInstance().GetPvPGame())
		{
			if(m_PvPChat != null)
			{
				m_PvPChat.Exit_Event();
			}
		}
		else
		{
			if(m_ChatMenu != null)
			{
				m_ChatMenu.Exit_Event();
			}
		}
	}
}

/// <summary>
/// Shows the newest history line on its panel and hides the panel five seconds after the last
/// Refresh.
/// </summary>
public class Chat_Mini : MonoBehaviour 
{
	private const float m_cfShowTime = 5.0f;
	private const float m_cfChatLineSize = 0.7f;
	
	public Chat_Line m_ChatLine;
	
	private float m_fElapseTime = 0.0f;
	
	
	private UIPanel m_Panel = null;


	private List<csChatData> m_listChatData;


	private bool m_iswindowclose = false;

	/// <summary>
	/// Index of the history entry last rendered; -1 means nothing has been rendered.
	/// </summary>
	private int m_viewLine = -1;


	public UILabel m_chat_mini_label0;	// 채팅 

	public int m_nLastChattingLine = 0;

	bool m_bCheckTime = false;

	private void Start()
	{
		Check_listChatData();
		
		Check_Panel();
	}


	private void LabelManagement()
	{
		//	채팅
		m_chat_mini_label0.text = BpTextResourceManager.GetInstance().GetStringWithKey(string.Empty);
	}
	
	
	private void Check_Panel()
	{
		if(m_Panel == null)
		{
			m_Panel = GetComponent<UIPanel>();
		}
	}
	
	private void Check_listChatData()
	{
		if(m_listChatData == null)
		{
			m_listChatData = Chat_Manager.GetInstance().GetListData();
		}
	}
	
	
	/// <summary>
	/// Showing sets alpha to 1 and refreshes. Hiding only sets alpha to 0 and leaves the timer flag
	/// unchanged.
	/// </summary>
	public void Set_ChatMiniActive (bool _active, bool _iswindowclose = false)
	{
        m_iswindowclose=_iswindowclose;

        Check_Panel();
		
		if(_active)
		{
			m_Panel.alpha = 1.0f;
            Refresh();
        }
		else
		{
			m_Panel.alpha = 0.0f;
		}
		

	}

	/// <summary>
	/// Returns early on an empty history, or when the newest index was already rendered and the
	/// call came from a window close.
	/// </summary>
	private void CreateChatLine()
	{
		Check_listChatData();
		
		int lastIndex = m_listChatData.Count - 1;
		
		if(lastIndex <0 || (m_viewLine == lastIndex && m_iswindowclose))
		{
			return;
		}
		
		
		m_ChatLine.ResetChatLine();
		m_ChatLine.Initialize(lastIndex);

		m_viewLine = lastIndex;
	}
	
	/// <summary>
	/// Resets the elapsed time before rebuilding and re-arms the timer that Update checks.
	/// </summary>
	public void Refresh()
	{
		Check_listChatData();
		
		int lastIndex = m_listChatData.Count - 1;
		
		m_fElapseTime = 0.0f;
		
		CreateChatLine();

        m_bCheckTime = true;

        m_nLastChattingLine = lastIndex;
	}
	
	
	private void Update()
	{
		if(!m_bCheckTime)
			return;
		
		UpdateTimer();
	}
	
	
	/// <summary>
	/// Hides the panel only while it is fully visible and five seconds have passed, then stops
	/// timing until the next Refresh.
	/// </summary>
	private void UpdateTimer()
	{
		if(m_Panel.alpha == 1.0f && m_fElapseTime >= m_cfShowTime)
		{
			Set_ChatMiniActive(false);

            m_bCheckTime = false;
            return;
		}
		
		m_fElapseTime += Time.smoothDeltaTime;
	}
}
