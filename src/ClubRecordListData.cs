/*
 * Holds one club record for the reusable scroll grid, plus the Index and Priority values the grid
 * interface requires, each a plain stored int.
 */
using UnityEngine;


public class ClubRecordListData : NGUIUsage.IReuseItemData 
{
	public ClubManager.CLUB_RECORD_INFO	recordInfo;

	#region comment
	private int m_nIndex = 0;
	public int Index
	{
		get
		{
			return m_nIndex;
		}
		set
		{
			m_nIndex = value;
		}
	}
	private int m_nPriority = 0;
	public int Priority
	{
		get	
		{
			return m_nPriority;
		}
		set
		{
			m_nPriority = value;
		}
	}
	#endregion
}
