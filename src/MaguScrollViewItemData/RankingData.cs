/*
 * Holds one team's ranking row: its input position, a zero-based rank in Priority, its team DB
 * index and its record counts.
 */
namespace MaguScrollViewItemData
{
	using UnityEngine;

	public class RankingData : NGUIUsage.IReuseItemData
	{
		private int m_nIndex;
		private int m_nPriority;

		public int m_nTeamDBIdx;
		public int m_nWins;
		public int m_nDraws;
		public int m_nLoses;

		public int Index
		{
			get { return m_nIndex; }
			set { m_nIndex = value; }
		}

		public int Priority
		{
			get	{ return m_nPriority; }
			set	{ m_nPriority = value; }
		}
	}
}
