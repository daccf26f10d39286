/*
 * Converts a DateTime to milliseconds elapsed since a fixed start instant, rounded to the nearest
 * whole millisecond by Convert.ToInt64.
 */
using UnityEngine;
using System;

public class TimeStampConvert
{
	private DateTime javaTimeStart = DateTime.Parse("1970-01-01 09:00:00");

	public Int64 ConvertJavaTimeStamp(DateTime time)
	{
		TimeSpan jts = time - javaTimeStart;
		Int64 jtsInt64 = Convert.ToInt64(jts.TotalMilliseconds);
		return jtsInt64;
	}
}
