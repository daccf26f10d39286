using UnityEngine;
using Data_Base;
using Network_Web;
using Director;
using UIManager;

/// <summary>
/// The single home-run derby page (view HOMERUN). Page 1 is the entrance; page 2 shows the batter
/// (the team's best home-run hitter for today's weather, or a friend's batter chosen in
/// m_FriendPop) and starts the derby. Pow and con shown are the batter's home-run values; the
/// start adds weather, equipment (own batters) and the training levels.
/// </summary>
public class HomerunPage : MonoBehaviour
{
	public GameObject m_Page1;
	public GameObject m_Page2;
	public HomerunFriend m_FriendPop;
	public GameObject m_CardBG;
	public UILabel m_PowLabel;
	public UILabel m_ConLabel;
	public UILabel m_LevelLabel;

	/// <summary>
	/// Set when the start is sent, so it goes once; the failed answer clears it.
	/// </summary>
	public bool m_bStart = false;

	private const int FRIEND_SLOT = 3;

	private BatterInfo[] m_TopBatter = new BatterInfo[4];
	private int m_nSelectBat = 0;
	private GameObject m_Card = null;

	private static HomerunPage pInstance = null;

	public static HomerunPage GetInstance()
	{
		if (pInstance == null)
		{
			pInstance = FindObjectOfType(typeof(HomerunPage)) as HomerunPage;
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
		Director.MenuDirector.GetInstance().m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.HR_MENU_SINGLE;
		InitTopBatter();
		LevelUpReflash(Net_Data.GetInstance().m_nHomerunLevel);
		m_Page1.SetActive(true);
		m_Page2.SetActive(false);
		if (m_FriendPop != null)
			m_FriendPop.gameObject.SetActive(false);
	}

	/// <summary>
	/// Scores the 15 batters of the league team by (contact + power) times today's weather and
	/// keeps the best three; the fourth slot is for a friend's batter.
	/// </summary>
	private void InitTopBatter()
	{
		TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();
		int nWeather = Net_Data.GetInstance().m_stHomerunGameInfo.weather;
		System.Collections.Generic.List<int> slots = new System.Collections.Generic.List<int>();
		for (int i = 0; i < 15; i++)
			slots.Add(i);
		slots.Sort(delegate(int a, int b)
		{
			return Score(team.m_tblBI[b], nWeather).CompareTo(Score(team.m_tblBI[a], nWeather));
		});
		for (int j = 0; j < 3; j++)
			m_TopBatter[j] = team.m_tblBI[slots[j]];
		m_nSelectBat = 0;
	}

	private float Score(BatterInfo bat, int nWeather)
	{
		float fWeather = Database.GetInstance().DB_Get_Weather(nWeather, bat.weather);
		return (bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT) + bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER)) * fWeather;
	}

	public float GetMyBat_Pow()
	{
		return m_TopBatter[m_nSelectBat].get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER);
	}

	public float GetMyBat_Con()
	{
		return m_TopBatter[m_nSelectBat].get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT);
	}

	public void ClearSelect()
	{
		m_FriendPop.ClearSelect();
	}

	/// <summary>
	/// Takes friend nIndex's batter at the friend's level and closes the friend list.
	/// </summary>
	public void SelectFriendBat(int nIndex)
	{
		Net_Data.stHOMERUN_FRIEND friend = Net_Data.GetInstance().m_stHomerunFriend[nIndex];
		BatterInfo bat = PlayerData.GetInstance().GetBatterByIndex(friend.nPlayerIndex);
		Util.Utility.G_SetInt(bat.g_level, friend.nPlayerLevel);

		m_TopBatter[FRIEND_SLOT] = bat;
		m_nSelectBat = FRIEND_SLOT;
		MenuDirector.GetInstance().m_nBatNum = friend.nUserIndex;

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF21);
		m_FriendPop.gameObject.SetActive(false);
		RefreshBatter();
	}

	/// <summary>
	/// The batting training level changed (home-run level up popup).
	/// </summary>
	public void LevelUpReflash(int nLevel)
	{
		if (m_LevelLabel != null)
			m_LevelLabel.text = string.Format("Lv.{0}", nLevel);
		RefreshBatter();
	}

	/// <summary>
	/// Back from the ranking views: shows the batter page.
	/// </summary>
	public void HR_Page2Active()
	{
		HomerunPageActive(true);
		m_Page1.SetActive(false);
		m_Page2.SetActive(true);
		RefreshBatter();
	}

	/// <summary>
	/// Hides the page while a ranking view covers it, and shows it again after.
	/// </summary>
	public void HomerunPageActive(bool bActive)
	{
		gameObject.SetActive(bActive);
	}

	/// <summary>
	/// Page 1 moves on to the batter page; on the batter page it starts the derby.
	/// </summary>
	public void CallBackNextBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);
		if (m_Page1.activeSelf)
		{
			HR_Page2Active();
			return;
		}
		GameStart();
	}

	/// <summary>
	/// Page 2 goes back to page 1; page 1 goes back to the lobby.
	/// </summary>
	public void CallBackReturnBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		if (m_Page2.activeSelf)
		{
			m_Page2.SetActive(false);
			m_Page1.SetActive(true);
			return;
		}
		MenuDirector.GetInstance().m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.HR_MENU;
		ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
	}

	/// <summary>
	/// Hands the batter and its pow and con to the director and asks the server to start.
	/// </summary>
	private void GameStart()
	{
		if (m_bStart)
			return;
		m_bStart = true;

		BatterInfo bat = m_TopBatter[m_nSelectBat];
		Net_Data.stHOMERUN_GAME_INFO info = Net_Data.GetInstance().m_stHomerunGameInfo;
		float fWeather = Database.GetInstance().DB_Get_Weather(info.weather, bat.weather);
		float fPow = bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER) * fWeather;
		float fCon = bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT) * fWeather;

		if (m_nSelectBat != FRIEND_SLOT)
		{
			fPow += (int)PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().GetAbility(EnumList.eEQUIP_WEAR.POW, bat.grade);
			fCon += (int)PlayerData.GetInstance().GetMyLeagueTeam().Get_Equip().GetAbility(EnumList.eEQUIP_WEAR.CON, bat.grade);
			MenuDirector.GetInstance().m_nBatNum = -1;
		}
		// Training level 1 adds nothing, so level 4 adds 3.
		if (info.batterLevel != null && info.batterLevel.Length >= 2)
		{
			fPow += info.batterLevel[0] - 1;
			fCon += info.batterLevel[1] - 1;
		}

		MenuDirector director = MenuDirector.GetInstance();
		director.m_nGameMode = EnumList.GAMEMODE.HOMERUNBATTLE;
		// The player's team and a computer team, as the battle's start sets them: the scene then
		// loads as a game of this account (else as a test start, with every tutorial step done).
		director.m_myTeam = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		director.m_cpuTeam = Random.Range(0, 8);
		director.m_networkGame = MenuDirector.GAMETYPE.LOCAL;
		director.m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.HR_GAME_SINGLE;
		director.m_nHomerunPlayer = bat;
		director.m_nHomerunPow = (int)fPow;
		director.m_nHomerunCon = (int)fCon;
		director.m_bHomerunWeather = info.weather == bat.weather;
		director.m_nHomerunRandomIdx = info.randomItem;

		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_START);
	}

	private void RefreshBatter()
	{
		BatterInfo bat = m_TopBatter[m_nSelectBat];
		if (bat == null)
			return;
		if (m_CardBG != null)
			m_Card = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG.transform, m_Card, 0, true, false, -1, false, true);
		if (m_PowLabel != null)
			m_PowLabel.text = GetMyBat_Pow().ToString();
		if (m_ConLabel != null)
			m_ConLabel.text = GetMyBat_Con().ToString();
	}
}
