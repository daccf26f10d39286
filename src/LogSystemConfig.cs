/*
 * Holds static settings for the log system, and builds extra report text about the files stored
 * under Packages in persistent data.
 */
using UnityEngine;

using System.IO;

public class LogSystemConfig 
{
	private static bool mUseCrashReport = true;
	// use crash report
	public static bool bUseCrashReport
	{
		get{ return mUseCrashReport;}
		set{ mUseCrashReport = value; }
	}
	
	public static bool isIncludeDebugLogCalls()
	{
		return true;
	}
	
	public static bool isIncludeDebugLogWarningCalls()
	{
		return true;
	}
	
	public static bool isIncludeDebugLogErrorCalls()
	{
		return true;
	}
	
	public static bool isSendErrorsFromEditor()
	{
		return true;
	}
	
	public static string getReportURL()
	{
		return "http://crashreport.example/crashreport.php";
	}

	public static string getQAConfigFileName()
	{
		return "BpQACDNConfig.dat";
	}
	
	public static string appendLogGameVersion()
	{
		return GameVersion.version;
	}
	
	public static string appendLogUserNickname()
	{
		return Data_Base.UserInfo.GetInstance().m_strTempUserName; 
	}
	
	public static string appendCustomLog()
	{
		string ret = string.Empty;
		
		// Creates the Packages directory if it is missing, so the count and size below read 0
		// instead of throwing.
		DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath +"/Packages");
		if(!(dir.Exists)){
			dir.Create();
		}
		// AllDirectories counts files in every subdirectory too.
		int fileCount = System.IO.Directory.GetFiles(Application.persistentDataPath + "/Packages","*.*",SearchOption.AllDirectories).Length;	
		ret += "Packages File Count = " + fileCount + "\n";
		
		dir = new DirectoryInfo(Application.persistentDataPath +"/Packages");
		// N0 adds digit grouping in the current culture, such as 1,234,567 in English.
		ret += "Packages File Size = " + GetDirectorySize(dir).ToString("N0") + " byte \n\n";
		
		return ret;
	}
	
	/// <summary>
	/// Adds the sizes of all files in the directory, then recurses into each subdirectory: two
	/// files of 100 and 200 bytes plus a subfolder holding 50 bytes give 350.
	/// </summary>
	private static long GetDirectorySize(DirectoryInfo d)
	{
	    long Size = 0;
	    // Add file sizes.
	    FileInfo[] fis = d.GetFiles();
	    foreach (FileInfo fi in fis)
	    {
	        Size += fi.Length;
	    }
	    // Add subdirectory sizes.
	    DirectoryInfo[] dis = d.GetDirectories();
	    foreach (DirectoryInfo di in dis)
	    {
	        Size += GetDirectorySize(di);
	    }
	    return Size;
	}
}
