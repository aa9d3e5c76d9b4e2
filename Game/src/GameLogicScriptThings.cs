using ColorGlassesCommon;

public partial class GameLogicScript
{
	/// <summary>
	/// Each owned crystal that no higher level of its kind supersedes adds its description's AoTs for
	/// the new game, valued at the crystal's level.
	/// </summary>
	private void AddThingAoTs()
	{
		foreach (ThingSynchronized thing in m_ScoreSaver.Things)
		{
			if (m_ScoreSaver.IsSupersededThing(thing.Reference))
				continue;

			ThingDescription descr = m_GameParams.GetThingDescription(thing.Name);
			if (descr == null || descr.AoTs == null)
				continue;

			foreach (AoT aot in descr.AoTs)
			{
				AoT thingAoT = new AoT(aot);
				thingAoT.m_Value = thing.Level;
				AddAoT(thingAoT, null);
			}
		}
	}
}
