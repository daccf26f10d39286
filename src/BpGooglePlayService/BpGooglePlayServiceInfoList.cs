using System.Collections.Generic;

namespace BpGooglePlayService {
/// <summary>
/// The achievements or leaderboards of one info callback, in the order the payload gave them.
/// </summary>
public class BpGooglePlayServiceInfoList {
	/// <summary>
	/// nCount only sizes the list; a negative count makes List throw.
	/// </summary>
	public BpGooglePlayServiceInfoList(int nCount) {
		m_arrServiceInfoList = new List<BpGooglePlayServiceInfo>(nCount);
	}

	private List<BpGooglePlayServiceInfo> m_arrServiceInfoList;

	public void AddServiceInfo(BpGooglePlayServiceInfo info) {
		m_arrServiceInfoList.Add(info);
	}
}

}
