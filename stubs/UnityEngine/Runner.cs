// The engine's stand-in: the frame loop a start ticks, and the lifetime of components within it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	// A start ticks frames with Tick(dt), RunFrames(n) or RunUntil(condition, maxSeconds).
	// Each frame: pending level load, Start, FixedUpdate steps (each after its physics step's triggers), Update, Invoke, coroutines,
	// LateUpdate, destructions that fell due, end-of-frame coroutines, level load, Quit.
	public static class Runner
	{
		public const float DefaultDeltaTime = 1f / 30f;

		internal static readonly List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		static bool s_InFrame;
		static bool s_Running = true;

		// False once Application.Quit has run; ticks do nothing from then on.
		public static bool running { get { return s_Running; } }

		internal static bool inFrame { get { return s_InFrame; } }

		public static void Tick(float deltaTime)
		{
			if (!s_Running) return;
			Stopwatch wall = Stopwatch.StartNew();
			s_InFrame = true;
			try
			{
				Scene.ProcessLoad();
				Time.BeginFrame(deltaTime);
				s_Scripts.RemoveAll(s => s.m_Destroyed);

				foreach (MonoBehaviour s in s_Scripts.ToArray())
				{
					if (s.m_Started || !s.m_OnEnabled || s.m_Destroyed) continue;
					s.m_Started = true;
					Messages.CallLifetime(s, "Start");
				}

				while (Time.BeginFixedStep())
				{
					Physics.Step();
					CallAll("FixedUpdate");
					Time.EndFixedStep();
				}

				CallAll("Update");
				Invokes.Run();
				Coroutines.Resume(false);
				CallAll("LateUpdate");
				DestroyDue();
				Coroutines.Resume(true);
			}
			finally
			{
				s_InFrame = false;
			}
			Scene.ProcessLoad();
			Application.ProcessQuit();

			// While a web request is out, frames keep to the wall clock, so game time does not
			// run ahead of the server's answer.
			if (WWW.s_InFlight > 0)
			{
				int left = (int)(deltaTime * 1000f - wall.ElapsedMilliseconds);
				if (left > 0) Thread.Sleep(left);
			}
		}

		public static void RunFrames(int count) { RunFrames(count, DefaultDeltaTime); }

		public static void RunFrames(int count, float deltaTime)
		{
			for (int i = 0; i < count && s_Running; i++)
				Tick(deltaTime);
		}

		// Ticks until the condition holds (true) or maxSeconds of game time went by (false).
		public static bool RunUntil(Func<bool> condition, float maxSeconds) { return RunUntil(condition, maxSeconds, DefaultDeltaTime); }

		public static bool RunUntil(Func<bool> condition, float maxSeconds, float deltaTime)
		{
			float end = Time.realtimeSinceStartup + maxSeconds;
			while (!condition())
			{
				if (!s_Running || Time.realtimeSinceStartup >= end) return false;
				Tick(deltaTime);
			}
			return true;
		}

		internal static void Stop() { s_Running = false; }

		static void CallAll(string method)
		{
			foreach (MonoBehaviour s in s_Scripts.ToArray())
				if (s.m_Started && s.m_OnEnabled && !s.m_Destroyed)
					Messages.CallLifetime(s, method);
		}

		// Adding components

		internal static Component AddComponent(GameObject go, Type type, bool wireBlanks)
		{
			if (go == null || go.m_Destroyed || type == null) return null;
			if (type == typeof(Transform)) return go.transform;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type '" + type.Name + "'");
				return null;
			}
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (require.m_Type0 != null && go.GetComponent(require.m_Type0) == null)
					AddComponent(go, require.m_Type0, wireBlanks);

			Component c = Create(go, type);
			if (c == null) return null;
			if (wireBlanks) Serialization.WireBlanks(c);
			if (c is Behaviour) Refresh((Behaviour)c);
			return c;
		}

		// A script runs after those made before it, unless its execution order is lower than theirs.
		static int Place(Type type)
		{
			int order = Order(type);
			int n = s_Scripts.FindIndex(s => Order(s.GetType()) > order);
			return n < 0 ? s_Scripts.Count : n;
		}

		static readonly Dictionary<Type, int> s_Orders = new Dictionary<Type, int>();

		static int Order(Type type)
		{
			int order;
			if (!s_Orders.TryGetValue(type, out order))
			{
				DefaultExecutionOrder attr = (DefaultExecutionOrder)Attribute.GetCustomAttribute(type, typeof(DefaultExecutionOrder), true);
				s_Orders[type] = order = attr == null ? 0 : attr.order;
			}
			return order;
		}

		// Makes the component and puts it on the object, without any callback.
		internal static Component Create(GameObject go, Type type)
		{
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour) s_Scripts.Insert(Place(type), (MonoBehaviour)c);
			return c;
		}

		// Activation: Awake once the object is first active, OnEnable/OnDisable as the script's
		// enabled flag and its object's activity change; deactivating stops its coroutines. The
		// scripts of a loaded asset stay asleep.

		internal static void Refresh(Behaviour b)
		{
			MonoBehaviour s = b as MonoBehaviour;
			if (s == null || s.m_Destroyed || s.m_GameObject == null) return;
			bool active = s.m_GameObject.activeInHierarchy && !s.m_GameObject.isAsset;
			if (active && !s.m_Awoken)
			{
				s.m_Awoken = true;
				Messages.CallLifetime(s, "Awake");
				if (s.m_Destroyed) return;
				active = s.m_GameObject.activeInHierarchy;
			}
			bool live = active && s.m_Enabled;
			if (live && !s.m_OnEnabled)
			{
				s.m_OnEnabled = true;
				Messages.CallLifetime(s, "OnEnable");
			}
			else if (!live && s.m_OnEnabled)
			{
				s.m_OnEnabled = false;
				Messages.CallLifetime(s, "OnDisable");
			}
			if (!active) Coroutines.StopAll(s);
		}

		internal static void RefreshHierarchy(GameObject go)
		{
			if (go == null || go.m_Destroyed) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is Behaviour) Refresh((Behaviour)c);
			foreach (Transform child in go.transform.m_Children.ToArray())
				RefreshHierarchy(child.gameObject);
		}

		// Destruction

		// Destroyed at the end of the frame; outside a frame (a start's or input's call between
		// frames) the frame it belongs to has ended, so it goes at once.
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (!s_InFrame && delay <= 0f)
			{
				DestroyNow(obj);
				return;
			}
			s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> entry in s_PendingDestroy.ToArray())
			{
				if (entry.Value > Time.time) continue;
				s_PendingDestroy.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject) DestroyGameObject((GameObject)obj);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component) DestroyComponent((Component)obj);
			else obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour s = c as MonoBehaviour;
					if (s != null && s.m_OnEnabled && !s.m_Destroyed)
					{
						s.m_OnEnabled = false;
						Messages.CallLifetime(s, "OnDisable");
					}
				}
			foreach (GameObject g in tree)
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour s = c as MonoBehaviour;
					if (s != null && s.m_Awoken && !s.m_Destroyed)
						Messages.CallLifetime(s, "OnDestroy");
				}
			Transform t = go.transform;
			if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
			t.m_Parent = null;
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components)
					Forget(c);
				g.m_Destroyed = true;
				Scene.Unregister(g);
			}
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			if (go.m_Destroyed) return;
			tree.Add(go);
			foreach (Transform child in go.transform.m_Children)
				Collect(child.gameObject, tree);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour s = c as MonoBehaviour;
			if (s != null)
			{
				if (s.m_OnEnabled)
				{
					s.m_OnEnabled = false;
					Messages.CallLifetime(s, "OnDisable");
				}
				if (s.m_Awoken && !s.m_Destroyed) Messages.CallLifetime(s, "OnDestroy");
			}
			if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
			Forget(c);
		}

		static void Forget(Component c)
		{
			c.m_Destroyed = true;
			MonoBehaviour s = c as MonoBehaviour;
			if (s == null) return;
			Coroutines.StopAll(s);
			Invokes.Cancel(s, null);
		}
	}
}
