/*
 * Holds one log entry, with its message, stack trace, type and the time it was logged; its fields
 * are set once in the constructor and only read afterwards.
 */
using UnityEngine;
using System;

public sealed class LogInfo
{
	string logString;
	string stackTrace;
	LogType type;
	float createdTime;
	
	public LogInfo (string logString, string stackTrace, LogType type, float createdTime)
	{
		this.logString = logString;
		this.stackTrace = stackTrace;
		this.type = type;
		this.createdTime = createdTime;
	}
	
	public string LogString { get { return logString; } }
	public string StackTrace { get { return stackTrace; } }
	public LogType Type { get { return type; } }
	public float CreatedTime { get { return createdTime; } }
}
