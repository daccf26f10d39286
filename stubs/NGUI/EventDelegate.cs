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
	Callback mCachedCallback;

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
	/// Calls the delegate, or the target's parameterless method of that name. False when there is
	/// nothing to call.
	/// </summary>

	public bool Execute ()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;

		for (System.Type t = mTarget.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public |
				BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m == null) continue;
			try
			{
				m.Invoke(mTarget, null);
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
