// Stand-in for the Unity engine: message methods (Awake, Update, OnMouseDown, SendMessage targets...)
// found by reflection at any access level, the most derived declaration first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			cache[key] = found;
			return found;
		}

		/// <summary>Calls the message if the behaviour has it; an exception is logged, as the engine does.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { Convert(arg, m.GetParameters()[0].ParameterType) };
			try
			{
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
			return true;
		}

		private static object Convert(object arg, Type type)
		{
			if (arg == null || type.IsInstanceOfType(arg)) return arg;
			AnimationEvent ev = arg as AnimationEvent;
			if (ev != null)
			{
				if (type == typeof(string)) return ev.stringParameter;
				if (type == typeof(int)) return ev.intParameter;
				if (type == typeof(float)) return ev.floatParameter;
			}
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		internal static void Report(Exception e)
		{
			Engine.Errors.Add(e);
			Debug.LogException(e);
		}

		/// <summary>Calls the method on every behaviour of the object; true if any had it.</summary>
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				if (!mb.destroyed) received |= Call(mb, name, arg);
			}
			return received;
		}
	}
}
