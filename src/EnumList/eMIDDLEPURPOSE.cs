namespace EnumList
{
	/// <summary>
	/// Middle-purpose settings as the server takes them, numbered as eMIDDLEPURPOSE_STATE (2 done);
	/// anything from GIVEUP on is sent as SUCCESS.
	/// </summary>
	public enum eMIDDLEPURPOSE
	{
		SUCCESS = 2,
		GIVEUP = 3,
	}
}
