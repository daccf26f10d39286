/*
 * Holds one message type, INVITE 0, with MAX 1.
 */
namespace EnumList
{
	public enum KAKAO_MESSAGETYPE
	{
		INVITE,
		MAX
	};
}
