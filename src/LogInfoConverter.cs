/*
 * Turns raw log entries into display items written into a list supplied by the caller. In collapse
 * mode, entries with the same message and stack trace become one item whose count grows per
 * repeat; otherwise every entry gets its own item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public sealed class LogInfoConverter 
{
	Dictionary<string, DebugLogItem> mCollapseDictionary = new Dictionary<string, DebugLogItem>();
	List<DebugLogItem> mDebugLogItemList = new List<DebugLogItem>();
	
	bool bCollapse = false;
	
	public bool BCollapse { get { return bCollapse; } }
		
	/////////////////////////////////////////////////////////////////
	// convert
	/////////////////////////////////////////////////////////////////
	
	public void convertToDebugLogItemList (List<LogInfo> logInfoList, List<DebugLogItem> debugLogItemList)
	{
		// The caller's list is stored and then cleared and refilled, so earlier contents are lost.
		mDebugLogItemList = debugLogItemList;
		if (bCollapse)
		{
			makeCollapseDebugLogItemList(logInfoList);
		}
		else
		{
			makeDebugLogItemList(logInfoList);
		}
	}
	
	public void flipCollapse()
	{
		bCollapse = !bCollapse;
	}
	
	/////////////////////////////////////////////////////////////////
	// make DebugLogItemList for display
	/////////////////////////////////////////////////////////////////
	
	void makeCollapseDebugLogItemList(List<LogInfo> logInfoList)
	{
		mCollapseDictionary.Clear();
		mDebugLogItemList.Clear();
		foreach(LogInfo logItem in logInfoList)
		{
			// The key is the message joined directly to the stack trace; type and time are not
			// part of it, so merged entries keep the first entry's type and time.
			string distinctKey = logItem.LogString + logItem.StackTrace;
			if (mCollapseDictionary.ContainsKey(distinctKey))
			{
				mCollapseDictionary[distinctKey].increaseCollapseCount();
			}
			else
			{
				DebugLogItem debugLogItem = new DebugLogItem(logItem);
				mCollapseDictionary.Add(distinctKey, debugLogItem);
			}
		}
		
		// Items come out in the dictionary's enumeration order.
		DebugLogItem[] debugLogItems = new DebugLogItem[mCollapseDictionary.Count];
		mCollapseDictionary.Values.CopyTo(debugLogItems, 0);
		for (int i=0; i<debugLogItems.Length; i++)
		{
			mDebugLogItemList.Add(debugLogItems[i]);
		}
	}
		
	void makeDebugLogItemList(List<LogInfo> logInfoList)
	{
		mDebugLogItemList.Clear();
		for (int i=0; i<logInfoList.Count; i++)
		{
			mDebugLogItemList.Add( new DebugLogItem(logInfoList[i]) );
		}
	}
}
