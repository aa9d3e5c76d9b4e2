namespace ColorGlassesCommon
{
	/// <summary>
	/// Important: some code relies on actual enum values, so don't modify them manually
	/// beware this code is also used by Server in the game documents
	/// </summary>
	public enum ESocialType
	{
		/// <summary>
		/// None is 0, so a default value means no network; order fixes the other values.
		/// </summary>
		None = 0,
		VK,
		OK,
		FB,
		GC,
		QG
		,Guid
	}
}
