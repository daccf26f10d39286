// The engine's stand-in: prefab assets, read from small JSON files of its own, and the blank placeholders of missing art.
//
// A prefab file (".prefab") holds one object:
//   {"name": "MailPage", "active": true,
//    "components": [ {"type": "MailPage", "fields": {"m_grid": "#Grid:UIGrid"}}, {"type": "UIPanel"} ],
//    "children": [ {"name": "Grid", ...the same shape...} ]}
// "active" defaults to true; "tag" to "Untagged"; "components", "fields" and "children" may be
// left out; the root's name defaults to the file's. "type" is a component type's name in the loaded assemblies (short,
// or full with its namespace when two share the short one). A field (of any visibility, or else a
// settable property) takes its value by its type: numbers, strings and bools as JSON; enums by name
// or number; Vector2/3/4, Color and Quaternion as arrays of numbers; arrays and List<T> as JSON
// arrays; other classes and structs as JSON objects of their fields; a UnityEngine.Object as
// "#" (the root), "#Child/Grand" (that object under the root), "#Child/Grand:UILabel" or
// "#:UILabel" (that object's component of the type), or "@Assets/<path>" (another asset, loaded as
// Resources.LoadAssetAtPath loads it); null for none. Fields the file leaves out get the blank
// wiring an added component gets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Prefabs
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// A loaded asset is one object: each path (and asked type, for blanks) loads once.
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		static Dictionary<string, Type> s_Components;

		// The prefab of the file, or null when there is no such file.
		internal static GameObject Load(string file)
		{
			string key = Path.GetFullPath(file);
			Object cached;
			if (s_Loaded.TryGetValue(key, out cached) && cached != null) return (GameObject)cached;
			if (!File.Exists(key)) return null;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(key)))
			{
				List<KeyValuePair<Component, JsonElement>> filled = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root = Build(doc.RootElement, null, Path.GetFileNameWithoutExtension(key), filled);
				s_Loaded[key] = root;
				foreach (KeyValuePair<Component, JsonElement> pair in filled)
					foreach (JsonProperty field in pair.Value.EnumerateObject())
						SetMember(pair.Key, field.Name, field.Value, root);
				foreach (KeyValuePair<Component, JsonElement> pair in filled)
				{
					List<string> given = new List<string>();
					foreach (JsonProperty field in pair.Value.EnumerateObject()) given.Add(field.Name);
					if (!pair.Key.m_Destroyed) Serialization.WireBlanks(pair.Key, given);
				}
				LeaveScene(root);
				return root;
			}
		}

		// A missing asset of the asked type, named as asked: an empty object for a prefab, a blank
		// texture, clip, controller or material; null for a text asset or another type.
		internal static Object Blank(string key, string name, Type type)
		{
			key = key + "|" + type.FullName;
			Object cached;
			if (s_Loaded.TryGetValue(key, out cached) && cached != null) return cached;
			Object blank = null;
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				GameObject go = new GameObject(name);
				LeaveScene(go);
				blank = go;
			}
			else if (type == typeof(Texture) || type == typeof(Texture2D)) blank = new Texture2D(1, 1);
			else if (type == typeof(Material)) blank = new Material((Shader)null);
			else if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(TextAsset)
				&& !type.IsAbstract && type.GetConstructor(Members, null, Type.EmptyTypes, null) != null)
				blank = (Object)Activator.CreateInstance(type, true);
			if (blank == null) return null;
			blank.name = name;
			s_Loaded[key] = blank;
			return blank;
		}

		// An asset is no part of the scene: not found, not unloaded with a level, and its scripts
		// do not wake until a copy is made.
		static void LeaveScene(GameObject go)
		{
			go.m_Asset = true;
			Scene.Unregister(go);
			foreach (Transform child in go.transform.m_Children)
				LeaveScene(child.gameObject);
		}

		static GameObject Build(JsonElement e, Transform parent, string defaultName, List<KeyValuePair<Component, JsonElement>> filled)
		{
			JsonElement value;
			GameObject go = new GameObject(e.TryGetProperty("name", out value) ? value.GetString() : defaultName);
			if (parent == null) go.m_Asset = true;
			else go.transform.SetParent(parent, false);
			if (e.TryGetProperty("active", out value) && !value.GetBoolean()) go.SetActive(false);
			if (e.TryGetProperty("tag", out value)) go.tag = value.GetString();
			if (e.TryGetProperty("components", out value))
				foreach (JsonElement c in value.EnumerateArray())
				{
					Type type = ComponentType(c.GetProperty("type").GetString());
					Component made = Exact(go, type, filled) ?? Runner.AddComponent(go, type, false);
					if (made == null) continue;
					JsonElement fields;
					if (c.TryGetProperty("fields", out fields)) filled.Add(new KeyValuePair<Component, JsonElement>(made, fields));
					else filled.Add(new KeyValuePair<Component, JsonElement>(made, EmptyObject));
				}
			if (e.TryGetProperty("children", out value))
				foreach (JsonElement child in value.EnumerateArray())
					Build(child, go.transform, "GameObject", filled);
			return go;
		}

		// A component the object already has and the file did not list (one a listed component
		// required), else null: a type listed twice is put on twice.
		static Component Exact(GameObject go, Type type, List<KeyValuePair<Component, JsonElement>> listed)
		{
			foreach (Component c in go.m_Components)
				if (c.GetType() == type && !listed.Exists(pair => pair.Key == c)) return c;
			return null;
		}

		static readonly JsonElement EmptyObject = JsonDocument.Parse("{}").RootElement;

		// Component types by short or full name, from every loaded assembly.
		static Type ComponentType(string name)
		{
			Type found;
			if (s_Components == null || !s_Components.ContainsKey(name))
			{
				s_Components = new Dictionary<string, Type>();
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = assembly.GetTypes(); }
					catch (ReflectionTypeLoadException ex) { types = ex.Types; }
					foreach (Type t in types)
					{
						if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
						if (t.Name != t.FullName) s_Components[t.Name] = s_Components.ContainsKey(t.Name) ? null : t;
						s_Components[t.FullName] = t;
					}
				}
			}
			if (!s_Components.TryGetValue(name, out found) || found == null)
				throw new InvalidDataException("Prefab component type '" + name + "' is " + (found == null && s_Components.ContainsKey(name) ? "ambiguous" : "unknown"));
			return found;
		}

		static void SetMember(object owner, string name, JsonElement value, GameObject root)
		{
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsStatic && !f.IsLiteral)
				{
					f.SetValue(owner, Convert(value, f.FieldType, root));
					return;
				}
			}
			PropertyInfo p = owner.GetType().GetProperty(name, Members);
			if (p == null || !p.CanWrite) throw new InvalidDataException("No field '" + name + "' on " + owner.GetType().Name);
			p.SetValue(owner, Convert(value, p.PropertyType, root));
		}

		static object Convert(JsonElement v, Type type, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (typeof(Object).IsAssignableFrom(type)) return Reference(v.GetString(), type, root);
			if (type == typeof(string)) return v.GetString();
			if (type == typeof(bool)) return v.GetBoolean();
			if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
			if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type);
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color) || type == typeof(Quaternion))
			{
				float[] n = new float[4];
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray()) n[i++] = x.GetSingle();
				if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
				if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
				if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
				if (type == typeof(Color)) return new Color(n[0], n[1], n[2], i > 3 ? n[3] : 1f);
				return new Quaternion(n[0], n[1], n[2], n[3]);
			}
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), v.GetArrayLength());
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray()) array.SetValue(Convert(x, type.GetElementType(), root), i++);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, type.GetGenericArguments()[0], root));
				return list;
			}
			object made = Activator.CreateInstance(type, true);
			foreach (JsonProperty field in v.EnumerateObject())
				SetMember(made, field.Name, field.Value, root);
			return made;
		}

		// "#path[:Type]" inside this prefab, "@Assets/..." another asset.
		static Object Reference(string text, Type type, GameObject root)
		{
			if (text.StartsWith("@"))
			{
				bool part = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
				Object asset = Resources.LoadAssetAtPath(text.Substring(1), part ? typeof(GameObject) : type);
				return asset is GameObject && type != typeof(GameObject) && type != typeof(Object) ? ((GameObject)asset).GetComponent(type) : asset;
			}
			if (!text.StartsWith("#")) throw new InvalidDataException("Prefab reference '" + text + "' is neither #path nor @Assets/path");
			string path = text.Substring(1);
			string component = null;
			int colon = path.IndexOf(':');
			if (colon >= 0)
			{
				component = path.Substring(colon + 1);
				path = path.Substring(0, colon);
			}
			Transform t = path.Length == 0 ? root.transform : root.transform.Find(path);
			if (t == null) throw new InvalidDataException("Prefab reference '" + text + "' finds no object");
			if (component != null) return t.gameObject.GetComponent(ComponentType(component));
			if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
			return t.gameObject.GetComponent(type);
		}
	}
}
