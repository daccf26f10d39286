// The engine's stand-in: the objects of the loaded level, and the switch from one level to the next.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Scene
	{
		sealed class Load
		{
			public string name;
			public AsyncOperation operation;
		}

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Load> s_Loads = new List<Load>();

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static void Unregister(GameObject go) { s_Objects.Remove(go); }

		// Every live object, oldest first.
		internal static GameObject[] All() { return s_Objects.ToArray(); }

		// The objects, or the components of that type, on active objects.
		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in All())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
			}
		}

		// Levels load at the end of the frame that asks for them (at once outside a frame).
		internal static void RequestLoad(string name, AsyncOperation operation)
		{
			s_Loads.Add(new Load { name = name, operation = operation });
			if (!Runner.inFrame) ProcessLoad();
		}

		internal static void ProcessLoad()
		{
			while (s_Loads.Count > 0)
			{
				Load load = s_Loads[0];
				s_Loads.RemoveAt(0);
				Perform(load);
			}
		}

		static void Perform(Load load)
		{
			if (Application.s_SceneLoader == null)
			{
				Debug.LogError("Level '" + load.name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in All())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroyOnLoad)
					Runner.DestroyNow(go);
			Application.loadedLevelName = load.name;
			try
			{
				Application.s_SceneLoader(load.name);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			if (load.operation != null) load.operation.Complete();
			foreach (GameObject go in All())
				if (go.activeInHierarchy) Messages.Send(go, "OnLevelWasLoaded", null);
		}
	}
}
