/*
 * Sends at most one crash report per cool-down period. reportCrashLog waits for the end of the
 * frame, captures the screen as JPG bytes, builds a report string from the given logs and the
 * image, sets the cool-down flag and starts the upload. Update accumulates scaled frame time while
 * the flag is set and clears the flag once more than ten seconds have passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public sealed class CrashReporter : MonoBehaviour
{
	string mReportURL;
	/// <summary>
	/// While true, new report requests are dropped rather than queued.
	/// </summary>
	bool bReportCoolDown;
	float accumTime;
	float reportCoolDownTime;
	
	/////////////////////////////////////////////////////////////////
	// mothod
	/////////////////////////////////////////////////////////////////
	
	// Awake
	void Awake()
	{
		bReportCoolDown = false;
		accumTime = 0.0f;
		reportCoolDownTime = 10.0f;
		// DontDestroyOnLoad
		DontDestroyOnLoad( gameObject );
	}
	
	// Update
	void Update() 
	{
		if (bReportCoolDown) 
		{
			// Time.deltaTime follows Time.timeScale, so with a time scale of 0 the cool-down never
			// ends.
			accumTime += Time.deltaTime;
			if (accumTime > reportCoolDownTime) 
			{
				accumTime = 0.0f;
				bReportCoolDown = false;
			}
		}
	}
	
	/////////////////////////////////////////////////////////////////
	// report crash log method
	// don't report again during the cool down.
	/////////////////////////////////////////////////////////////////

	public void setReportURL(string reportURL)
	{
		mReportURL = reportURL;
	}
	
	public IEnumerator reportCrashLog(List<LogInfo> logInfoList)
	{
		// The wait lets the capture run after the current frame has been rendered, and the
		// cool-down check happens only after this wait.
		yield return new WaitForEndOfFrame();
		
		if (!bReportCoolDown)
		{
		    byte[] captureBytes = LogviewScreenCapture.captureScreenToJPG();
		
			ReportFormatter reportFormatter = new ReportFormatter();
			string reportString = reportFormatter.createReportString( logInfoList, captureBytes );
			
			// Set before the upload starts, so an exception raised while the upload is pending
			// cannot trigger a second report.
			bReportCoolDown = true;
			
			StartCoroutine( sendToReportServer(reportString) );
		}
	}
	
	IEnumerator sendToReportServer(string reportString)
	{
		// Passing a byte array makes WWW send a POST with the UTF-8 report as its body, to
		// whatever URL setReportURL last stored.
		WWW www = new WWW(mReportURL, Encoding.UTF8.GetBytes(reportString));
		yield return www;
		
		if (www.error != null) 
		{
		} 
	}
}
