// The engine's stand-in: Debug, logging errors to the console and to the registered log callback.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{
		public static void LogError(object message) { Write(LogType.Error, message); }

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine(exception);
			Notify(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}

		/// <summary>
		/// Unity strips Debug.Assert calls from builds without UNITY_ASSERTIONS, but this stub
		/// always checks the condition and logs on failure.
		/// </summary>
		public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message); }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine(type + ": " + text);
			Notify(text, Application.s_LogCallback == null ? "" : Environment.StackTrace, type);
		}

		static void Notify(string condition, string stackTrace, LogType type)
		{
			Application.LogCallback handler = Application.s_LogCallback;
			if (handler == null) return;
			try
			{
				handler(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
		}
	}
}
