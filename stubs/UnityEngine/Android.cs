// The engine's stand-in: the bridge to Android Java classes. A start registers a handler per Java class name (the device SDKs' stand-ins); calls on any other class answer the default value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		static readonly Dictionary<string, Func<string, object[], object>> s_Handlers = new Dictionary<string, Func<string, object[], object>>();

		// The handler gets every call made on the class (method name and arguments) and gives the
		// return value; one registered later replaces it.
		public static void RegisterHandler(string className, Func<string, object[], object> handler)
		{
			s_Handlers[className] = handler;
		}

		readonly string m_ClassName;

		// className names the Java class whose constructor args would go to.
		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
		}

		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			object result = Call(methodName, args);
			return result is ReturnType ? (ReturnType)result : default(ReturnType);
		}

		object Call(string methodName, object[] args)
		{
			Func<string, object[], object> handler;
			return s_Handlers.TryGetValue(m_ClassName, out handler) ? handler(methodName, args) : null;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
