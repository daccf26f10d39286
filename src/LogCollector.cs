/*
 * Stores incoming log entries in a list capped at 1000 and remembers whether the latest entry was
 * an exception. getRecentLogInfoList returns copies of the last ten entries in their original
 * order, for crash reports.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public sealed class LogCollector
{
	const int RECENT_LOG_COUNT = 10;
	const int MAX_LOG_COUNT = 1000;
	
	List<LogInfo> mLogInfoList;
	
	/// <summary>
	/// Reflects only the most recent entry: any later non-exception entry sets it back to false.
	/// </summary>
	bool bIsExceprionAdded = false;
	
	/////////////////////////////////////////////////////////////////
	// constructor & destructor
	/////////////////////////////////////////////////////////////////
	public LogCollector()
	{
		mLogInfoList = new List<LogInfo>();
	}
	
	/////////////////////////////////////////////////////////////////
	// add, clear method
	/////////////////////////////////////////////////////////////////
	// AddLog
	public void addLogInfo (string logString, string stackTrace, LogType type, float createdTime )
	{
		mLogInfoList.Add( new LogInfo(logString, stackTrace, type, createdTime) );
		
		// When the 1001st entry is added the oldest one is dropped, keeping the list at 1000.
		if (mLogInfoList.Count > MAX_LOG_COUNT)
		{
			mLogInfoList.RemoveAt(0);
		}
		
		checkLogIsException(type);
	}
	
	void checkLogIsException(LogType type)
	{
		if (type == LogType.Exception) { bIsExceprionAdded = true; }
		else                           { bIsExceprionAdded = false; }
	}
	
	// ClearLogList
	public void clearLogInfoList()
	{
		mLogInfoList.Clear();
	}
	
	/////////////////////////////////////////////////////////////////
	// get, put method
	/////////////////////////////////////////////////////////////////
	
	public List<LogInfo> getLogInfoList()
	{
		// Returns the live list, not a copy.
		return mLogInfoList;
	}
	
	public List<LogInfo> getRecentLogInfoList()
	{
		List<LogInfo> recentLogInfoList = createRecentLogInfoList();
		return recentLogInfoList;
	}	
	
	/////////////////////////////////////////////////////////////////
	// create CrashReportInfo, SaveLogInfo method
	/////////////////////////////////////////////////////////////////
	
	List<LogInfo> createRecentLogInfoList()
	{
		// The copies keep the report's list separate from later changes to the collector.
		List<LogInfo> tempList = new List<LogInfo>();
		foreach (LogInfo logInfo in mLogInfoList)
		{
			tempList.Add( new LogInfo(logInfo.LogString, logInfo.StackTrace, logInfo.Type, logInfo.CreatedTime) );
		}
		
		// Reversing, taking the first ten, then reversing back yields the last ten in original
		// order: with 25 entries, entries 15 to 24 are returned.
		tempList.Reverse();
		
		int recentLogItemCount = RECENT_LOG_COUNT;
		// With fewer than ten entries all of them are returned; an empty list gives an empty
		// result.
		if (tempList.Count < RECENT_LOG_COUNT) recentLogItemCount = tempList.Count;
		tempList = tempList.GetRange(0, recentLogItemCount);
		
		tempList.Reverse();
		
		return tempList;
	}
	
	public bool isExceptionAdded()
	{
		return bIsExceprionAdded;
	}

}
