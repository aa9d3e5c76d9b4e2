namespace ColorGlassesCommon
{
	/// <summary>
	/// Important: some code relies on actual enum values, so don't modify them manually
	/// beware this code is also used by Server in the game documents
	/// </summary>
 	public enum EGameGoal : byte
	{
		/// <summary>
		/// Values are implicit from 0, so inserting a member shifts every later one.
		/// </summary>
		FullClear = 0,
		GetStar,
		ClearFromColor,
		CollectColorCells,
		Chain,
		CollectObjects,
		Shop,
		/// <summary>
		/// The level has no goal to reach.
		/// </summary>
		Undefined,
		/// <summary>
		/// Last counts the goals and must stay at the end.
		/// </summary>
		Last
	}
}
