/*
 * Holds one friend's account data, set once by the constructor and read-only afterwards because
 * every setter is private.
 */
namespace SeldeTraAccount
{
public class SeldeTraAccountFriendInfo
{
	/// <summary>
	/// Arguments map one to one onto the fields; the image argument is stored as m_sProfileImageURL
	/// and read back through ImageURL. Null or empty strings are kept as given.
	/// </summary>
	public SeldeTraAccountFriendInfo(string sNickName, string sID, string sImageURL, bool bBlock, string sHashedID, bool bDeviceSupport, string sMessageUserKey)
	{
		m_sNickName = sNickName;
		m_sID = sID;
		m_sProfileImageURL = sImageURL;
		m_bBlock = bBlock;
		m_sHashedID = sHashedID;
		m_bDeviceSupport = bDeviceSupport;
		m_sMessageUserKey = sMessageUserKey;
	}
	
	private string m_sNickName = null;
	public string NickName
	{
		get { return m_sNickName; } 
		private set { m_sNickName = value; }
	}
	
	private string m_sID = null;
	public string ID
	{
		get { return m_sID; } 
		private set { m_sID = value; }
	}
	
	private string m_sProfileImageURL = null;
	public string ImageURL
	{
		get { return m_sProfileImageURL; } 
		private set { m_sProfileImageURL = value; }
	}
	
	private bool m_bBlock = false;
	public bool Block
	{
		get { return m_bBlock; } 
		private set { m_bBlock = value; }
	}
	
	/// <summary>
	/// ID and HashedID are separate values taken from the caller; nothing here derives one from the
	/// other.
	/// </summary>
	private string m_sHashedID = null;
	public string HashedID
	{
		get { return m_sHashedID; } 
		private set { m_sHashedID = value; }
	}

	private bool m_bDeviceSupport = false;
	public bool DeviceSupport
	{
		get { return m_bDeviceSupport; } 
		private set { m_bDeviceSupport = value; }
	}
	
	private string m_sMessageUserKey = null;
	public string MessageUserKey
	{
		get { return m_sMessageUserKey; } 
		private set { m_sMessageUserKey = value; }
	}
}

}
