// The engine's stand-in: calling a script's methods by name, for the frame loop and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		// The script's own methods of that name with no or one parameter, of any access, from the
		// most derived class up to the engine's; the nearest parameterless one wins, and every
		// one-parameter overload is kept, nearest first, for Pick to match the value's type.
		internal static MethodInfo[] Find(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo[] found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			MethodInfo none = null;
			List<MethodInfo> ones = new List<MethodInfo>();
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Declared))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int count = m.GetParameters().Length;
					if (count == 0 && none == null) none = m;
					else if (count == 1) ones.Add(m);
				}
			List<MethodInfo> list = new List<MethodInfo>();
			if (none != null) list.Add(none);
			list.AddRange(ones);
			found = list.ToArray();
			s_Methods[key] = found;
			return found;
		}

		// Frame-loop callbacks: the parameterless method, if the script has one.
		internal static void CallLifetime(MonoBehaviour target, string name)
		{
			foreach (MethodInfo m in Find(target.GetType(), name))
				if (m.GetParameters().Length == 0)
				{
					Call(target, m, null);
					return;
				}
		}

		// Calls the method with the value when it takes one; a returned IEnumerator runs as a
		// coroutine. An exception is logged and the caller goes on.
		internal static void Call(MonoBehaviour target, MethodInfo m, object value)
		{
			object[] args = null;
			ParameterInfo[] parameters = m.GetParameters();
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				if (value == null && type.IsValueType) value = Activator.CreateInstance(type);
				args = new object[] { value };
			}
			object result;
			try
			{
				result = m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null) target.StartCoroutine(routine);
		}

		// Picks the overload that fits the value: the first one-parameter method whose parameter
		// takes the value when a value is given, else the parameterless one, else the first
		// one-parameter one.
		internal static MethodInfo Pick(MethodInfo[] methods, object value)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0) none = m;
				else
				{
					if (value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) return m;
					if (one == null) one = m;
				}
			return none ?? one;
		}

		// Sends to every script on the object; true when one had the method.
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s == null || s.m_Destroyed) continue;
				MethodInfo m = Pick(Find(s.GetType(), name), value);
				if (m == null) continue;
				received = true;
				Call(s, m, value);
			}
			return received;
		}

		internal static void CheckReceiver(bool received, string name, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}
}
