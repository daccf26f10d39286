/*
 * Hides log entries by type, working in place on a display list. Each flip method toggles one
 * flag, and filtering removes every entry whose type has its flag set; the error flag covers both
 * Error and Exception entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public sealed class DebugLogFilter 
{
	bool bFilterLog = false;
	/// <summary>
	/// True means entries of this type are removed from the display list.
	/// </summary>
	bool bFilterWarnning = false;
	bool bFilterErrorAndException = false;
	
	public bool BFilterLog { get{ return bFilterLog; } }
	public bool BFilterWarnning { get{ return bFilterWarnning; } }
	public bool BFilterError { get{ return bFilterErrorAndException; } }
	
	/////////////////////////////////////////////////////////////////
	// filtering methods
	/////////////////////////////////////////////////////////////////

	public void filtering( List<DebugLogItem> debugLogItemList )
	{
		if (bFilterLog)
		{
		    filteringLog( debugLogItemList, LogType.Log );
		}
		
		if (bFilterWarnning)
		{
		    filteringLog( debugLogItemList, LogType.Warning );
		}
		
		if (bFilterErrorAndException)
		{
		    filteringLog( debugLogItemList, LogType.Error );
		    filteringLog( debugLogItemList, LogType.Exception );
		}
	}

	public void flipLogFilter()
	{
		bFilterLog = !bFilterLog;
	}
	
	public void flipWarnningFilter()
	{
		bFilterWarnning = !bFilterWarnning;
	}
	
	public void flipErrorAndExceptionFilter()
	{
		bFilterErrorAndException = !bFilterErrorAndException;
	}
	
	void filteringLog( List<DebugLogItem> logInfoList, LogType logType )
	{
		// The list shrinks while it is scanned: after RemoveAt, i is stepped back so the entry
		// that moved into slot i is still checked. For [Log, Log, Warning] with Log filtered, i
		// stays at 0 twice and only the Warning remains.
		for (int i = 0; i<logInfoList.Count; i++)
		{
			if (logInfoList[i].Type == logType)
			{
				logInfoList.RemoveAt(i);
				i--;
			}	
		}
	}
}
