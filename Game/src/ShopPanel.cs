/*
 * Shows a paged shop list where each page's articles come from a different source: the named
 * shop's params, the life articles, or diamond articles fetched from the server. When running in
 * the editor or web player, two store-link articles are also added to the server list. Repopulate
 * clears the grid and starts the AddItems coroutine, which adds one item per interval. Clicking an
 * item hides it and shows the shared m_ItemSelected in its place with an expand tween. Collapse
 * tweens finish through EndTweenDisabler handlers, which restore the hidden item and can expand a
 * queued one. Purchases go through BuyArticle, which either calls the article's BuyHandler or
 * spends in-game funds.
 */
using ColorGlassesCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShopPanel : BaseUIPanel
{

    #region Instance



    #region Fields
    /// <summary>
    /// Stores each constructed panel in the static Instance, which BuyPaidApp reads.
    /// </summary>
    private ShopPanel()
    {
        Instance = this;
    }

    public static ShopPanel Instance { get; set; }


    #endregion

    #endregion

    public float m_ItemInterval = 0.05f;
    public GameObject m_ItemPrefab;
    public GameObject m_ItemSelected;
    public UITable m_Grid;
    public string m_PaidAppUrl;
    public string m_PaidAppIOS;
    public string m_WindowsPhoneAppUrl;

    private Transform m_BuyButton;
    private const string m_ShopRequestAddress = "RequestArticles.ashx";
    private GameObject m_SelectedArticle;
    private bool m_bResizingFinished = false;
    private const int m_ExpandTweenGroup = 1;
    private EPage m_Page = EPage.Cristals;
    private ShopArticle[] m_ServerArticles;
    private String m_PaymentPlatform = String.Empty;

    private void Awake()
    {
        // The expanded view stays hidden until ExpandArticle places it over a clicked item;
        // clicking it collapses it.
        m_ItemSelected.SetActive(false);

        UIEventListener.Get(m_ItemSelected).onClick += OnSelectedItemClick;
        // m_BuyButton holds the label under the buy button, and ExpandArticle rewrites its text
        // for each article.
        m_BuyButton = m_ItemSelected.transform.Find("ButtonBuy/LabelOk");


        Array pageValues = Enum.GetValues(typeof(EPage));
        foreach (EPage item in pageValues)
        {
            // Copying the loop value into a local gives each click lambda its own page value
            // instead of a shared loop variable.
            EPage page = item;
            // Page buttons are found by name, so the EPage value Lives needs a child named
            // "ButtonLives".
            Transform pageButton = GetPageButton(page);
            UIEventListener.Get(pageButton.gameObject).onClick += (go) => { SelectPage(page); };
        }

        if (AdsManager.IsAdMode)
        {
        }
        else if (Application.isEditor || Application.isWebPlayer)
        {
            // These store-link articles are kept in m_ServerArticles, so ReceiveArticlesFromServer
            // appends them after the server's diamond articles.
            m_ServerArticles = new ShopArticle[]{
                new MobileStoreArticle(){
                    Fund = new CFundI("GglPlay",1),
                    Cost = new CFundsI(new CFundI("GooglePL",1)),
                    SetTitle = "GooglePlay",
                    DontShowCostCount = true,
                    BuyHandler = OnVisitGooglePlay,
                    customBuyText = "Navigate"
                }
                ,new MobileStoreArticle(){
                    Fund = new CFundI("GglPlay",1),
                    Cost = new CFundsI(new CFundI("WindowsS",1)),
                    SetTitle = "WindowsPhoneStore",
                    DontShowCostCount = true,
                    BuyHandler = OnVisitWindowsPhoneStore,
                    customBuyText = "Navigate"
                }
        };
        }

    }

    void Start()
    {
        // Articles are requested only when a payment platform object exists; otherwise the
        // diamonds page shows only what Awake prepared.
        if (PaymentPlatform.Instance != null)
        {
            RequestShopArticles(PaymentPlatform.Instance.PlatformID);
        }
    }



    void OnPlatformStore(GameObject go, ShopArticle article)
    {
        BuyPaidAppImpl();
    }

    void OnVisitGooglePlay(GameObject go, ShopArticle article)
    {
        OpenURL(m_PaidAppUrl);
    }

    void OnVisitWindowsPhoneStore(GameObject go, ShopArticle article)
    {
        OpenURL(m_WindowsPhoneAppUrl);
    }

    private void OpenURL(String url)
    {
        PlatformSupport.OpenURL(url);
    }
    void OnViewAdsForDiamonds(GameObject go, ShopArticle article)
    {
        AdsManager.ShowBannerForDiamonds(m_BuyButton.gameObject);
    }


    private void RequestShopArticles(String paymentPlatformId)
    {
        // An empty platform id sends no request. A valid id is stored because
        // ReceiveArticlesFromServer prices every article in that platform's fund.
        if (!String.IsNullOrEmpty(paymentPlatformId))
        {
            ConsoleScript.Instance.AddTextToHistoryWindow("RequestShopArticles: " + paymentPlatformId);
            m_PaymentPlatform = paymentPlatformId;
            ServerConnectorScript.GetInstance().SendRequest(
                paymentPlatformId, m_ShopRequestAddress,
                ReceiveArticlesFromServer);
        }
    }

    /// <summary>
    /// Called with the server's answer. On error it only logs, and the current article list stays
    /// as it is.
    /// </summary>
    private void ReceiveArticlesFromServer(String answerText, bool isError)
    {
        if (isError)
        {
            ConsoleScript.Instance.AddTextToHistoryWindow("RequestArticles failed: " + answerText);
            return;
        }

        // The answer is a Base64 string holding a serialized ServerArticle array.
        ColorGlassesCommon.ServerArticle[] serverArticles = ObjectSerializator.LoadFromBase64String<ColorGlassesCommon.ServerArticle[]>(answerText);
        ConsoleScript.Instance.AddTextToHistoryWindow("ReceiveArticlesFromServer. Count: " + serverArticles.Length.ToString());

        List<ShopArticle> resultList = new List<ShopArticle>();

        foreach (ColorGlassesCommon.ServerArticle articleFromServer in serverArticles)
        {
            // Each server entry becomes a DiamondArticle: Count diamonds that cost Price units of
            // the payment platform fund, bought through the payment dialog.
            DiamondArticle newArticle = new DiamondArticle();
            newArticle.Id = articleFromServer.Id;
            newArticle.Cost = new CFundsI(new CFundI(m_PaymentPlatform, articleFromServer.Price));
            newArticle.CountFree = articleFromServer.CountFree;
            newArticle.Fund = new CFundI(CGameParamsManager.DiamondsFundName, articleFromServer.Count);
            newArticle.BuyHandler = BuyServerArticleImpl;
            resultList.Add(newArticle);
        }

        if (m_ServerArticles != null)
        {
            // Existing entries go after the new ones. For example, two server articles plus the
            // two editor store links give four entries, with the server ones first.
            resultList.AddRange(m_ServerArticles);
        }

        m_ServerArticles = resultList.ToArray();

        // The grid is rebuilt only when the panel is visible and showing diamonds; any other page
        // picks up the new list the next time it is selected.
        if (this.visible && m_Page == EPage.Diamonds)
        {
            Repopulate();
        }
    }

    private Transform GetPageButton(EPage page)
    {
        return transform.Find("Button" + page.ToString());
    }

    public void SelectPage(EPage page)
    {
        m_Page = page;
        // Sets the page button's toggle and rebuilds the grid for the new page.
        GetPageButton(page).GetComponent<UIToggle>().value = true;
        Repopulate();
    }

    private void BringPageOnTop(EPage page)
    {
        // Buttons are visited in enum order. Those up to and including the given page are brought
        // forward, and later ones are pushed back. For Lives, Cristals and Lives come forward and
        // Diamonds goes back.
        bool bBringForward = true;
        Array pageValues = Enum.GetValues(typeof(EPage));
        foreach (EPage item in pageValues)
        {
            var pageObject = GetPageButton(item).gameObject;
            if (bBringForward)
            {
                NGUITools.BringForward(pageObject);
            }
            else
            {
                NGUITools.PushBack(pageObject);
            }
            if (page == item)
            {
                bBringForward = false;
            }
        }
    }


    void OnBuyClick(GameObject go)
    {
        // Buys the article shown in the expanded view, using the ArticleItem attached to the item
        // that was expanded.
        BuyArticle(m_SelectedArticle, m_SelectedArticle.GetComponent<ArticleItem>().Article);
    }


    public void Close()
    {
        // The expanded view is hidden before closing, so the panel reopens with nothing expanded.
        MainMenuScript.Instance().CloseShop();
        if (m_ItemSelected.activeSelf)
        {
            m_ItemSelected.SetActive(false);
        }
        base.Close();
    }
    protected void OnDisable()
    {
        base.OnDisable();

        // Each time the panel is disabled it falls back to the Cristals page.
        m_Page = EPage.Cristals;
    }

    public enum EPage
    {
        Cristals,
        Lives,
        Diamonds
    }

    /// <summary>
    /// Shop whose articles fill the Cristals page; while it is empty, that page shows nothing.
    /// </summary>
    private string m_shopName = string.Empty; 
    public void SetShopName(string name, EPage page)
    {
        m_shopName = name;
        // SelectPage repopulates, so the new shop name takes effect right away.
        SelectPage(page);
    }

    /// <summary>
    /// Items are created over several frames by AddItems; a run still adding the previous page is
    /// stopped before Clear removes the ones it already added.
    /// </summary>
    private void Repopulate()
    {
        if (m_AddItemsCoroutine != null)
            StopCoroutine(m_AddItemsCoroutine);
        Clear();

        // The prefab stays inactive so only its clones appear; AddItems activates each clone.
        m_ItemSelected.SetActive(false);
        m_ItemPrefab.SetActive(false);

        ShopArticle[] articles = GetArticles(m_Page);
        // A null or empty article list leaves the grid empty and starts no coroutine.
        if (articles != null && articles.Length > 0)
        {
            m_AddItemsCoroutine = StartCoroutine(AddItems(articles));
        }

    }

    /// <summary>
    /// Handle of the running AddItems coroutine, so Repopulate can stop it before rebuilding.
    /// </summary>
    private Coroutine m_AddItemsCoroutine;
    /// <summary>
    /// Clones created by AddItems, destroyed by Clear on every repopulate.
    /// </summary>
    private List<GameObject> m_Items = new List<GameObject>();
    private IEnumerator AddItems(ShopArticle[] articles)
    {
        // Waits one frame before adding items, then once more by m_ItemInterval before the first
        // item.
        yield return null;
        Vector3 prefabScale = m_ItemPrefab.transform.localScale;

        GameSaver gameSaver = GameSaver.Instance;

        // The Cristals page has no articles without a shop name, so the coroutine ends here.
        if (m_Page == EPage.Cristals && String.IsNullOrEmpty(m_shopName))
        {
            yield break;
        }

        yield return new WaitForSeconds(m_ItemInterval);
        if (articles != null)
        {
            foreach (ShopArticle article in articles)
            {
                if (article.IsThing)
                {
                    // Thing articles the player already owns, or that are superseded, are not
                    // listed.
                    if (gameSaver.ThingExists(article.ThingRef) || gameSaver.IsSupersededThing(article.ThingRef))
                    {
                        continue;
                    }

                    // A thing is listed only if the next lower level is owned. A level 3 article
                    // needs a maximum owned level of at least 2 for that name.
                    if(gameSaver.GetMaxThingLevel(article.ThingRef.Name) < article.ThingRef.Level - 1)
                    {
                        continue;
                    }
                }

                GameObject clone = Instantiate(m_ItemPrefab) as GameObject;
                Transform cloneT = clone.transform;
                clone.name = article.FullName;
                // The ArticleItem lets click and buy handlers recover the article from the clicked
                // GameObject.
                ArticleItem articleItem = clone.AddComponent<ArticleItem>();
                articleItem.Article = article;

                SetArticleFields(article, cloneT);

                clone.SetActive(true);
                UIEventListener.Get(clone).onClick += OnArticleClick;
                cloneT.parent = m_Grid.transform;
                // Scale is set after reparenting so each item keeps the prefab's scale inside the
                // grid.
                cloneT.localScale = prefabScale;
                m_Items.Add(clone);
                // Asks the table to lay out again so each new item is positioned as it arrives.
                m_Grid.repositionNow = true;
                yield return new WaitForSeconds(m_ItemInterval);
            }
        }

        // Keeps the expanded view after all items in sibling order until ExpandArticle moves it
        // into an item's slot.
        m_ItemSelected.transform.SetAsLastSibling();
    }

    private ShopArticle[] GetArticles(EPage page)
    {
        switch (page)
        {
            case EPage.Cristals:
                if (String.IsNullOrEmpty(m_shopName))
                {
                    return null;
                }

                // Returns the articles of the shop named by SetShopName from the game params.
                return GameLogicScript.Instance.GetGameParams().GetShopParam(m_shopName).Articles;
            case EPage.Lives:
                return GameLogicScript.Instance.GetGameParams().LifeArticles;
            case EPage.Diamonds:
                return m_ServerArticles;
            default:
                return null;
        }
    }

    private static void SetArticleFields(ShopArticle article, Transform cloneT)
    {
        // The cost number is blank when there is no cost or the article hides it; the store-link
        // articles hide their count of 1 this way.
        bool bSetCountAndDiamond = !article.Cost.IsEmpty() && !article.DontShowCostCount;
        cloneT.Find("LabelCost").GetComponent<UILabel>().text = bSetCountAndDiamond ? article.Cost.m_FundList.First().Count.ToString() : String.Empty;
        cloneT.Find("LabelGemTypeName").GetComponent<UILabel>().text = Localization.Get(article.Title);
        cloneT.Find("LabelGemTypeDescr").GetComponent<UILabel>().text = GetDescriptionText(article);
        Transform gemLevelTransform = cloneT.Find("LabelGemLevel");
        gemLevelTransform.GetComponent<UILabel>().text = article.CountText;
        // The article icon sprite is named after the article, and the currency icon after the
        // first cost fund's id.
        cloneT.Find("SpriteCristallIcon").GetComponent<UISprite>().spriteName = article.Name;
        cloneT.Find("SpriteDiamondIcon").GetComponent<UISprite>().spriteName = article.Cost.m_FundList[0].GetIDAsString(); 
       
    }

    private static String GetDescriptionText(ShopArticle article)
    {
        return article.Description;
    }

    private void OnArticleClick(GameObject go)
    {
        // While another item is expanded, the click starts its collapse and queues this item.
        // OnSelectedItemCollapsed expands the queued item once the collapse tween ends.
        if (m_SelectedArticle != null)
        {
            OnSelectedItemClick(m_ItemSelected);
            m_NextToExpand = go;
            return;
        }

        ShopArticle article = go.GetComponent<ArticleItem>().Article;
        ExpandArticle(go, article);
    }

    private void ExpandArticle(GameObject go, ShopArticle article)
    {
        // The expanded view takes the clicked item's sibling index and position, so the table lays
        // it out in the slot of the item it hides.
        int itemIndex = go.transform.GetSiblingIndex();
        go.SetActive(false);
        m_SelectedArticle = go;
        m_ItemSelected.transform.position = go.transform.position;
        m_ItemSelected.transform.SetSiblingIndex(itemIndex);
        m_ItemSelected.SetActive(true);

        SetArticleFields(article, m_ItemSelected.transform);
        UILabel buttonLabel = m_BuyButton.GetComponent<UILabel>();
        // Articles with customBuyText, such as the store links with "Navigate", show that
        // localized text instead of "BUY".
        if (!String.IsNullOrEmpty(article.customBuyText))
        {
            buttonLabel.text = Localization.Get(article.customBuyText);
        }
        else
        {
            buttonLabel.text = Localization.Get("BUY");
        }

        AnimationOrTween.DisableCondition disableCondition = AnimationOrTween.DisableCondition.DisableAfterReverse;
        // Plays tween group 1 forward. The EndTweenDisabler watches only those tweeners and calls
        // ShopPanel_ExpandFinished when they end.
        NGUISupport.PlayTweens(m_ItemSelected, true, m_ExpandTweenGroup, disableCondition);
        var tweeners = Array.FindAll<UITweener>(m_ItemSelected.GetComponents<UITweener>(), item => item.tweenGroup == m_ExpandTweenGroup);

        var endTweenAfter = m_ItemSelected.GetComponent<EndTweenDisabler>();
        // The disabler is added on first expand and reused after that. Collapse relies on it being
        // present, which holds whenever m_SelectedArticle is set.
        if (endTweenAfter == null)
        {
            endTweenAfter = m_ItemSelected.AddComponent<EndTweenDisabler>();
        }
        endTweenAfter.onFinished += ShopPanel_ExpandFinished;
        endTweenAfter.Tweeners = tweeners;
        endTweenAfter.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
        endTweenAfter.enabled = true;


        // Keeps the table repositioning during the tween so neighbours follow the view's changing
        // size.
        StartCoroutine(OnResizing());
    }

    /// <summary>
    /// Repositions the grid every frame until an expand or collapse handler sets
    /// m_bResizingFinished.
    /// </summary>
    private IEnumerator OnResizing()
    {
        m_bResizingFinished = false;
        while (!m_bResizingFinished)
        {
            m_Grid.repositionNow = true;
            yield return null;
        }
    }

    private void OnSelectedItemClick(GameObject go)
    {
        CollapseSelectedItem(SelectedItemCollapseHandler);

    }

    private void CollapseSelectedItem(Action<EndTweenDisabler> collapseHandler)
    {
        // Does nothing when no item is expanded.
        if (m_SelectedArticle == null)
        {
            return;
        }

        AnimationOrTween.DisableCondition disableCondition = AnimationOrTween.DisableCondition.DisableAfterReverse;
        // Plays the expand tweens in reverse. The given handler runs once they finish and removes
        // itself from onFinished.
        NGUISupport.PlayTweens(m_ItemSelected, false, m_ExpandTweenGroup, disableCondition);

        {
            EndTweenDisabler endTweenDisabler = m_ItemSelected.GetComponent<EndTweenDisabler>();
            endTweenDisabler.onFinished += collapseHandler;
        }

        StartCoroutine(OnResizing());
    }

    void SelectedItemCollapseHandler(EndTweenDisabler sender)
    {
        sender.onFinished -= SelectedItemCollapseHandler;
        OnSelectedItemCollapsed();
    }

    private void OnSelectedItemCollapsed()
    {
        // Shows the item that was hidden under the expanded view again, ends the resize loop, and
        // expands any item queued by OnArticleClick.
        if (m_SelectedArticle)
        {
            m_SelectedArticle.SetActive(true);
        }
        m_SelectedArticle = null;
        m_bResizingFinished = true;
        m_Grid.repositionNow = true;

        if (m_NextToExpand != null)
        {
            ExpandArticle(m_NextToExpand, m_NextToExpand.GetComponent<ArticleItem>().Article);
            m_NextToExpand = null;
        }
    }



    private GameObject m_NextToExpand;
    void ShopPanel_ExpandFinished(EndTweenDisabler sender)
    {
        // Unsubscribes so this expand handler runs only once per expand.
        sender.onFinished -= ShopPanel_ExpandFinished;
        m_bResizingFinished = true;
        m_Grid.repositionNow = true;
    }

    private void BuyArticle(GameObject go, ShopArticle article)
    {
        GameSaver gameSaver = GameSaver.GetInstance();
        if (article.IsThing)
        {
            // Already owned or superseded things stop the purchase with a message.
            if (gameSaver.ThingExists(article.ThingRef) || gameSaver.IsSupersededThing(article.ThingRef))
            {
                ShowStopMessage(go.transform, Localization.Get("AlreadyHaveThisArticleText"));
                return;
            }
        }
        else if (article.Fund.GetID() == GameSaver.Instance.LifeFundID && gameSaver.LifeCount != 0)
        {
            ModalPanel2 modalPanel = ModalPanel2.Instance;
            modalPanel.Text = Localization.Get("RestoreLifeWhenNotZeroWarning");
            modalPanel.Buttons = ModalPanel2.EButton.OK | ModalPanel2.EButton.Cancel;
            modalPanel.ButtonOKText = "ProceedAnyWay";
            modalPanel.ButtonOKSprite = CGameParamsManager.DiamondsFundName;
            modalPanel.OnOK = () => { BuyInnnerArticleImpl(go, article); };
            modalPanel.Open();
            return;
        }

        // Articles with a BuyHandler, such as the server and store-link ones, handle the purchase
        // themselves; all others are paid with in-game funds.
        if (article.BuyHandler != null)
        {
            article.BuyHandler(go, article);
        }
        else
        {
            BuyInnnerArticleImpl(go, article);
        }
    }

    private void BuyServerArticleImpl(GameObject go, ShopArticle article)
    {
        // Passes the purchase to the payment platform's dialog; the article must be a
        // DiamondArticle for the cast to succeed.
        PaymentPlatform.CallPaidDialogStatic(article as DiamondArticle);
    }

    private void BuyInnnerArticleImpl(GameObject go, ShopArticle article)
    {
        GameSaver gameSaver = GameSaver.GetInstance();
        CFundsI insufficient;
        // When funds are short, insufficient receives what is missing and nothing is spent.
        if (!gameSaver.IsIncludeFunds(article.Cost, out insufficient))
        {
            MainMenuScript.Instance().ShowNotEnoughDiamonds(insufficient);
            return;
        }
        if (article.IsThing)
        {
            gameSaver.ChangeFunds(article.Cost, false, CShopLogicBase.CreateThingReason, article.FullName);
            // The new thing is created at the expanded view's screen position.
            gameSaver.CreateThing(article.ThingRef, m_ItemSelected.transform.position);
        }
        else if (article.IsFund)
        {
            gameSaver.ChangeFunds(article.Cost, false, CShopLogicBase.CreateFundReason, article.FullName);
            if (article.Fund.GetID() == GameSaver.Instance.LifeFundID)
            {
                // Lives are added through IncLife; any other fund is added to the player's funds
                // and announced to the UI.
                gameSaver.IncLife(article.Fund.Count, FundModReason.Bought);
            }
            else
            {
                CFundsI fndsI = new CFundsI(article.Fund);
                gameSaver.ChangeFunds(fndsI, true, FundModReason.Bought, null);
                gameSaver.RaiseFundsChangedUI(fndsI, true);
            }
        }

        MessagePanelScript messagePanel = MainMenuScript.Instance().GetMessagePanel(MainMenuScript.EMsgPanelType.Score);
        // The success text appears 50 units above the clicked item's screen position.
        Vector3 messagePosition = NGUISupport.GetNGUIElementCoordToScreen(go.transform) + new Vector3(0, 50);
        messagePanel.ShowTextOnFingerPush(Localization.Get("SuccessfullyBought"), messagePosition);

        if (article.IsThing)
        {
            // Bought things collapse with a handler that also repopulates, so the newly owned
            // thing drops out of the list.
            CollapseSelectedItem(BoughtItemCollapseeHandler);
        }
        else
        {
            CollapseSelectedItem(SelectedItemCollapseHandler);
        }


    }




    void BoughtItemCollapseeHandler(EndTweenDisabler sender)
    {
        // Unsubscribes, restores the collapsed state, and rebuilds the current page.
        sender.onFinished -= BoughtItemCollapseeHandler;
        OnSelectedItemCollapsed();
        Repopulate();

    }

    void msgBox_OnDisableEvent()
    {
        // Switches to the diamonds page.
        SelectPage(EPage.Diamonds);
    }

    private void ShowStopMessage(Transform where, string text, bool buyDiamonds = false)
    {
        ModalPanel2 modalPanel = ModalPanel2.Instance;
        modalPanel.Text = text;
        // By default only Cancel is shown. With buyDiamonds set, OK opens the diamonds page, and
        // mobile platforms show OK alone.
        modalPanel.Buttons = ModalPanel2.EButton.Cancel;
        if (buyDiamonds)
        {
            modalPanel.Buttons = PlatformSupport.isMobilePlatform ? ModalPanel2.EButton.OK : ModalPanel2.EButton.OK | ModalPanel2.EButton.Cancel;
            modalPanel.ButtonOKText = "ToBuyDiamonds";
            modalPanel.OnOK = () => { SelectPage(EPage.Diamonds); };
        }

        modalPanel.Open();
    }

    private void Clear()
    {
        m_Items.ForEach(item =>
            {
                // Items are detached first because Destroy completes only at the end of the frame,
                // and the table should stop laying them out right away.
                item.transform.parent = null;
                Destroy(item);
            });
        m_Items.Clear();
    }

    public static void BuyPaidApp()
    {
        // Does nothing when no panel has been constructed.
        if (ShopPanel.Instance != null)
        {
            ShopPanel.Instance.BuyPaidAppImpl();
        }
    }

    private void BuyPaidAppImpl()
    {
        // iPhone players get m_PaidAppIOS; every other platform gets m_PaidAppUrl.
        OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? m_PaidAppIOS : m_PaidAppUrl);
    }

}
