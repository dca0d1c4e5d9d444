/*
 * Abstract market screen that switches between tabs of market items and remembers which tab is
 * current. Init creates the shared MarketManager on demand and gives the elements content its
 * animator, container, manager and resource handlers. It then selects the requested tab, removes
 * any BuyTool left under the common parent and refreshes the tab badge counters. Tab clicks go
 * through OnMapItemContentSelected to OnTabSelected, which asks SetTab whether the tab really
 * changed before clearing and reinitialising content. Subclasses supply the resource-cost and
 * current-resources handlers, and on close either CloseCallback runs or the normal GUI is shown
 * again.
 */
using System;
using System.Linq;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tools;
using UnityEngine;

using UnityEngine.UI;
using Elravan.Common;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{

internal abstract class ScreenMarket : GuiController, IScrollLockable, ITogglesLockable
{
    /// <summary>
    /// When something is subscribed, OnClose invokes it instead of restoring the main GUI.
    /// </summary>
    public event Action CloseCallback;

    // Fields needed from unity inspector
#pragma warning disable 0649

    [SerializeField] protected RectTransform _itemsParent;
    [SerializeField] protected Text _tabLabelText;
    [SerializeField] protected DialogTabsManager _tabsManager;

    [SerializeField] protected MarketElementsContent _marketElementsContent;

#pragma warning restore 0649

    /// <summary>
    /// Stays None until a tab is set; SetTab compares against it to detect a real switch.
    /// </summary>
    protected MarketType _curTabType = MarketType.None;
    /// <summary>
    /// Null until the first OnTabSelected, so ShowItem, OnOpened and LockScroll rely on Init having
    /// run first.
    /// </summary>
    protected ScreenCarouselContent<Gui.Data.MarketElementData> _curContent;

    protected readonly ListAnimator _animator = new ListAnimator();

    private Models.MarketManager _marketManager = null;
    /// <summary>
    /// Built on first access from _logic, _dataCenter and _payments, then reused for the lifetime
    /// of the screen.
    /// </summary>
    protected Models.MarketManager MarketManager
    {
        get
        {
            if (_marketManager == null)
            {
                _marketManager = new Models.MarketManager(_logic, _dataCenter, _payments);
            }

            return _marketManager;
        }
    }

    /// <summary>
    /// Converts the tab id string with MarketManager.GetType and forwards to the typed Init.
    /// </summary>
    public void Init(string tabType)
    {
        Init(Models.MarketManager.GetType(tabType));
    }

    /// <summary>
    /// Tabs become non-interactable when lockToggle is true and interactable again when it is
    /// false.
    /// </summary>
    public void LockToggles(bool lockToggle)
    {
        foreach (ScreenMarketTab tab in _tabsManager.Tabs)
        {
            tab.SetInteractable(!lockToggle);
        }
    }

    public virtual void Init(MarketType tabType)
    {
        _guiManager.TryGet<ScreenMain>(mainScreen =>
            {
                mainScreen.UpdateView();
            });

        // The elements content is fully configured before any tab is selected.
        _marketElementsContent.SetAnimator(_animator);
        ShareContainer(_marketElementsContent);
        _marketElementsContent.SetEnvironment(MarketManager);
        _marketElementsContent.SetHandlers(ResourceCostHandler, ResourcesHandler);

        // GetTabIndex falls back to index 0 when no tab matches the type.
        int tabIndex = GetTabIndex(tabType);
        _tabsManager.SelectTab(tabIndex);

        // if another screen has buy tool - it should be removed
        // buy tool may be opened from map (and not destroyed if some upgrade is selected)
        // but when open market screen - upgrade is lost and map buy tool should be removed
        Transform commonParentTrans = GameObjectManager.Instance.GetParent(Rambo.GoType.Common);
        if (commonParentTrans != null)
        {
            BuyTool buyTool = commonParentTrans.GetComponentInChildren<BuyTool>();
            if (buyTool != null && buyTool.gameObject != null)
            {
                UnityEngine.Object.Destroy(buyTool.gameObject);
            }
        }

        _guiManager.TryGet<ScreenMain>(screen => screen.HideInfoPanelsButtons());

        // Badge counts are read only after MarketManager.Update has run.
        UpdateBadgeCounters();
    }

    /// <summary>
    /// The full Init runs only when the requested tab differs from the current one; otherwise the
    /// existing content just shows the item and may animate.
    /// </summary>
    public void Init(MarketType tabType, string itemName)
    {
        if (_curTabType != tabType)
        {
            Init(tabType);
        }

        _curContent.ShowItem(itemName);
        _curContent.TryAnimate(IsDialogOpened);
    }

    /// <summary>
    /// Opens the premium tab on the in-app def id returned by DefTools.GetPurchasableInAppDefId.
    /// </summary>
    public void InitWithCheapestPremium()
    {
        string itemId = DefTools.GetPurchasableInAppDefId(_logic);
        Init(MarketType.Premium, itemId);
    }

    /// <summary>
    /// Matches a tab when its Id equals the enum name, e.g. MarketType.Defense matches a tab whose
    /// Id is "Defense"; returns 0 when none match.
    /// </summary>
    private int GetTabIndex(MarketType tabType)
    {
        for (int i = 0; i < _tabsManager.Tabs.Length; ++i)
        {
            if (_tabsManager.Tabs[i].Id == tabType.ToString())
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Each click handler pairs a market type with a label key; the clan tabs reuse the same label
    /// keys as the player tabs.
    /// </summary>
    [EventHandler]
    protected void OnEconomyClicked()
    {
        OnMapItemContentSelected(MarketType.Economy, "economy_market_type_label");
    }

    [EventHandler]
    protected void OnDefenseClicked()
    {
        OnMapItemContentSelected(MarketType.Defense, "defence_market_type_label");
    }

    [EventHandler]
    protected void OnSupportClicked()
    {
        OnMapItemContentSelected(MarketType.Support, "support_market_type_label");
    }

    [EventHandler]
    protected void OnClanEconomyClicked()
    {
        OnMapItemContentSelected(MarketType.ClanEconomy, "economy_market_type_label");
    }

    [EventHandler]
    protected void OnClanDefenseClicked()
    {
        OnMapItemContentSelected(MarketType.ClanDefense, "defence_market_type_label");
    }

    [EventHandler]
    protected void OnClanSupportClicked()
    {
        OnMapItemContentSelected(MarketType.ClanSupport, "support_market_type_label");
    }

    protected void OnMapItemContentSelected(MarketType type, string label)
    {
        // The content type is set before OnTabSelected, so the Init that runs on a switch loads
        // the new type.
        _marketElementsContent.SetContentType(type);
        OnTabSelected(type, _marketElementsContent);
        SetTabLabelText(label);
    }

    protected override void OnDispose()
    {
        base.OnDispose();
        _guiManager.TryGet<ScreenMain>(mainScreen =>
            {
                mainScreen.UpdateView();
            });
    }

    /// <summary>
    /// On a switch the old content is cleared, then the given content becomes current and is
    /// cleared, initialised and animated. Without a switch this happens only on the very first
    /// call, while no content exists yet. Going from Economy to Defense with the shared elements
    /// content clears it twice and then runs Init once.
    /// </summary>
    protected void OnTabSelected(MarketType type, ScreenCarouselContent<Gui.Data.MarketElementData> content)
    {
        bool switchedTab = SetTab(type);

        if(_curContent != null && switchedTab)
        {
            _curContent.Clear();
        }

        if (_curContent == null || switchedTab ) // change tab always 
        {
            _curContent = content;
            content.Clear();
            content.Init();
            content.TryAnimate(IsDialogOpened);
        }
    }

    /// <summary>
    /// Returns false for None or for the type that is already current; otherwise it marks that
    /// type's items as viewed and records it as current.
    /// </summary>
    protected virtual bool SetTab(MarketType type)
    {
        if (new [] {MarketType.None}.Contains(type) || _curTabType == type)
        {
            return false;
        }

        MarketManager.SetItemsViewed(type);
        _curTabType = type;

        return true;
    }

    protected void SetTabLabelText(string text)
    {
        _tabLabelText.text = text.Localize();
    }

    /// <summary>
    /// Each tab's counter gets the badge count for the type parsed from that tab's Id.
    /// </summary>
    private void UpdateBadgeCounters()
    {
        MarketManager.Update();

        foreach (var tab in _tabsManager.Tabs)
        {
            var screenMarketTab = tab as ScreenMarketTab;
            screenMarketTab.SetCounterValue(MarketManager != null ? MarketManager.GetBadgeCount(Models.MarketManager.GetType(tab.Id)) : 0);
        }

    }

    public void ShowItem(string element)
    {
        _curContent.ShowItem(element);
    }

    protected override void OnOpened()
    {
        _curContent.TryAnimate(true);
    }

    /// <summary>
    /// The default path shows the GUI again for the clan state and moves this screen to the last
    /// sibling, so it is drawn above its siblings.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        if(CloseCallback != null)
        {
            CloseCallback();
            return;
        }

        GuiManagerTools.ShowGui(_guiManager,_dataCenter, _logic.Clan);
        transform.SetAsLastSibling();
    }

    public void LockScroll(bool value)
    {
        _curContent.LockScroll(value);
    }

    /// <summary>
    /// Back closes the screen and reports the press as handled.
    /// </summary>
    public override bool OnAndroidBackButton()
    {
        Close();
        return true;
    }

    protected void UpdateItem(string name)
    {

    }

    protected abstract Models.PlayerResources ResourceCostHandler(Models.PlayerResources res);

    protected abstract Models.PlayerResources ResourcesHandler();

    public override bool IsCanvasRequired()
    {
        return true;
    }

    /// <summary>
    /// The market is closed before the video offer dialog is shown.
    /// </summary>
    public void OnVideoOffer()
    {
        Close();
        _guiManager.ShowDialog<VideoOfferDialog>(true, false , null, null);
    }
}
}
