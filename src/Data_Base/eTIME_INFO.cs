/*
 * Indexes date and time fields from YEAR 0 to SECOND 5, with MAX 6.
 */
namespace Data_Base
{
	public enum eTIME_INFO
	{	
		eTIME_INFO_YEAR = 0,
		eTIME_INFO_MONTH,
		eTIME_INFO_DAY,
		eTIME_INFO_HOUR,
		eTIME_INFO_MINUTE,
		eTIME_INFO_SECOND,
		eTIME_INFO_MAX,
	};
}
