// Stand-in for Unity's Instantiate (the copy Unity makes through its serializer): deep-clones a
// GameObject hierarchy with its components. Fields are copied as Unity serializes them: public or
// [SerializeField] fields of primitives, strings, enums, Object references, [Serializable] classes and
// structs, arrays and List<> of these. References into the cloned hierarchy point at the clones; all
// other fields keep what the component's constructor gave them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		private const int k_MaxDepth = 7;
		private const BindingFlags k_Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Vector3? position)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).gameObject;
			if (source == null)
			{
				Object copy = original.ShallowClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> clones = new List<GameObject>();
			GameObject root = CloneTree(source, null, map, clones);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
			}
			foreach (GameObject clone in clones)
				clone.m_IsAsset = false;
			Engine.RefreshHierarchy(root);
			return map[original];
		}

		/// <summary>Copies the object and its children; the copies are kept as assets (no messages) until all fields are set.</summary>
		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> clones)
		{
			GameObject clone = new GameObject(source.name);
			clone.m_IsAsset = true;
			clone.tag = source.tag;
			if (!source.activeSelf)
				clone.SetActive(false);
			clones.Add(clone);
			map[source] = clone;
			map[source.transform] = clone.transform;
			if (parent != null)
				clone.transform.SetParent(parent, false);
			// Rotation is not copied, unlike Unity's Instantiate, which keeps the original's
			// rotation.
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component component in source.m_Components)
			{
				if (!(component is Transform) && !component.m_Destroyed)
					map[component] = clone.AddComponentQuietly(component.GetType());
			}
			foreach (Transform child in source.transform.m_Children)
			{
				if (!child.m_Destroyed)
					CloneTree(child.gameObject, clone.transform, map, clones);
			}
			return clone;
		}

		private static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in SerializedFields(t))
					field.SetValue(target, Copy(field.GetValue(source), field.FieldType, map, depth + 1));
			}
		}

		private static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (s_Fields.TryGetValue(type, out fields))
				return fields;
			List<FieldInfo> result = new List<FieldInfo>();
			foreach (FieldInfo field in type.GetFields(k_Fields))
			{
				bool visible = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
				if (visible && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(field.FieldType))
					result.Add(field);
			}
			fields = result.ToArray();
			s_Fields[type] = fields;
			return fields;
		}

		private static bool IsSerializable(Type type)
		{
			if (type.IsArray)
				return type.GetArrayRank() == 1 && IsSerializableElement(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableElement(type.GetGenericArguments()[0]);
			return IsSerializableElement(type);
		}

		private static bool IsSerializableElement(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray || type.IsGenericType || type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type))
				return false;
			bool system = type.Namespace != null && type.Namespace.StartsWith("System", StringComparison.Ordinal);
			return !system && type.IsDefined(typeof(SerializableAttribute), false);
		}

		private static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			// A null field stays null here, while Unity's serializer gives a field of a
			// [Serializable] class a new instance in the copy.
			if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string))
				return value;
			if (value is Object)
			{
				Object clone;
				return map.TryGetValue((Object)value, out clone) ? clone : value;
			}
			if (type.IsArray)
			{
				Array array = (Array)value;
				Type element = type.GetElementType();
				Array copy = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Copy(array.GetValue(i), element, map, depth), i);
				return copy;
			}
			if (value is IList)
			{
				Type element = type.GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					copy.Add(Copy(item, element, map, depth));
				return copy;
			}
			if (depth > k_MaxDepth)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			// A boxed struct is already a copy; its reference fields still need the same treatment.
			object result = type.IsValueType ? value : NewInstance(type);
			CopyFields(value, result, type, map, depth);
			return result;
		}

		private static object NewInstance(Type type)
		{
			ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
		}
	}
}
