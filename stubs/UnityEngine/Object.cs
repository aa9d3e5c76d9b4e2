// Stand-in for UnityEngine's Object: the base of everything the engine owns. A destroyed object
// compares equal to null ("fake null"); Instantiate clones, Destroy is deferred to the end of the frame.
using System;

namespace UnityEngine
{
	public class Object
	{
		private string m_Name = string.Empty;
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		internal static bool IsNull(Object obj)
		{
			return (object)obj == null || obj.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return !IsNull(obj);
		}

		public override bool Equals(object other)
		{
			Object obj = other as Object;
			if (other != null && obj == null)
				return false;
			return this == obj;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position);
		}

		public static void Destroy(Object obj)
		{
			Engine.ScheduleDestroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Engine.ScheduleDestroy(obj, 0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// There is a single scene and no level loading: nothing to keep.
		}

		internal Object ShallowClone()
		{
			Object clone = (Object)MemberwiseClone();
			clone.m_Destroyed = false;
			return clone;
		}
	}
}
