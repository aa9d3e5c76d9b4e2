namespace GalneLor
{
	/// <summary>
	/// Seeded generator with System.Random's calls; the same seed gives the same sequence.
	/// </summary>
	public class Random : System.Random
	{
		public Random(int in_Seed)
			: base(in_Seed)
		{
		}
	}
}
