// Stand-in for UnityEngine's Transform: the position, scale and parent of a GameObject and its ordered
// children. Rotation is always identity; world position = parent position + parent scale × local position.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Transform m_Parent;
		private Vector3 m_LocalPosition;
		private Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		/// <summary>Unity 4.6's SetParent: keeps the world position and scale unless told otherwise.</summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == m_Parent)
				return;
			Vector3 worldPosition = position;
			Vector3 worldScale = lossyScale;
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = newParent;
			if (newParent != null)
			{
				newParent.m_Children.Add(this);
				if (newParent.gameObject.m_IsAsset)
					MarkAsset(this);
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				m_LocalScale = Divide(worldScale, ParentScale());
			}
			Engine.RefreshHierarchy(gameObject);
		}

		private static void MarkAsset(Transform t)
		{
			t.gameObject.m_IsAsset = true;
			foreach (Transform child in t.m_Children)
				MarkAsset(child);
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the list's ArgumentOutOfRangeException here, unlike
			// Unity, which throws UnityException.
			return m_Children[index];
		}

		/// <summary>Finds a descendant by a path of direct-child names such as "a/b".</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.m_Children)
				{
					if (child.gameObject.name == part && !child.m_Destroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public int GetSiblingIndex()
		{
			// A transform without a parent always gives 0 in this stub, unlike Unity, which gives
			// its place among the scene's root objects.
			return m_Parent != null ? m_Parent.m_Children.IndexOf(this) : 0;
		}

		public void SetSiblingIndex(int index)
		{
			// Root transforms are never reordered in this stub, unlike Unity, which moves them
			// among the scene's root objects.
			if (m_Parent == null)
				return;
			List<Transform> siblings = m_Parent.m_Children;
			siblings.Remove(this);
			siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get
			{
				if (m_Parent == null)
					return m_LocalPosition;
				return m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
			}
			set
			{
				if (m_Parent == null)
					m_LocalPosition = value;
				else
					m_LocalPosition = Divide(value - m_Parent.position, m_Parent.lossyScale);
			}
		}

		public Vector3 lossyScale
		{
			get { return Vector3.Scale(ParentScale(), m_LocalScale); }
		}

		public Quaternion rotation
		{
			get { return Quaternion.identity; }
		}

		private Vector3 ParentScale()
		{
			return m_Parent != null ? m_Parent.lossyScale : Vector3.one;
		}

		private static Vector3 Divide(Vector3 v, Vector3 by)
		{
			return new Vector3(by.x != 0 ? v.x / by.x : 0, by.y != 0 ? v.y / by.y : 0, by.z != 0 ? v.z / by.z : 0);
		}

		public IEnumerator GetEnumerator()
		{
			return new ChildEnumerator(this);
		}

		/// <summary>Walks the children by index, so they may be moved or reparented meanwhile.</summary>
		private sealed class ChildEnumerator : IEnumerator
		{
			private readonly Transform m_Owner;
			private int m_Index = -1;

			public ChildEnumerator(Transform owner)
			{
				m_Owner = owner;
			}

			public object Current
			{
				get { return m_Owner.GetChild(m_Index); }
			}

			public bool MoveNext()
			{
				return ++m_Index < m_Owner.childCount;
			}

			public void Reset()
			{
				m_Index = -1;
			}
		}
	}
}
