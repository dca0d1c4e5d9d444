/*
 * Shows a chest's possible rewards in a carousel and offers the matching action. Each entry point
 * (InitFree, InitBuy, InitDailyGiftChest) first runs the shared Init, which stores _chestId and
 * _chestDef and builds the carousel items. It then shows the claim button, the price buttons or a
 * countdown. BuyOne and BuyPack read _chestDef and the _chestSale found by InitBuy, confirm
 * through a speedup dialog, and on success queue one open-chest task per chest bought. The pending
 * timer tick and the confirm dialog are kept in fields so OnDispose can release them.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Elements.Market;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.ChestInfo
{
    [Resource("Gui/ChestInfoDialog")]
    public class ChestInfoDialog : GuiController
    {
        [SerializeField]
        private Text _title;
        [SerializeField]
        private Text _description;
        [SerializeField]
        private Button _claimButton;
        [SerializeField]
        private PriceButton _oneButton;
        [SerializeField]
        private PriceButton _multipleButton;
        [SerializeField]
        private GameObject _heroCardPrefab;
        [SerializeField]
        private GameObject _heroConsumableCardPrefab;
        [SerializeField]
        private ChestInfoCarousel _content;
        
        [SerializeField]
        private PremiumItemPriceElement _timer;

        [SerializeField]
        private GameObject _subscriptionDescBackground;
        [SerializeField]
        private Text _subscriptionDescText;
        [SerializeField]
        private GridLayoutSettings _consumablesSettings;
        [SerializeField]
        private GridLayoutSettings _heroesSettings;
            
        /// <summary>
        /// Set by Init, then read by the buy and claim handlers, so one of the Init entry points
        /// must run first.
        /// </summary>
        private string _chestId;
        private ChestDef _chestDef;

        /// <summary>
        /// Scheduled global tick for a countdown. Cleared by its own callback and disposed in
        /// OnDispose.
        /// </summary>
        private ITickEvent _chestTick;
        private PremiumElement _premiumItem;
        private SimpleDialog _buyDialog;
        /// <summary>
        /// Sale pricing for this chest, or null when no active sale covers it. Only InitBuy assigns
        /// it.
        /// </summary>
        private ChestSaleDef _chestSale;
        private const string _subscriptionChestTimerLabel = "subscription_chest_timer_label";
        private const string _freeChestTimerLabel = "free_chest_timer_label";

        /// <summary>
        /// One deduplicated reward entry. FuseCount holds the hero fusion counter for heroes and
        /// the amount for resources, and Level holds the ability card level.
        /// </summary>
        private class ChestElement
        {
            public string Id;
            public int FuseCount;
            public int Level;
            public readonly int UiOrder;
            public readonly ChestElementType Type;

            public ChestElement(string id, int uiOrder, ChestElementType type, int fuseCount = 0, int level = 0)
            {
                Id = id;
                FuseCount = fuseCount;
                Level = level;
                Type = type;
                UiOrder = uiOrder;
            }
        }

        /// <summary>
        /// Hero rewards become fullCard, hero parts halfCard, and both boost consumables and
        /// ability cards consumableCard.
        /// </summary>
        private enum ChestElementType
        {
            fullCard,
            halfCard,
            consumableCard,
            resource
        }

        #region - GuiController -

        /// <summary>
        /// Disposes any pending countdown tick, empties the carousel and closes an open purchase
        /// confirmation before the base cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            if (_chestTick != null)
            {
                _chestTick.Dispose();
            }
            _chestTick = null;
            _content.Clear();

            if (_buyDialog != null)
            {
                _buyDialog.Close();
                _buyDialog = null;
            }

            base.OnDispose();
        }

        #endregion

        internal void InitFree(string chestId, PremiumElement premiumItem = null)
        {
            _premiumItem = premiumItem;
            InitOnlyFree(chestId);
            SetupFree();
        }
        
        /// <summary>
        /// Hides both price buttons. When the free chest is not yet available, it starts the
        /// countdown at the remaining seconds between the model's available time and the game time.
        /// </summary>
        private void InitOnlyFree(string chestId)
        {
            Init(chestId);

            _oneButton.gameObject.SetActive(false);
            _multipleButton.gameObject.SetActive(false);

            var chestAvailableTime = _dataCenter.FreeChestModel.ChestAvailableTime;
            var gameTime = _logic.TimeProvider.GetTime();


            if (chestAvailableTime > gameTime)
            {
                long time = (long)(chestAvailableTime - gameTime);

                _timer.gameObject.SetActive(true);
                _timer.InitTime("Time", time, "free".Localize());
            }
        }
        
        /// <summary>
        /// When the free chest is available, it swaps the timer for an enabled claim button.
        /// Otherwise it schedules a tick at the available time that runs this method again.
        /// </summary>
        private void SetupFree()
        {
            var canClaimFreeChest = _dataCenter.FreeChestModel.IsChestAvailable;

            if (canClaimFreeChest)
            {
                _timer.gameObject.SetActive(false);

                _claimButton.gameObject.SetActive(true);
                _claimButton.interactable = true;
                _oneButton.gameObject.SetActive(false);
            }
            else
            {
                double time = _dataCenter.FreeChestModel.ChestAvailableTime;

                _chestTick = _logic.GlobalTicks.AddAt(time, () =>
                {
                    SetupFree();
                    _chestTick = null;
                });
            }
        }

        /// <summary>
        /// Fills the single and pack price buttons, using the active sale for this chest when there
        /// is one.
        /// </summary>
        public void InitBuy(string chestId)
        {
            Init(chestId);

            _claimButton.gameObject.SetActive(false);
            SaleData activeSale = _dataCenter.SalesModel.GetActiveChestSale(chestId);
            // A sale only counts when its chest table contains this chest id.
            _chestSale = (activeSale != null && activeSale.type.chests.values.ContainsKey(chestId))
                ? activeSale.type.chests.values[chestId]
                : null;

            // Cost of the pack at single-chest price. For example, buyCost 10 and packAmount 5
            // give 50, and a packCost of 40 then shows a 20% discount.
            int cost = _chestDef.buyCost["real"] * _chestDef.packAmount;
            int packPrice = _chestDef.packCost["real"];
            if (_chestSale != null)
            {
                // Integer division runs before the conversion to float: a sale price of 8 against
                // 10 gives 100 - 80 = 20.
                float sale = 100 - _chestSale.buyCost["real"] * 100 / _chestDef.buyCost["real"];
                int packPriceSale = _chestSale.packCost["real"];
                // Under a sale, the reference pack cost uses the sale's pack size at the regular
                // single price.
                cost = _chestDef.buyCost["real"] * _chestSale.packAmount;
                float packSale = 100f - packPriceSale * 100.0f / cost;


                // If the sale leaves the single price unchanged, the button shows a plain price
                // instead of a struck-through one.
                if (_chestSale.buyCost["real"] == _chestDef.buyCost["real"])
                {
                    _oneButton.Init("chest_info_chest_amount".Localize(1), _chestSale.buyCost["real"].ToString());
                }
                else
                {
                    _oneButton.InitSale("chest_info_chest_amount".Localize(1),
                                       _chestSale.buyCost["real"].ToString(),
                                        _chestDef.buyCost["real"].ToString(), Mathf.RoundToInt(sale));
                }

                // An unchanged pack price gets a plain button, though the computed percentage is
                // still passed.
                if (packPriceSale == cost)
                {
                    _multipleButton.Init("chest_info_chest_amount".Localize(_chestSale.packAmount), packPriceSale.ToString(), Mathf.RoundToInt(packSale));
                }
                else
                {
                    _multipleButton.InitSale("chest_info_chest_amount".Localize(_chestSale.packAmount), packPriceSale.ToString(),
                                              cost.ToString(), Mathf.RoundToInt(packSale));
                }
            }
            else
            {
                float packSale = 100f - (packPrice * 100.0f / cost);

                _oneButton.Init("chest_info_chest_amount".Localize(1), _chestDef.buyCost["real"].ToString());
                _multipleButton.Init("chest_info_chest_amount".Localize(_chestDef.packAmount), packPrice.ToString(), Mathf.RoundToInt(packSale));
            }
        }

        /// <summary>
        /// Shows the chest contents with a countdown instead of any buy or claim button. The label
        /// and target time depend on whether this is the free chest or a daily gift chest.
        /// </summary>
        public void InitDailyGiftChest(string chestId, bool showTimer)
        {
            // Init clears the carousel again, so this call is redundant but harmless.
            _content.Clear();

            Init(chestId);

            _description.gameObject.SetActive(true);
            _subscriptionDescBackground.SetActive(true);
            _subscriptionDescText.text = _chestDef.desc.Localize();

            _claimButton.gameObject.SetActive(false);
            _multipleButton.gameObject.SetActive(false);
            _oneButton.gameObject.SetActive(false);

            _timer.gameObject.SetActive(showTimer);

            var isFreeChest = chestId == _dataCenter.FreeChestModel.ChestId;

            _description.text = isFreeChest ? _freeChestTimerLabel.Localize() : _subscriptionChestTimerLabel.Localize();
            
            if (showTimer)
            {
                var currentTime = _logic.TimeProvider.GetTime();
                // The free chest counts down to its model time, and other chests count down to the
                // next daily gift time computed from now.
                var chestAvailableTime = isFreeChest
                    ? _dataCenter.FreeChestModel.ChestAvailableTime
                    : _dataCenter.Queries.GetNextDailyGiftTime(currentTime);
                long time = (long)chestAvailableTime - currentTime;

                _timer.InitTime("Time", time);

                // When the target time arrives, only the timer is hidden. The dialog is not
                // refreshed.
                _chestTick = _logic.GlobalTicks.AddAt(chestAvailableTime, () => {
                    _timer.gameObject.SetActive(false);
                    _chestTick = null;
                });
            }
        }

        /// <summary>
        /// Merges rewards from all categories into one entry per id, then sorts them for display.
        /// </summary>
        private IEnumerable<KeyValuePair<string, ChestElement>> GetChestElementsFromRewardCategories(List<ChestRewardCategory> rewardCategories)
        {
            // Heroes, parts, consumables, ability cards and resources share one dictionary, so an
            // id already added by any kind is skipped for the others.
            var elements = new Dictionary<string, ChestElement>();

            foreach (var rewardCategory in rewardCategories)
            {
                // A single category can carry several reward kinds, and each is checked on its
                // own.
                if (rewardCategory.reward.hero != null)
                {
                    var fusion = 0;

                    if (rewardCategory.reward.hero.boost != null)
                    {
                        if (rewardCategory.reward.hero.boost.fusionCounter.HasValue)
                        {
                            fusion = rewardCategory.reward.hero.boost.fusionCounter.Value;
                        }
                    }

                    var heroId = rewardCategory.reward.hero.defId; 
                    // Repeated heroes keep their first uiOrder, but take the highest fusion
                    // counter seen.
                    if (!elements.ContainsKey(heroId))
                    {
                        // every element has its uiOrder param. if uiOrder not in xml - uiOrder = 0 by default
                        elements[heroId] = new ChestElement(heroId, rewardCategory.uiOrder ?? 0, ChestElementType.fullCard, fusion);

                    }
                    else if (fusion > elements[heroId].FuseCount)
                    {
                        elements[heroId].FuseCount = fusion;
                    }
                }
                if (rewardCategory.reward.heroPart != null && !elements.ContainsKey(rewardCategory.reward.heroPart.defId))
                {
                    var heroPartId = rewardCategory.reward.heroPart.defId; 
                    elements[heroPartId] = new ChestElement(heroPartId, rewardCategory.uiOrder ?? 0, ChestElementType.halfCard);
                }
                if (rewardCategory.reward.heroBoostConsumable != null && !elements.ContainsKey(rewardCategory.reward.heroBoostConsumable.defId))
                {
                    var heroBoostConsumableId = rewardCategory.reward.heroBoostConsumable.defId;
                    elements[heroBoostConsumableId] = new ChestElement(heroBoostConsumableId, rewardCategory.uiOrder ?? 0, ChestElementType.consumableCard);
                }
                // Repeated ability cards keep the highest level seen.
                if (rewardCategory.reward.heroAbilityCard != null)
                {
                    if (!elements.ContainsKey(rewardCategory.reward.heroAbilityCard.defId))
                    {
                        var heroAbilityCardId = rewardCategory.reward.heroAbilityCard.defId;
                        elements[heroAbilityCardId] = new ChestElement(heroAbilityCardId, rewardCategory.uiOrder ?? 0, ChestElementType.consumableCard, 0, rewardCategory.reward.heroAbilityCard.level);
                    }
                    else if (rewardCategory.reward.heroAbilityCard.level > elements[rewardCategory.reward.heroAbilityCard.defId].Level)
                    {
                        elements[rewardCategory.reward.heroAbilityCard.defId].Level = rewardCategory.reward.heroAbilityCard.level;
                    }
                }
                if (rewardCategory.reward.resource != null)
                {
                    // Resources are keyed by type plus amount: gold 100 and gold 200 become keys
                    // "gold100" and "gold200", giving two separate cards whose Id is "gold" and
                    // whose FuseCount is the amount.
                    var idResources = rewardCategory.reward.resource.type + rewardCategory.reward.resource.amount.ToString();

                    if (!elements.ContainsKey(idResources))
                    {
                        var resource = rewardCategory.reward.resource.type;
                        elements[idResources] = new ChestElement(resource, rewardCategory.uiOrder ?? 0, ChestElementType.resource, rewardCategory.reward.resource.amount);
                    }
                }
            }

            // Ascending uiOrder, then ascending FuseCount. Ties put entries whose consumable
            // restriction is satisfied (true) before unsatisfied ones, because descending order
            // puts true first.
            var subList = elements.OrderBy(a => a.Value.UiOrder)
                .ThenBy(a => a.Value.FuseCount)
                .ThenByDescending(z => CheckIfConsumableRestrictionsSatisfied(z.Key));

            return subList;
        }

        /// <summary>
        /// Loads the chest definition and rebuilds the carousel from its reward categories. Every
        /// entry point calls this before setting up its buttons.
        /// </summary>
        private void Init(string chestId)
        {
            _content.Clear();
            _chestId = chestId;

            // Assumes chestId exists in the chest definitions.
            _chestDef = _logic.Defs.chests[chestId];

            _title.text = _chestDef.name.Localize().ToUpper();
            _description.text = _chestDef.desc.Localize();

            List<ChestRewardCategory> rewardCategories = new List<ChestRewardCategory>();
            var isFreeChest = chestId == _dataCenter.FreeChestModel.ChestId;
            ICollection<string> rewardCatigoryForNormalPlayer = null;//(보상 1항목(common, magic, conjuration..))
            if (_chestDef.rewardLogic != null && _chestDef.rewardLogic.league != null) //league면 리그별 보상
            {
                // The current league picks which category keys this player's league can award.
                rewardCatigoryForNormalPlayer = _chestDef.rewardLogic.league[_dataCenter.Tournament.League].Keys;
                
            }
            // For the free chest, only categories listed for the current league are kept. A free
            // chest without league reward logic keeps none, leaving the carousel empty.
            foreach (var category in _chestDef.rewardCategories)//(보상 1항목)
            {
                
                // for free chest = take only reward category for new players
                if (isFreeChest && (rewardCatigoryForNormalPlayer == null || !rewardCatigoryForNormalPlayer.Contains(category.Key))) continue;

                rewardCategories.AddRange(category.Value);
            }

            var carouselItems = new List<ChestItemData>();

            IEnumerable<KeyValuePair<string, ChestElement>> chestCard = GetChestElementsFromRewardCategories(rewardCategories);
            foreach (var chestElement in chestCard)
            {

                var chestItemData = new ChestItemData
                {
                    DefId = chestElement.Value.Id,
                    FuseCount = chestElement.Value.FuseCount,
                    HeroLevel = chestElement.Value.Level,
                    IsLocked = IsLocked(chestElement.Value.Id, chestElement.Value.Type, out string itemRestrictionMessage),
                    ItemRestrictionMessage = itemRestrictionMessage,
                };

                carouselItems.Add(chestItemData);
            }

            // Every category holding a hero reward selects the hero card prefab and grid settings.
            // An empty list also counts as all heroes.
            var allAreHeroCards = rewardCategories.All(a => a.reward.hero != null);
            var prefab = allAreHeroCards ? _heroCardPrefab : _heroConsumableCardPrefab;
            var settings = allAreHeroCards ? _heroesSettings : _consumablesSettings;

            _content.Init(_logic, _guiManager, carouselItems, prefab, settings);
        }

        /// <summary>
        /// Only consumable cards in non-league chests are checked against restrictions. Everything
        /// else is reported unlocked with a null message.
        /// </summary>
        private bool IsLocked(string defId, ChestElementType type, out string itemRestrictionMessage)
        {
            itemRestrictionMessage = null;

            // A chest without rewardLogic is treated as a non-league chest.
            bool unlocked = (_chestDef.rewardLogic != null && _chestDef.rewardLogic.league != null) || type != ChestElementType.consumableCard || CheckIfChestItemRestrictionSatisfied(defId, out itemRestrictionMessage);

            return !unlocked;
        }

        /// <summary>
        /// Used only for sorting. Ids that are not boost consumables count as satisfied.
        /// </summary>
        private bool CheckIfConsumableRestrictionsSatisfied(string item)
        {
            if (!_logic.Defs.heroBoostConsumables.ContainsKey(item))
            {
                return true;
            }

            RestrictionsDef restriction = _logic.Defs.heroBoostConsumables[item].restriction;

            return _dataCenter.RestrictionManager.IsRestrictionSatisfied(restriction);
        }

        /// <summary>
        /// Looks the item up among ability cards first, then among boost consumables, and builds a
        /// localized hint for the first failed restriction.
        /// </summary>
        private bool CheckIfChestItemRestrictionSatisfied(string item, out string lockedItemRestrictionMessage)
        {
            RestrictionFlags failedType;
            RestrictionsDef restriction = _logic.Defs.heroAbilityCards.ContainsKey(item)
                ? _logic.Defs.heroAbilityCards[item].restriction
                : _logic.Defs.heroBoostConsumables[item].restriction;

            var ok = _dataCenter.RestrictionManager.IsRestrictionSatisfied(restriction, out failedType);
            // A satisfied restriction leaves an empty message rather than null.
            lockedItemRestrictionMessage = string.Empty;

            if (restriction != null && !ok)
            {
                switch (failedType)
                {
                    case RestrictionFlags.BuildingsLevel:
                        int reqLevel;
                        if (restriction.HasAcademyRestriction(out reqLevel))
                        {
                            // Requirement levels are shown one higher than the stored value, for
                            // example stored 2 shows 3.
                            lockedItemRestrictionMessage = "need_to_upgrade_academy".Localize(reqLevel + 1);
                        }
                        else if (restriction.HasHeadquartersRestriction(out reqLevel))
                        {
                            lockedItemRestrictionMessage = "need_to_upgrade_clanheadquarters".Localize(reqLevel + 1);
                        }
                        break;
                    case RestrictionFlags.OpenCell:
                        lockedItemRestrictionMessage = "open_cell_desc".Localize();
                        break;
                    case RestrictionFlags.CaptureCell:
                        lockedItemRestrictionMessage = "capture_cell_desc".Localize();
                        break;
                    case RestrictionFlags.PlayerLevel:
                        lockedItemRestrictionMessage = "need_player_level".Localize(restriction.playerLevel.minLevel + 1);
                        break;
                    default:
                        lockedItemRestrictionMessage = "item_locked_no_message";
                        break;
                }
            }


            return ok;
        }

        public void BuyOne()
        {
            // The confirmed cost comes from the sale when one was found by InitBuy.
            var resource = PlayerResources.Create(_chestSale!=null ? _chestSale.buyCost : _chestDef.buyCost);

            var parameters = new SpeedupDialogParameters("buy_buff_dialog_title", //title
                                            "buy_chest_dialog_question", // question
                                                _chestDef.name, // speedupType
                                                resource, () =>
                                            {
                                                // The open-chest queue starts only after the
                                                // purchase command reports success.
                                                _logic.Commands.BuyChest(_chestId, () =>
                                                {
                                                    InitOpenChestQueue(1);
                                                });
                                            });

            _buyDialog = SpeedupDialog.ConfirmBuy(_dataCenter, _logic, _guiManager, parameters);
        }

        public void BuyPack()
        {
            var resource = PlayerResources.Create(_chestSale != null ? _chestSale.packCost : _chestDef.packCost);
            // The chest count comes from the same source as the price, so a sale pack opens the
            // sale's number of chests.
            var count = _chestSale != null ? _chestSale.packAmount : _chestDef.packAmount;

            var parameters = new SpeedupDialogParameters("buy_buff_dialog_title".Localize(),
                                                "buy_chest_pack_dialog_question".Localize(_chestDef.name.Localize(), 
                                                    count, resource["real"].ToString()), 
                                                resource, 
                                                () =>
                                            {
                                                _logic.Commands.BuyChestPack(_chestId, () =>
                                                {
                                                    InitOpenChestQueue(count);
                                                });
                                            });
            
            _buyDialog = SpeedupDialog.ConfirmBuy(_dataCenter,_logic, _guiManager, parameters);
        }

        /// <summary>
        /// Creates one open-chest task per chest bought and hands them all to the open-chest
        /// sequence at once.
        /// </summary>
        private void InitOpenChestQueue(int packAmount)
        {
            var chestTasks = new List<OpenChestTask>();

            for (var i = 0; i < packAmount; i++)
            {
                var item = new OpenChestTask(_logic, _guiManager, _dataCenter);
                item.InitOpenChest(_chestId);
                chestTasks.Add(item);
            }

            ViewModel.ModelUse<IOpenChestSequence>().Start(chestTasks);
        }

        public void ClaimFreeChest()
        {
            // Disabled first so repeated taps cannot send a second claim. It stays disabled if the
            // claim is refused below.
            _claimButton.interactable = false;

            // The dialog was opened for a chest that is not the current free chest, so it just
            // closes.
            if (_chestId != _dataCenter.FreeChestModel.ChestId)
            {
                Close();
                return;
            }

            var currentTime = _logic.TimeProvider.GetTime();
            var chestAvailableTime = _dataCenter.FreeChestModel.ChestAvailableTime;
            // Guards against claiming before the available time, even if the button was shown.
            if (currentTime < chestAvailableTime) return;

            _logic.Commands.ClaimFreeChest(_chestId, (openChestTask) =>
            {
                // The dialog waits for the opening animation task to complete, then refreshes the
                // premium item's free chest entry and closes.
                openChestTask.Complete += _ =>
                {
                    if (_premiumItem != null && _premiumItem.ChestInitHandler!= null)
                    {
                        _premiumItem.ChestInitHandler.InitFreeChestItem();
                    }
                    
                    Close();
                };
            });
        }

        protected void Update()
        {
            // Holding the primary mouse button pauses carousel autoscroll, and releasing it
            // resumes.
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                _content.StopAutoscroll();
            }
            else if (UnityEngine.Input.GetMouseButtonUp(0))
            {
                _content.StartAutoscroll();
            }
        }
    }
}
