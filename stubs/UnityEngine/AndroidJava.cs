// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (the JNI bridge): there is no Java
// side here, so every call prints what was asked and answers default(T) (isLoaded is false).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
			: this(className)
		{
			Debug.Log("AndroidJavaObject: new " + className + "(" + Join(args) + ")");
		}

		protected AndroidJavaObject(string className)
		{
			m_ClassName = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("AndroidJava: " + m_ClassName + "." + fieldName);
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("AndroidJava: " + m_ClassName + "." + methodName + "(" + Join(args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			return default(T);
		}

		public void Dispose()
		{
		}

		private static string Join(object[] args)
		{
			string[] texts = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < texts.Length; i++)
				texts[i] = args[i] == null ? "null" : args[i].ToString();
			return string.Join(", ", texts);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className)
		{
		}
	}
}
