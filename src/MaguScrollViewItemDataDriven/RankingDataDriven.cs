/*
 * Builds the ranking list on the reuse grid found among the children in Awake, so MakeList must
 * run after Awake. Each array position is a client team index and its value is that team's
 * zero-based rank.
 */
namespace MaguScrollViewItemDataDriven
{
	using UnityEngine;

	public class RankingDataDriven : MonoBehaviour
	{
		NGUIUsage.UIReuseGrid m_uiReuseGrid;

		void Awake()
		{
			m_uiReuseGrid = this.GetComponentInChildren<NGUIUsage.UIReuseGrid>();
		}
		
		public MaguScrollViewItemData.RankingData MakeList(int[] team_rank)
		{
			MaguScrollViewItemData.RankingData myTeamData = null;

			for (int i = 0; i < team_rank.Length; i++)
			{
				int idx_team = Data_Base.Database.GetInstance().GetTeamIndexClientToDB(i);
				MaguScrollViewItemData.RankingData newData = SetItemFromList(i, team_rank[i], idx_team, 1, 1, 1);
				m_uiReuseGrid.AddItem(newData, false);

				// The match is against the client index i, so the result is null when the user's
				// team index falls outside the array.
				if (i == Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx)
				{
					myTeamData = newData;
				}
			}

			// Sorting runs once after all rows are added, and UpdateAllItemData then redraws the
			// rows in their new order.
			m_uiReuseGrid.GetItemList().Sort(m_uiReuseGrid.AscendingSort);
			m_uiReuseGrid.UpdateAllItemData();

			return myTeamData;
		}
		
		public MaguScrollViewItemData.RankingData SetItemFromList(int index, int ranking, int db_idx, int wins, int draws, int loses)
		{
			return new MaguScrollViewItemData.RankingData()
			{
				Index = index
				, Priority = ranking
				, m_nTeamDBIdx = db_idx
				, m_nWins = wins
				, m_nDraws = draws
				, m_nLoses = loses
			};
		}
	}
}
