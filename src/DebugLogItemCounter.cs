/*
 * Recounts the item list of a DebugLogInfo by type and hands the counts back to it.
 */
using UnityEngine;
using System;

public sealed class DebugLogItemCounter 
{
	LogTypeCount mLogCount = new LogTypeCount();
	
	public void countingLog( DebugLogInfo debugLogInfo )
	{
	    // The same LogTypeCount object is reused and handed out by reference, so it is reset
	    // before each count.
	    mLogCount.clear();
	    foreach (DebugLogItem debugLogItem in debugLogInfo.DebugLogItemList)
	    {
	    	switch (debugLogItem.Type)
	    	{
	    		case LogType.Log:
	    			mLogCount.increaseLogCount();
	    		    break;
	    	    
	    	    case LogType.Warning:
	    			mLogCount.increaseWarningCount();
	    		    break;
	    	    
	    	    case LogType.Error:
	    			mLogCount.increaseErrorCount();
	    	        break;
	    	        
	    	    // Exceptions and any other type not listed above are counted as errors.
	    	    default:
	    	        mLogCount.increaseErrorCount();
	    	        break;
	    	}
	    }
	    
	    // Counts are of display items, so in collapse mode a repeated message counts once.
	    debugLogInfo.TypeLogCount = mLogCount;
	}
}
