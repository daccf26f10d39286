/*
 * Declares a chat mode enum whose only value, NORMAL, is 0.
 */
namespace EnumList
{
	public enum CHAT_MODE
	{
		NORMAL,
	}
}
