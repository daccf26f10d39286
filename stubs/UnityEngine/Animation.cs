// The engine's stand-in: animators and animation clips that keep parameters and the state last played; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; internal set; }
	}

	// A curve the scripts pass from one tween to another; none is ever made here, so it has no keys.
	public class AnimationCurve
	{
	}

	public class RuntimeAnimatorController : Object
	{
	}

	// A controller that plays its base controller with some clips, named by the clips they replace, swapped for others.
	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();

		public RuntimeAnimatorController runtimeAnimatorController;

		public AnimationClip this[string name]
		{
			get
			{
				AnimationClip clip;
				return m_Overrides.TryGetValue(name, out clip) ? clip : null;
			}
			set
			{
				if (value == null)
					m_Overrides.Remove(name);
				else
					m_Overrides[name] = value;
			}
		}

		// The clip of a base layer state played by its hash, when an override names it.
		internal AnimationClip ClipOfState(int fullPath)
		{
			foreach (KeyValuePair<string, AnimationClip> pair in m_Overrides)
				if (Animator.StringToHash("Base Layer." + pair.Key) == fullPath)
					return pair.Value;
			return null;
		}
	}

	public struct AnimatorStateInfo
	{
		internal int m_FullPath;
		internal float m_NormalizedTime;
		internal float m_Length;

		public int nameHash { get { return m_FullPath; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
	}

	// Each layer's state runs on game time from where it was played: normalizedTime grows by speed over the
	// state's length (its clip's length when an override names it, by name or by the hash it was played by; one second otherwise).
	public class Animator : Behaviour
	{
		class LayerState
		{
			public string shortName;
			public int fullPath;
			public float startNormalized;
			public float startTime;
			public float extra;
		}

		const string BaseLayer = "Base Layer";

		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();

		float m_Speed = 1f;

		public RuntimeAnimatorController runtimeAnimatorController;

		public float speed
		{
			get { return m_Speed; }
			set
			{
				// Keep every state where it is now before the rate changes.
				foreach (LayerState s in m_Layers.Values)
				{
					s.startNormalized = Normalized(s);
					s.startTime = Time.time;
					s.extra = 0f;
				}
				m_Speed = value;
			}
		}

		public static int StringToHash(string name)
		{
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name ?? "");
			return (int)Crc32.Compute(bytes, 0, bytes.Length);
		}

		public void SetFloat(string name, float value) { m_Floats[StringToHash(name)] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }

		public float GetFloat(int id)
		{
			float f;
			return m_Floats.TryGetValue(id, out f) ? f : 0f;
		}

		public void SetInteger(string name, int value) { m_Ints[StringToHash(name)] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }

		public int GetInteger(int id)
		{
			int i;
			return m_Ints.TryGetValue(id, out i) ? i : 0;
		}

		public void SetBool(string name, bool value) { m_Bools[StringToHash(name)] = value; }

		public bool GetBool(string name)
		{
			bool b;
			return m_Bools.TryGetValue(StringToHash(name), out b) && b;
		}

		// A trigger is a bool that stays set until reset.
		public void SetTrigger(string name) { m_Bools[StringToHash(name)] = true; }

		// A name without a layer belongs to the base layer.
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			string shortName = stateName;
			string fullPath = stateName;
			int dot = stateName.LastIndexOf('.');
			if (dot >= 0)
				shortName = stateName.Substring(dot + 1);
			else
				fullPath = BaseLayer + "." + stateName;
			Enter(layer, shortName, StringToHash(fullPath), normalizedTime);
		}

		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			Enter(layer, null, stateNameHash, normalizedTime);
		}

		// Layer -1 means the base layer; a normalizedTime of -infinity replays from the start.
		void Enter(int layer, string shortName, int fullPath, float normalizedTime)
		{
			if (layer < 0)
				layer = 0;
			LayerState s = new LayerState();
			s.shortName = shortName;
			s.fullPath = fullPath;
			s.startNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			s.startTime = Time.time;
			m_Layers[layer] = s;
		}

		// An override that does not name the state's clip leaves it to the controller it overrides.
		float Length(LayerState s)
		{
			for (AnimatorOverrideController over = runtimeAnimatorController as AnimatorOverrideController; over != null;
				over = over.runtimeAnimatorController as AnimatorOverrideController)
			{
				AnimationClip clip = s.shortName != null ? over[s.shortName] : over.ClipOfState(s.fullPath);
				if (clip != null && clip.length > 0f)
					return clip.length;
			}
			return 1f;
		}

		float Normalized(LayerState s)
		{
			return s.startNormalized + ((Time.time - s.startTime) * m_Speed + s.extra) / Length(s);
		}

		// Moves every state on by deltaTime at the current speed, on top of game time.
		public void Update(float deltaTime)
		{
			foreach (LayerState s in m_Layers.Values)
				s.extra += deltaTime * m_Speed;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			LayerState s;
			if (!m_Layers.TryGetValue(layerIndex, out s))
				return info;
			info.m_FullPath = s.fullPath;
			info.m_NormalizedTime = Normalized(s);
			info.m_Length = Length(s);
			return info;
		}

		// Transitions are not modelled: there is never a next state.
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}

		public bool IsInTransition(int layerIndex)
		{
			return false;
		}
	}

	// The legacy animation player; nothing plays.
	public class Animation : Behaviour
	{
	}
}
