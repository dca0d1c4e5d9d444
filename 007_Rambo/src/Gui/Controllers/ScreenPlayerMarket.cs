/*
 * Player market screen that adds a premium tab, a sale tag and a video-offer button to the base
 * market. Init configures the premium content before running the base Init. It then subscribes to
 * sales-model events, removing each handler first so repeated Init calls do not stack them. SetTab
 * moves the sale tag, enables or disables the other tabs by game state and refreshes the
 * video-offer button. GoToGemSale picks a product for the active gem sale and opens the premium
 * tab on it.
 */
using System;

using System.Linq;
using Rambo.Ads;
using Rambo.Gui.Data;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using RSG;
using Rambo.Tools;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Clans;
using Elravan.Common;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{

[Resource("Gui/Market/ScreenPlayerMarket")]
internal class ScreenPlayerMarket : ScreenMarket
{
    // Fields needed from unity inspector
#pragma warning disable 0649

    [SerializeField] protected GameObject _saleTag;
    [SerializeField] protected Text _saleTagText;
    [SerializeField] protected GameObject _videoOfferButton;
    [SerializeField] private PremiumMarketContent _premiumMarketContent;

#pragma warning restore 0649

    /// <summary>
    /// Closed and set to null when a market sale update reselects the premium tab.
    /// </summary>
    private SimpleDialog _buyChestDialog;

    public override void Init(MarketType tabType)
    {
        _premiumMarketContent.SetAnimator(_animator);
        ShareContainer(_premiumMarketContent);
        _premiumMarketContent.SetEnvironment(_payments, MarketManager, this);

        base.Init(tabType);

        _dataCenter.SalesModel.Updated -= UpdateSaleTag;
        _dataCenter.SalesModel.Updated += UpdateSaleTag;

        _dataCenter.SalesModel.InappSaleChanged -= UpdateItems;
        _dataCenter.SalesModel.InappSaleChanged += UpdateItems;

        SetUpdateSaleActiveState();
    }

    /// <summary>
    /// Ignored unless the premium tab is current.
    /// </summary>
    private void UpdateItems()
    {
        if (_curTabType != MarketType.Premium)
        {
            return;
        }

        OnTabSelected(MarketType.Premium, _premiumMarketContent);
    }

    /// <summary>
    /// When the tag is visible and a sale is active, it acts only on the premium tab: any buy
    /// dialog is closed before premium is reselected. A non-premium tab returns early and skips the
    /// tag visibility refresh.
    /// </summary>
    private void UpdateSaleTag()
    {
        if (_saleTag.activeInHierarchy && _dataCenter.SalesModel.HasMarketSale())
        {
            if (_curTabType != MarketType.Premium)
            {
                return;
            }

            if (_buyChestDialog != null)
            {
                _buyChestDialog.Close();
            }
            _buyChestDialog = null;

            OnTabSelected(MarketType.Premium, _premiumMarketContent);
        }
        SetUpdateSaleActiveState();
    }


    private void SetUpdateSaleActiveState()
    {
        _saleTag.SetActive(_dataCenter.SalesModel.HasMarketSale());
    }

    protected override void OnDispose()
    {
        _dataCenter.SalesModel.InappSaleChanged -= UpdateItems;
        _dataCenter.SalesModel.Updated -= UpdateSaleTag;
        base.OnDispose();
    }

    /// <summary>
    /// The extra work runs only when the base SetTab reports a real switch.
    /// </summary>
    protected override bool SetTab(MarketType type)
    {
        if (!base.SetTab(type))
        {
            return false;
        }

        var rectTransform = _saleTag.transform as RectTransform;
        // The tag sits at x 0 on the premium tab and at x -7 on the others, with y 16 in both
        // cases.
        rectTransform.anchoredPosition = new Vector2(type == MarketType.Premium ? 0 : -7, 16);

        // The index starts at -1 and is pre-incremented in the condition, so it visits 0 to
        // Length-1. Unselected tabs are enabled only inside a location game state and disabled
        // elsewhere, and the selected tab is left as it is.
        for (var i = (-1); ++i < _tabsManager.Tabs.Length;)
        {
            var isSelected = _tabsManager.SelectedTab == i;
            if(isSelected)
            {
                continue;
            }

            if (GameStateTools.IsLocation(GameStateManager.GameState))
            {
                _tabsManager.Tabs[i].Enable();
            }
            else
            {
                _tabsManager.Tabs[i].Disable();
            }
        }

        UpdateVideoOfferButton();
        return true;
    }

    /// <summary>
    /// Gets or creates the screen in Screen display mode and forwards to the instance method.
    /// </summary>
    public static void GoToGemSale(Services.ViewServices.IGuiManager guiManager)
    {
        var shop = guiManager.TryGetOrCreate<ScreenPlayerMarket>(Elravan.Gui.DisplayMode.Screen);
        shop.GoToGemSale();
    }

    /// <summary>
    /// Starts from the first available product and falls back to the cheapest premium item when
    /// there is none. A discount sale replaces it with the first discount value. Only when discount
    /// is null, a bonus sale picks the first available product whose def valueId equals the first
    /// bonus key.
    /// </summary>
    public void GoToGemSale()
    {
        var products = DefTools.GetAvailableProducts(_logic).Select(x => x.Key).ToList();
        var productId = products.FirstOrDefault();
        if (productId == null)
        {
            InitWithCheapestPremium();
            return;
        }

        var gemSale = _dataCenter.SalesModel.GetActiveGemSale().type.gem;
        var values = gemSale.values;
        if (values.discount != null)
        {
            var valueId = values.discount.Values.FirstOrDefault();
            if (valueId != null)
            {
                productId = valueId;
            }
        }
        else if (values.bonus != null)
        {
            var productValueId = values.bonus.Keys.FirstOrDefault();
            if (productValueId != null)
            {
                var bonusProductId = products.FirstOrDefault(p => _logic.Defs.products[p].valueId == productValueId);
                if (bonusProductId != null)
                {
                    productId = bonusProductId;
                }
            }
        }

        Init(MarketType.Premium, productId);
    }

    private void UpdateVideoOfferButton()
    {
        // Shown only on the premium tab while a Boat ad is available, and always hidden during an
        // active tutorial.
        bool isActive = AdsManager.Instance.IsAdAvailable(AdsManager.AdPlacements.Boat) && _curTabType == MarketType.Premium;
        if(_dataCenter.Tutorial != null && _dataCenter.Tutorial.IsTutorActive)
        {
            isActive = false;
        }
        _videoOfferButton.SetActive(isActive);
    }

    /// <summary>
    /// Both handlers read the player model, so prices and balances come from the player's own
    /// resources.
    /// </summary>
    protected override PlayerResources ResourceCostHandler(PlayerResources res)
    {
        return _dataCenter.PlayerModel.GetResourcesCost(res);
    }

    protected override PlayerResources ResourcesHandler()
    {
        return _dataCenter.PlayerModel.Resources;

    }

// EventHandlers

    [EventHandler]
    protected void OnPremiumClicked()
    {
        // The premium tab uses its own content instead of the shared elements content.
        OnTabSelected(MarketType.Premium, _premiumMarketContent);
        SetTabLabelText("inapp_market_type_label");
    }
}
}
