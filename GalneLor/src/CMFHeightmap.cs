namespace GalneLor
{
	using System.Collections.Generic;

	/// <summary>
	/// Terrain heightmap element.
	/// </summary>
	public class CMFHeightmapElem
	{
		/// <summary>
		/// Owner of height.
		/// </summary>
		private CMFHeightmap m_Owner;

		/// <summary>
		/// Current height.
		/// </summary>
		private float m_fHeight;

		/// <summary>
		/// Indent in rows and columns
		/// </summary>
		private Vector2Du16 m_Coord;

		/// <summary>
		/// Initializes a new instance of the <see cref="CMFHeightmapElem"/> class.
		/// </summary>
		public CMFHeightmapElem(CMFHeightmap in_Owner, Vector2Du16 in_Coord)
		{
			m_Owner = in_Owner;
			m_Coord = in_Coord;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CMFHeightmapElem"/> class.
		/// </summary>
		/// <param name="in_Owner">The in_ owner.</param>
		/// <param name="in_Coord">The in_ coord.</param>
		/// <param name="in_fHeight">Height of the in_.</param>
		public CMFHeightmapElem(CMFHeightmap in_Owner, Vector2Du16 in_Coord, float in_fHeight)
		{
			m_Owner = in_Owner;
			m_fHeight = in_fHeight;
			m_Coord = in_Coord;
		}

		/// <summary>
		/// Sets the height.
		/// </summary>
		/// <param name="in_fHeight">Height of the in_.</param>
		public void SetHeight(float in_fHeight)
		{
			// Clamps the height to [-1, 1]; for example 1.7 becomes 1 and -3 becomes -1.
			m_fHeight = System.Math.Min(in_fHeight, 1.0f);
			m_fHeight = System.Math.Max(m_fHeight, -1.0f);
		}

		/// <summary>
		/// Changes the height.
		/// </summary>
		public void ChangeHeight(Circle2Df in_Pointer, float in_Shift, EChangeHeightType in_ChangeType)
		{

		}

		/// <summary>
		/// Gets the coord.
		/// </summary>
		private Vector2Du16 GetCoord()
		{
			return m_Coord;
		}

		/// <summary>
		/// Gets the height.
		/// </summary>
		/// <returns></returns>
		public float GetHeight()
		{
			return m_fHeight;
		}
	}

	/// <summary>
	/// Class that represents the collection of heights in points of scene.
	/// </summary>
	public class CMFHeightmap
	{
		/// <summary>
		/// Delegate that is calls while heightmap is chaging.
		/// </summary>
		/// <param name="in_ChangedRect"></param>
		public delegate void TOnChange(Rect2Du16 in_ChangedRect);
		/// <summary>
		/// Owner of heightmap.
		/// </summary>
		private IHeightmapOwner m_Owner;

		/// <summary>
		/// Count columns of heightmap points.
		/// </summary>
		private ushort m_ColCount;

		/// <summary>
		/// Count rows of heightmap points.
		/// </summary>
		private ushort m_RowCount;

		/// <summary>
		/// The terrain heightmap's points.
		/// </summary>
		private List<CMFHeightmapElem> m_Elems = new List<CMFHeightmapElem>();

		/// <summary>
		/// Perlin noise heightmap generator
		/// </summary>
		private CMFPerlin m_Perlin = new CMFPerlin();

		/// <summary>
		/// Called while heightmap is changing.
		/// </summary>
		private TOnChange m_OnChangeHandler;

		/// <summary>
		/// Gets count columns.
		/// </summary>
		public ushort GetColCount()
		{
			return m_ColCount;
		}

		/// <summary>
		/// Gets count rows.
		/// </summary>
		public ushort GetRowCount()
		{
			return m_RowCount;
		}

		/// <summary>
		/// Gets owner of heightmap.
		/// </summary>
		public IHeightmapOwner GetOwner()
		{
			return m_Owner;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CMFHeightmap"/> class.
		/// </summary>
		public CMFHeightmap(IHeightmapOwner in_Owner, ushort in_ColCount, ushort in_RowCount, TOnChange in_OnChangeHandler)
		{
			m_Owner = in_Owner;
			m_ColCount = in_ColCount;
			m_RowCount = in_RowCount;

			m_OnChangeHandler += in_OnChangeHandler;
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public void Init()
		{
			m_Elems.Clear();

			for (ushort row = 0; row < m_RowCount; ++row)
			{
				for (ushort col = 0; col < m_ColCount; ++col)
				{
					// Elements are stored row by row, so (col, row) sits at index row * m_ColCount
					// + col; GetHeight and RecalcPerlin rely on this layout.
					CMFHeightmapElem newElem = new CMFHeightmapElem(this, new Vector2Du16(col, row));
					m_Elems.Add(newElem);
				}
			}

			// The whole grid counts as changed, so listeners redraw everything.
			Rect2Du16 changedRect = new Rect2Du16(0, 0, m_ColCount, m_RowCount);
			RaiseOnChange(changedRect);
		}

		/// <summary>
		/// Gets the height.
		/// </summary>
		/// <param name="in_Col">Column index.</param>
		/// <param name="in_Row">Row index.</param>
		public float GetHeight(ushort in_Col, ushort in_Row)
		{
			// Valid only after Init; before that the list is empty and any index throws.
			return m_Elems[in_Row * m_ColCount + in_Col].GetHeight();
		}

		/// <summary>
		/// Raises the on change event.
		/// </summary>
		private void RaiseOnChange(Rect2Du16 in_Rect)
		{
			if (m_OnChangeHandler != null)
			{
				m_OnChangeHandler(in_Rect);
			}
		}

		/// <summary>
		/// Recalculates the perlin heightmap.
		/// </summary>
		public void RecalcPerlin()
		{
			// The noise parameters are read again from the owner on every recalculation.
			m_Perlin.m_Params.m_OctavesCount = m_Owner.GetPerlinNoiseOctavesCount();
			m_Perlin.m_Params.m_Persistence = m_Owner.GetPerlinNoisePersistence();
			m_Perlin.m_Params.m_Frequency = m_Owner.GetPerlinNoiseFrequency();
			m_Perlin.m_Params.m_Amplitude = m_Owner.GetPerlinNoiseAmplitude();
			// The shifts add up across calls, so every RecalcPerlin moves the sample window
			// further instead of setting it.
			m_Perlin.m_Params.m_ShiftX += m_Owner.GetPerlinNoiseXFactor();
			m_Perlin.m_Params.m_ShiftY += m_Owner.GetPerlinNoiseYFactor();

			for (int row = 0; row < m_RowCount; ++row)
			{
				int currRow = row * m_ColCount;

				for (int col = 0; col < m_ColCount; ++col)
				{
					int idx = currRow + col;

					// The noise is sampled as (row, col), not (col, row); swapping them transposes
					// the terrain.
					float fHeight = m_Perlin.PerlinNoise_2D(row, col);
					// m_Elems must already hold all the elements, so Init must run before this.
					m_Elems[idx].SetHeight(fHeight);
				}
			}

			Rect2Du16 changedRect = new Rect2Du16(0, 0, m_ColCount, m_RowCount);
			RaiseOnChange(changedRect);
		}
	}
}
