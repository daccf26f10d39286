/*
 * Carries one reward row's level, texts and flags for the reusable grid, with Index and Priority
 * stored as plain ints for the grid interface.
 */
using UnityEngine;


public class ClubRewardListItemData : NGUIUsage.IReuseItemData 
{

	public	int		level;
	public	string	lbTitle;
	public	string	lbDesc;
	public	bool	success;//현재 클럽의 레벨이 그것보다 같거나 높은지 어부
	public	bool	enableRightArrow;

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
