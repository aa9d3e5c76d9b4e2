/*
 * Serializable top-player entry that pairs a social ID with a level value. It also offers one
 * shared comparer that orders entries by score, highest first.
 */
using System;
using System.Collections.Generic;

namespace ColorGlassesCommon
{
	[Serializable]
	public class CTopPlayerInfo
	{
		/// <summary>
		/// A single comparer instance is reused by every caller of LevelComparer.
		/// </summary>
		private static readonly IComparer<CTopPlayerInfo> st_LevelComparer = new TopPlayer_LevelValue_Comparer();

		public readonly SSocialID   m_ID;
		public readonly CLevelValue m_Value;

		public CTopPlayerInfo()
		{
			// The default entry has no social type, an empty ID and a zero level value.
			m_ID = new SSocialID(ESocialType.None, string.Empty);
			m_Value = new CLevelValue(0, false);
		}

		public CTopPlayerInfo(SSocialID in_ID, CLevelValue in_Value)
		{
			m_ID = in_ID;
			m_Value = in_Value;
		}

		public static IComparer<CTopPlayerInfo> LevelComparer
		{
			get { return st_LevelComparer; }
		}

		#region Nested type: TopPlayer_LevelValue_Comparer

		private sealed class TopPlayer_LevelValue_Comparer : IComparer<CTopPlayerInfo>
		{
			/// <summary>
			/// Negating the ascending comparison sorts highest scores first: for scores 50 and 30,
			/// CompareTo gives a positive value, and negating it puts 50 before 30.
			/// </summary>
			public int Compare(CTopPlayerInfo t1, CTopPlayerInfo t2)
			{
				//descending
				return -1 * t1.m_Value.Score.CompareTo(t2.m_Value.Score);
			}
		}

		#endregion
	}
}
