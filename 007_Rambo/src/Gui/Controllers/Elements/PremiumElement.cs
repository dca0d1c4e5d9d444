/*
 * Drives one premium market tile that can show an in-app currency pack, a free or paid chest, a
 * buff or a builder upgrade; which one depends on the Init method called. Each Init fills the
 * shared labels, icon and price element and stores the identity field its mode needs. Most of them
 * then refresh the sale badge through UpdateStatusIcon. In-app tiles wait for the payment manager
 * before showing store prices. Chest tiles schedule global ticks that refresh the tile or grey it
 * out when a timer ends. OnClick raises the event for whichever identity field is set, and
 * OnDestroy and Dispose release the ticks and the payment handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Payments;
using Elravan.Resources;
using elravan.clientapi;
using Rambo.Gui.Screens;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements {
    /// <summary>
    /// The tile's mode comes from which of _chestId, _buff, _inAppItem or _buildersBaseModel is
    /// set, and OnClick checks them in that order.
    /// </summary>
    public class PremiumElement : MarketElementBase,IDisposable {
        [SerializeField]
        private SpecialButton _mainButton;
        [SerializeField]
        private Button _infoButton;
        [SerializeField]
        private Image _itemIcon;
        [SerializeField]
        private Image _inappIcon;
        [SerializeField]
        private GameObject _bonusObject;
        [SerializeField]
        private Text _bonusText;
        [SerializeField]
        private RectTransform _topTextLayoutTransform;
        [SerializeField]
        private Text _topText;
        [SerializeField]
        private int _normalFontSize = 30;
        [SerializeField]
        private int _inappFontSize = 40;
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
        private ISharedLogic _logic;
        private string _chestId;
        private Elravan.Payments.InAppItem _inAppItem;
        private KeyValuePair<string, BuffDef>? _buff;
        private BuildersBaseModel _buildersBaseModel;
        private PaymentManager _payments;
        private ChestDef _chestDef;
        /// <summary>
        /// Discount map from the current in-app sale, kept only when that sale has no bonus. Each
        /// value is a product id, and its key is the store product whose price is compared with it.
        /// </summary>
        private DispatchingDictionary<string, string, string> _discountSale;
        private string _productId;
        /// <summary>
        /// Global tick handles are disposed before re-init and on destroy, so callbacks for an
        /// earlier chest cannot run on a reused tile.
        /// </summary>
        private ITickEvent _freeChestTick;
        private ITickEvent _limitedChestTick;

        public event Action<string> InAppClicked;
        public event Action<PremiumElement,string> ChestClicked;
        public event Action<KeyValuePair<string,BuffDef>> BuffClicked;
        public event Action<BuildersBaseModel> BuilderClicked;

        public SpecialButton MainButton {
            get { return _mainButton; }
        }

        /// <summary>
        /// Fills the tile for a store product. The top text shows the currency amount. A running
        /// in-app sale either replaces that with a bonus amount or, if the sale has no bonus, is
        /// kept as a discount map for the price label.
        /// </summary>
        public void InitInApp(ISharedLogic logic, PaymentManager payments, string productId, GuiManager guiManager) {
            Init(guiManager);
            _logic = logic;
            _productId = productId; 
            _payments = payments;
            _itemIcon.enabled = false;
            // The product id maps to a value id, whose def supplies the currency amounts, the icon
            // and the name key.
            string valueId = _logic.Defs.products[_productId].valueId;
            ProductValueDef productValueDef = _logic.Defs.productValues[valueId];
            var sale = _logic.Queries.GetCurrentIapSale(_logic.TimeProvider.GetTime());
            var saleBonus = default(DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>>);
            _discountSale = null;
            // The sale's bonus part wins when present; only a sale without a bonus is treated as a
            // discount.
            if (sale != null) {
                if (sale.bonus != null) {
                    saleBonus = sale.bonus;
                } else {
                    _discountSale = sale.discount;
                }
            }

            // Sale bonus: the larger sale amount goes on top and the regular amount moves to the
            // sale text.
            if (saleBonus != null && saleBonus.ContainsKey(valueId)) {
                SetTopText(saleBonus[valueId]["real"].ToString(),_inappFontSize);
                _saleText.gameObject.SetActive(true);
                _saleText.text = productValueDef.resources["real"].ToString();
            } else {
                _saleText.gameObject.SetActive(false);
                int currencyCount = productValueDef.resources["real"];
                string description;
                if (productValueDef.bonus != null) {
                    _bonusObject.SetActive(true);
                    // Halves the top text area to make room for the bonus badge.
                    _topTextLayoutTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _topTextLayoutTransform.rect.width/2);
                    int bonus = productValueDef.bonus["real"];

                    // The def's total already includes the bonus, so the top shows the difference.
                    // With 110 total and 10 bonus it reads 100 and the badge reads "+ 10".
                    description = (currencyCount - bonus).ToString();

                    _bonusText.text = "+ " + bonus;
                } else {
                    description = currencyCount.ToString();
                }

                SetTopText(description, _inappFontSize);
            }

            _inappIcon.sprite = ResourceStorage.Instance.Get<Sprite>(productValueDef.icon).Asset;

            _inappIcon.SetNativeSize();
            _bottomText.text = Locale.TryGet(valueId + "_name");
            // The GameObject name also serves as the market manager key through
            // GetMarketManagerName.
            name = valueId;

            // Prices come from the store, so the price shows a "Wait" placeholder until payments
            // are ready. Removing the handler before adding it keeps repeated InitInApp calls from
            // subscribing twice.
            if (_payments.Inited) {
                OnPaymentsInited();
            } else {
                _payments.InitComplete -= OnPaymentsInited;
                _payments.InitComplete += OnPaymentsInited;
                _priceElement.InitCommon("Wait",string.Empty);
            }
            UpdateStatusIcon();
        }
        
        private void OnPaymentsInited() {
            // If the store has no item for this product, the price stays unchanged and OnClick
            // will not raise InAppClicked.
            _inAppItem = _payments.InAppItems.FirstOrDefault((item) => item.ProductId == _productId);
            if (_inAppItem == null) {
                return;
            }

            InAppItem discountItem = null;
            if (_discountSale != null) {
                // A default KeyValuePair has a null Key, so a missing match is detected through
                // Key.
                var discountTuple = _discountSale.FirstOrDefault((p) => p.Value == _productId);
                if(discountTuple.Key != null)
                    discountItem = _payments.InAppItems.FirstOrDefault((item) => item.ProductId == discountTuple.Key);
            }
            
            // If the discount's store item exists, both price labels go to the sale layout;
            // otherwise only this product's price is shown.
            if (discountItem != null) {
                _priceElement.InitSale("Real", _inAppItem.PriceLabel, discountItem.PriceLabel);
            } else {
                _priceElement.InitCommon("Real", _inAppItem.PriceLabel);
            }
        }

        /// <summary>
        /// Chooses the badge in priority order: limited chest category, then chest sale, then
        /// product discount or bonus. Anything else falls back to the base icon.
        /// </summary>
        protected override void UpdateStatusIcon() {
            // The base behaviour alone runs before an Init has stored logic and an id, or when no
            // sale is running.
            if (_logic == null || (_productId == null && _chestId == null)) {
                base.UpdateStatusIcon();
                return;
            }
            var curTime = _logic.TimeProvider.GetTime();
            var sale = _logic.Queries.GetCurrentSale(curTime);
            if (sale == null) {
                base.UpdateStatusIcon();
                return;
            }

            ChestRewardCategory limitedCategory = null;
            bool isLimitedSale = false;
            if (_chestId != null) {
                // Looks for a reward category of this chest whose limited window [startTime,
                // startTime + duration) contains the current time.
                limitedCategory = _logic.Defs.chests[_chestId].rewardCategories.Values.SelectMany(ac => ac).FirstOrDefault(c => {
                    if (c.limited == null) {
                        return false;
                    }

                    return c.limited.startTime <= curTime && curTime < c.limited.startTime + c.limited.duration;
                });
                isLimitedSale = limitedCategory != null;
            }

            bool isSale = _chestId != null && _logic.Queries.GetCurrentChestSale(_chestId, curTime) != null;
            bool isDiscount = false;
            string discountText = null;

            // Product tiles get a percentage badge from a discount or, failing that, from a bonus,
            // taken from the gem or products part of the sale.
            if (_productId != null) {
                DispatchingDictionary<string, string, string> discount = null;
                if (sale.type.gem != null) {
                    discount = sale.type.gem.values.discount;
                } else if (sale.type.products != null) {
                    discount = sale.type.products.values.discount;
                }

                if (discount != null) {
                    var discountTuple = discount.FirstOrDefault(d => d.Value == _productId);
                    if(discountTuple.Key != null) {
                        // No discount badge is shown while either product is missing from the
                        // payment store items, e.g. before payments are loaded.
                        var discountStoreItem = _payments.InAppItems.FirstOrDefault(i => i.ProductId == discountTuple.Key);
                        var curStoreItem = _payments.InAppItems.FirstOrDefault(i => i.ProductId == _productId);
                        if (discountStoreItem != null && curStoreItem != null) {
                            var discountItemPrice = discountStoreItem.Price;
                            var curItemPrice = curStoreItem.Price;
                            // Saving relative to the key item's price. A price of 0.99 against
                            // 1.99 gives (1 - 0.4975) * 100 = 50.25, shown as "-50" over "%".
                            var calculatedDiscount = Mathf.RoundToInt((1f - (float)curItemPrice/discountItemPrice) * 100);
                            discountText = string.Format("-{0}\n%", calculatedDiscount);
                            isDiscount = true;
                        }
                    }
                } else {
                    DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> bonus = null;
                    if (sale.type.gem != null) {
                        bonus = sale.type.gem.values.bonus;
                    } else if (sale.type.products != null) {
                        bonus = sale.type.products.values.bonus;
                    }
                    string valueId = _logic.Defs.products[_productId].valueId;
                    if (bonus != null && bonus.ContainsKey(valueId)) {
                        var normalAmount = _logic.Defs.productValues[valueId].resources["real"];
                        var bonusAmount = bonus[valueId]["real"];
                        // Extra currency over the regular amount. A bonus of 150 against a regular
                        // 100 gives (1.5 - 1) * 100 = 50, shown as "+50" over "%".
                        var calculatedDiscount = Mathf.RoundToInt(((float) bonusAmount/normalAmount - 1)*100);
                        discountText = string.Format("+{0}\n%", calculatedDiscount);
                        isDiscount = true;
                    }
                }
            }

            // The badge is visible if any condition holds. The branches below each set it up and
            // return.
            _discountItem.gameObject.SetActive(isSale || isDiscount || isLimitedSale);
            if (isLimitedSale) {
                var limitedTotalTime = limitedCategory.limited.duration;
                // Elapsed time is measured from the limited window's start, while the total is the
                // window's duration.
                var limitedSpentTime = curTime - limitedCategory.limited.startTime;
                _discountItem.InitTimer(limitedTotalTime, limitedSpentTime, true);
                return;
            }
            if (isSale) {
                // The chest-sale timer uses the general sale's start and duration.
                var count = sale.duration; 
                var spentTime = curTime - sale.startTime;
                _discountItem.InitTimer(count, spentTime);
                return;
            }
            if (isDiscount) {
                // The second argument tells the badge whether this is a gem sale.
                _discountItem.InitText(discountText, sale.type.gem != null);
                return;
            }
            
            base.UpdateStatusIcon();
        }

        /// <summary>
        /// Sets up the free chest tile and returns its chest id. Before the free time arrives it
        /// shows a countdown and schedules a tick that reruns this method. Because InitChestItem
        /// cancels the previous tick, each run replaces the last one.
        /// </summary>
        public string InitFreeChestItem(GuiManager guiManager, ISharedLogic logic) {
            name = "free_chest";
            string chestId = logic.Queries.GetFreeChestId();
            // Without regular free-chest data, the index and the claim count default to 0.
            int hardlockIdx = logic.Data.self.freeChest != null && logic.Data.self.freeChest.regular != null ? logic.Data.self.freeChest.regular.idx : 0;
            InitChestItem(logic, guiManager, logic.Defs, chestId);
            long curTime = logic.TimeProvider.GetTime();
            double freeChestTime = logic.Queries.GetFreeChestTime();
            if (curTime >= freeChestTime) {
                _priceElement.InitCommon("Free", Locale.TryGet("free"));
            } else {
                _priceElement.InitTime("Time", (long)freeChestTime - curTime, Locale.TryGet("chest_next_free"));
                _freeChestTick = logic.GlobalTicks.AddAt(freeChestTime,() => InitFreeChestItem(guiManager,logic));
            }
            FreeChestsDef rewardDef = logic.Queries.GetRegularChestReward(hardlockIdx);
            int? claim = logic.Data.self.freeChest != null && logic.Data.self.freeChest.regular != null ? logic.Data.self.freeChest.regular.claimCount : 0;
            // The claim counter appears only when the daily limit allows more than one claim. It
            // is formatted with the claims made and the daily count.
            if (rewardDef.timeoutType.daily != null && rewardDef.timeoutType.daily.count > 1) {
                _smallBottomText.gameObject.SetActive(true);
                _smallBottomText.text = Locale.TryGet("free_chest_item_counter",claim, rewardDef.timeoutType.daily.count);
            }
            return chestId;
        }

        public void InitUniqueFreeChestItem(GuiManager guiManager, ISharedLogic logic, string chestId) {
            name = "unique_free_chest";
            InitChestItem(logic, guiManager, logic.Defs, chestId);
            _priceElement.InitCommon("Free", Locale.TryGet("free"));
        }

        /// <summary>
        /// Paid chest tile. InitChestItem must run first, because it sets _logic, _chestDef and the
        /// GUI manager used below.
        /// </summary>
        public void InitCommonChestItem(GuiManager guiManager,ISharedLogic logic, string chestId) {
            name = chestId;
            DefData defs = logic.Defs;
            InitChestItem(logic, guiManager, defs, chestId);
            string limitedTime = null;
            var chestLimited = defs.chests[chestId].limited;
            var curTime = _logic.TimeProvider.GetTime();
            var sale = _logic.Queries.GetCurrentChestSale(chestId, curTime);
            if (chestLimited != null) {
                limitedTime = Locale.TryGet("chest_limited");
                // The timer icon turns red when the market manager reports this item as
                // limited-time.
                MarketManager marketManager = _guiManager.TryGet<ScreenMain>().MarketManager;
                string timerIconName = "TimeBlue";
                if (marketManager.IsItemLimitedTime(MarketType.Premium, name)) {
                    timerIconName = "TimeRed";
                }
                // The small countdown to the end of the limited window shows only while there is
                // no chest sale.
                if (sale == null) {
                    _smallTimerElem.gameObject.SetActive(true);
                    _smallTimerElem.InitTime(timerIconName, (long)(chestLimited.startTime + chestLimited.duration - curTime));
                }
                // When the limited window ends, the info button is disabled and the tile is
                // desaturated.
                _limitedChestTick = logic.GlobalTicks.AddAt(chestLimited.startTime + chestLimited.duration, () => {
                    _infoButton.enabled = false;
                    GuiEffect.Desaturate(gameObject);
                });
            }
            var buyCost = _chestDef.buyCost["real"];
            // During a chest sale, both the sale cost and the regular cost (in "real" currency) go
            // to the sale layout.
            if (sale != null) {
                var saleCost = sale.buyCost["real"];
                _priceElement.InitSale("Price",saleCost.ToString(), buyCost.ToString(),limitedTime);
            } else {
                _priceElement.InitCommon("Price",buyCost.ToString(),limitedTime);
            }
        }

        /// <summary>
        /// Shared chest setup. Ticks from an earlier chest on this element are cancelled before the
        /// new id is stored.
        /// </summary>
        private void InitChestItem(ISharedLogic logic, GuiManager guiManager, DefData defs, string chestId) {
            _logic = logic;
            Init(guiManager);

            CancelTick(ref _freeChestTick);
            CancelTick(ref _limitedChestTick);

            _chestId = chestId;
            _chestDef = defs.chests[chestId];
            _inappIcon.enabled = false;
            _itemIcon.enabled = false;
            _infoButton.gameObject.SetActive(true);
            string leagueAddition = string.Empty;
            // League-based chests append the player's league name, but only when tournament data
            // exists.
            if (_chestDef.rewardLogic.league != null && _logic.Data.self.tournament != null) {
                leagueAddition = "\n(" + Locale.TryGet(_logic.Defs.tournament.leagues[_logic.Data.self.tournament.league].name) + ")";
            }
            SetTopText((Locale.TryGet(_chestDef.name) + leagueAddition).ToUpper(),_normalFontSize);
            _bottomText.text = Locale.TryGet(_chestDef.desc);
            // Here the icon asset is read directly, unlike buffs, which receive it through a
            // callback.
            OnIconLoaded(ResourceStorage.Instance.Get<Sprite>(_chestDef.icon).Asset);
            UpdateStatusIcon();
        }

        public void InitBuffItem(KeyValuePair<string,BuffDef> buff, GuiManager guiManager) {
            Init(guiManager);
            _inappIcon.enabled = false;
            _itemIcon.enabled = false;
            _buff = buff;
            BuffDef def = buff.Value;
            SetTopText(Locale.TryGet(def.name).ToUpper(), _normalFontSize);
            _bottomText.text = Locale.TryGet(def.desc);
            _priceElement.InitCommon("Price", def.buyCost["real"].ToString());
            IResource<Sprite> resource = ResourceStorage.Instance.Get<Sprite>(def.icon);
            // The icon reaches OnIconLoaded whenever the resource delivers it.
            resource.GetAsset(OnIconLoaded);
            name = buff.Key;
            UpdateStatusIcon();
        }

        public void InitBuilderItem(BuildersBaseModel buildersBaseModel, GuiManager guiManager) {
            Init(guiManager);
            _inappIcon.enabled = false;
            _itemIcon.enabled = false;
            _buildersBaseModel = buildersBaseModel;
            SetTopText(Locale.TryGet(_buildersBaseModel.Def.marketTitle).ToUpper(), _normalFontSize);
            _bottomText.text = Locale.TryGet(_buildersBaseModel.Def.marketDescription);
            // The price is the builder's current instant-upgrade cost in "real" currency.
            _priceElement.InitCommon("Price", _buildersBaseModel.GetInstantUpgradeCost()["real"].ToString());
            OnIconLoaded(ResourceStorage.Instance.Get<Sprite>(_buildersBaseModel.Def.marketImage).Asset);
            name = _buildersBaseModel.Def.name;
            UpdateStatusIcon();
        }

        private void SetTopText(string text, int size) {
            // Capping resizeTextMaxSize keeps best-fit text from growing past the chosen size.
            _topText.fontSize = _topText.resizeTextMaxSize = size;
            _topText.text = text;
        }

        private void OnIconLoaded(Sprite sprite) {
            // Unity reports a destroyed component as null, so a callback arriving after
            // destruction does nothing.
            if (_itemIcon == null) {
                return;
            }
            _itemIcon.sprite = sprite;
            _itemIcon.enabled = true;
        }

        /// <summary>
        /// Raises one event only, checking chest, buff, in-app and builder in that order. The
        /// in-app event fires only after OnPaymentsInited has found the store item.
        /// </summary>
        public void OnClick() {
            if (!string.IsNullOrEmpty(_chestId)) {
                ChestClicked(this,_chestId);
            } else if (_buff != null && BuffClicked != null) {
                BuffClicked(_buff.Value);
            } else if (_inAppItem != null && InAppClicked != null) {
                InAppClicked(_inAppItem.ProductId);
            }else if (_buildersBaseModel != null && BuilderClicked != null) {
                BuilderClicked(_buildersBaseModel);
            }
        }

        private void OnDestroy() {
            ChestClicked = null;
            InAppClicked = null;
            CancelTick(ref _freeChestTick);
            CancelTick(ref _limitedChestTick);
        }

        /// <summary>
        /// Disposes the tick if there is one and clears the reference, so repeated calls do nothing
        /// further.
        /// </summary>
        private void CancelTick(ref ITickEvent tick) {
            if (tick != null) {
                tick.Dispose();
            }
            tick = null;
        }

        /// <summary>
        /// Detaches the payments handler added in InitInApp; ticks are released in OnDestroy
        /// instead.
        /// </summary>
        public void Dispose() {
            if (_payments != null) {
                _payments.InitComplete -= OnPaymentsInited;
            }
        }

        /// <summary>
        /// The GameObject name set by each Init is the key the market manager uses for this tile.
        /// </summary>
        protected override string GetMarketManagerName() {
            return name;
        }

        protected override MarketType GetMarketManagerType() {
            return MarketType.Premium;
        }
    }
}
