namespace Network_Web
{
	public partial class Net_Data
	{
		/// <summary>The token LOGIN_GETCERTTOKEN returned, sent with LOGIN (empty in the editor).</summary>
		public string m_strCertToken = string.Empty;
		/// <summary>The store transaction RAVEN_REGIST opened, sent with RAVEN_VERIFY and RAVEN_CONSUME.</summary>
		public string m_strInAppTid = string.Empty;
	}
}
