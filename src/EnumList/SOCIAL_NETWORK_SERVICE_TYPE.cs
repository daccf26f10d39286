namespace EnumList
{
	/// <summary>
	/// Login kinds (sns_id): the guest login sets 1.
	/// </summary>
	public enum SOCIAL_NETWORK_SERVICE_TYPE
	{
		GUEST = 1,
	}
}
