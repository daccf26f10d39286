/// <summary>
/// Options of the in-game option page. Its gauges are the Gauge_Option ones the option page
/// uses, so the options carry the same slots (Gauge_Option.OPTION_TYPE, the m_bOptionCheck
/// order of OptionPage_New).
/// </summary>
public enum OPTION_MEMBER
{
	OPTION_EXPLAINVOICE = 0,
	OPTION_VIBRATION = 1,
	OPTION_WEATHER = 3,
	OPTION_PHOTOPUBLIC = 4,
	OPTION_AUTORUNNING = 5,
	OPTION_PLAYNAMEVIEW = 6,
	OPTION_AUTODEFENDING = 7,
	OPTION_INCAMECHAT = 18,
}
