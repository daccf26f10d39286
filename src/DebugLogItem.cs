/*
 * Wraps one LogInfo for display and counts how many identical entries were merged into it.
 */
using UnityEngine;
using System;

public sealed class DebugLogItem
{
	LogInfo logInfo;
	int collapseCount;
	
	public DebugLogItem (LogInfo logInfo)
	{
		this.logInfo = logInfo;
		// Starts at 1 because the wrapped entry counts itself.
		collapseCount = 1;
	}
	
	public string LogString { get { return logInfo.LogString; } }
	public string StackTrace { get { return logInfo.StackTrace; } }
	public LogType Type { get { return logInfo.Type; } }
	public float CreatedTime { get { return logInfo.CreatedTime; } }
	public int CollapseCount { get { return collapseCount; } }
	
	public bool compareLogString(string logString)
	{
		// Compares only the message text by ordinal equality; the stack trace is ignored.
		return logInfo.LogString == logString ? true : false;
	}
	
	
	public void increaseCollapseCount()
	{
		collapseCount++;
	}
}
