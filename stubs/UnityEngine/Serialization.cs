// The engine's stand-in: the serialized fields of components: blank wiring, and copying by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 7;

		static readonly object Skip = new object();

		static bool IsEngineType(Type type) { return type.Assembly == typeof(Object).Assembly; }

		// A serialized field: public or [SerializeField], not [NonSerialized], not static, const
		// or readonly.
		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		// The fields the scene could wire: serialized and not [HideInInspector].
		static IEnumerable<FieldInfo> ScriptFields(Type type)
		{
			for (Type t = type; t != null && !IsEngineType(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if (IsSerialized(f) && !f.IsDefined(typeof(HideInInspector), true)) yield return f;
		}

		// The scene's wiring stands blank: each serialized GameObject or component field still
		// null gets a new child object named after the field, carrying that component. One level
		// only: the blank objects' own fields stay as they are; arrays are left alone, and so are
		// the fields a prefab gives (set, if only to null).
		internal static void WireBlanks(Component owner, ICollection<string> given = null)
		{
			if (IsEngineType(owner.GetType())) return;
			foreach (FieldInfo f in new List<FieldInfo>(ScriptFields(owner.GetType())))
			{
				if (given != null && given.Contains(f.Name)) continue;
				Type type = f.FieldType;
				bool isObject = type == typeof(GameObject);
				bool isComponent = typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
					&& type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
				if (!isObject && !isComponent) continue;
				if (f.GetValue(owner) as Object != null) continue;
				GameObject blank = new GameObject(f.Name);
				blank.transform.SetParent(owner.transform, false);
				if (isObject) f.SetValue(owner, blank);
				else f.SetValue(owner, Runner.AddComponent(blank, type, false));
				if (owner.m_Destroyed) return;
			}
		}

		// Instantiate: copies the object; a GameObject with its children and components, whose
		// serialized fields are copied and point at the copies where they pointed inside the
		// original. The copies wake (Awake, OnEnable) once all of them are filled in.
		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component) source = ((Component)original).gameObject;
			if (source == null)
			{
				Object copy = (Object)s_MemberwiseClone.Invoke(original, null);
				copy.Renew();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			Transform rootTransform = root.transform;
			rootTransform.localPosition = placed ? position : source.transform.position;
			rootTransform.localRotation = placed ? rotation : source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			Runner.RefreshHierarchy(root);
			return map[original];
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.SetActive(source.activeSelf);
			copy.tag = source.tag;
			copy.layer = source.layer;
			Transform t = copy.transform, s = source.transform;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			map[source] = copy;
			map[s] = t;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component made = Runner.Create(copy, c.GetType());
				if (made == null) continue;
				if (made is Behaviour) ((Behaviour)made).m_Enabled = ((Behaviour)c).m_Enabled;
				map[c] = made;
			}
			foreach (Transform child in s.m_Children)
				CopyTree(child.gameObject, t, map);
			return copy;
		}

		// Scripts copy their serialized fields; the engine's own parts copy all their state.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsStatic || f.IsLiteral) continue;
					if (!engine && !IsSerialized(f)) continue;
					object value = engine ? CopyState(f.GetValue(from), map) : CopyValue(f.GetValue(from), map, 0);
					if (value != Skip) f.SetValue(to, value);
				}
			}
		}

		// A serialized value: objects map to their copies, lists and arrays and [Serializable]
		// classes are copied; what the engine does not serialize is skipped.
		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || value is decimal) return value;
			if (depth >= MaxDepth) return Skip;
			if (type.IsArray)
			{
				Array source = (Array)value;
				if (source.Rank != 1) return Skip;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object element = CopyValue(source.GetValue(i), map, depth + 1);
					if (element != Skip) copy.SetValue(element, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList source = (IList)value, copy = (IList)Activator.CreateInstance(type);
				foreach (object item in source)
				{
					object element = CopyValue(item, map, depth + 1);
					copy.Add(element == Skip ? null : element);
				}
				return copy;
			}
			if (IsEngineType(type)) return type.IsValueType ? value : s_MemberwiseClone.Invoke(value, null);
			if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
			{
				object copy = value;
				if (!type.IsValueType)
					copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
						? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Declared))
					{
						if (!IsSerialized(f)) continue;
						object element = CopyValue(f.GetValue(value), map, depth + 1);
						if (element != Skip) f.SetValue(copy, element);
					}
				return copy;
			}
			return Skip;
		}

		// The engine's own state: objects map to their copies, arrays, lists and dictionaries are
		// copied, other values are kept.
		static object CopyState(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Type type = value.GetType();
			if (type.IsArray) return ((Array)value).Clone();
			if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
				return Activator.CreateInstance(type, value);
			return value;
		}
	}
}
