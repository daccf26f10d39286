/*
 * Assembles a plain-text report: version and nickname from LogSystemConfig, a device and runtime
 * summary, the custom log, one block per log entry, then the screenshot as base64 inside
 * MIME-style part headers. The pieces are joined in that fixed order with newline separators. The
 * class holds no state; the system summary reads live Application, SystemInfo and Time values at
 * call time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public sealed class ReportFormatter {
	
	public ReportFormatter() {
	}
	
	/// <summary>
	/// An empty logInfoList yields just the header sections and the screenshot part; captureBytes
	/// must not be null, since Convert.ToBase64String throws on null.
	/// </summary>
	public string createReportString(List<LogInfo> logInfoList, byte[] captureBytes) {
		
		string reportString = string.Empty;
		
		reportString = reportString + "version : " + LogSystemConfig.appendLogGameVersion();
		reportString = reportString + appendNextLine();
		reportString = reportString + "nickname : " + LogSystemConfig.appendLogUserNickname();
		reportString = reportString + appendNextLine();
		reportString = reportString + appendSystemInfo();
		reportString = reportString + appendNextLine();
		reportString = reportString + LogSystemConfig.appendCustomLog();
		reportString = reportString + appendNextLine();
		
		foreach(LogInfo logInfo in logInfoList) {
			reportString = reportString + appendLogInfo(logInfo);
			reportString = reportString + appendNextLine();
		}
		reportString = reportString + appendScreenCapture(captureBytes);
		
		return reportString;
	}
	
	private string appendSystemInfo() {
		
		string systemInfoStr = string.Empty;
		
		#region networkStatus
		string networkStatus = null;
		// Carrier data maps to 3G or LTE, local area network to wifi, and any other reachability
		// to not Reachable.
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			networkStatus = "3G or LTE";
		else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			networkStatus = "wifi";
		else
			networkStatus = "not Reachable";
		#endregion //networkStatus
		
		systemInfoStr += "RandomNumber" + UnityEngine.Random.Range(1, 10) + "\n";
		systemInfoStr = systemInfoStr + "network status = " + networkStatus + "\n";
		systemInfoStr = systemInfoStr + "device model = " + SystemInfo.deviceModel + "\n";
		systemInfoStr = systemInfoStr + "device name = " + SystemInfo.deviceName + "\n";
		systemInfoStr = systemInfoStr + "device deviceType = " + SystemInfo.deviceType + "\n";
		systemInfoStr = systemInfoStr + "device operatingSystem = " + SystemInfo.operatingSystem + "\n";
		systemInfoStr = systemInfoStr + "deviece graphicsDeviceName = " + SystemInfo.graphicsDeviceName + "\n";
		systemInfoStr += "graphicsMemorySize = " + SystemInfo.graphicsMemorySize + "\n";
		systemInfoStr += "maxTextureSize = " + SystemInfo.maxTextureSize + "\n\n";
		
		// Converts megabytes to kilobytes, so 4096 MB prints as 4,194,304 kb with group
		// separators.
		int deviceMem = System.Math.Abs(SystemInfo.systemMemorySize * 1024); //MB * 1024 to kb.
		systemInfoStr = systemInfoStr + string.Format("device systemMemorySize = {0:#,##0} kb", deviceMem) + "\n";
		
		systemInfoStr += "\n";
		int totalSeconds = (int)Time.realtimeSinceStartup;
		systemInfoStr = systemInfoStr + "frameCount = " + Time.frameCount.ToString() + "\n";
		DateTime curDate = DateTime.Now;
		// Writes local time as 14 digits: four for the year, then two each for month, day, hour,
		// minute and second.
		systemInfoStr = systemInfoStr + "sendingTime = " + string.Format("{0:0000}{1:00}{2:00}{3:00}{4:00}{5:00}\n", curDate.Year, curDate.Month, curDate.Day, curDate.Hour, curDate.Minute, curDate.Second);
		// Splits whole seconds since startup into hours, minutes and seconds, so 3725 prints as
		// 01:02:05.
		systemInfoStr = systemInfoStr + "playtime = " + string.Format("{0:00}:{1:00}:{2:00}\n", (totalSeconds/3600), (totalSeconds%3600/60), (totalSeconds%60));
		// Mean over the whole run, frames divided by real seconds, e.g. 1200 frames in 40 s gives
		// 30; no newline follows, as the caller adds one.
		float averageFPS = Time.frameCount / Time.realtimeSinceStartup;
		systemInfoStr = systemInfoStr + "average fps = " + averageFPS;
		
		return systemInfoStr;
	}
	
	private string appendLogInfo(LogInfo logInfo) {
		
		string logInfoStr = string.Empty;
		
		logInfoStr += "---------------------------------------------------\n";
		logInfoStr = logInfoStr + logInfo.Type.ToString() + " at " + logInfo.CreatedTime.ToString() + " seconds\n";
		logInfoStr = logInfoStr + logInfo.LogString + "\n";
		logInfoStr = logInfoStr + logInfo.StackTrace + "\n";
		
		return logInfoStr;
	}
	
	private string appendScreenCapture(byte[] capturedByte) {
		
		string screenCaptureStr = string.Empty;
		
		// The attachment part is wrapped in ASDF delimiter lines with CRLF endings, and a blank
		// line separates the part headers from the base64 body.
		screenCaptureStr += "------ASDF----" + "\r\n";
		screenCaptureStr += "Content-Type: application/octet-stream; name=\"screenshot.jpg\"" + "\r\n";
		screenCaptureStr += "Content-Transfer-Encoding: base64" + "\r\n";
		screenCaptureStr += "Content-Disposition: attachment; filename=\"screenshot.jpg\"" + "\r\n" + "\r\n";
		screenCaptureStr += Convert.ToBase64String(capturedByte);		
		screenCaptureStr += "\r\n" + "\r\n";		
		screenCaptureStr += "------ASDF------";
		
		return screenCaptureStr;
	}
	
	private string appendNextLine() {
		
		return "\n";
	}
}
