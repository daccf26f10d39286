/// <summary>Values the web server sends about the network game modes.</summary>
public static class NetworkDefine
{
	/// <summary>The PvP league flag (Net_Data.m_nPvPLeagueFlag): no PvP league, beta league, full league.</summary>
	public static class ePVP_INIT_DATA
	{
		public const int NONE = 0;
		public const int EXCEPTION = 1;
		public const int NORMAL = 2;
	}
}
