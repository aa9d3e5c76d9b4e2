// Stand-in for UnityEngine's Physics and colliders: sphere casts against the enabled colliders of
// active scene objects. A MeshCollider is its mesh's triangles (placed at the object's world position
// and scale), a BoxCollider an axis-aligned box. Colliders under a UIRoot belong to UICamera and are
// not hit here. Layers are not modelled: layerMask is ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// <summary>The distance along the ray where a sphere of radius first touches this collider, if it does.</summary>
		internal virtual bool Cast(Ray ray, float radius, out float distance, out Vector3 point)
		{
			distance = 0;
			point = Vector3.zero;
			return false;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Cast(Ray ray, float radius, out float distance, out Vector3 point)
		{
			distance = 0;
			point = Vector3.zero;
			if (ray.direction.z == 0)
				return false;
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position + Vector3.Scale(scale, center);
			Vector3 half = Vector3.Scale(new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)), size) * 0.5f;
			float face = ray.direction.z > 0 ? middle.z - half.z : middle.z + half.z;
			distance = (face - ray.origin.z) / ray.direction.z;
			point = ray.GetPoint(distance);
			return distance >= 0 && Math.Abs(point.x - middle.x) <= half.x + radius && Math.Abs(point.y - middle.y) <= half.y + radius;
		}
	}

	public sealed class MeshCollider : Collider
	{
		[SerializeField]
		private Mesh m_SharedMesh;

		public Mesh sharedMesh
		{
			get { return m_SharedMesh; }
			set { m_SharedMesh = value; }
		}

		internal override bool Cast(Ray ray, float radius, out float distance, out Vector3 point)
		{
			distance = float.PositiveInfinity;
			point = Vector3.zero;
			if (m_SharedMesh == null || ray.direction.z == 0)
				return false;
			Vector3 origin = transform.position;
			Vector3 scale = transform.lossyScale;
			Vector3[] vertices = m_SharedMesh.vertices;
			int[] triangles = m_SharedMesh.triangles;
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = origin + Vector3.Scale(scale, vertices[triangles[i]]);
				Vector3 b = origin + Vector3.Scale(scale, vertices[triangles[i + 1]]);
				Vector3 c = origin + Vector3.Scale(scale, vertices[triangles[i + 2]]);
				float along = ((a.z + b.z + c.z) / 3f - ray.origin.z) / ray.direction.z;
				Vector3 at = ray.GetPoint(along);
				if (along >= 0 && along < distance && DistanceToTriangle(at, a, b, c) <= radius)
				{
					distance = along;
					point = at;
				}
			}
			return !float.IsPositiveInfinity(distance);
		}

		/// <summary>The distance in the XY plane from p to the triangle abc (0 inside).</summary>
		private static float DistanceToTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
		{
			float d1 = Cross(a, b, p);
			float d2 = Cross(b, c, p);
			float d3 = Cross(c, a, p);
			bool hasNegative = d1 < 0 || d2 < 0 || d3 < 0;
			bool hasPositive = d1 > 0 || d2 > 0 || d3 > 0;
			if (!(hasNegative && hasPositive))
				return 0;
			return Math.Min(DistanceToSegment(p, a, b), Math.Min(DistanceToSegment(p, b, c), DistanceToSegment(p, c, a)));
		}

		private static float Cross(Vector2 a, Vector2 b, Vector2 p)
		{
			return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
		}

		private static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector2 ab = b - a;
			float length = ab.sqrMagnitude;
			float t = length > 0 ? Mathf.Clamp01(((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / length) : 0;
			return (p - (a + ab * t)).magnitude;
		}
	}

	public static class Physics
	{
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo)
		{
			return SphereCast(ray, radius, out hitInfo, Mathf.Infinity, -1);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask = -1)
		{
			RaycastHit[] hits = SphereCastAll(ray, radius, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Every collider the sphere touches within distance, nearest first.</summary>
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance = Mathf.Infinity, int layerMask = -1)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in Engine.FindLive<Collider>())
			{
				float along;
				Vector3 point;
				if (collider.enabled && !UICamera.IsUnderUIRoot(collider.transform)
					&& collider.Cast(ray, radius, out along, out point) && along <= distance)
				{
					hits.Add(new RaycastHit { collider = collider, point = point, distance = along });
				}
			}
			// OrderBy is stable: equal distances keep creation order.
			return hits.OrderBy(hit => hit.distance).ToArray();
		}
	}
}
