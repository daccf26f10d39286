// The engine's stand-in: the queue behind MonoBehaviour.Invoke and InvokeRepeating.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Invokes
	{
		sealed class Entry
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float repeatRate;
		}

		static readonly List<Entry> s_Entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string method, float delay, float repeatRate)
		{
			s_Entries.Add(new Entry { owner = owner, method = method, due = Time.time + delay, repeatRate = repeatRate });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			s_Entries.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Entries.Exists(e => e.owner == (object)owner && (method == null || e.method == method));
		}

		// Calls what fell due, in order of due time; a repeating one is set for its next turn.
		internal static void Run()
		{
			List<Entry> due = s_Entries.FindAll(e => e.due <= Time.time);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Entry e in due)
			{
				if (!s_Entries.Contains(e)) continue;
				if (e.owner.m_Destroyed)
				{
					s_Entries.Remove(e);
					continue;
				}
				if (e.repeatRate > 0f) e.due += e.repeatRate;
				else s_Entries.Remove(e);
				MethodInfo m = null;
				foreach (MethodInfo candidate in Messages.Find(e.owner.GetType(), e.method))
					if (candidate.GetParameters().Length == 0) m = candidate;
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else
					Messages.Call(e.owner, m, null);
			}
		}
	}
}
