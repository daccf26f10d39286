/*
 * Carries one club member's index, grade, name and picture URL for a reusable list, with Index and
 * Priority stored as plain ints for the list interface.
 */
using UnityEngine;


public class ClubuserInfoData : NGUIUsage.IReuseItemData 
{

	public	int			userIndex;
	public	int 		userGrade;  //0:가입전, 1:신입, 2:정기회원, 3:우수회원, 4:클럽매니저, 5:클럽장
	public	string		userName;
	public	string		userPicURL;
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
