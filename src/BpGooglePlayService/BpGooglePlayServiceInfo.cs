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
	private string m_sId;
}

}
