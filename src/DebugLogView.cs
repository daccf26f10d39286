/*
 * Draws an on-screen log console with Unity's immediate-mode GUI. A bar at the top shows clear,
 * collapse, fps, three type filter buttons with counts, and hide; below it a scroll list of log
 * rows, and at the bottom the message and stack trace of the selected row. Each button toggles
 * state in the DebugLogViewManager and then calls notifyLogInfoChanged, which rebuilds the display
 * list from the LogCollector. setLogCollector must run before any log notification or button
 * press, since those read the collector.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public sealed class DebugLogView : MonoBehaviour
{
	/// <summary>
	/// Height in pixels of the top bar; the log area starts one pixel below it.
	/// </summary>
	const int mGuiTopAreaHeight = 50;
	const string resourcePath = "LogSystem/";
	
	DebugLogViewManager mDebugLogViewManager;
	LogCollector mLogCollector;
	/// <summary>
	/// Same object as the manager's DebugLogInfo, which is refilled in place on every update.
	/// </summary>
	DebugLogInfo mDebugLogInfo;
		
	/// <summary>
	/// Nothing is drawn until show is called; LogSystem calls it when an exception is logged.
	/// </summary>
	bool bShow;

	Vector2 mLogScrollPosition = Vector2.zero;
	Vector2 mDetailScrollPosition = Vector2.zero;
	
	Texture2D logIcon;
	Texture2D warningIcon;
	Texture2D errorIcon;
	
	/// <summary>
	/// These three GUIContent objects are shared between the top bar and the log rows, so their
	/// text is overwritten before every use.
	/// </summary>
	GUIContent logContent;
	GUIContent warningContent;
	GUIContent errorContent;
	
	GUIStyle barStyle;
	GUIStyle buttonActiveStyle;

	GUIStyle backStyle;
	GUIStyle evenLogStyle;
	GUIStyle oddLogStyle;
	GUIStyle logButtonStyle;
	GUIStyle selectedLogStyle;
	GUIStyle stackLabelStyle;
	GUIStyle scrollerStyle;

	/////////////////////////////////////////////////////////////////
	// method
	/////////////////////////////////////////////////////////////////
	
	// Awake
	void Awake()
	{
		mDebugLogViewManager = new DebugLogViewManager();
		mDebugLogInfo = mDebugLogViewManager.DebugLogInfo;
		
		loadResourceForDebugView();
		
		DontDestroyOnLoad(gameObject);
	}
	
	/////////////////////////////////////////////////////////////////
	// reference set, get method
	/////////////////////////////////////////////////////////////////
	// SetReferences
	public void setLogCollector( LogCollector logCollector )
	{
		mLogCollector = logCollector;
	}
	
	/////////////////////////////////////////////////////////////////
	// log methods
	/////////////////////////////////////////////////////////////////
	
	public void notifyLogInfoChanged()
	{
		mDebugLogViewManager.updateDebugLogInfo( mLogCollector.getLogInfoList() );
		mDebugLogInfo = mDebugLogViewManager.DebugLogInfo;
		
		// point scroll bottom
		mLogScrollPosition.y = Mathf.Infinity;
	}
	
	/////////////////////////////////////////////////////////////////
	// button methods
	/////////////////////////////////////////////////////////////////
	
	public void show()
	{
		bShow = true;
	}
	
	void hide()
	{
		bShow = false;
	}
	
	void clear()
	{
		// Empties the collector's own list, so the entries are gone for crash reports too, not
		// only from the view.
		mLogCollector.clearLogInfoList();
		notifyLogInfoChanged();
	}
	
	void collapse()
	{
		mDebugLogViewManager.flipCollapse();
		notifyLogInfoChanged();
	}
	
	void logFilter()
	{
		mDebugLogViewManager.flipLogFilter();
		notifyLogInfoChanged();
	}
	
	void warnningFilter()
	{
		mDebugLogViewManager.flipWarnningFilter();
		notifyLogInfoChanged();
	}
	
	void errorAndExceptionFilter()
	{
		mDebugLogViewManager.flipErrorAndExceptionFilter();
		notifyLogInfoChanged();
	}
	
	/////////////////////////////////////////////////////////////////
	// gui methods
	/////////////////////////////////////////////////////////////////
	
	void OnGUI()
	{
		if (bShow)
		{
			guiTopArea();
			guiLogArea();
			guiDetailArea();
		}
	}
	
	void guiTopArea()
	{
		int nLog = mDebugLogInfo.LogCount;
		int nWarnning = mDebugLogInfo.WarnningCount;
		int nError = mDebugLogInfo.ErrorCount;
		
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, mGuiTopAreaHeight), backStyle);
        GUILayout.BeginHorizontal(barStyle);

        if (GUILayout.Button("Clear", barStyle, GUILayout.Height(mGuiTopAreaHeight)))
        {
            clear();
        }

        if (GUILayout.Button("Collapse", mDebugLogViewManager.BCollapse ? buttonActiveStyle : barStyle, GUILayout.Height(mGuiTopAreaHeight)))
        {
            collapse();
        }

        GUILayout.FlexibleSpace();

        // Truncated, so a smoothed frame time of 0.016 s shows 62 rather than 62.5.
        int fps = (int)(1.0f / Time.smoothDeltaTime);
        GUILayout.Label("fps : " + fps, barStyle);

        logContent.text = nLog + string.Empty;
        // The highlighted style means the type is shown; barStyle means it is being filtered out.
        if (GUILayout.Button(logContent, !mDebugLogViewManager.BFilterLog ? buttonActiveStyle : barStyle, GUILayout.Height(mGuiTopAreaHeight)))
        {
            logFilter();
        }

        warningContent.text = nWarnning + string.Empty;
        if (GUILayout.Button(warningContent, !mDebugLogViewManager.BFilterWarnning ? buttonActiveStyle : barStyle, GUILayout.Height(mGuiTopAreaHeight)))
        {
            warnningFilter();
        }

        errorContent.text = nError + string.Empty;
        if (GUILayout.Button(errorContent, !mDebugLogViewManager.BFilterError ? buttonActiveStyle : barStyle, GUILayout.Height(mGuiTopAreaHeight)))
        {
            errorAndExceptionFilter();
        }

        if (GUILayout.Button("  Hide  ", !bShow ? buttonActiveStyle : barStyle, GUILayout.Height(mGuiTopAreaHeight)))
        {
            hide();
        }

        GUILayout.EndHorizontal();
        GUILayout.EndArea();
	}
	
	void guiLogArea()
	{		
		List<DebugLogItem> debugLogItemList = mDebugLogInfo.DebugLogItemList;
		
		// With a 1080-pixel screen this area spans y 51 to 861, and the detail area below takes
		// the remaining 219 pixels.
		float contextAreaHeight = Screen.height*0.75f;
		GUILayout.BeginArea(new Rect(0, mGuiTopAreaHeight+1, Screen.width, contextAreaHeight), backStyle);
		mLogScrollPosition = GUILayout.BeginScrollView(mLogScrollPosition);
		
        GUILayout.BeginVertical(barStyle);
		for (int i=0; i<debugLogItemList.Count; i++)
		{			
			GUIContent content = null;
			switch (debugLogItemList[i].Type)
			{
				case LogType.Log:
				    content = logContent;
				    break;
				    
				case LogType.Warning:
				    content = warningContent;
				    break;
				    
				case LogType.Error:
				    content = errorContent;
				    break;
				   
				default:
				    content = errorContent;
				    break;
			}
			// Overwrites the shared content text with this row's message; the top bar sets its
			// count text again on the next OnGUI call.
			content.text = debugLogItemList[i].LogString;
			
			GUILayout.BeginHorizontal();
				
			// Selection is compared by reference, and every update builds new items, so a rebuilt
			// list shows no highlighted row while the detail area keeps the old item.
			if (mDebugLogViewManager.isSelectedLog( debugLogItemList[i] ))
			{
				GUILayout.Label(content, selectedLogStyle);
			}
			else if (GUILayout.Button(content, i%2 == 1 ? oddLogStyle : evenLogStyle))
			{
				mDebugLogViewManager.setSelectedLogIndex(debugLogItemList[i]);
			}
			
			if (mDebugLogViewManager.BCollapse)
			{
				// The merge count appears only in collapse mode, where each row stands for all
				// identical entries.
				GUILayout.Label(debugLogItemList[i].CollapseCount+string.Empty, barStyle, GUILayout.Width(50.0f));
			}
				
			GUILayout.EndHorizontal();
		}
		GUILayout.EndVertical();

		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}
	
	void guiDetailArea()
	{
		// Starts right below the log area and fills the rest of the screen: top of 0.75 of the
		// height plus 51, height of 0.25 of the height minus 51.
		GUILayout.BeginArea(new Rect(0, Screen.height*0.75f+mGuiTopAreaHeight+1, Screen.width, Screen.height*0.25f-mGuiTopAreaHeight-1), backStyle);
		
		
		// getSelectedLogString needs a selection, so the check must come first.
		if (mDebugLogViewManager.existSelectedLog())
		{
			mDetailScrollPosition = GUILayout.BeginScrollView(mDetailScrollPosition);

				string stackTrace = mDebugLogViewManager.getSelectedLogString();
				GUILayout.Label(stackTrace, stackLabelStyle);
				
			GUILayout.EndScrollView();
		}
		
		GUILayout.EndArea();
	}
	
	/////////////////////////////////////////////////////////////////
	// load resource
	/////////////////////////////////////////////////////////////////
	void loadResourceForDebugView()
	{
		// Resources.Load returns null for a missing asset, leaving the icon or background empty
		// rather than failing.
		logIcon = Resources.Load(resourcePath+"log_icon", typeof(Texture2D)) as Texture2D;
		warningIcon = Resources.Load(resourcePath+"warning_icon", typeof(Texture2D)) as Texture2D;
		errorIcon = Resources.Load(resourcePath+"error_icon", typeof(Texture2D)) as Texture2D;
		
		logContent = new GUIContent(string.Empty, logIcon, "show or hide logs");
		warningContent = new GUIContent(string.Empty, warningIcon, "show or hide warnings");
		errorContent = new GUIContent(string.Empty, errorIcon, "show or hide errors");
		
		// create GUIStyles directlly, because important to reference GUIStyle variable. 
		barStyle = new GUIStyle();
		barStyle.border = new RectOffset(1, 1, 1, 1);
		barStyle.normal.background = Resources.Load(resourcePath+"bar", typeof(Texture2D)) as Texture2D;
		barStyle.active.background = Resources.Load(resourcePath+"button_active", typeof(Texture2D)) as Texture2D;
		barStyle.alignment = TextAnchor.MiddleCenter;
		barStyle.margin = new RectOffset(1, 1, 1, 1);
		barStyle.padding = new RectOffset(4, 4, 4, 4);
		barStyle.wordWrap = true;
		barStyle.clipping = TextClipping.Clip;

		buttonActiveStyle = new GUIStyle();
		buttonActiveStyle.border = new RectOffset(1, 1, 1, 1);
		buttonActiveStyle.normal.background = Resources.Load(resourcePath+"button_active") as Texture2D;
		buttonActiveStyle.alignment = TextAnchor.MiddleCenter;
		buttonActiveStyle.margin = new RectOffset(1, 1, 1, 1);
		buttonActiveStyle.padding = new RectOffset(4, 4, 4, 4);
		
		backStyle = new GUIStyle();
		backStyle.normal.background = Resources.Load(resourcePath+"even_log") as Texture2D;

		evenLogStyle = new GUIStyle();
		evenLogStyle.wordWrap = true;
		
		oddLogStyle = new GUIStyle();
		oddLogStyle.normal.background = Resources.Load(resourcePath+"odd_log") as Texture2D;
		oddLogStyle.wordWrap = true;

		// About one thirty-second of the screen height: 1080 gives 67 minus 33, so 34.
		int logFontSize = (Screen.height >> 4)-(Screen.height >> 5);

		logButtonStyle = new GUIStyle();
		logButtonStyle.wordWrap = true;
		logButtonStyle.fontSize = logFontSize;
				
		selectedLogStyle = new GUIStyle();
		selectedLogStyle.normal.background = Resources.Load(resourcePath+"selected") as Texture2D;
		selectedLogStyle.normal.textColor = Color.white;
		selectedLogStyle.wordWrap = true;
		selectedLogStyle.fontSize = logFontSize;

		stackLabelStyle = new GUIStyle();
		stackLabelStyle.wordWrap = true;
		stackLabelStyle.fontSize = logFontSize;

		scrollerStyle = new GUIStyle();
		scrollerStyle.normal.background = Resources.Load(resourcePath+"bar") as Texture2D;
	}
	
}
