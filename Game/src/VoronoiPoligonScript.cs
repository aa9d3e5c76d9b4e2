using System.Collections.Generic;
using GalneLor;
using UnityEngine;

/// <summary>
/// One cell of the board, on the cell prefab: the polygon of its Voronoi site as a mesh with a border
/// strip, the collider that taps hit, the cell's colour and selection, and the tap handed on to the
/// game logic.
/// </summary>
public class VoronoiPoligonScript : MonoBehaviour
{
	public int m_iColorIndex;

	private Color m_FillColor;
	private Color m_BorderColor;
	private bool m_bSelected;
	private CVoronoiSite m_Site;
	private GameLogicScript m_GameLogic;

	public CVoronoiSite Site
	{
		get { return m_Site; }
	}

	public bool Selected
	{
		get { return m_bSelected; }
	}

	public int GetColorIndex()
	{
		return m_iColorIndex;
	}

	public void SetColor(int in_ColorIndex, Color in_FillColor, Color in_BorderColor)
	{
		m_iColorIndex = in_ColorIndex;
		m_FillColor = in_FillColor;
		m_BorderColor = in_BorderColor;
		ApplyColors();
	}

	public void SetSelected(bool in_bSelected)
	{
		m_bSelected = in_bSelected;
		ApplyColors();
	}

	public void SetGameLogic(CVoronoiSite in_Site, GameLogicScript in_GameLogic)
	{
		m_Site = in_Site;
		m_GameLogic = in_GameLogic;
	}

	public void OnPush(Vector3 in_ScreenPos)
	{
		m_GameLogic.OnVoronoiPush(m_Site, in_ScreenPos);
	}

	/// <summary>
	/// Vertices are relative to the site point, where the object is placed afterwards: the centre,
	/// the inner ring shrunk by the border width, then the polygon itself. The inner fan is the cell,
	/// the strip between the rings its border.
	/// </summary>
	public void CreateGeom(CVoronoiSite in_Site, float in_BorderWidth)
	{
		var outer = new List<Vector3>();
		IEnumerator<Vector2Df> poligon = in_Site.GetPoligonEnumerator();
		while (poligon.MoveNext())
		{
			Vector2Df d = poligon.Current - in_Site.m_Point;
			outer.Add(new Vector3(d.x, d.y, 0));
		}

		int n = outer.Count;
		var vertices = new Vector3[2 * n + 1];
		var triangles = new List<int>();
		vertices[0] = Vector3.zero;
		for (int i = 0; i != n; ++i)
		{
			float length = Mathf.Sqrt(outer[i].sqrMagnitude);
			float shrink = length > in_BorderWidth ? 1 - in_BorderWidth / length : 0;
			vertices[1 + i] = outer[i] * shrink;
			vertices[1 + n + i] = outer[i];

			int next = (i + 1) % n;
			triangles.AddRange(new[] { 0, 1 + i, 1 + next });
			triangles.AddRange(new[] { 1 + i, 1 + n + i, 1 + n + next });
			triangles.AddRange(new[] { 1 + i, 1 + n + next, 1 + next });
		}

		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.triangles = triangles.ToArray();
		GetComponent<MeshFilter>().mesh = mesh;
		GetComponent<MeshCollider>().sharedMesh = mesh;
		ApplyColors();
	}

	private void ApplyColors()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null || filter.mesh == null)
			return;

		Color fill = m_FillColor;
		if (m_bSelected)
			fill = Color.Lerp(fill, Color.white, 0.5f);

		int n = (filter.mesh.vertices.Length - 1) / 2;
		var colors = new Color[filter.mesh.vertices.Length];
		for (int i = 0; i != colors.Length; ++i)
			colors[i] = i <= n ? fill : m_BorderColor;
		filter.mesh.colors = colors;
	}
}
