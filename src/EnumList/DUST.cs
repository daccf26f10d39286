/*
 * Numbers dust kinds RUNNING 1 to FLYCATCH 4 after NONE 0, with MAX 5.
 */
namespace EnumList
{
	public enum DUST
	{
		NONE = 0,
		RUNNING,
		SLIDING,
		CATCH,
		FLYCATCH,
		MAX
	};
}
