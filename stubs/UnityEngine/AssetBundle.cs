// The engine's stand-in: asset bundles, which hold no assets here, so every load answers as for an absent asset.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal AssetBundle()
		{
		}

		public Object mainAsset { get { return null; } }

		public Object Load(string name) { return null; }
		public Object Load(string name, Type type) { return null; }
		public Object LoadAsset(string name) { return null; }
		public Object LoadAsset(string name, Type type) { return null; }
		public Object[] LoadAll() { return new Object[0]; }
		public Object[] LoadAll(Type type) { return new Object[0]; }

		// Frees the bundle; with unloadAllLoadedObjects its loaded assets go too (there are none).
		public void Unload(bool unloadAllLoadedObjects)
		{
			DestroyImmediate(this);
		}
	}
}
