// The engine's stand-in: asset bundles, each holding the files of its folder in the project's bundle sources.
using System;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly string m_Folder;

		// The bundle "<name>.asset" holds <dataPath>/Resources Bundles_<nation>/<name>/.
		internal AssetBundle(string name)
		{
			this.name = name;
			m_Folder = Path.Combine(Application.dataPath, name);
			if (Directory.Exists(Application.dataPath))
				foreach (string dir in Directory.GetDirectories(Application.dataPath, "Resources Bundles_*"))
					if (Directory.Exists(Path.Combine(dir, name))) m_Folder = Path.Combine(dir, name);
		}

		// As Resources.Load from the bundle's folder: a prefab, a text asset, or a blank.
		public Object Load(string name, Type type)
		{
			return Resources.LoadFrom(Path.Combine(m_Folder, name), type);
		}

		// Frees the bundle; with unloadAllLoadedObjects its loaded assets go too (they stay cached here).
		public void Unload(bool unloadAllLoadedObjects)
		{
			DestroyImmediate(this);
		}
	}
}
