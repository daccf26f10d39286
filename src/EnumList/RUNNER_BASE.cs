namespace EnumList
{
	/// <summary>
	/// Occupied-base bits of the simulator's base state, as BASE_STATE numbers them.
	/// </summary>
	public enum RUNNER_BASE
	{
		RUNNER_ONE = 1,
		RUNNER_TWO = 2,
	}
}
