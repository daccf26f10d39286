// The engine's stand-in: Resources, loading text assets from the files of a resources folder.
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

		// Only text assets exist as files here: a path with no such file, or another type asked
		// for, loads null, as an absent asset does.
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path) || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string full = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
			string folder = Path.GetDirectoryName(full);
			if (!Directory.Exists(folder)) return null;
			string fileName = Path.GetFileName(full);
			foreach (string file in Directory.GetFiles(folder, fileName + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) != fileName) continue;
				if (Array.IndexOf(s_TextExtensions, Path.GetExtension(file).ToLowerInvariant()) < 0) continue;
				return new TextAsset(fileName, File.ReadAllBytes(file));
			}
			return null;
		}

		// An editor call: assetPath ("Assets/...") is read from the project folder, the parent of
		// dataPath, where only text assets exist as files; anything else loads null.
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			if (string.IsNullOrEmpty(assetPath) || !type.IsAssignableFrom(typeof(TextAsset))) return null;
			string full = Path.Combine(Path.GetDirectoryName(Application.dataPath), assetPath.Replace('/', Path.DirectorySeparatorChar));
			return File.Exists(full) ? new TextAsset(Path.GetFileNameWithoutExtension(full), File.ReadAllBytes(full)) : null;
		}

		// Loaded assets are not cached here, so there is nothing to release; the call completes
		// at once.
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation operation = new AsyncOperation();
			operation.Complete();
			return operation;
		}
	}
}
