/*
 * Groups friends into two lists, app friends and other friends, with counts and list capacities
 * taken from the constructor.
 */
using System.Collections.Generic;

namespace SeldeTraAccount
{
public class SeldeTraAccountFriendsInfoList
{
	/// <summary>
	/// The counts only set each list's initial capacity and are stored as given; adding more
	/// friends grows the lists but does not update NumAppFriends or NumOtherFriends. A negative
	/// count throws ArgumentOutOfRangeException.
	/// </summary>
	public SeldeTraAccountFriendsInfoList(int nNumAppFriends, int nNumOtherFriends)
	{
		m_nNumAppFriends = nNumAppFriends;
		m_nNumOtherFriends = nNumOtherFriends;
		
		m_arrAppFriendsList = new List<SeldeTraAccountFriendInfo>(m_nNumAppFriends);
		m_arrOtherFriendsList = new List<SeldeTraAccountFriendInfo>(m_nNumOtherFriends);
	}

	/// <summary>
	/// Leaves both counts at zero and both lists null, so AddAppFriend and AddOtherFriend need the
	/// two-argument constructor.
	/// </summary>
	public SeldeTraAccountFriendsInfoList()
	{
	}
	
	private int m_nNumOtherFriends = 0;
	public int NumAppFriends
	{
		get { return m_nNumAppFriends; } 
		private set { m_nNumAppFriends = value; }
	}
	
	private int m_nNumAppFriends = 0;
	public int NumOtherFriends
	{
		get { return m_nNumOtherFriends; } 
		private set { m_nNumOtherFriends = value; }
	}

	private List<SeldeTraAccountFriendInfo> m_arrAppFriendsList;
	public List<SeldeTraAccountFriendInfo> AppFriendsList {
		get { return m_arrAppFriendsList; }
		private set { m_arrAppFriendsList = value; }
	}
	
	private List<SeldeTraAccountFriendInfo> m_arrOtherFriendsList;
	public List<SeldeTraAccountFriendInfo> OtherFriendsList {
		get { return m_arrOtherFriendsList; }
		private set { m_arrOtherFriendsList = value; }
	}
	
	public void AddAppFriend(SeldeTraAccountFriendInfo friendInfo)
	{
		AppFriendsList.Add(friendInfo);
	}
	
	public void AddOtherFriend(SeldeTraAccountFriendInfo friendInfo)
	{
		OtherFriendsList.Add(friendInfo);
	}
}
}
