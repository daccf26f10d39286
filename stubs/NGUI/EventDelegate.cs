// Stand-in for the NGUI UI library: EventDelegate, the callback lists of buttons, tweens and inputs.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A callback kept in a list: either a delegate, or a method named on a script and called by
/// reflection. Two entries are equal when they call the same method on the same target.
/// </summary>

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback ();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] List<Parameter> mParameters;
	Callback mCachedCallback;

	/// <summary>
	/// An argument of the named method: the object itself, or the value of its field or property
	/// of that name (e.g. a button's "name").
	/// </summary>

	[System.Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;

		public object value
		{
			get
			{
				string strField = this.@field;
				if (obj == null || string.IsNullOrEmpty(strField)) return obj;
				System.Type t = obj.GetType();
				PropertyInfo p = t.GetProperty(strField, BindingFlags.Instance | BindingFlags.Public);
				if (p != null) return p.GetValue(obj, null);
				FieldInfo f = t.GetField(strField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				return f != null ? f.GetValue(obj) : null;
			}
		}
	}

	public EventDelegate () { }

	public EventDelegate (Callback call) { Set(call); }

	public EventDelegate (MonoBehaviour target, string methodName) { Set(target, methodName); }

	public void Set (Callback call)
	{
		mCachedCallback = call;
		mTarget = (call != null) ? call.Target as MonoBehaviour : null;
		mMethodName = (call != null) ? call.Method.Name : null;
	}

	public void Set (MonoBehaviour target, string methodName)
	{
		mCachedCallback = null;
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>
	/// Calls the delegate, or the target's method of that name with the parameters' values. False
	/// when there is nothing to call.
	/// </summary>

	public bool Execute ()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;

		int nCount = mParameters == null ? 0 : mParameters.Count;
		for (System.Type t = mTarget.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			MethodInfo m = null;
			foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (c.Name == mMethodName && c.GetParameters().Length == nCount) m = c;
			if (m == null) continue;
			object[] args = null;
			if (nCount > 0)
			{
				args = new object[nCount];
				for (int i = 0; i < nCount; ++i) args[i] = mParameters[i].value;
			}
			try
			{
				m.Invoke(mTarget, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
		return false;
	}

	public override bool Equals (object obj)
	{
		if (obj == null) return false;

		EventDelegate del = obj as EventDelegate;
		if (del != null)
		{
			if (mCachedCallback != null || del.mCachedCallback != null)
				return mCachedCallback == del.mCachedCallback;
			return mTarget == del.mTarget && mMethodName == del.mMethodName;
		}

		Callback call = obj as Callback;
		if (call != null)
		{
			if (mCachedCallback != null) return mCachedCallback == call;
			return mTarget == call.Target as MonoBehaviour && mMethodName == call.Method.Name;
		}
		return false;
	}

	public override int GetHashCode () { return mMethodName == null ? 0 : mMethodName.GetHashCode(); }

	/// <summary>
	/// Calls every entry of the list in order. A callback may change the list while it runs.
	/// </summary>

	static public void Execute (List<EventDelegate> list)
	{
		if (list == null) return;

		EventDelegate[] copy = list.ToArray();
		for (int i = 0; i < copy.Length; ++i)
			if (copy[i] != null) copy[i].Execute();
	}

	/// <summary>
	/// Appends the callback unless the list already holds it; returns the list's entry.
	/// </summary>

	static public EventDelegate Add (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;

		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate existing = list[i];
			if (existing != null && existing.Equals(callback)) return existing;
		}

		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}
