using System.Collections;
using UnityEngine;
using Network_Web;
using Util;

using EnumList;
using Data_Base;

public partial class TeamManagerment : MonoBehaviour
{
	/// <summary>
	/// Fill state of the pitcher list, one per InitHavePitcher; the callbacks of one build and of
	/// the scrolling after it share it.
	/// </summary>
	private HavePitcherFiller m_HavePitcherFiller = null;

	/// <summary>
	/// Pooled item slot (0..7) of the next batter item filled.
	/// </summary>
	private int m_nHaveBatterIndex = 0;

	/// <summary>
	/// Item fill callback of the owned batter list: the owned card at index on one of the eight
	/// pooled items (named 100..107), or an empty item past the owned count. Cards that play the
	/// selected position with a higher grade are highlighted.
	/// </summary>
	void InitHaveBatter2(UIListItem item, int index)
	{
		// A new build starts at index 0 while m_bStart is cleared.
		if (!m_bStart && index == 0)
			m_nHaveBatterIndex = 0;

		int nBatSlot = TeamData.GetInstance().m_HaveList[0].Count;
		int nIndex = m_nHaveBatterIndex;
		bool bFeel = false;
		GameObject scr = item.Target;
		scr.transform.name = (nIndex + 100).ToString();

		if (nBatSlot > index)
		{
			TeamData.stTeamHaveList have = TeamData.GetInstance().m_HaveList[0][index];
			BatterInfo bat = PlayerData.GetInstance().GetBatterByIndex(have.nIndex, have.pHave);
			bat.setTeamInfo(PlayerData.GetInstance().GetMyLeagueTeam());
			m_HaveScrollData[0].pBatList[nIndex] = bat;

			if (bat.position1 == select_Pos && select_grade < bat.grade)
				bFeel = true;

			int nSelectType = GetHaveSelectType(bat.serial_idx);
			// A rebuild draws into the existing item; the first build draws a new card on it
			// and wires its clicks to this page.
			if (m_bStart)
			{
				m_HaveScrollData[0].pCardList[nIndex] = scr = DrawPlayerCard.GetInstance().DrawBatterCard(bat, scr.transform, scr, nSelectType, true, bFeel, -1, false, true);
			}
			else
			{
				scr.GetComponent<UIButtonMessage>().target = this.gameObject;
				m_HaveScrollData[0].pCardList[nIndex] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, scr.transform, null, nSelectType, true, bFeel, -1, false, true);
			}
		}
		else
		{
			scr.GetComponent<UIButtonMessage>().target = null;
		}

		m_HaveScrollData[0].pSelectList[nIndex] = ObjectTools.findChild<UISprite>(scr, "select", true);
		scr.transform.localScale = BASE_SCALE_HAVE;

		m_nHaveBatterIndex++;
		if (m_nHaveBatterIndex > 7)
			m_nHaveBatterIndex = 0;
	}

	/// <summary>
	/// Item fill callback of the owned pitcher list (HavePitcherFiller.FillItem does the drawing).
	/// </summary>
	void InitHavePitcher2(UIListItem item, int index)
	{
		if (m_HavePitcherFiller == null || (!m_bStart && index == 0))
		{
			m_HavePitcherFiller = new HavePitcherFiller();
			m_HavePitcherFiller.page = this;
			m_HavePitcherFiller.PitSlot = TeamData.GetInstance().m_HaveList[1].Count;
			m_HavePitcherFiller.nIndex = 0;
			m_HavePitcherFiller.bFeel = false;
		}
		m_HavePitcherFiller.FillItem(item, index);
	}

	/// <summary>
	/// How a batter card is marked in the owned list: 2 when it is a double selection, 1 when it
	/// is selected with a slot, 0 otherwise.
	/// </summary>
	private int GetHaveSelectType(long serial_idx)
	{
		for (int i = 0; i < 2; i++)
		{
			if (m_SelectData[i].nType != -1 && m_SelectData[i].pBat.serial_idx == serial_idx)
			{
				if (m_SelectData[i].bDouble)
					return 2;
				return m_SelectData[i].nSlot == -1 ? 0 : 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// The warning popup was closed; the auto line-up can be asked for again.
	/// </summary>
	public void CallBack_AutoLineUpCheck(int value)
	{
		m_bAutoFlag = false;
		Indicator.GetInstance().Disabled();
	}

	/// <summary>
	/// Fills the line-up with the best owned cards: every batter and pitcher slot in turn takes
	/// the owned card of the same position that beats it, by the team and year filter of the auto
	/// line-up popup first, then by grade and level. A player already in the line-up is never
	/// taken twice. Each change goes to the server like a manual one, one after the other.
	/// </summary>
	void SetAutoLineUp()
	{
		StartCoroutine(Cor_AutoLineUp());
	}

	private IEnumerator Cor_AutoLineUp()
	{
		Indicator.GetInstance().Active();
		TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();

		for (int nType = 0; nType < 2; nType++)
		{
			int nSlotCount = nType == 0 ? team.m_tblBI.Length : team.m_tblPI.Length;
			for (int nSlot = 0; nSlot < nSlotCount; nSlot++)
			{
				int nHave = FindAutoLineUpCard(nType, nSlot);
				if (nHave < 0)
					continue;

				SelectForAutoLineUp(nType, nSlot, nHave);
				setLineupToServer2(nType, nSlot, nHave + 100);

				// A change that was not sent (a popup asks first) ends the auto line-up.
				if (!Net_Data.GetInstance().m_bCard_Change_Flag)
				{
					m_bAutoFlag = false;
					Indicator.GetInstance().Disabled();
					yield break;
				}
				while (Net_Data.GetInstance().m_bCard_Change_Flag)
					yield return null;
			}
		}

		m_bAutoFlag = false;
		Indicator.GetInstance().Disabled();
		reflashPlayerCard();
	}

	/// <summary>
	/// The owned-list index of the card that should replace line-up slot nSlot, or -1.
	/// </summary>
	private int FindAutoLineUpCard(int nType, int nSlot)
	{
		TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();
		System.Collections.Generic.List<TeamData.stTeamHaveList> list = TeamData.GetInstance().m_HaveList[nType];

		int[] arrSID;
		int nPosition, nGrade, nLevel;
		if (nType == 0)
		{
			BatterInfo bat = team.m_tblBI[nSlot];
			if (bat == null)
				return -1;
			arrSID = new int[team.m_tblBI.Length];
			for (int i = 0; i < arrSID.Length; i++)
				arrSID[i] = team.m_tblBI[i] != null ? team.m_tblBI[i].sidx : -1;
			nPosition = bat.position1;
			nGrade = GradeOrder(bat.grade);
			nLevel = Utility.G_GetInt(bat.g_level);
		}
		else
		{
			PitcherInfo pit = team.m_tblPI[nSlot];
			if (pit == null)
				return -1;
			arrSID = new int[team.m_tblPI.Length];
			for (int i = 0; i < arrSID.Length; i++)
				arrSID[i] = team.m_tblPI[i] != null ? team.m_tblPI[i].sidx : -1;
			nPosition = pit.position1;
			nGrade = GradeOrder(pit.grade);
			nLevel = Utility.G_GetInt(pit.g_level);
		}

		int nBest = -1;
		int nBestGrade = nGrade, nBestLevel = nLevel;
		bool bBestFilter = false;
		for (int i = 0; i < list.Count; i++)
		{
			TeamData.stTeamHaveList have = list[i];
			if (have.nPosition != nPosition)
				continue;
			if (!autoLineUp_BufCheck(nType == 0 ? PLAYER_TYPE.BATTER : PLAYER_TYPE.PITCHER, arrSID, have.nSID, nSlot))
				continue;

			int nFilter = nType == 0 ? GetTeamAndYearCheck_bat(team.m_tblBI[nSlot], have) : GetTeamAndYearCheck_pit(team.m_tblPI[nSlot], have);
			// 2: only the line-up card fits the filter, so it stays.
			if (nFilter == 2)
				return -1;

			int nHaveGrade = GradeOrder(GradeOfHave(nType, have));
			bool bBetter = nHaveGrade > nBestGrade || (nHaveGrade == nBestGrade && have.nLevel > nBestLevel);
			// 1: only the owned card fits the filter, so it wins over any card that does not.
			if ((nFilter == 1 && !bBestFilter) || (nFilter == 1) == bBestFilter && bBetter)
			{
				nBest = i;
				nBestGrade = nHaveGrade;
				nBestLevel = have.nLevel;
				bBestFilter = nFilter == 1;
			}
		}
		return nBest;
	}

	private int GradeOfHave(int nType, TeamData.stTeamHaveList have)
	{
		if (nType == 0)
			return PlayerData.GetInstance().GetBatterByIndex(have.nIndex, have.pHave).grade;
		return PlayerData.GetInstance().GetPitcherByIndex(have.nIndex, have.pHave).grade;
	}

	/// <summary>
	/// Rank of a grade in the order 1, 2, 3, 12, 11, 4; unknown grades rank lowest.
	/// </summary>
	private static int GradeOrder(int nGrade)
	{
		return System.Array.IndexOf(new int[] { 1, 2, 3, 12, 11, 4 }, nGrade);
	}

	/// <summary>
	/// Sets the two selections as a manual change would: the owned card (slot + 100) and the
	/// line-up slot.
	/// </summary>
	private void SelectForAutoLineUp(int nType, int nSlot, int nHave)
	{
		TeamData.stTeamHaveList have = TeamData.GetInstance().m_HaveList[nType][nHave];
		TeamInfo team = PlayerData.GetInstance().GetMyLeagueTeam();

		m_SelectData[0].Clear();
		m_SelectData[0].nType = nType;
		m_SelectData[0].nSlot = nHave + 100;
		m_SelectData[0].bHave = true;
		m_SelectData[1].Clear();
		m_SelectData[1].nType = nType;
		m_SelectData[1].nSlot = nSlot;
		m_SelectData[1].bHave = false;

		if (nType == 0)
		{
			m_SelectData[0].pBat = PlayerData.GetInstance().GetBatterByIndex(have.nIndex, have.pHave);
			m_SelectData[1].pBat = team.m_tblBI[nSlot];
		}
		else
		{
			m_SelectData[0].pPit = PlayerData.GetInstance().GetPitcherByIndex(have.nIndex, have.pHave);
			m_SelectData[1].pPit = team.m_tblPI[nSlot];
		}
	}
}
