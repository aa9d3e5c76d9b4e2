/*
 * Shop article for an advertising offer; the title appends "_Ads" to Name.
 */
using System;
using UnityEngine;

public class AdsArticle : ShopArticle
{
    public override string Title
    {
        get
        {
            return Name + "_Ads";
        }
    }

    public override string Description
    {
        get
        {
            // Fund.Count fills the first placeholder of the localized "_Ads_Descr" text.
            return String.Format(Localization.Get(Name + "_Ads_Descr"), Fund.Count);
        }
    }

}
