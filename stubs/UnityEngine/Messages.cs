// Stand-in for the engine's message dispatch (how Unity calls Awake, Update, OnClick, ... on scripts):
// the method is looked up by name on the most derived class that declares one, public or not; base
// versions are never called automatically. Exceptions are logged, as the engine does, and not thrown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private const BindingFlags k_Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>The candidates (0 or 1 parameter) on the first class up from type that declares the name.</summary>
		internal static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue((type, name), out found))
					return found;
			}
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				List<MethodInfo> candidates = new List<MethodInfo>();
				foreach (MethodInfo method in t.GetMethods(k_Declared))
				{
					if (method.Name == name && !method.IsGenericMethodDefinition && method.GetParameters().Length <= 1)
						candidates.Add(method);
				}
				if (candidates.Count > 0)
				{
					found = candidates.ToArray();
					break;
				}
			}
			lock (s_Cache)
				s_Cache[(type, name)] = found;
			return found;
		}

		/// <summary>
		/// Calls the message on target; with a value a one-parameter method is preferred, without one a
		/// parameterless method. A method returning IEnumerator is started as a coroutine. Returns
		/// whether a method was found.
		/// </summary>
		internal static bool Send(MonoBehaviour target, string name, object value = null)
		{
			MethodInfo[] candidates = Find(target.GetType(), name);
			if (candidates.Length == 0)
				return false;
			MethodInfo method = Pick(candidates, value != null ? 1 : 0);
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				Type parameterType = parameters[0].ParameterType;
				if (value == null && parameterType.IsValueType)
					value = Activator.CreateInstance(parameterType);
				if (value != null && !parameterType.IsInstanceOfType(value))
				{
					Debug.LogError("Message " + name + " on " + target.GetType().Name + " can't take a " + value.GetType().Name);
					return true;
				}
				args = new object[] { value };
			}
			try
			{
				IEnumerator routine = method.Invoke(target, args) as IEnumerator;
				if (routine != null)
					target.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return true;
		}

		private static MethodInfo Pick(MethodInfo[] candidates, int preferredCount)
		{
			foreach (MethodInfo method in candidates)
			{
				if (method.GetParameters().Length == preferredCount)
					return method;
			}
			return candidates[0];
		}
	}
}
