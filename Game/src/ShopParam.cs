/*
 * Describes shop entries: an article is a fund when Fund is set and otherwise a thing named by
 * ThingRef, and each has a cost in funds. Its name, level, description and count text branch on
 * that kind. ShopParam groups articles under a shop name.
 */
using System;
using UnityEngine;
using ColorGlassesCommon;

public class ShopArticle
{
	public ThingReference ThingRef;
	public CFundsI Cost;
	public CFundI Fund;

	public delegate void BuyArticleHandler(GameObject go, ShopArticle article);
	public BuyArticleHandler BuyHandler;
	public bool ShowFundCount;
	public bool DontShowCostCount;
	public string customBuyText;

	public ShopArticle()
	{
	}

	public ShopArticle(string name, int level, CFundsI cost)
	{
		ThingRef = new ThingReference { Name = name, Level = level };
		Cost = cost;
	}

	//if check only one fund
	public ShopArticle(string name, int level, string fundName, int price)
	{
		ThingRef = new ThingReference { Name = name, Level = level };
		Cost = new CFundsI(fundName, price);
	}

	public ShopArticle(ThingReference thingRef, CFundsI cost)
	{
		ThingRef = thingRef;
		Cost = cost;
	}

	public ShopArticle(CFundI fund, string fundName, int price)
	{
		Fund = fund;
		Cost = new CFundsI(fundName, price);
	}

	/// <summary>
	/// Every constructor except the fund one leaves Fund null, so those articles are things and
	/// need ThingRef set.
	/// </summary>
	public bool IsFund { get { return Fund != null; } }
	public bool IsThing { get { return !IsFund; } }

	public string Name { get { return IsThing ? ThingRef.Name : Fund.GetIDAsString(); } }

	/// <summary>
	/// A thing named X at level 2 gives X2.
	/// </summary>
	public string FullName { get { return IsThing ? ThingRef.Name + ThingRef.Level.ToString() : Fund.GetIDAsString() + Fund.Count.ToString(); } }

	public virtual string Title { get { return Name; } }

	public int Level { get { return IsThing ? ThingRef.Level : Fund.Count; } }

	public virtual string Description
	{
		get
		{
			if (IsFund)
				return String.Format(Localization.Get(Name + "_Descr"), Fund.Count);

			return GameLogicScript.Instance.GetGameParams().GetThingDescription(ThingRef);
		}
	}

	public virtual string CountText
	{
		get
		{
			if (IsFund)
				return ShowFundCount ? Fund.Count.ToString() : String.Empty;
			else
				return Level.ToString();
		}
	}
}

public class ShopParam
{
	public string Name;
	public ShopArticle[] Articles;
}
