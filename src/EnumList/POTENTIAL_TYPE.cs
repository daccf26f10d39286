namespace EnumList
{
	/// <summary>
	/// NONE is 0.
	/// </summary>
	public enum POTENTIAL_TYPE
	{
		NONE = 0,
		POWER,
		CONTACT, 
		SPEED,
		THROWING,
		FIELDING,
		CONTROL,
		FASTBALL,
		BREAKINGBALL,
		STACONSUM,
		RECOVERY_INNING,
		HITPER,
		MOVEMENT,
		MAX,

		// Per pitch: the straight ball (type 0) takes the fastball potential, the others the
		// breaking-ball one.
		BREAKING = FASTBALL,
		OFFSPEED = BREAKINGBALL,
	}
}
