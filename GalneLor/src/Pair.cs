using System;

namespace GalneLor
{
	/// <summary>
	/// Two values. Key and Value read the same values as Item1 and Item2. A struct, so a copy never
	/// shares state; serialized by its two fields.
	/// </summary>
	[Serializable]
	public struct Pair<T1, T2>
	{
		public T1 Item1;
		public T2 Item2;

		public Pair(T1 in_Item1, T2 in_Item2)
		{
			Item1 = in_Item1;
			Item2 = in_Item2;
		}

		public T1 Key
		{
			get { return Item1; }
		}

		public T2 Value
		{
			get { return Item2; }
		}
	}
}
