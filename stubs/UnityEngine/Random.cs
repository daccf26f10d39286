// The engine's stand-in: Random, a source of random numbers, and LayerMask, the layer names.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_Rng = new System.Random();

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
		// The engine's built-in layers, then the project's own layer the match names (its settings are not part of the scripts).
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"GAMEOBJECT_BALL", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		// -1 for a name no layer carries, as the engine answers.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			return System.Array.IndexOf(s_Names, layerName);
		}
	}
}
