// Stand-in for UnityEngine's Mesh, MeshFilter and MeshRenderer: plain holders of a cell's geometry.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];
	}

	public sealed class MeshFilter : Component
	{
		[SerializeField]
		private Mesh m_Mesh;

		public Mesh mesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}
	}

	public sealed class MeshRenderer : Component
	{
	}
}
