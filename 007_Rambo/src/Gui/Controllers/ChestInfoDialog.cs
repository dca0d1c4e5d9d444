/*
 * Shows what a chest contains and the ways to get it: claiming it free, buying one, or buying a
 * pack, with sale prices while a chest sale runs. InitFree or InitBuy both go through Init, which
 * rebuilds the reward card grid from the chest definition and merges rewards that share an item
 * id. Callbacks registered on GlobalTicks rerun the setup when the free chest becomes available or
 * the sale ends. Start and Update then drive a carousel that scrolls column by column after a
 * delay; a mouse press stops it and a release restarts it. Purchases go through ConfirmBuy, which
 * opens a shortage dialog instead of buying when the player lacks resources.
 */
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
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
        private ScrollRect _scroller;
        [SerializeField]
        private GridLayoutGroup _itemsRoot;
        [SerializeField]
        private GameObject _heroCardPrefab;
        [SerializeField]
        private GameObject _heroConsumableCardPrefab;
        [SerializeField]
        private PremiumItemPriceElement _timer;
        /// <summary>
        /// Init applies the hero layout only when every reward category holds a hero. Otherwise it
        /// applies these consumable settings.
        /// </summary>
        [SerializeField]
        private GridLayoutSettings _consumablesSettings;
        [SerializeField]
        private GridLayoutSettings _heroesSettings;

        /// <summary>
        /// The shown chest, set by Init and read by the buy, claim and tick callbacks. It must be
        /// set before any of them runs.
        /// </summary>
        private string _chestId;
        private ChestDef _chestDef;

        /// <summary>
        /// A pending tick that reruns SetupFree at the free chest time. It is cleared in its own
        /// callback and disposed in OnDestroy.
        /// </summary>
        private ITickEvent _freeChestTick;

        /// <summary>
        /// The shop element that opened this dialog. After a claim it is refreshed if not null; it
        /// stays null when only InitBuy was used.
        /// </summary>
        private PremiumElement _premiumItem;

        /// <summary>
        /// Carousel items in grid order. Scrolling code steps through them by constraintCount, so
        /// it treats the first item of each column as that column's anchor.
        /// </summary>
        private List<ChestInfoCarouselItem> _items;

        /// <summary>
        /// The not-enough-resources dialog from ConfirmBuy. The sale-end tick closes it before
        /// prices are rebuilt.
        /// </summary>
        private SimpleDialog _buyDialog;
        /// <summary>
        /// Fires at sale end and is disposed in Dispose. _chestSale is null when no sale applies,
        /// and BuyOne and BuyPack then fall back to the chest definition's prices.
        /// </summary>
        private ITickEvent _saleTick;
        private ChestSaleDef _chestSale;

        /// <summary>
        /// Hides the base OnDestroy with new, stops this behaviour's coroutines and disposes only
        /// the free-chest tick; the sale tick is released in Dispose.
        /// </summary>
        new void OnDestroy()
        {
            base.StopAllCoroutines();

            if (_freeChestTick != null)
            {
                _freeChestTick.Dispose();
            }
            _freeChestTick = null;
        }

        override public void Dispose()
        {
            base.Dispose();

            if (_saleTick != null)
            {
                _saleTick.Dispose();
            }
            _saleTick = null;
        }

        /// <summary>
        /// A chest flagged free gets only the claim path and its countdown, while any other chest
        /// gets the price buttons. SetupFree then runs in both cases to decide whether a claim
        /// button replaces them.
        /// </summary>
        public void InitFree(string chestId, PremiumElement premiumItem)
        {
            this._premiumItem = premiumItem;

            var chestDef = _logic.Defs.chests[chestId];

            if (chestDef.free == true)
            {
                InitOnlyFree(chestId);
            }
            else
            {
                InitBuy(chestId);
            }
            SetupFree();
        }

        /// <summary>
        /// Both price buttons are hidden. The countdown shows only while the free time is still
        /// ahead; for example, freeTime 1000 and current time 940 give timeLeft 60 in TimeProvider
        /// units.
        /// </summary>
        private void InitOnlyFree(string chestId)
        {
            Init(chestId);

            _oneButton.gameObject.SetActive(false);
            _multipleButton.gameObject.SetActive(false);

            double freeTime = _logic.Queries.GetFreeChestTime();
            double currentTime = _logic.TimeProvider.GetTime();

            if (freeTime > currentTime)
            {
                long timeLeft = (long)(freeTime - currentTime);
                _timer.gameObject.SetActive(true);
                _timer.InitTime("Time", timeLeft, Locale.TryGet("free"));
            }
        }

        /// <summary>
        /// A chest listed by GetFreeChestsIds swaps the timer and single-buy button for an enabled
        /// claim button. Otherwise, if this is the regular free chest and it is not yet available,
        /// the method schedules itself to run again at the free time.
        /// </summary>
        private void SetupFree()
        {
            var currentTime = _logic.TimeProvider.GetTime();
            var freeTime = _logic.Queries.GetFreeChestTime();

            var availableChestIds = GetFreeChestsIds();
            if (availableChestIds.Count > 0 && availableChestIds.Contains(_chestId))
            {
                _timer.gameObject.SetActive(false);
                _claimButton.gameObject.SetActive(true);
                _claimButton.interactable = true;
                _oneButton.gameObject.SetActive(false);
            }
            else if (_chestId == _logic.Queries.GetFreeChestId())
            {
                if (_logic.Queries.IsFreeChestAvailable(currentTime) == false || _logic.Data.self.freeChest == null)
                {
                    _freeChestTick = _logic.GlobalTicks.AddAt(freeTime, () =>
                    {
                        SetupFree();
                        _freeChestTick = null;
                    });
                }
            }
        }

        /// <summary>
        /// Returns an empty list unless the free chest is available now. While it is, a unique free
        /// chest is added when the player's daily session count (null counts as 0) reaches its
        /// threshold and its key is not yet claimed. For example, with session 3, an entry needing
        /// 2 is listed and one needing 5 is not. The regular free chest is added last once the
        /// current time reaches freeTime.
        /// </summary>
        private List<string> GetFreeChestsIds()
        {
            List<string> chestsIds = new List<string>();
            long currentTime = _logic.TimeProvider.GetTime();
            double freeTime = _logic.Queries.GetFreeChestTime();

            if (_logic.Queries.IsFreeChestAvailable(currentTime))
            {
                int session = _logic.Data.self.dailySession ?? 0;

                foreach (var kvp in _logic.Defs.freeChestSettings.unique)
                {
                    var chestId = kvp.Value;

                    if (session >= chestId.dailySession)
                    {
                        var freeChest = _logic.Data.self.freeChest;
                        if (freeChest == null || freeChest.unique == null || freeChest.unique.claimed.Contains(kvp.Key) == false)
                            chestsIds.Add(chestId.chest);
                    }
                }

                if (currentTime >= freeTime)
                {
                    chestsIds.Add(_logic.Queries.GetFreeChestId());
                }
            }
            return chestsIds;
        }

        /// <summary>
        /// Calling this again, as the sale-end tick does, rebuilds the cards and prices for the
        /// current moment.
        /// </summary>
        public void InitBuy(string chestId)
        {
            Init(chestId);

            _claimButton.gameObject.SetActive(false);

            long time = _logic.TimeProvider.GetTime();
            _chestSale = _logic.Queries.GetCurrentChestSale(chestId, time);
            
            // Without a sale this is the price of packAmount single chests, and the discount badge
            // compares the pack price with it. For example, buyCost 10, packAmount 5 and packCost
            // 40 give oneCost 50 and percent 100 - 4000/50 = 20.
            int oneCost = _chestDef.buyCost["real"] * _chestDef.packAmount;
            int packCost = _chestDef.packCost["real"];

            if (_chestSale != null)
            {
                var sale = _logic.Queries.GetCurrentSale(time);

                // The division runs on ints before the result becomes a float, so the remainder is
                // dropped. For example, a sale price of 7 against 9 gives 700/9 = 77, so the
                // discount is 23.
                float oneSalePercent = 100 - _chestSale.buyCost["real"] * 100 / _chestDef.buyCost["real"];
                int packSale = _chestSale.packCost["real"];
                // packCost is reused as the struck-through price: that many single chests at the
                // normal price. For example, buyCost 10, sale packAmount 6 and packSale 45 give 60
                // and a 25 percent badge.
                packCost = _chestDef.buyCost["real"] * _chestSale.packAmount;
                float packSalePercent = 100 - (float) packSale * 100 / packCost;

                _oneButton.InitSale(Locale.TryGet("chest_info_chest_amount", 1), _chestSale.buyCost["real"].ToString(), _chestDef.buyCost["real"].ToString(), (int) Mathf.Round(oneSalePercent));
                _multipleButton.InitSale(Locale.TryGet("chest_info_chest_amount", _chestSale.packAmount), packSale.ToString(), packCost.ToString(), (int) Mathf.Round(packSalePercent));

                // When the current sale ends, any open shortage dialog is closed and the prices
                // are rebuilt, falling back to the normal branch when no chest sale remains.
                _saleTick = _logic.GlobalTicks.AddAt(sale.startTime + sale.duration, () =>
                {
                    if (_buyDialog != null)
                    {
                        _guiManager.Close(_buyDialog);
                    }

                    _buyDialog = null;

                    InitBuy(_chestId);
                });
            }
            else
            {
                float percent = 100 - ((float)packCost * 100 / oneCost);

                _oneButton.Init(Locale.TryGet("chest_info_chest_amount", 1), _chestDef.buyCost["real"].ToString(), 0);
                _multipleButton.Init(Locale.TryGet("chest_info_chest_amount", _chestDef.packAmount), packCost.ToString(), (int) Mathf.Round(percent));
            }
        }

        /// <summary>
        /// One merged card per item id. The id argument is not stored, because the dictionary key
        /// carries it. FuseCount stays writable so merging can raise it.
        /// </summary>
        private class ChestElement
        {
            public int FuseCount;
            public readonly int UiOrder;
            public readonly ChestElementType Type;

            public ChestElement(string id, int uiOrder, ChestElementType type, int fuseCount = 0)
            {
                FuseCount = fuseCount;
                Type = type;
                UiOrder = uiOrder;
            }
        }
        /// <summary>
        /// fullCard is used for heroes, halfCard for hero parts and consumableCard for hero boost
        /// consumables.
        /// </summary>
        private enum ChestElementType
        {
            fullCard,
            halfCard,
            consumableCard
        }
        /// <summary>
        /// The first category that names an id fixes that card's type and uiOrder; a missing
        /// uiOrder counts as 0. A single category can add up to three cards, one each for hero,
        /// hero part and consumable. The ordering is ascending uiOrder, then fusion count. After
        /// that, items whose restriction is satisfied come before locked ones, because descending
        /// order puts true first. The ordering is deferred, so restrictions are checked when Init
        /// enumerates it.
        /// </summary>
        IEnumerable<KeyValuePair<string, ChestElement>> GetChestElementsFromRewardCategories(List<ChestRewardCategory> rewardCategories)
        {
            // just if in several rewards will be one item - we neeed to merge them
            var chestElements = new Dictionary<string, ChestElement>();

            foreach (var category in rewardCategories)
            {
                if (category.reward.hero != null)
                {
                    var fuseCount = 0;
                    if (category.reward.hero.boost != null)
                    {
                        if (category.reward.hero.boost.fusionCounter.HasValue)
                        {
                            fuseCount = category.reward.hero.boost.fusionCounter.Value;
                        }
                    }

                    // An id first added as a hero part stays a half card. Later hero rewards with
                    // the same id only raise its FuseCount.
                    if (!chestElements.ContainsKey(category.reward.hero.defId))
                    {
                        chestElements[category.reward.hero.defId] = new ChestElement(category.reward.hero.defId, category.uiOrder ?? 0, ChestElementType.fullCard, fuseCount);
                    }
                    else
                    {
                        if (fuseCount > chestElements[category.reward.hero.defId].FuseCount)
                        {
                            chestElements[category.reward.hero.defId].FuseCount = fuseCount;
                        }
                    }
                }
                if (category.reward.heroPart != null)
                {
                    if (!chestElements.ContainsKey(category.reward.heroPart.defId))
                    {
                        chestElements[category.reward.heroPart.defId] = new ChestElement(category.reward.heroPart.defId, category.uiOrder ?? 0, ChestElementType.halfCard);
                    }
                }
                if (category.reward.heroBoostConsumable != null)
                {
                    if (!chestElements.ContainsKey(category.reward.heroBoostConsumable))
                    {
                        chestElements[category.reward.heroBoostConsumable] = new ChestElement(category.reward.heroBoostConsumable, category.uiOrder ?? 0, ChestElementType.consumableCard);
                    }
                }
            }

            return chestElements
                .OrderBy(a => a.Value.UiOrder)
                .ThenBy(a => a.Value.FuseCount)
                .ThenByDescending(z => CheckIfConsumableRestrictionsSatisfied(z.Key));
        }

        /// <summary>
        /// Must run before Start, because Start reads _items.
        /// </summary>
        void Init(string chestId)
        {
            if (_items != null)
            {
                foreach (var item in _items)
                {
                    if (item.View == null)
                        continue;
                    // Detaching before Destroy matters because Destroy waits until the end of the
                    // frame. Without it the old views would still count in parent.childCount,
                    // which Create uses to alternate pivots.
                    item.View.SetParent(null);
                    GameObject.Destroy(item.View.gameObject);
                }
                _items.Clear();
            }

            _chestId = chestId;
            _chestDef = _logic.Defs.chests[chestId];

            _title.text = Locale.TryGet(_chestDef.name).ToUpper();
            _description.text = Locale.TryGet(_chestDef.desc);

            var rewardCategories = new List<ChestRewardCategory>();
            // For the regular free chest, only categories listed for the player's current
            // tournament league are shown. A free chest without league reward logic therefore
            // shows no cards. Other chests show every category.
            var isFreeChest = chestId == _logic.Queries.GetFreeChestId();
            ICollection<string> freeChestLeagueChestIds = null;
            if (_chestDef.rewardLogic != null && _chestDef.rewardLogic.league != null)
            {
                freeChestLeagueChestIds = _chestDef.rewardLogic.league[_dataCenter.Tournament.League].Keys;
            }
            foreach (var keyValues in _chestDef.rewardCategories)
            {
                if (isFreeChest && (freeChestLeagueChestIds == null || freeChestLeagueChestIds.Contains(keyValues.Key) == false))
                {
                    continue;
                }
                rewardCategories.AddRange(keyValues.Value);
            }
            var chestElements = GetChestElementsFromRewardCategories(rewardCategories);

            _items = new List<ChestInfoCarouselItem>();
            // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right. Corners 0
            // and 3 give the viewport's world x span, and its midpoint becomes both the working
            // and the original scroll center.
            UnityEngine.Vector3[] corners = new UnityEngine.Vector3[4];
            (_scroller.transform as RectTransform).GetWorldCorners(corners);
            _origScrollCenterPoint = _scrollCenterPoint = (corners[0].x + corners[3].x) / 2;

            // All returns true on an empty list, so a chest with no shown categories uses the hero
            // layout.
            if (rewardCategories.All(a => a.reward.hero != null))
            {
                _heroesSettings.Apply(_itemsRoot);
            }
            else
            {
                _consumablesSettings.Apply(_itemsRoot);
            }

            foreach (var chestElement in chestElements)
            {
                var item = new ChestInfoCarouselItem(Create(chestElement.Key, _itemsRoot.transform, chestElement.Value.Type), _logic, _guiManager);
                // Each card receives the viewport's world width plus its merged fusion counter.
                item.Init(chestElement.Key, corners[3].x - corners[0].x, new KeyValuePair<string, int>("fusionCounter", chestElement.Value.FuseCount));
                _items.Add(item);
            }
        }
        /// <summary>
        /// Ids that are not hero boost consumables always count as satisfied, so they sort with the
        /// unlocked items.
        /// </summary>
        bool CheckIfConsumableRestrictionsSatisfied(string item)
        {
            if (!_logic.Defs.heroBoostConsumables.ContainsKey(item))
                return true;

            var restriction = _logic.Defs.heroBoostConsumables[item].restriction;
            var restrictionIsSatisfied = _dataCenter.RestrictionManager.IsRestrictionSatisfied(restriction);
            return restrictionIsSatisfied;
        }
        /// <summary>
        /// The item must be a hero boost consumable key, because the indexer is used without a
        /// check. The message names the next required level, which is the stored limit + 1; for
        /// example, playerLevel 9 gives "10". A BuildingsLevel failure without an academy
        /// restriction leaves the message empty.
        /// </summary>
        bool CheckIfChestItemRestrictionSatisfied(string item, out string lockedItemRestrictionMessage)
        {
            var restriction = _logic.Defs.heroBoostConsumables[item].restriction;
            RestrictionFlags notSatisfiedRestrictionFlags;
            bool restrictionIsSatisfied = _dataCenter.RestrictionManager.IsRestrictionSatisfied(restriction, out notSatisfiedRestrictionFlags);
            lockedItemRestrictionMessage = string.Empty;

            if (restriction != null && !restrictionIsSatisfied)
            {
                switch (notSatisfiedRestrictionFlags)
                {
                    case RestrictionFlags.BuildingsLevel:
                        if (restriction.HasAcademyRestriction())
                            lockedItemRestrictionMessage = Locale.TryGet("need_to_upgrade_academy", (restriction.mapItems["trainingCamp"] + 1).ToString());
                        break;
                    case RestrictionFlags.HeadquartersLevel:
                        lockedItemRestrictionMessage = Locale.TryGet("need_to_upgrade_clanheadquarters", (restriction.headquarterLevel.Value + 1).ToString());
                        break;
                    case RestrictionFlags.OpenCell:
                        lockedItemRestrictionMessage = Locale.TryGet("open_cell_desc");
                        break;
                    case RestrictionFlags.CaptureCell:
                        lockedItemRestrictionMessage = Locale.TryGet("capture_cell_desc");
                        break;
                    case RestrictionFlags.PlayerLevel:
                        lockedItemRestrictionMessage = Locale.TryGet("need_player_level", (restriction.playerLevel.Value + 1).ToString());
                        break;
                    default:
                        // Any other failed flag combination sets this fixed key text.
                        lockedItemRestrictionMessage = "item_locked_no_message";
                        break;
                }
            }

            return restrictionIsSatisfied;
        }

        /// <summary>
        /// Heroes use the hero card prefab unless they are half cards, and they return early with
        /// no lock state or pivot change. Everything else uses the consumable prefab.
        /// </summary>
        IChestInfoItem Create(string item, Transform parent, ChestElementType type)
        {
            if (_logic.Defs.heroes.ContainsKey(item) && type != ChestElementType.halfCard)
            {
                var heroCardObject = _heroCardPrefab.InstantiateInParent(parent, false);
                return heroCardObject.GetComponent(typeof (IChestInfoItem)) as IChestInfoItem;
            }

            var consumableObject = _heroConsumableCardPrefab.InstantiateInParent(parent, false);
            var itemRenderer = consumableObject.GetComponent(typeof(IChestInfoItem)) as IChestInfoItem;
            string lockedItemRestrictionMessage;

            // The lock visuals are applied only to consumable cards of chests without league
            // reward logic, and only when the restriction check fails.
            if ((_chestDef.rewardLogic == null || _chestDef.rewardLogic.league == null) && type == ChestElementType.consumableCard && !CheckIfChestItemRestrictionSatisfied(item, out lockedItemRestrictionMessage))
            {
                GuiEffect.Desaturate(consumableObject, false);
                var heroBoostConsumableElement = itemRenderer as HeroBoostConsumableElement;
                if (heroBoostConsumableElement != null)
                    heroBoostConsumableElement.SetLockedState(lockedItemRestrictionMessage);
            }

            // In a multi-row grid, the count includes the card just added, so the pivot
            // alternates. The first card (count 1) gets y 0 and the second (count 2) gets y 1,
            // which pins neighbouring cards to the bottom and top of their cells.
            if (_itemsRoot.constraintCount > 1)
            {
                itemRenderer.Rect.pivot = new Vector2(0.5f, 1f - parent.childCount % 2);
            }
            else
            {
                itemRenderer.Rect.pivot = new Vector2(0.5f, 0.5f);
            }

            return itemRenderer;
        }

        /// <summary>
        /// Uses the sale price while a chest sale is active. After the buy command's callback runs,
        /// one chest-opening task plays.
        /// </summary>
        public void BuyOne()
        {
            var res = PlayerResources.Create(_chestSale != null ? _chestSale.buyCost : _chestDef.buyCost);
            var desc = Locale.TryGet("buy_chest_dialog_question", Locale.TryGet(_chestDef.name), res["real"]);

            ConfirmBuy(res, desc, () =>
                _logic.Commands.BuyChest(_chestId, () =>
                {
                    var task = new OpenChestTask(_logic, _guiManager, _dataCenter);
                    task.InitOpenChest(_chestId);
                    task.Start();
                })
            );
        }

        /// <summary>
        /// Pack size and price come from the sale when present. After the command's callback runs,
        /// one OpenChestTask per chest is added to a single queue, and the queue is started once.
        /// </summary>
        public void BuyPack()
        {
            var res = PlayerResources.Create(_chestSale != null ? _chestSale.packCost : _chestDef.packCost);
            var amount = _chestSale != null ? _chestSale.packAmount : _chestDef.packAmount;
            var desc = Locale.TryGet("buy_chest_pack_dialog_question", Locale.TryGet(_chestDef.name), amount, res["real"]);

            ConfirmBuy(res, desc, () =>
                _logic.Commands.BuyChestPack(_chestId, () =>
                {
                    var taskQueue = new TaskQueue<IBattleEndRewardAnimationTask>(1, false, TaskQueueMode.ReturnToWaitAfterFinish);
                    for (int i = 0; i < amount; ++i)
                    {
                        var task = new OpenChestTask(_logic, _guiManager, _dataCenter);
                        task.InitOpenChest(_chestId);
                        taskQueue.Add(task);
                    }
                    taskQueue.Start();
                })
            );
        }

        /// <summary>
        /// The claim button is disabled first. Any chest other than the regular free chest is
        /// claimed as a unique free chest.
        /// </summary>
        public void ClaimFreeChest()
        {
            _claimButton.interactable = false;

            if (_chestId != _logic.Queries.GetFreeChestId())
                ClaimUniqueFreeChest();
            else
                ClaimSimpleFreeChest();
        }

        /// <summary>
        /// The method returns without claiming if the free time has not arrived, and the claim
        /// button then stays disabled. On success the dialog waits for the chest-opening task's
        /// Complete event before refreshing the shop item and closing.
        /// </summary>
        private void ClaimSimpleFreeChest()
        {
            long currentTime = _logic.TimeProvider.GetTime();
            double freeTime = _logic.Queries.GetFreeChestTime();

            if (currentTime < freeTime)
                return;

            _logic.Commands.ClaimFreeChest(_logic, _guiManager, _dataCenter, _chestId, (oct) =>
            {
                oct.Complete += (_) =>
                {
                    if (_premiumItem != null)
                        _premiumItem.InitFreeChestItem(_guiManager, _logic);

                    Close();
                };
            });
        }

        /// <summary>
        /// First throws InvalidOperationException when no unique entry maps to this chest. The shop
        /// item then shows hidesChest when it is set, and the claimed chest otherwise.
        /// </summary>
        private void ClaimUniqueFreeChest()
        {
            var claimFreeChestId = _logic.Defs.freeChestSettings.unique.First(z => z.Value.chest == _chestId);
            _logic.Commands.ClaimUniqueFreeChest(claimFreeChestId.Key, () =>
            {
                var openChestManager = new Fx.Chest.OpenChestManager(_logic, _guiManager, _dataCenter);
                openChestManager.OpenChest(_chestId);

                if (_premiumItem != null)
                    _premiumItem.InitCommonChestItem(_guiManager, _logic, claimFreeChestId.Value.hidesChest ?? claimFreeChestId.Value.chest);

                Close();
            });
        }

        /// <summary>
        /// No confirmation prompt appears: with enough resources the action runs at once. Otherwise
        /// a shortage dialog opens. Its OK button closes this dialog and opens the premium market
        /// on "real", and closing it closes this dialog too.
        /// </summary>
        private void ConfirmBuy(PlayerResources price, string desc, Action onConfirmed)
        {
            if (!_dataCenter.PlayerModel.IsResourcesEnough(price))
            {
                _buyDialog = _guiManager.Show<SimpleDialog>();

                if (_buyDialog != null)
                {
                    _buyDialog.InitOkDialog("not_enougth_real_dialog_label", "not_enougth_real_dialog_question", "enter_shop_button");
                    _buyDialog.OnOkCallback += () =>
                    {
                        Close();
                        _guiManager.TryGetOrCreate<ScreenPlayerMarket>(true).Init(MarketType.Premium, "real");
                    };
                    _buyDialog.OnCloseCallback += Close;
                }
            }
            else
            {
                onConfirmed();
            }
        }

        /// <summary>
        /// The precision is in world x units and the delay is in seconds for WaitForSeconds. Each
        /// auto-scroll step moves the distance divided by the duration per second, so a move takes
        /// about one second.
        /// </summary>
        private const float _scrollPrecision = 0.01f;
        private const float _autoScrollDelay = 2f;
        private const float _autoScrollDuration = 1f;

        private int? _scrollTargetIndex;
        /// <summary>
        /// An out-of-range target wraps to the far end. With 6 items and constraintCount 2, for
        /// example, -2 becomes 2 and 6 becomes 3. The distance measured here stays fixed as the
        /// speed base for the move that follows.
        /// </summary>
        private int? ScrollTargetIndex
        {
            get { return _scrollTargetIndex; }
            set
            {
                _scrollTargetIndex = value;

                if (_scrollTargetIndex.HasValue)
                {
                    if (_scrollTargetIndex < 0)
                        _scrollTargetIndex = Math.Min(_itemsRoot.constraintCount, _items.Count - 1);
                    else if (_scrollTargetIndex > _items.Count - 1)
                        _scrollTargetIndex = Math.Max(_items.Count - 1 - _itemsRoot.constraintCount, 0);

                    _distToTarget = ScrollCenterPoint - _items[_scrollTargetIndex.Value].View.position.x;

                    // When the chosen card is already centered within precision and another column
                    // exists, the setter recurses to the neighbouring column so auto-scroll has
                    // somewhere to move.
                    if (Mathf.Abs(_distToTarget) < _scrollPrecision && _items.Count > _itemsRoot.constraintCount)
                        ScrollTargetIndex -= (int)Mathf.Sign(_distToTarget) * _itemsRoot.constraintCount;
                }
            }
        }

        /// <summary>
        /// While _offsettingCenter is set, the logical center point moves across the cards instead
        /// of the grid moving. _deoffsettingCenter eases that point back to the original, and
        /// _centerOffset is the gap captured when easing starts.
        /// </summary>
        private bool _offsettingCenter;
        private bool _deoffsettingCenter;
        private bool _autoScrolling;
        private float _scrollCenterPoint;
        private float _origScrollCenterPoint;
        private float _distToTarget;
        private float _centerOffset;

        float ScrollCenterPoint { get { return _offsettingCenter ? _scrollCenterPoint : _origScrollCenterPoint; } }

        /// <summary>
        /// At either end of the normalized scroll range the content cannot move further, so
        /// moving-center mode starts. Every card is resized against the working center field rather
        /// than the ScrollCenterPoint property.
        /// </summary>
        public void OnScrollValueChanged(Vector2 position)
        {
            if (position.x <= 0 || position.x >= 1)
                _offsettingCenter = true;

            foreach (var item in _items)
                item.UpdateSize(_scrollCenterPoint);
        }

        /// <summary>
        /// After the delay the carousel picks the nearest column if there is no target yet, starts
        /// moving toward it and begins easing the center back.
        /// </summary>
        private IEnumerator OnAutoScrollDelayOver(float delay)
        {
            yield return new WaitForSeconds(delay);
            InitializeScrollTargetIndex();
            _autoScrolling = true;
            _offsettingCenter = false;
            CheckDeoffsetting();
        }

        /// <summary>
        /// Only the first item of each column is measured. Setting the property inside the loop
        /// runs the setter each time, so an already-centered pick may redirect to a neighbouring
        /// column.
        /// </summary>
        private void InitializeScrollTargetIndex()
        {
            if (ScrollTargetIndex == null)
            {
                float minDist = float.MaxValue;

                for (int i = 0; i < _items.Count; i += _itemsRoot.constraintCount)
                {
                    var dist = Mathf.Abs(_items[i].View.position.x - _scrollCenterPoint);

                    if (dist < minDist)
                    {
                        minDist = dist;
                        ScrollTargetIndex = i;
                    }
                }
            }
        }
        /// <summary>
        /// Shifts the whole grid horizontally by the gap between the nearest column and the center,
        /// then schedules auto-scroll.
        /// </summary>
        private IEnumerator OnLayoutInited()
        {
            //this delay it's needed for correct work
            yield return new WaitForEndOfFrame();
            InitializeScrollTargetIndex();
            var offset = _items[ScrollTargetIndex.Value].View.position.x - _scrollCenterPoint;
            _itemsRoot.transform.Translate(offset, 0f, 0f);
            StartAutoScrollWithDelay();
        }

        /// <summary>
        /// The delay coroutine starts only when there is more than one card.
        /// </summary>
        private void StartAutoScrollWithDelay()
        {
            if (_items.Count > 1) //if there is no items to scroll - then we dont have to autoscroll
            {
                StartCoroutine(OnAutoScrollDelayOver(_autoScrollDelay));
            }
        }


        /// <summary>
        /// _items must already be filled by InitFree or InitBuy, or the count check throws.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            if (_items.Count % 2 == 0) //only in case when count of items is odd number - layout calculation working fine, in another case we should translate manualy
                StartCoroutine(OnLayoutInited());
            else
                StartAutoScrollWithDelay();
        }

        /// <summary>
        /// Easing back starts only when the center has drifted by more than the precision. Its
        /// speed is based on the gap captured here.
        /// </summary>
        void CheckDeoffsetting()
        {
            _centerOffset = _origScrollCenterPoint - _scrollCenterPoint;
            _deoffsettingCenter = Mathf.Abs(_centerOffset) > _scrollPrecision;
        }

        /// <summary>
        /// Moves one column in the direction of the last move. For example, a negative distance
        /// (target right of center) with constraintCount 2 gives dx -2, so the next target is the
        /// current index + 2. Leaving the valid range ends moving-center mode, and the setter wraps
        /// the index.
        /// </summary>
        void ChangeScrollTarget()
        {
            int dx = (int)Mathf.Sign(_distToTarget) * _itemsRoot.constraintCount;
            int newTarget = ScrollTargetIndex.Value - dx;

            if (newTarget < 0 || newTarget > _items.Count - 1)
                _offsettingCenter = false;

            ScrollTargetIndex = newTarget;
        }

        /// <summary>
        /// A press stops coroutines, auto-scroll and the target, and starts easing the center back.
        /// A release restarts the delayed auto-scroll.
        /// </summary>
        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                StopAllCoroutines();
                _autoScrolling = false;
                ScrollTargetIndex = null;
                CheckDeoffsetting();
            }
            else if (Input.GetMouseButtonUp(0))
                StartAutoScrollWithDelay();

            if (_deoffsettingCenter)
            {
                var distToOrigPoint = _origScrollCenterPoint - _scrollCenterPoint;
                // The step is a fixed share of the captured offset per frame. The point snaps to
                // the original once less than one step remains.
                var step = Time.deltaTime * _centerOffset / _autoScrollDuration;

                if (Mathf.Abs(distToOrigPoint) < Mathf.Abs(step))
                {
                    _deoffsettingCenter = false;
                    _scrollCenterPoint = _origScrollCenterPoint;
                }
                else
                    _scrollCenterPoint += step;
            }

            if (_autoScrolling)
            {
                var dist = ScrollCenterPoint - _items[ScrollTargetIndex.Value].View.position.x;
                // When the card is within one step of the center, the next column becomes the
                // target and the carousel waits again. Otherwise it either moves the center point
                // and resizes the cards, or translates the grid, depending on the mode.
                var step = Time.deltaTime * _distToTarget / _autoScrollDuration;

                if (Mathf.Abs(dist) < Mathf.Abs(step))
                {
                    ChangeScrollTarget();
                    _autoScrolling = false;
                    StartAutoScrollWithDelay();
                }
                else if (_offsettingCenter)
                {
                    _scrollCenterPoint -= step;

                    foreach (var item in _items)
                        item.UpdateSize(_scrollCenterPoint);
                }
                else
                    _itemsRoot.transform.Translate(step, 0f, 0f);
            }
        }
    }
}
