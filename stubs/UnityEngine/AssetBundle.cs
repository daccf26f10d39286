// The engine's stand-in: asset bundles, which hold no assets here, so every load answers as for an absent asset.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal AssetBundle()
		{
		}

		public Object Load(string name, Type type) { return null; }

		// Frees the bundle; with unloadAllLoadedObjects its loaded assets go too (there are none).
		public void Unload(bool unloadAllLoadedObjects)
		{
			DestroyImmediate(this);
		}
	}
}
