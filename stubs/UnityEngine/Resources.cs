// The engine's stand-in: Resources, loading prefabs and text assets from the files of a resources folder.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes;
		}

		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

		// The bytes read as UTF-8, without a byte order mark.
		public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }

		public override string ToString() { return text; }
	}

	public static class Resources
	{
		// The kinds of text file the project ships.
		static readonly string[] s_TextExtensions = { ".txt", ".xml", ".bytes" };

		// The folder Load reads: <dataPath>/Resources unless the start sets it.
		public static string path { get; set; }

		static string Root { get { return path ?? Path.Combine(Application.dataPath, "Resources"); } }

		// Prefabs (<path>.prefab, see Prefabs.cs) and text assets exist as files here; other art
		// loads as a blank placeholder of the asked type (a prefab when untyped), a missing text
		// asset as null.
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			return LoadFrom(Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar)), systemTypeInstance);
		}

		// The asset at the file path less its ending: its prefab, its image, its text file, or a blank.
		internal static Object LoadFrom(string full, Type type)
		{
			string name = Path.GetFileName(full);
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = Prefabs.Load(full + ".prefab");
				if (prefab != null) return prefab;
			}
			if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(full + ".png"))
				return Image(full + ".png", name);
			string folder = Path.GetDirectoryName(full);
			if (type.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(folder))
				foreach (string file in Directory.GetFiles(folder, name + ".*"))
				{
					if (Path.GetFileNameWithoutExtension(file) != name) continue;
					if (Array.IndexOf(s_TextExtensions, Path.GetExtension(file).ToLowerInvariant()) < 0) continue;
					return new TextAsset(name, File.ReadAllBytes(file));
				}
			return Prefabs.Blank(full, name, type);
		}

		// An image file as a texture of its size.
		static Texture2D Image(string file, string name)
		{
			Texture2D texture = new Texture2D(1, 1);
			texture.LoadImage(File.ReadAllBytes(file));
			texture.name = name;
			return texture;
		}

		// An editor call: assetPath ("Assets/...") is read from the project folder, the parent of
		// dataPath: a prefab, an image as a texture (its size from the file), any other file as a text
		// asset, else a blank of the asked type.
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			if (string.IsNullOrEmpty(assetPath)) return null;
			string full = Path.Combine(Path.GetDirectoryName(Application.dataPath), assetPath.Replace('/', Path.DirectorySeparatorChar));
			string name = Path.GetFileNameWithoutExtension(full);
			if (Path.GetExtension(full) == ".prefab" && type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = Prefabs.Load(full);
				if (prefab != null) return prefab;
			}
			else if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(full))
				return new TextAsset(name, File.ReadAllBytes(full));
			else if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(full))
				return Image(full, name);
			return Prefabs.Blank(Path.ChangeExtension(full, null), name, type);
		}

		// Loaded assets stay cached (one object a path), as the engine keeps those in use; the
		// call completes at once.
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation operation = new AsyncOperation();
			operation.Complete();
			return operation;
		}
	}
}
