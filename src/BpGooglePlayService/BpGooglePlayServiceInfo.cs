namespace BpGooglePlayService {
/// <summary>
/// One achievement or leaderboard as the native side lists it; either value may be null when the
/// payload left it empty.
/// </summary>
public class BpGooglePlayServiceInfo {
	public BpGooglePlayServiceInfo(string sName, string sId) {
		m_sName = sName;
		m_sId = sId;
	}

	private string m_sName;
	public string Name {
		get { return m_sName; }
		private set { m_sName = value; }
	}

	private string m_sId;
	public string Id {
		get { return m_sId; }
		private set { m_sId = value; }
	}
}

}
