// Stand-in for the Unity engine: the part of its serializer that Instantiate and AddComponent show.
// Serialized fields (public or [SerializeField]) are copied to a clone, with references inside the
// copied tree pointed at the copies; serialized strings, custom classes, arrays and lists are never
// null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialization
	{
		/// <summary>
		/// Nesting stops at four levels here; Unity's serializer goes to ten.
		/// </summary>
		private const int MaxDepth = 4;
		private static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();

		private static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (IsSerializable(f.FieldType)) list.Add(f);
				}
			}
			fields[type] = list;
			return list;
		}

		private static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
			bool marked = t.IsDefined(typeof(SerializableAttribute), false);
			if (t.IsValueType) return t.Namespace == "UnityEngine" || marked;
			return marked;
		}

		private static bool IsCustomClass(Type t)
		{
			return t.IsClass && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
				&& !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
		}

		private static object Create(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static void FillDefaults(object target) { FillDefaults(target, new Stack<Type>()); }

		private static void FillDefaults(object target, Stack<Type> path)
		{
			if (path.Count >= MaxDepth) return;
			path.Push(target.GetType());
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				if (f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string))
				{
					f.SetValue(target, string.Empty);
				}
				else if (t.IsArray)
				{
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				}
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				{
					f.SetValue(target, Activator.CreateInstance(t));
				}
				else if (IsCustomClass(t) && !path.Contains(t))
				{
					object value = Create(t);
					FillDefaults(value, path);
					f.SetValue(target, value);
				}
			}
			path.Pop();
		}

		internal static void Copy(object src, object dst, Dictionary<Object, Object> map) { Copy(src, dst, map, 0); }

		private static void Copy(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
			}
		}

		private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			Object uo = value as Object;
			if (uo != null)
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			if (type.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), type.GetElementType(), map, depth), i);
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(type);
				Type item = type.GetGenericArguments()[0];
				foreach (object o in (IList)value) dst.Add(CopyValue(o, item, map, depth));
				return dst;
			}
			if (IsCustomClass(type))
			{
				if (depth >= MaxDepth) return null;
				object copy = Create(type);
				Copy(value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}
	}
}
