/*
 * Shows one premium market entry whose behaviour depends on the runtime type of its data. Init
 * picks a handler for builders, in-app, buff, chest, offerwall or subscription data, passes it the
 * serialized widgets and the click delegates, shares the logic container with it and initialises
 * it. SetEnvironment has to run before Init, because Init and the status badge read the logic and
 * data center that it stores. UpdateStatusIcon chooses the corner badge: a limited-chest timer
 * first, then a chest-sale timer, then an in-app discount or bonus label. Clear and Dispose
 * release the current handler. PremiumElementSubscription is the subscription handler and rebuilds
 * its texts when the subscription state changes.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Elravan.Common;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui.Controllers.SubscriptionWindow;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Payments;
using evtedor.battle;

#endregion

namespace Rambo.Gui.Controllers.Elements.Market
{
    internal class PremiumElement : MarketElement, IDisposable
    {
        #region Public Fields

        /// <summary>
        /// InAppClicked, BuffClicked, BuilderClicked and OfferwallClicked are passed by ref to
        /// their handlers in Init. ChestClicked is reached through the element itself, which the
        /// chest handler receives.
        /// </summary>
        public Action<string> InAppClicked;

        public Action<PremiumElement, MarketChestData> ChestClicked;

        public Action<string, BuffDef> BuffClicked;

        public Action<BuildersBaseModel> BuilderClicked;

        public Action OfferwallClicked;

        #endregion

        #region Serialized Fields

        /// <summary>
        /// Sizes handed to the handlers. In-app entries use _inappFontSize instead of
        /// _normalFontSize, and the offerwall gets its own bottom font and size.
        /// </summary>
        [SerializeField]
        private int _normalFontSize = 30;

        [SerializeField]
        private int _inappFontSize = 40;

        [SerializeField]
        private int _normalBottomFontSize = 18;

        [SerializeField]
        private int _offerwallBottomFontSize = 32;

        [SerializeField]
        private SpecialButton _mainButton;

        [SerializeField]
        private Button _infoButton;

        [SerializeField]
        private Image _itemIcon;

        [SerializeField]
        private GameObject _bonusObject;

        [SerializeField]
        private Text _bonusText;

        [SerializeField]
        private GameObject _subscriptionTopTextObject;

        [SerializeField]
        private Text _subscriptionTopText;

        [SerializeField]
        private Text _topText;

        [SerializeField]
        private Text _saleText;

        [SerializeField]
        private Text _bottomText;

        [SerializeField]
        private Text _smallBottomText;

        [SerializeField]
        private PremiumItemPriceElement _priceElement;

        [SerializeField]
        private PremiumItemPriceElement _smallTimerElem;
        [SerializeField]
        private PremiumItemDiscountElement _discountItem;

        [SerializeField]
        private Font _offerwallFont;

        [SerializeField]
        private Font _normalFont;

        [SerializeField]
        private RectTransform _topTextRectTransform;

        /// <summary>
        /// Widgets used only by the subscription handler, which shows the block in Init and hides
        /// it in Dispose.
        /// </summary>
        [SerializeField]
        private SubscriptuionViewOptions _subscriptionOptions;

        #endregion

        #region Fields

        /// <summary>
        /// Both tick fields are passed by ref to the chest handler, so that handler can fill them.
        /// </summary>
        private ITickEvent _freeChestTick;

        private ITickEvent _limitedChestTick;

        /// <summary>
        /// Type-specific behaviour for the current data. It is null before the first Init and after
        /// Clear or Dispose.
        /// </summary>
        private PremiumElementBase _handler;

        private ISharedLogic _logic;

        private IDataCenter _dataCenter;

        #endregion

        #region Properties

        public SpecialButton MainButton
        {
            get { return _mainButton; }
        }

        /// <summary>
        /// Null when the current handler is not a chest handler.
        /// </summary>
        public PremiumElementChest ChestInitHandler
        {
            get { return _handler as PremiumElementChest; }
        }

        #endregion

        /// <summary>
        /// Stores the services used by Init and UpdateStatusIcon. Call it before Init, since Init
        /// calls ShareContainer on _logic and passes it to the handlers.
        /// </summary>
        public void SetEnvironment(ISharedLogic logic, IDataCenter dataCenter, MarketManager marketManager)
        {
            _logic = logic;
            _dataCenter = dataCenter;
            _marketManager = marketManager;
        }

        /// <summary>
        /// base.Init sets Data, and the type checks then select one handler. Each handler receives
        /// UpdateStatusIcon so it can refresh the badge itself.
        /// </summary>
        public override void Init(MarketElementData element)
        {
            base.Init(element);
            if (Data is MarketBuildersData)
            {
                _handler = new PremiumElementBuilders(Data, ref BuilderClicked, _normalFontSize, _itemIcon, _bottomText, _normalFont, _normalBottomFontSize, _topText, _priceElement, UpdateStatusIcon);
            }
            else if (Data is MarketInAppData)
            {
                _handler = new PremiumElementInApp(Data, ref InAppClicked, _inappFontSize, _itemIcon, _bottomText, _normalFont, _normalBottomFontSize, _topText, _subscriptionTopText, _subscriptionTopTextObject, _priceElement, UpdateStatusIcon, _logic, _saleText, _bonusText, _bonusObject);
            }
            else if (Data is MarketBuffData)
            {
                _handler = new PremiumElementBuff(Data, ref BuffClicked, _normalFontSize, _itemIcon, _bottomText, _normalFont, _normalBottomFontSize, _topText, _priceElement, UpdateStatusIcon);
            }
            else if (Data is MarketChestData)
            {
                _handler = new PremiumElementChest(this, _normalFontSize, _itemIcon, _bottomText, _normalFont, _normalBottomFontSize, _topText, _priceElement, UpdateStatusIcon, _smallBottomText, _marketManager, _infoButton, _smallTimerElem, ref _freeChestTick, ref _limitedChestTick, _logic, _dataCenter, _saleText);
            }
            else if (Data is MarketOfferwallData)
            {
                _handler = new PremiumElementOfferwall(this, ref OfferwallClicked, _itemIcon, _bottomText, _offerwallFont, _offerwallBottomFontSize, _topText, _topTextRectTransform, _priceElement, UpdateStatusIcon, _saleText);
            }
            else if (Data is MarketSubscriptionData)
            {
                _handler = new PremiumElementSubscription(_subscriptionOptions, Data as MarketSubscriptionData, _itemIcon, _bottomText, _topText, _priceElement, UpdateStatusIcon, _normalFontSize, _normalFont, _normalBottomFontSize, _smallBottomText);
            }

            // The handler is shared with the logic container before its Init runs. Handlers such
            // as PremiumElementSubscription resolve their services through Container inside Init.
            _logic.ShareContainer(_handler);
            _handler.Init();
        }

        /// <summary>
        /// Disposes the handler and resets the visuals so a later Init starts from defaults: icon
        /// scale 0.85, GUI effects reset and every optional overlay hidden.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            if (_handler != null)
            {
                _handler.Dispose();
            }
            _handler = null;

            _itemIcon.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            // This also undoes the desaturation applied by SetAsExpiredItem.
            GuiEffect.Reset(gameObject, this);
            _subscriptionTopTextObject.SetActive(false);
            _smallTimerElem.gameObject.SetActive(false);
            _saleText.gameObject.SetActive(false);
            _discountItem.gameObject.SetActive(false);
            _infoButton.gameObject.SetActive(false);
            _bonusObject.gameObject.SetActive(false);
        }

        /// <summary>
        /// Disables both buttons and greys the element out; Clear's GuiEffect.Reset reverses the
        /// greying.
        /// </summary>
        public void SetAsExpiredItem()
        {
            _infoButton.enabled = false;
            MainButton.enabled = false;
            GuiEffect.Desaturate(gameObject, this);
        }

        #region Protected Methods
        
        /// <summary>
        /// A limited chest timer wins over a chest sale timer, which wins over an in-app discount
        /// or bonus label. With none of these, or with no logic, data or DefId, the base badge is
        /// used.
        /// </summary>
        protected override void UpdateStatusIcon()
        {
            var premiumElementData = Data;

            if (_logic == null
                || premiumElementData == null
                || premiumElementData.DefId == null)
            {
                base.UpdateStatusIcon();
                return;
            }
            
            var curTime = _logic.TimeProvider.GetTime();
            var isLimitedChest = false;
            ChestRewardCategory limitedChestRewardCategory = null;

            // A chest counts as limited while any reward category has startTime <= now < startTime
            // + duration. For example, start 1000 with duration 600 is active from 1000 through
            // 1599.
            if (premiumElementData.DefId != null && _logic.Defs.chests.ContainsKey(premiumElementData.DefId))
            {
                limitedChestRewardCategory = _logic.Defs
                    .chests[premiumElementData.DefId].rewardCategories.Values
                    .SelectMany(ac => ac)
                    .FirstOrDefault(c => c.limited != null && c.limited.startTime <= curTime && curTime < c.limited.startTime + c.limited.duration);
                isLimitedChest = limitedChestRewardCategory != null;
            }

            #region Sale

            var activeChestSale = _dataCenter.SalesModel.GetActiveChestSale(premiumElementData.DefId);
            // The chest sale only counts when its chest list contains this DefId.
            var isSequenceChestActive = activeChestSale != null && premiumElementData.DefId != null && activeChestSale.type.chests.values.ContainsKey(premiumElementData.DefId);

            var isSaleActive = false;
            string discountText = null;

            var activeinAppSale = _dataCenter.SalesModel.GetActiveInappSale();
            // In-app sales apply only to ids found in the product defs. When the sale has both,
            // gem tables are used instead of products tables.
            if (activeinAppSale != null && premiumElementData.DefId != null && _logic.Defs.products.ContainsKey(premiumElementData.DefId))
            {
                Dictionary<string, string> discounts = null;
                if (activeinAppSale.type.gem != null)
                {
                    discounts = activeinAppSale.type.gem.values.discount;
                }
                else if (activeinAppSale.type.products != null)
                {
                    discounts = activeinAppSale.type.products.values.discount;
                }

                if (discounts != null)
                {
                    // The discount table maps another product id (key) to this entry's DefId
                    // (value). When nothing matches, FirstOrDefault returns a default pair whose
                    // Key is null.
                    var kvp = discounts.FirstOrDefault(d => d.Value == premiumElementData.DefId);
                    if (kvp.Key != null)
                    {
                        var pm = (premiumElementData as MarketInAppData).PaymentManager;
                        var productPrice = pm.InAppItems.First(i => i.ProductId == kvp.Key).Price;
                        var cachedProductPrice = pm.InAppItems.First(i => i.ProductId == premiumElementData.DefId).Price;
                        // Percentage off compared with the key product's price. With a key product
                        // at 10.00 and this product at 7.00, round((1 - 7/10) * 100) = 30, shown
                        // as "-30%".
                        var productDiscount = Mathf.RoundToInt((1 - (float)cachedProductPrice / productPrice) * 100);
                        discountText = string.Format("-{0}%", productDiscount);
                        isSaleActive = true;
                    }
                }
                else
                {
                    // Bonus tables are read only when the sale has no discount table.
                    DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> bonus = null;
                    if (activeinAppSale.type.gem != null)
                    {
                        bonus = activeinAppSale.type.gem.values.bonus;
                    }
                    else if (activeinAppSale.type.products != null)
                    {
                        bonus = activeinAppSale.type.products.values.bonus;
                    }

                    var valueId = _logic.Defs.products[premiumElementData.DefId].valueId;
                    if (bonus != null && bonus.ContainsKey(valueId))
                    {
                        // Extra share of the "real" resource. A base reward of 100 and a sale
                        // reward of 150 give round((150/100 - 1) * 100) = 50, shown as "+50%".
                        var amount = _logic.Defs.productValues[valueId].reward.instant.resources["real"];
                        var reward = bonus[valueId]["real"];
                        var saleBonus = Mathf.RoundToInt(((float)reward / amount - 1) * 100);
                        discountText = string.Format("+{0}%", saleBonus);
                        isSaleActive = true;
                    }
                }
            }

            #endregion

            // The badge object is visible when any of the three conditions holds. The branches
            // below fill it with either a timer or a text.
            _discountItem.gameObject.SetActive(isSequenceChestActive || isSaleActive || isLimitedChest);
            if (isLimitedChest)
            {
                var totalTime = limitedChestRewardCategory.limited.duration;
                var passedTime = curTime - limitedChestRewardCategory.limited.startTime;
                // The timer gets the window length and the elapsed time. The last flag is true for
                // limited chests and false for chest sales.
                _discountItem.InitTimer(totalTime, passedTime, true);
            }
            else if (isSequenceChestActive)
            {
                var totalTime = activeChestSale.duration;
                var passedTime = curTime - activeChestSale.startTime;
                _discountItem.InitTimer(totalTime, passedTime, false);
            }
            else if (isSaleActive)
            {
                // The second argument tells the badge whether the sale is a gem sale.
                _discountItem.InitText(discountText, activeinAppSale.type.gem != null);
            }
            else
            {
                base.UpdateStatusIcon();
            }
        }

        /// <summary>
        /// Clicks are forwarded to the handler and ignored while no handler exists.
        /// </summary>
        public void OnClick()
        {
            if (_handler != null)
            {
                _handler.OnClick();
            }
        }
        
        #endregion

        /// <summary>
        /// DisposeHandler checks for null, so it does nothing when Dispose has already run.
        /// </summary>
        private void OnDestroy()
        {
            DisposeActions();
            DisposeHandler();
        }

        private void DisposeHandler()
        {
            if (_handler != null)
            {
                _handler.Dispose();
                _handler = null;
            }
        }

        /// <summary>
        /// Drops the subscribers so the element stops referencing them.
        /// </summary>
        private void DisposeActions()
        {
            BuilderClicked = null;
            BuffClicked = null;
            InAppClicked = null;
            ChestClicked = null;
        }

        public override void Dispose()
        {
            DisposeActions();
            DisposeHandler();

            base.Dispose();
        }

        /// <summary>
        /// In-app entries are keyed by their product's valueId instead of the DefId. Without data,
        /// the GameObject name is used.
        /// </summary>
        protected override string GetMarketManagerName()
        {
            if (Data is MarketInAppData)
                return _logic.Defs.products[Data.DefId].valueId;
            return Data != null ? Data.DefId : name;
        }

        protected override MarketType GetMarketManagerType()
        {
            return MarketType.Premium;
        }
    }

    /// <summary>
    /// Inspector references for the subscription block, used by PremiumElementSubscription.
    /// </summary>
    [Serializable]
    public class SubscriptuionViewOptions
    {
        [SerializeField]
        public Transform SubscriptionBlock;

        [SerializeField]
        public Text Description;

        [SerializeField]
        public Text TrialDescription;
    }

    /// <summary>
    /// Fills the shared widgets with empty texts and the "Subscription" price setting. It then
    /// shows the subscription block with its description and a trial line.
    /// </summary>
    internal class PremiumElementSubscription : PremiumElementBase, IEventSubscriber
    {
        /// <summary>
        /// All of these are localisation keys except PriceSettingId, which is passed to the price
        /// element.
        /// </summary>
        private const string PriceSettingId = "Subscription";
        private const string NoTrialText = "subscription_no_trial";
        private const string SubscriptionActiveText = "subscription_is_active";
        private const string MarketName = "subscription_market_desc";

        private readonly SubscriptuionViewOptions _subscriptionOptions;
        private readonly MarketSubscriptionData _data;
        private readonly Text _smallBottomText;

        public PremiumElementSubscription(SubscriptuionViewOptions subscriptionOptions, MarketSubscriptionData data, Image itemIcon, Text bottomText, Text topText, PremiumItemPriceElement priceElement, Action updateStatusIcon, int normalFontSize, Font bottomFont, int bottomFontSize, Text smallBottomText)
            : base(itemIcon, bottomText, topText, priceElement, updateStatusIcon, normalFontSize, bottomFont, bottomFontSize)
        {
            _subscriptionOptions = subscriptionOptions;
            _data = data;
            _smallBottomText = smallBottomText;
        }

        /// <summary>
        /// These services are resolved from Container on every access, so they only work once the
        /// container has been set.
        /// </summary>
        private IGuiManager GuiManager
        {
            get { return Container.Use<IGuiManager>(); }
        }

        private ISharedLogic Logic
        {
            get { return Container.Use<ISharedLogic>(); }
        }

        private IDataCenter DataCenter
        {
            get { return Container.Use<IDataCenter>(); }
        }

        private SubscriptionDef Def
        {
            get { return Logic.Defs.subscriptions[_data.SubscriptionId]; }
        }

        private bool IsSubscriptionActive
        {
            get { return DataCenter.SubscriptionModel.IsSubscriptionActive(_data.SubscriptionId); }
        }

        /// <summary>
        /// Reruns the whole Init so the trial line follows each state change.
        /// </summary>
        private void OnSubscriptionStateChanged(SubscriptionStateChanged parameters)
        {
            Init();
        }

        public override void OnClick()
        {
            var subscriptuion = GuiManager.ShowDialog<SubscriptionWindowView>();
        }

        public override void Init()
        {
            // The icon is set to its native size only after the asynchronous sprite load finishes.
            _itemIcon.SetLoadableSprite(Def.marketIcon).Then(_ =>
            {
                _itemIcon.SetNativeSize();
            });
            
            SetTopText(string.Empty);

            _smallBottomText.text = string.Empty;            
            SetBottomText(string.Empty);
            _priceElement.InitCommon(PriceSettingId, string.Empty, null);

            _subscriptionOptions.SubscriptionBlock.gameObject.SetActive(true);
            _subscriptionOptions.Description.text = MarketName.Localize();
            UpdateTrialDescriptionText();
        }

        /// <summary>
        /// An active subscription shows the active text. Otherwise the line shows the free trial
        /// text, or the no-trial text when GetTrialText returns null.
        /// </summary>
        private void UpdateTrialDescriptionText()
        {
            if (IsSubscriptionActive)
            {
                _subscriptionOptions.TrialDescription.text = SubscriptionActiveText.Localize();
                return;
            }

            var freeTrialText = GetTrialText();
            _subscriptionOptions.TrialDescription.text = freeTrialText ?? NoTrialText.Localize();
        }

        private bool HasTrial()
        {
            return DataCenter.SubscriptionModel.IsFreeTrialAvailable(_data.SubscriptionId);
        }

        /// <summary>
        /// Returns the period of the first product in _data.Products whose reward declares a free
        /// trial. It returns null when the model reports no free trial or no product declares one.
        /// </summary>
        private Period? GetTrialPeriod()
        {
            if (!HasTrial())
            {
                return null;
            }

            foreach (var productId in _data.Products)
            {
                var value = Logic.Defs.productValues[Logic.Defs.products[productId].valueId];
                if (value.reward != null && value.reward.subscription != null && value.reward.subscription.freeTrialPeriod != null)
                {
                    return Period.Parse(value.reward.subscription.freeTrialPeriod);
                }
            }

            return null;
        }

        private string GetTrialText()
        {
            var period = GetTrialPeriod();
            return period.HasValue ? period.Value.AsFreeTrialText() : null;
        }

        /// <summary>
        /// Releases the event subscription made in OnContainerSet and hides the subscription block
        /// before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            this.Use<IEventDispatcher>().Release(this);
            _subscriptionOptions.SubscriptionBlock.gameObject.SetActive(false);
            base.Dispose();
        }

        /// <summary>
        /// Subscribes here because the event dispatcher is only reachable once the container is
        /// set.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            this.Use<IEventDispatcher>().Subscribe<SubscriptionStateChanged>(this, OnSubscriptionStateChanged);
        }
    }
}
