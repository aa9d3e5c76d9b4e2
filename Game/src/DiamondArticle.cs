/*
 * Shop article for a diamond pack whose shown count is the paid Fund.Count plus a free bonus.
 */
using System;
using UnityEngine;

public class DiamondArticle : ShopArticle
{
    public string Id
    {
        get;
        set;
    }

    public int CountFree
    {
        get;
        set;
    }

    public int TotalCount
    {
        get
        {
            return Fund.Count + CountFree;
        }
    }

    public override string Description
    {
        get
        {
            // Picks the "_Descr_Bonus" key only when CountFree is nonzero; for Fund.Count 100 and
            // CountFree 20, the text gets 100 and 20, and TotalCount is 120.
            return String.Format(Localization.Get(Name + (CountFree == 0 ? "_Descr" : "_Descr_Bonus")), Fund.Count, CountFree);
        }
    }

    public override string CountText
    {
        get
        {
            return TotalCount.ToString();
        }
    }

}
