/*
 * Mutable per-type counters; DebugLogItemCounter fills them and also adds exceptions and other
 * types to the error count.
 */
using UnityEngine;

public sealed class LogTypeCount
{
	int log;
	int warning;
	int error;
	
	public int Log { get { return log; } }
	public int Warning { get { return warning; } }
	public int Error { get { return error; } }
	
	public void increaseLogCount()
	{
		log++;
	}
	
	public void increaseWarningCount()
	{
		warning++;
	}
	
	public void increaseErrorCount()
	{
		error++;
	}
	
	/// <summary>
	/// Resets all three counters in place, which every holder of this object also sees.
	/// </summary>
	public void clear()
	{
		log = 0;
		warning = 0;
		error = 0;
	}
}
