// Stand-in for UnityEngine's GameObject: a named node of the scene with a Transform and components,
// active or not; turning it on or off sends OnEnable/OnDisable (and a first Awake) down its hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_IsAsset;
		private bool m_ActiveSelf = true;
		private readonly Transform m_Transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
			Engine.Register(m_Transform);
		}

		/// <summary>
		/// Any string is accepted here; Unity throws when the tag isn't defined in the project.
		/// </summary>
		public string tag { get; set; }

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = m_Transform.parent;
				return m_ActiveSelf && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// True when the object takes part in the running scene: not an asset, not destroyed, active
		/// in its hierarchy and no scene being built.
		/// </summary>
		internal bool IsLive
		{
			get { return !m_Destroyed && !m_IsAsset && !Engine.IsBuildingScene && activeInHierarchy; }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			Engine.RefreshHierarchy(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in require.Types)
				{
					if (required != null && GetComponent(required) == null)
						AddComponent(required);
				}
			}
			Component component = AddComponentQuietly(componentType);
			if (component is MonoBehaviour)
				Engine.Refresh((MonoBehaviour)component);
			return component;
		}

		/// <summary>
		/// Creates the component with its constructor (public or not) and registers it, without any
		/// message.
		/// </summary>
		internal Component AddComponentQuietly(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.m_GameObject = this;
			m_Components.Add(component);
			Engine.Register(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in m_Components)
			{
				if (type.IsInstanceOfType(component) && !component.m_Destroyed)
					return component;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in m_Components)
			{
				if (component is T && !component.m_Destroyed)
					return (T)(object)component;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			CollectComponents(result);
			return result.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> result = new List<T>();
			CollectInChildren(result, includeInactive);
			return result.ToArray();
		}

		private void CollectComponents<T>(List<T> result)
		{
			foreach (Component component in m_Components)
			{
				if (component is T && !component.m_Destroyed)
					result.Add((T)(object)component);
			}
		}

		private void CollectInChildren<T>(List<T> result, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			CollectComponents(result);
			foreach (Transform child in m_Transform.m_Children)
				child.gameObject.CollectInChildren(result, includeInactive);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (IsLive)
			{
				foreach (Component component in m_Components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && !behaviour.m_Destroyed && Messages.Send(behaviour, methodName, value))
						received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
