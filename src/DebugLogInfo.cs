/*
 * Pairs the per-type counts with the list of items to display; the view and its manager read the
 * same instance and refill it in place.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class DebugLogInfo 
{
	LogTypeCount logCount;
	List<DebugLogItem> debugLogItemList;
	
	public DebugLogInfo (LogTypeCount logCount, List<DebugLogItem> debugLogItemList)
	{
		this.debugLogItemList = debugLogItemList;
		this.logCount = logCount;
	}
	
	public int LogCount { get { return logCount.Log; } }
	public int WarnningCount { get { return logCount.Warning; } }
	public int ErrorCount { get { return logCount.Error; } }
	
	public LogTypeCount TypeLogCount
	{
		// Stores the reference, so later changes to that LogTypeCount object show up here.
		set { logCount = value; }
	}
	
	public List<DebugLogItem> DebugLogItemList { get { return debugLogItemList; } }
	
	/// <summary>
	/// Empties both the counts and the list in place, so anyone holding the list sees it empty.
	/// </summary>
	public void clear()
	{
		logCount.clear();
		debugLogItemList.Clear();
	}
}
