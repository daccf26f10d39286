/*
 * Hooks Unity's log callback and sends every accepted entry to a LogCollector. Awake creates the
 * collector and a crash reporter, and creates the debug view only when a QA file exists in
 * persistent data and Game_Setting.Get_Debug returns true. When the newest entry is an exception,
 * the view is shown and, if enabled, a crash report with the last ten entries is started.
 */
using UnityEngine;
using System.IO;

public sealed class LogSystem : MonoBehaviour
{
	LogCollector mLogCollector;
	CrashReporter mCrashReporter;
	DebugLogView mDebugLogView;
		
	/////////////////////////////////////////////////////////////////
	// unity default method
	/////////////////////////////////////////////////////////////////
	
	// Awake
	void Awake()
	{		
		mLogCollector = new LogCollector();		
		
		mCrashReporter = new GameObject("CrashReporter").AddComponent<CrashReporter>();
		mCrashReporter.setReportURL( LogSystemConfig.getReportURL() );
		
		if (exsistQAFile(LogSystemConfig.getQAConfigFileName()) && Game_Setting.Get_Debug()) 
		{
			mDebugLogView = new GameObject("DebugLogView").AddComponent<DebugLogView>();
			mDebugLogView.setLogCollector(mLogCollector);
		}
		
		// DontDestroyOnLoad
		DontDestroyOnLoad(gameObject);
	}
	
	/////////////////////////////////////////////////////////////////
	// Log Handle method
	/////////////////////////////////////////////////////////////////
	
	// OnEnable
	void OnEnable ()
	{
		// Registered on enable and removed on disable, so logs are captured only while this
		// component is active.
		Application.RegisterLogCallback( HandleLog );
	}
	
	// OnDisable
	void OnDisable ()
	{
		Application.RegisterLogCallback( null );
	}
	
	// HandleLog
	void HandleLog ( string logString, string stackTrace, LogType type )
	{
		// && binds tighter than ||, so each type is paired with its own setting; exceptions and
		// other types are not filtered by this check.
		if (type == LogType.Log && !LogSystemConfig.isIncludeDebugLogCalls() ||
		    type == LogType.Warning && !LogSystemConfig.isIncludeDebugLogWarningCalls() ||
		    type == LogType.Error && !LogSystemConfig.isIncludeDebugLogErrorCalls())
		{
			return;
		}
		
		// Time.realtimeSinceStartup is not affected by time scale.
		mLogCollector.addLogInfo( logString, stackTrace, type, Time.realtimeSinceStartup );
		
		if (mDebugLogView != null) 
		{
		    mDebugLogView.notifyLogInfoChanged();			
		}
		
		if (mLogCollector.isExceptionAdded())
		{
			if (mDebugLogView != null) 
			{
			    mDebugLogView.show();
			}
			
			if (LogSystemConfig.bUseCrashReport)
			{
			    // The reporter's coroutine runs on this component, while the upload coroutine it
			    // starts runs on the reporter.
			    StartCoroutine(mCrashReporter.reportCrashLog( mLogCollector.getRecentLogInfoList() ));
			}
		}
	}
	
	bool exsistQAFile(string path)
	{
		// Only checks that the file exists; its contents are not read.
		string exsistTargetPath = Application.persistentDataPath + "/"+ path;
		return File.Exists(exsistTargetPath);
	}
}
