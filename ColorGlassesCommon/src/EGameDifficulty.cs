namespace ColorGlassesCommon
{
	/// <summary>
	/// Important: some code relies on actual enum values, so don't modify them manually
	/// beware this code is also used by Server in the game documents
	/// </summary>
	public enum EGameDifficulty : byte 
	{
		Simple = 0,
		/// <summary>
		/// Each level is one above the previous, so Simple through Horror are 0 to 4 and Last is 5.
		/// </summary>
		Easy   = Simple                    + 1,

		Normal = Easy                      + 1,
		Hard   = Normal                    + 1,
		Horror = Hard                      + 1,

		/// <summary>
		/// Last stays at the end as a count of levels, so new levels go before it.
		/// </summary>
		Last
	}
}
