/// <summary>
/// An enum whose only member, ZERO, has the value 0.
/// </summary>
public enum WORLD_CLEAR_COUNT
{
	ZERO = 0,
}
