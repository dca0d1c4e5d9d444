/*
 * Shows a chest in a premium market slot in one of three modes, chosen by the data's Type. A daily
 * free chest shows a countdown until the free-chest model's available time and "free" after it. A
 * unique free chest is always free. A common chest has a price, an optional limited-time activity
 * timer and an optional sale price. Every mode runs InitChestItem first, which cancels pending
 * ticks and fills the title, description and icon. Two GlobalTicks callbacks are used: one re-runs
 * InitFreeChestItem when the chest becomes available, and one marks the wrapper element expired
 * when the activity finishes. Dispose cancels both.
 */
using System;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Locale;
using Elravan.SharedLogic;
using Elravan.Utils;
using Rambo.Gui.Data;
using Rambo.Models;
using Elravan.Resources;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PremiumElementChest : PremiumElementBase
    {
        /// <summary>
        /// The wrapper element supplies Data, MainButton, ChestClicked and SetAsExpiredItem.
        /// </summary>
        private readonly Controllers.Elements.Market.PremiumElement _premiumElement;
        private readonly MarketManager _marketManager;
        private PremiumItemPriceElement _smallTimerElem;
        private Text _smallBottomText;
        private Button _infoButton;
        /// <summary>
        /// Each pending tick is disposed and nulled by CancelTick before a new one is stored, so at
        /// most one tick of each kind is live.
        /// </summary>
        private ITickEvent _freeChestTick;
        private ITickEvent _limitedChestTick;
        private readonly ISharedLogic _logic;
        private readonly IDataCenter _dataCenter;

        /// <summary>
        /// The tick arguments are copied into the fields; from then on this class replaces and
        /// disposes only its own fields.
        /// </summary>
        internal PremiumElementChest(Controllers.Elements.Market.PremiumElement premiumElement, int fontSize, Image itemIcon, Text bottomText, Font bottomFont, int bottomFontSize, Text topText, PremiumItemPriceElement priceElement, System.Action updateStatusIcon, 
            Text smallBottomText, MarketManager marketManager, Button infoButton, PremiumItemPriceElement smallTimerElem, 
            ref ITickEvent freeChestTick, ref ITickEvent limitedChestTick, 
            ISharedLogic logic, IDataCenter dataCenter, Text saleText)
            : base(itemIcon, bottomText, topText, priceElement, updateStatusIcon, fontSize, bottomFont, bottomFontSize, saleText)
        {
            _premiumElement = premiumElement;
            PremiumElementData = _premiumElement.Data;
            _freeChestTick = freeChestTick;
            _limitedChestTick = limitedChestTick;
            _smallBottomText = smallBottomText;
            _marketManager = marketManager;
            _infoButton = infoButton;
            _smallTimerElem = smallTimerElem;
            _logic = logic;
            _dataCenter = dataCenter;
        }

        public override void Init()
        {
            var premiumElementData = PremiumElementData as MarketChestData;
            // Types other than the three listed leave the element unchanged.
            switch (premiumElementData.Type)
            {
                case PremiumMarketContent.PremiumElementType.FreeChestItem:
                    InitFreeChestItem();
                    break;
                case PremiumMarketContent.PremiumElementType.UniqueFreeChestItem:
                    InitUniqueFreeChestItem();
                    break;
                case PremiumMarketContent.PremiumElementType.CommonChestItem:
                    InitCommonChestItem(premiumElementData.DefId);
                    break;
            }
        }

        public string InitFreeChestItem()
        {
            _premiumElement.MainButton.TutorialName = "DailyFreeChect";
            var chestId = _dataCenter.FreeChestModel.ChestId;
            // Falls back to index 0 when the player has no free or regular chest data; the index
            // selects the reward counter definition below.
            var freeRegularChests = _logic.Data.self.freeChest != null && _logic.Data.self.freeChest.regular != null ? _logic.Data.self.freeChest.regular.idx : 0;
            var chest = _logic.Defs.chests[chestId];

            // InitChestItem cancels both ticks first, so re-running this from its own tick
            // replaces the schedule instead of adding to it.
            InitChestItem(chestId);

            var time = _logic.TimeProvider.GetTime();
            var chestTime = _dataCenter.FreeChestModel.ChestAvailableTime;
            // Example: time 1000 and chestTime 1600 show a 600 countdown and schedule a re-run at
            // 1600. At that point the check passes and the price reads "free".
            if (time >= chestTime)
            {
                _priceElement.InitCommon("Free", "free".Localize(), null);
            }
            else
            {
                _priceElement.InitTime("Time", (long)chestTime - time, "chest_next_free".Localize());
                _freeChestTick = _logic.GlobalTicks.AddAt(chestTime, () =>
                {
                    InitFreeChestItem();
                });
            }

            var chestCounterDef = _logic.Queries.GetRegularChestReward(freeRegularChests);

            var currentCounter = _logic.Data.self.freeChest != null && _logic.Data.self.freeChest.regular != null ? _logic.Data.self.freeChest.regular.claimCount : 0;
            // The counter only shows when the daily count is above 1. For example, claimCount 1
            // with count 3 passes 1 and 3 to the localized text. Otherwise _smallBottomText is not
            // touched.
            if (chestCounterDef.timeoutType.daily != null && chestCounterDef.timeoutType.daily.count > 1)
            {
                _smallBottomText.gameObject.SetActive(true);
                _smallBottomText.text = "free_chest_item_counter".Localize(currentCounter, chestCounterDef.timeoutType.daily.count);
            }

            return chestId;
        }

        public void InitUniqueFreeChestItem()
        {
            var premiumElementData = PremiumElementData as MarketChestData;
            InitChestItem(premiumElementData.DefId);
            _priceElement.InitCommon("Free", "free".Localize(), null);
        }

        public void InitCommonChestItem(string chestId)
        {
            var premiumElementData = PremiumElementData as MarketChestData;
            // Records the type so a later Init takes the common-chest branch again.
            premiumElementData.SetType(PremiumMarketContent.PremiumElementType.CommonChestItem);
            var chest = _logic.Defs.chests[chestId];

            InitChestItem(chestId);

            string timeoutText = null;
            var limited = chest.limited;
            var time = _logic.TimeProvider.GetTime();
            var sale = _dataCenter.SalesModel.GetActiveChestSale(chestId);
            // Null when no sale is active or the active sale does not list this chest.
            var saleKey = sale != null && sale.type.chests.values.ContainsKey(chestId) ? sale.type.chests.values[chestId] : null;
            if (limited != null)
            {
                timeoutText = "chest_limited".Localize();
                var materialPath = "TimeBlue";
                // The timer style is "TimeRed" when the market manager reports the item as limited
                // time, and "TimeBlue" otherwise.
                if (_marketManager.IsItemLimitedTime(MarketType.Premium, chestId))
                {
                    materialPath = "TimeRed";
                }
                var activityModel = _dataCenter.ActivitiesModel[limited.activityId];
                // The activity's finish time drives both the countdown and the expiry tick.
                double timeLeft = activityModel.FinishTime;
                // The small timer is shown only without a sale entry; timeoutText still reaches
                // the price element in both cases.
                if (saleKey == null)
                {
                    _smallTimerElem.gameObject.SetActive(true);
                    _smallTimerElem.InitTime(materialPath, (long)(timeLeft - time), null);
                }
                _limitedChestTick = _logic.GlobalTicks.AddAt(timeLeft, () =>
                {
                    _premiumElement.SetAsExpiredItem();
                });
            }
            var price = chest.buyCost["real"];
            // Example: price 100 and sale price 80 call InitSale with "80" and "100". A sale price
            // equal to 100 falls through to InitCommon.
            if (saleKey != null && saleKey.buyCost["real"] != price)
                _priceElement.InitSale("Price", saleKey.buyCost["real"].ToString(), price.ToString(), timeoutText);
            else _priceElement.InitCommon("Price", price.ToString(), timeoutText);
        }

        private void InitChestItem(string chestId)
        {
            var chest = _logic.Defs.chests[chestId];
            CancelTick(ref _freeChestTick);
            // Cancelling here keeps a re-init, such as a switch from free chest to common chest,
            // from leaving an older callback alive.
            CancelTick(ref _limitedChestTick);
            
            _infoButton.gameObject.SetActive(true);
            
            string leagueStr = string.Empty;

            // The league name is added on a new line in parentheses only when the chest's reward
            // logic has a league and the player has tournament data. The whole title is then
            // upper-cased.
            if (chest.rewardLogic != null && chest.rewardLogic.league != null && _logic.Data.self.tournament != null)
            {
                leagueStr = "\n(" + _logic.Defs.tournament.leagues[_logic.Data.self.tournament.league].name.Localize() + ")";
            }

            SetTopText((chest.name.Localize() + leagueStr).ToUpper());

            SetBottomText(chest.desc.Localize());

            ResourceStorage.Instance.GetPromise<UnityEngine.Sprite>(chest.icon).Then(OnIconLoaded);
            UpdateStatusIcon();
        }

        public override void OnClick()
        {
            var premiumElementData = PremiumElementData as MarketChestData;
            // Handling is left to the wrapper, which receives itself and the chest data.
            _premiumElement.ChestClicked(_premiumElement, premiumElementData);
        }

        public override void Dispose()
        {
            CancelTick(ref _freeChestTick);
            CancelTick(ref _limitedChestTick);
        }

        private void CancelTick(ref ITickEvent tick)
        {
            // Setting the field to null makes repeated cancels do nothing.
            if (tick != null)
                tick.Dispose();

            tick = null;
        }
    }
}
