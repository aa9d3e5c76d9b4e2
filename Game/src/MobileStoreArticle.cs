/*
 * Shop article whose title is supplied from outside and whose description localizes that title
 * plus "_Descr".
 */
using UnityEngine;

public class MobileStoreArticle : ShopArticle
{
    private string _title;

    public override string Title
    {
        get
        {
            return _title;
        }
    }

    /// <summary>
    /// Write-only property that sets the value Title returns.
    /// </summary>
    public string SetTitle
    {
        set
        {
            _title = value;
        }
    }

    public override string Description
    {
        get
        {
            return Localization.Get(Title + "_Descr");
        }
    }
}
