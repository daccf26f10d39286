// The engine's stand-in: coroutines and the things they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal object m_Wait;
		internal int m_WaitFrame;
		internal float m_WaitUntil;

		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_Running = new List<Coroutine>();
		static bool s_EndOfFrame;

		// Runs the routine at once up to its first yield, as the engine does.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: the routine is null.");
				return null;
			}
			if (owner.m_Destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			co.m_Stack.Push(routine);
			s_Running.Add(co);
			Step(co);
			return co;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (co.m_Owner == (object)owner && match(co)) Finish(co);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			Stop(owner, co => true);
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			co.m_Stack.Clear();
			s_Running.Remove(co);
		}

		// Resumes what is ready: the frame's regular turn after Update, or its end-of-frame turn.
		internal static void Resume(bool endOfFrame)
		{
			s_EndOfFrame = endOfFrame;
			try
			{
				foreach (Coroutine co in s_Running.ToArray())
				{
					if (co.m_Done) continue;
					if (co.m_Owner.m_Destroyed)
					{
						Finish(co);
						continue;
					}
					if (Ready(co, endOfFrame)) Step(co);
				}
			}
			finally
			{
				s_EndOfFrame = false;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object wait = co.m_Wait;
			if (wait is WaitForEndOfFrame) return endOfFrame && Time.frameCount >= co.m_WaitFrame;
			if (endOfFrame) return false;
			if (wait is Coroutine) return ((Coroutine)wait).m_Done;
			if (Time.frameCount <= co.m_WaitFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= co.m_WaitUntil;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}

		static void Step(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.m_Done) return;
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) Finish(co);
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)yielded);
					continue;
				}
				co.m_Wait = yielded;
				co.m_WaitFrame = Time.frameCount + (yielded is WaitForEndOfFrame && s_EndOfFrame ? 1 : 0);
				if (yielded is WaitForSeconds) co.m_WaitUntil = Time.time + ((WaitForSeconds)yielded).m_Seconds;
				return;
			}
		}
	}
}
