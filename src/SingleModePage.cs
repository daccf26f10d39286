using UnityEngine;
using UIManager;

/// <summary>
/// The single season page (view SINGLE). m_ReadyPage holds the schedule and start controls; it is
/// hidden while the season-end golden glove popup is up. m_SingleStart is the page's game-start
/// flag, which the failed start answer clears, and m_bPostSeason marks the post season, when
/// the mid-season goals are closed; m_PostSeason, on the ready page, shows the place and starts the post season's games.
/// </summary>
public class SingleModePage : MonoBehaviour
{
	public GameObject m_ReadyPage;
	public UILabel m_PostRankLabel;
	public UIGrid m_ScheduleGrid;
	public GameObject m_ScheduleItem;
	public GameObject m_PostSeason;

	public bool m_SingleStart = false;
	public bool m_bPostSeason = false;

	private static SingleModePage pInstance = null;

	public static SingleModePage GetInstance()
	{
		if (pInstance == null)
		{
			pInstance = FindObjectOfType(typeof(SingleModePage)) as SingleModePage;
		}
		return pInstance;
	}

	// The page is up: the busy indicator the mode's pick put up (MethodsManager.SingleSeasonSelect) goes, as the other mode pages' starts take it.
	void OnEnable()
	{
		Indicator.GetInstance().setMainVisible(false);
		// (a post season being played goes on over the page's visits and the matches)
		m_bPostSeason = Director.MenuDirector.GetInstance().m_bPostSeason;
		m_PostSeason.SetActive(m_bPostSeason);
		if (m_bPostSeason)
			SetPostRank();
		SetSchedule();
		// No season being played (none made yet, or the last one ended or was reset): the difficulty pick makes one.
		if (Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.nState != 1)
			Util.PopupBox.GetInstance().SetSingleLevelBox();
	}

	void OnDestroy()
	{
		if (pInstance == this)
			pInstance = null;
	}

	/// <summary>
	/// Lists the season's days in the schedule grid, one ScheduleItem row each. A day the team does not play
	/// (Schedule_Setting false) is a break; else the row is the team's next game against the other side of its
	/// pairing, side 0 away and side 1 at home, as the games are played (MethodsManager.SetAutoPlayRecord), with both scores (-1 until played)
	/// and the team's result (1 win, 2 draw, 3 loss).
	/// </summary>
	public void SetSchedule()
	{
		Data_Base.PennantData pennant = Data_Base.PennantData.GetInstance();
		int nMyTeam = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		int nGame = 0;
		for (int day = 0; day < pennant.m_stSchedule.m_nMaxWeeks[pennant.m_stSchedule.difficulty]; day++)
		{
			GameObject row = NGUITools.AddChild(m_ScheduleGrid.gameObject, m_ScheduleItem);
			row.name = m_ScheduleItem.name;
			row.SetActive(true);
			ScheduleItem item = row.GetComponent<ScheduleItem>();
			if (!pennant.Schedule_Setting(day, 0, false))
			{
				item.SetScheduleItem(nGame, -1, -1, true, string.Empty, string.Empty, string.Empty);
				continue;
			}
			nGame++;
			for (int i = 0; i < pennant.m_stSchedule.m_nMaxTeam / 2; i++)
			{
				int nAway = pennant.GetScheduleTeam(i, 0);
				int nHome = pennant.GetScheduleTeam(i, 1);
				if (nHome == nMyTeam || nAway == nMyTeam)
					item.SetScheduleItem(nGame, pennant.m_stSchedule.scheduleScore[nHome, day], pennant.m_stSchedule.scheduleScore[nAway, day], false,
						Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(nHome == nMyTeam ? nAway : nHome),
						nHome == nMyTeam ? "single_icon_home" : "single_icon_away", m_strResultSprite[pennant.m_stSchedule.gameResult[nMyTeam, day]]);
			}
		}
		m_ScheduleGrid.repositionNow = true;
	}

	// The result mark of gameResult: none while unplayed, then win, draw, loss.
	private static readonly string[] m_strResultSprite = { string.Empty, "single_icon_win", "single_icon_draw", "single_icon_lose" };

	/// <summary>
	/// Shows the team's final place of the regular season.
	/// </summary>
	public void SetPostRank()
	{
		Data_Base.PennantData.GetInstance().SetSeasonRanking();
		int nRank = Data_Base.PennantData.GetInstance().m_stSchedule.SeasonRanking[Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx];
		if (m_PostRankLabel != null)
			m_PostRankLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("SingleResult_text2", nRank);
	}

	/// <summary>
	/// The post season of a team placed 1 to 4 (the golden glove's place popup): two playoff games and the series
	/// (ePOSTSEASON), against the other teams of the top four from the lowest placed up. Its schedule is saved and the
	/// ready page shows the start of its first game.
	/// </summary>
	public void StartPostSeason()
	{
		Data_Base.PennantData pennant = Data_Base.PennantData.GetInstance();
		int nMyTeam = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		System.Collections.Generic.List<int> schedule = Network_Web.Net_Data.GetInstance().m_stSingleScheduleData;
		schedule.Clear();
		for (int nRank = 4; nRank >= 1; nRank--)
			for (int t = 0; t < pennant.m_stSchedule.m_nMaxTeam; t++)
				if (t != nMyTeam && pennant.m_stSchedule.SeasonRanking[t] == nRank)
					schedule.Add(t);
		pennant.m_stPostSeason.nGame = 0;
		Director.MenuDirector.GetInstance().m_bPostSeason = true;
		m_bPostSeason = true;
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONSCHEDULESAVE);
		m_PostSeason.SetActive(true);
	}

	/// <summary>
	/// The post season's next game starts as the schedule's quick game starts a season game (its game and teams are
	/// the post season's, MethodsManager.SetCurrentGameCount).
	/// </summary>
	public void CallBackPostSeasonStart()
	{
		m_ScheduleItem.GetComponent<ScheduleItem>().callbackQuickGame();
	}

	/// <summary>
	/// The return button goes back to the lobby.
	/// </summary>
	public void CallBackReturnBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_SingleStart = false;
		ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
	}
}
