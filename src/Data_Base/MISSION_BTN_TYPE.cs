/*
 * Integer mission tab constants; MAX is one past MONTH and NONE is -1.
 */
namespace Data_Base
{
	public class MISSION_BTN_TYPE
	{
		public const int NONE = -1;
		public const int DAILY = 0;
		public const int WEEK = 1;
		public const int CHALLENGE = 2;
		public const int MONTH = 3;
		public const int MAX = 4;
	};
}
