/*
 * Extends a Thing with its send-to-server state and a pack number. The state is serialized, while
 * the pack number is marked NonSerialized and is left out. ToThing builds a plain Thing from it.
 */
using System;
using ColorGlassesCommon;

using Object = UnityEngine.Object;

[Serializable]
public class ThingSynchronized : ColorGlassesCommon.Thing
{
	public ThingSynchronized()
	{
	}

	public ThingSynchronized(Thing thing, ESendToServerState sendState = ESendToServerState.NeedSend) : base(thing)
	{
		SynchroState = sendState;
	}

	private ESendToServerState m_SynchroState;

	[NonSerialized]
	private uint m_PackNumber;

	// ReSharper disable once InconsistentNaming
	public ESendToServerState SynchroState { get { return m_SynchroState; } set { m_SynchroState = value; } }
	public uint PackNumber { get { return m_PackNumber; } set { m_PackNumber = value; } }

	public Thing ToThing()
	{
		return new Thing(this);
	}
}
