// The engine's stand-in: Random, a seedable source of random numbers, and LayerMask, the layer names and masks.
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Rng = new System.Random(value);
			}
		}

		// A float in [0, 1], both ends included.
		public static float value
		{
			get { return s_Rng.Next(0, 0x1000001) / (float)0x1000000; }
		}

		// max is included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// max is excluded; with min greater than max the result lies in (max, min].
		public static int Range(int min, int max)
		{
			if (min < max)
				return (int)(min + (long)(s_Rng.NextDouble() * ((long)max - min)));
			if (min > max)
				return (int)(min - (long)(s_Rng.NextDouble() * ((long)min - max)));
			return min;
		}
	}

	public struct LayerMask
	{
		// The engine's built-in layers; a project's own layers come from its settings, which are not part of the scripts.
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= s_Names.Length)
				return "";
			return s_Names[layer];
		}

		// -1 for a name no layer carries, as the engine answers.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			return System.Array.IndexOf(s_Names, layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer != -1)
					mask |= 1 << layer;
			}
			return mask;
		}
	}
}
