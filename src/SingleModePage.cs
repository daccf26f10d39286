using UnityEngine;
using UIManager;

/// <summary>
/// The single season page (view SINGLE). m_ReadyPage holds the schedule and start controls; it is
/// hidden while the season-end golden glove popup is up. m_SingleStart is the page's game-start
/// flag, which the failed start answer clears, and m_bPostSeason marks the post season, when
/// the mid-season goals are closed.
/// </summary>
public class SingleModePage : MonoBehaviour
{
	public GameObject m_ReadyPage;
	public UILabel m_PostRankLabel;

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
	/// The return button goes back to the lobby.
	/// </summary>
	public void CallBackReturnBtn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_SingleStart = false;
		ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
	}
}
