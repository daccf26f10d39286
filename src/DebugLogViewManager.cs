/*
 * Builds the list the debug view displays and keeps its toggles and selection. updateDebugLogInfo
 * turns raw log entries into display items (collapsed or not), counts them by type, then removes
 * filtered types; the flip methods only change settings, so the caller must run an update
 * afterwards to see their effect.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class DebugLogViewManager 
{
	DebugLogItem mSelectedDebugLogItem;
	
	LogInfoConverter mLogInfoConverter = new LogInfoConverter();
	DebugLogFilter mDebugLogFilter = new DebugLogFilter();
    DebugLogInfo mDebugLogInfo = new DebugLogInfo(new LogTypeCount(), new List<DebugLogItem>());
	
	public bool BCollapse { get { return mLogInfoConverter.BCollapse; } }
	
	public bool BFilterLog { get { return mDebugLogFilter.BFilterLog; } }
	public bool BFilterWarnning { get { return mDebugLogFilter.BFilterWarnning; } }
	public bool BFilterError { get { return mDebugLogFilter.BFilterError; } }
	
	public DebugLogInfo DebugLogInfo { get { return mDebugLogInfo; } }
	
	/////////////////////////////////////////////////////////////////
	// create display log index for display
	/////////////////////////////////////////////////////////////////
	
	public void updateDebugLogInfo(List<LogInfo> logInfoList)
	{
		// Order matters: counting runs before filtering, so the counts on the filter buttons still
		// include types that are hidden.
		mDebugLogInfo.clear();
		mLogInfoConverter.convertToDebugLogItemList(logInfoList, mDebugLogInfo.DebugLogItemList);
		// A fresh counter per update means each update gets its own count object.
		DebugLogItemCounter counter = new DebugLogItemCounter();
		counter.countingLog(mDebugLogInfo);
		mDebugLogFilter.filtering(mDebugLogInfo.DebugLogItemList);
    }

	public void flipCollapse()
	{
		mLogInfoConverter.flipCollapse();
	}
	
	public void flipLogFilter()
	{
		mDebugLogFilter.flipLogFilter();
	}
	
	public void flipWarnningFilter()
	{
		mDebugLogFilter.flipWarnningFilter();
	}
	
	public void flipErrorAndExceptionFilter()
	{
		mDebugLogFilter.flipErrorAndExceptionFilter();
	}
	
	public void setSelectedLogIndex(DebugLogItem debugLogItem)
	{
		mSelectedDebugLogItem = debugLogItem;
	}
	
	public bool isSelectedLog(DebugLogItem debugLogItem)
	{
		// Reference comparison, so only the exact item object that was clicked matches.
		return mSelectedDebugLogItem == debugLogItem ? true : false;
	}
	
	public bool existSelectedLog()
	{
		return mSelectedDebugLogItem == null ? false : true;
	}
	
	public string getSelectedLogString()
	{
		// Assumes a selection exists; callers check existSelectedLog first.
		return mSelectedDebugLogItem.LogString+"\n"+mSelectedDebugLogItem.StackTrace;
	}
}
