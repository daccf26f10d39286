namespace EnumList
{
	/// <summary>
	/// Match weather as m_Weather holds it, numbered as CARD_WEATHER: cloudy is 2, the default.
	/// </summary>
	public enum WEATHER_TYPE
	{
		CLOUDY = 2,
	}
}
