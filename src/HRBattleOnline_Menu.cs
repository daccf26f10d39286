using UnityEngine;

/// <summary>
/// Lobby of the online home-run battle reached outside the mode-select pages: it asks the game
/// server for a random opponent, shows both players' states (one object per HB_CHANGE_STATE in
/// m_MyState and m_OtherState) and starts the match when both are ready. Without an opponent the
/// server hands a dummy one (DEMY_DATA), played offline against the AI.
/// </summary>
public class HRBattleOnline_Menu : MonoBehaviour
{
	public GameObject[] m_MyState;
	public GameObject[] m_OtherState;
	public GameObject m_OtherPlayer;

	private HRBATTLENET_MENU_STATE m_eState = HRBATTLENET_MENU_STATE.INIT;
	private bool m_bMyReady = false;
	private bool m_bOtherReady = false;
	private bool m_bOtherLeave = false;

	private static HRBattleOnline_Menu pInstance = null;

	public static HRBattleOnline_Menu GetInstance()
	{
		if (pInstance == null)
		{
			pInstance = FindObjectOfType(typeof(HRBattleOnline_Menu)) as HRBattleOnline_Menu;
		}
		return pInstance;
	}

	void OnDestroy()
	{
		if (pInstance == this)
			pInstance = null;
	}

	void Start()
	{
		Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.INIT);
	}

	/// <summary>
	/// Stores the state, then runs its entry action; some actions move on at once.
	/// </summary>
	public void Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE eState)
	{
		m_eState = eState;
		switch (eState)
		{
		case HRBATTLENET_MENU_STATE.INIT:
			Director.MenuDirector.GetInstance().m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.HR_MENU_BATTLE;
			Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.ONLINE;
			m_bMyReady = false;
			m_bOtherReady = false;
			m_bOtherLeave = false;
			SetOther(false);
			CallBack_MyChangeState((int)HB_CHANGE_STATE.WAITING);
			Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.LOGIN_SEND);
			break;

		case HRBATTLENET_MENU_STATE.LOGIN_SEND:
			if (CNetworkManager.GetInstance().MatchNetworking(Network.E_SOCKETTYPE.GAME, Network.E_PVPGAME_TYPE.PVPGAME_HOMERUN, Network.E_PVPMATCH_TYPE.PVPMATCH_RANDOM))
				m_eState = HRBATTLENET_MENU_STATE.REGIST_WAIT;
			else
				Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.NET_ERROR);
			break;

		case HRBATTLENET_MENU_STATE.JOINGAME_ENTER:
			m_bOtherLeave = false;
			CallBack_MyChangeState((int)HB_CHANGE_STATE.IN);
			Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.JOINGAME_WAIT);
			break;

		case HRBATTLENET_MENU_STATE.JOINGAME_READY:
		case HRBATTLENET_MENU_STATE.SEND_READY:
			if (CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME))
				CNetworkManager.GetInstance().m_netsend.Send_Battle(Network.E_TCPPACKET.COMM_CS_BATTLEREADY);
			CallBack_MyChangeState((int)HB_CHANGE_STATE.WAITING_OK);
			break;

		case HRBATTLENET_MENU_STATE.JOINGAME_LEAVE:
			// With a room on the game server the leave goes there and its answer brings
			// MENU_BATTLE; otherwise the menu closes at once.
			if (CNetworkManager.GetInstance().m_gamekey > -1 && CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME))
				CNetworkManager.GetInstance().m_netsend.Send_Battle(Network.E_TCPPACKET.COMM_CS_BATTLELEAVE);
			else
				Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.MENU_BATTLE);
			CNetworkManager.GetInstance().m_BattleJoin.Initialize();
			break;

		case HRBATTLENET_MENU_STATE.GAME_START_WAIT:
			Invoke("Invoke_GameStart", 3.0f);
			break;

		case HRBATTLENET_MENU_STATE.GAME_START:
			Director.MenuDirector.GetInstance().m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.HR_GAME_BATTLE;
			Director.MenuDirector.GetInstance().m_nGameMode = EnumList.GAMEMODE.HOMERUNBATTLE;
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PVPSTART);
			break;

		case HRBATTLENET_MENU_STATE.OTHER_ENTER:
			SetOther(true);
			CallBack_OtherChangeState((int)HB_CHANGE_STATE.IN);
			break;

		case HRBATTLENET_MENU_STATE.OTHER_LEAVE:
			m_bOtherLeave = true;
			m_bOtherReady = false;
			SetOther(false);
			if (CNetworkManager.GetInstance().IsConnect(Network.E_SOCKETTYPE.GAME))
				CNetworkManager.GetInstance().m_netsend.Send_Battle(Network.E_TCPPACKET.COMM_CS_BATTLELEAVE);
			break;

		case HRBATTLENET_MENU_STATE.MENU_BATTLE:
			CancelInvoke();
			// An opponent leaving only clears their side; leaving ourselves closes the menu.
			if (m_bOtherLeave)
			{
				m_bOtherLeave = false;
				SetOther(false);
				break;
			}
			CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.GAME);
			Director.MenuDirector.GetInstance().m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.HR_MENU;
			UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
			break;

		case HRBATTLENET_MENU_STATE.DEMY_DATA:
			Director.MenuDirector.GetInstance().m_networkGame = EnumList.HR_ONLINEGAME.OFFLINE;
			CNetworkManager.GetInstance().Init_GameKey();
			CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.GAME);
			// "4" asks the league matching for the home-run opponent, as the mode pages do.
			Network_Web.Net_Data.GetInstance().m_sendparam[0] = 4.ToString();
			Network_Web.Net_Mgr.GetInstance().Web_LeagueMatching();
			Network.CPacketProcessFunction.GetInstance().m_bDemyData = true;
			SetOther(true);
			CallBack_OtherChangeState((int)HB_CHANGE_STATE.IN);
			Invoke("Invoke_DemyReady", 3.0f);
			break;

		case HRBATTLENET_MENU_STATE.NET_ERROR:
			CancelInvoke();
			CNetworkManager.GetInstance().Disconnect(Network.E_SOCKETTYPE.GAME);
			Director.MenuDirector.GetInstance().m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.HR_MENU;
			UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
			break;
		}
	}

	/// <summary>
	/// Our own state (a HB_CHANGE_STATE value) as the server reports it.
	/// </summary>
	public void CallBack_MyChangeState(int nState)
	{
		ShowState(m_MyState, nState);
		m_bMyReady = nState == (int)HB_CHANGE_STATE.WAITING_OK;
		CheckBothReady();
	}

	/// <summary>
	/// The opponent's state (a HB_CHANGE_STATE value); OUT means they left.
	/// </summary>
	public void CallBack_OtherChangeState(int nState)
	{
		ShowState(m_OtherState, nState);
		if (nState == (int)HB_CHANGE_STATE.OUT)
		{
			Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.OTHER_LEAVE);
			return;
		}
		m_bOtherReady = nState == (int)HB_CHANGE_STATE.WAITING_OK;
		CheckBothReady();
	}

	/// <summary>
	/// The back button: leaves the room, or the menu when there is none.
	/// </summary>
	public void Click_PrevBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
		Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.JOINGAME_LEAVE);
	}

	private void CheckBothReady()
	{
		// Online the server starts the countdown (GAME_START_WAIT); against the dummy it starts
		// here.
		if (m_bMyReady && m_bOtherReady && Director.MenuDirector.GetInstance().m_networkGame == EnumList.HR_ONLINEGAME.OFFLINE
			&& m_eState != HRBATTLENET_MENU_STATE.GAME_START_WAIT && m_eState != HRBATTLENET_MENU_STATE.GAME_START)
		{
			Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.GAME_START_WAIT);
		}
	}

	private void Invoke_GameStart()
	{
		Change_HRBattleOnline_MenuState(HRBATTLENET_MENU_STATE.GAME_START);
	}

	private void Invoke_DemyReady()
	{
		if (Network.CPacketProcessFunction.GetInstance().m_bDemyData)
			CallBack_OtherChangeState((int)HB_CHANGE_STATE.WAITING_OK);
	}

	private void SetOther(bool bShow)
	{
		if (m_OtherPlayer != null)
			m_OtherPlayer.SetActive(bShow);
		if (!bShow)
			ShowState(m_OtherState, -1);
	}

	private void ShowState(GameObject[] objs, int nState)
	{
		if (objs == null)
			return;
		for (int i = 0; i < objs.Length; i++)
			objs[i].SetActive(i == nState);
	}
}
