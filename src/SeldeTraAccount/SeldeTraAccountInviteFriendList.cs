/*
 * Collects friend ids to invite in the order they are added; duplicates and nulls are kept as
 * given.
 */
using System.Collections.Generic;

namespace SeldeTraAccount
{
public class SeldeTraAccountInviteFriendList
{
	public SeldeTraAccountInviteFriendList()
	{
		m_arrInviteIds = new List<string>();
	}
	
	public void AddInviteId(string sInviteFriendId)
	{
		m_arrInviteIds.Add(sInviteFriendId);
	}
	private List<string> m_arrInviteIds = null;
	/// <summary>
	/// Returns the internal list itself, not a copy.
	/// </summary>
	public List<string> InviteFriendIds
	{
		get{ return m_arrInviteIds; }
		private set { m_arrInviteIds=value; }
	}
}
}
