/*
 * Defines usable things: each subclass fills a localized format with level-based numbers and
 * applies its effect to the game logic when used. Topaz adds time, Ruby explodes a random cell,
 * Emerald spawns random prefabs, and Citrine only carries a progressive-score AoT token.
 */
using UnityEngine;
using System;

public abstract class ThingDescription
{
	public string Name;
	public System.TimeSpan Lifetime;
	public string ActivationEffect;
	public AoT[] AoTs;
	public int ColorIndex;
	public int RowSize; //in cells

	public abstract void DoAction(GameLogicScript gameLogic, int thingLevel);

	public virtual string FormatDescription(string format, int level)
	{
		// Placeholders {0} to {4} receive level, level - 1, level + 1, level + 2 and level + 3.
		return string.Format(format, level, level - 1, level + 1, level + 2, level + 3);
	}
}

public class CitrineDescription : ThingDescription
{
	public CitrineDescription()
	{
		AoT AoTToken = new AoT(EAoT.ProgressiveScoreCount);

		AoTs = new AoT[] { AoTToken };
	}

	public override string FormatDescription(string format, int level)
	{
		// Level 3 gives range 4 + 2 = 6 and bonus (150 + 40) / 100 = 1.9.
		int range = 4 + level - 1;
		float bonus = (150 + (level - 1) * 20) / 100.0f;

		return string.Format(format, range, bonus);
	}

	public override void DoAction(GameLogicScript gameLogic, int thingLevel)
	{
	}
}

public class TopazDescription : ThingDescription
{
	public int SecondsPerLevel;

	public override string FormatDescription(string format, int level)
	{
		// With 5 seconds per level, level 3 shows and adds 15 seconds.
		int Seconds = SecondsPerLevel * level;
		return string.Format(format, Seconds);
	}

	public override void DoAction(GameLogicScript gameLogic, int thingLevel)
	{
		gameLogic.AddAoT(new AoT(EAoT.AddTime, SecondsPerLevel * thingLevel), null);
	}
}

public class RubyDescription : ThingDescription
{
	public string ExplosionEffect;

	public override void DoAction(GameLogicScript gameLogic, int thingLevel)
	{
		GameObject explosionEffect = Resources.Load(ExplosionEffect, typeof(GameObject)) as GameObject;
		var site = gameLogic.GetRandomCell();
		gameLogic.CreateEffect(site, explosionEffect);
		// Passes thingLevel - 1 to Explosion, so a level 1 thing passes 0.
		gameLogic.Explosion(site, thingLevel - 1, true);
	}

	public override string FormatDescription(string format, int level)
	{
		return string.Format(format, level, level - 1, level + 1, level + 2, level + 3);
	}
}

public class EmeraldDescription : ThingDescription
{
	public string CreationEffect;
	public string[] Prefabs;

	public override void DoAction(GameLogicScript gameLogic, int thingLevel)
	{
		// Without prefabs, nothing is loaded or spawned.
		if (Prefabs == null || Prefabs.Length == 0)
			return;

		GameObject creationEffect = Resources.Load(CreationEffect, typeof(GameObject)) as GameObject;

		int count = 1 + gameLogic.ObjectRandomValue(thingLevel);
		for (int i = 0; i != count; ++i)
		{
			string prefab = Prefabs[gameLogic.ObjectRandomValue(Prefabs.Length)];
			var go = gameLogic.CreateLevelObject(prefab);

			GameObject effect = (GameObject)UnityEngine.Object.Instantiate(creationEffect);
			Transform tr = effect.transform;
			tr.parent = go.transform;
			// Each effect is parented to its spawned object and placed at a local z of minus
			// m_ObjectPlaneOffset.
			tr.localPosition = new Vector3(0, 0, - gameLogic.m_ObjectPlaneOffset);
		}
	}

	public override string FormatDescription(string format, int level)
	{
		return string.Format(format, level, level - 1, level + 1, level + 2, level + 3);
	}
}
