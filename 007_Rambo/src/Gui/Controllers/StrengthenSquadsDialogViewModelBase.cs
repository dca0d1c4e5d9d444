/*
 * Shared view model for the strengthen dialog. Subclasses supply the recruit groups, the
 * per-ground prices and the hire actions, and this base derives display strings, totals and the
 * soft instant hire state from them. OnContainerSet creates an AdWatcher and subscribes to day
 * changes, and both recompute SoftInstantHireState and raise PropertyChanged; OnDispose undoes
 * both. CreateTooltip limits the promo tooltip with a timestamp kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Locale;
using Rambo.Ads;
using Rambo.Extension;
using Rambo.Gui.Controllers.StrengthenSquadsDialog;
using Rambo.Models;
using Rambo.Services;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    public abstract class StrengthenSquadsDialogViewModelBase : ViewModelBase
    {
        private AdWatcher _adWatcher;

        private const string LastDisplayTimePrefsKey = "promo_hire_tooltip_display";

        protected abstract Dictionary<string, int> CreateRecruitGroups();

        protected abstract IEnumerable<PlayerResources> GetPrices(bool isInstant);

        public abstract void Hire(bool resourcesEnough);

        protected abstract void HireAd(bool resourcesEnough);

        protected abstract void HireVip(bool resourcesEnough);

        public abstract void HireInstant();

        protected StrengthenSquadsDialogViewModelBase(IViewModelFactory factory)
            : base(factory)
        { }

        public Dictionary<string, int> RecruitGroups
        {
            get { return CreateRecruitGroups(); }
        }

        /// <summary>
        /// Both bucks strings format the same non-instant total, summed over GetPrices(false).
        /// </summary>
        public string TextPrice
        {
            get { return Formatter.SplitNumber(GetTotalPrice().GetResource("bucks")); }
        }

        public string TextPriceSoftInstant
        {
            get { return Formatter.SplitNumber(GetTotalPrice().GetResource("bucks")); }
        }

        public string TextInstantPrice
        {
            get { return Formatter.SplitNumber(InstantHirePrice.GetResource("real")); }
        }

        /// <summary>
        /// Per-ground prices, not summed, for the cost check; InstantHirePrice instead sums the
        /// instant prices.
        /// </summary>
        public PlayerResources[] HirePrices
        {
            get { return GetPrices(false).ToArray(); }
        }

        public PlayerResources InstantHirePrice
        {
            get { return GetTotalPrice(true); }
        }

        public Func<PlayerResources, PlayerResources> GetResourcesCostFunc
        {
            get { return DataCenter.PlayerModel.GetResourcesCost; }
        }

        public PlayerResources PlayerResources
        {
            get { return DataCenter.PlayerModel.Resources; }
        }

        public bool DisplayFreeRecruitFeatureInfo
        {
            get { return DataCenter.FreeRecruiting.FeatureAvailable; }
        }

        public bool FreeRecruitFeatureOnCooldown
        {
            get { return DataCenter.FreeRecruiting.FeatureActive && !DataCenter.FreeRecruiting.CanFeatureBeUsed; }
        }

        public long FreeRecruitFeatureCooldown
        {
            // Time left until the attempts reset: the difference of the two time values, cast to
            // long.
            get { return (long)(DataCenter.FreeRecruiting.FeatureAttemptsResetTime - Logic.TimeProvider.GetTime()); }
        }

        public LocalizedString FreeRecruitFeatureDescription
        {
            get { return DataCenter.FreeRecruiting.GetRecruitStatus(); }
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            // The watcher callback and DayChanged both recompute the state, so the button follows
            // ad availability and day changes; the call below sets the state at once.
            _adWatcher = new AdWatcher(AdsManager.AdPlacements.HireSpeedup, UpdateSoftInstantHire);

            Use<TickingService>().DayChanged += UpdateSoftInstantHire;

            UpdateSoftInstantHire();
        }

        private void UpdateSoftInstantHire()
        {
            SoftInstantHireState = CalculateSoftInstantHire();
            PropertyChanged(() => SoftInstantHireState);
        }

        public InstantSoftHireState SoftInstantHireState { get; private set; }

        /// <summary>
        /// Order matters: a tutorial or an unavailable feature forces Ads, then an inactive feature
        /// is checked, then a used-up one, and only an active, usable feature gives Vip.
        /// </summary>
        private InstantSoftHireState CalculateSoftInstantHire()
        {
            var state = new InstantSoftHireState();

            if (DataCenter.Tutorial.IsTutorActive || !DataCenter.FreeRecruiting.FeatureAvailable)
            {
                state.Action = InstantSoftHireState.ActionType.Ads;
                // Available is assigned only in this branch; the later branches leave it at the
                // value InstantSoftHireState starts with.
                state.Available = _adWatcher.IsAvailable();
                return state;
            }

            if (!DataCenter.FreeRecruiting.FeatureActive)
            {
                // Feature available but not active: a ready ad wins, otherwise Transition leads to
                // the subscription window.
                state.Action = _adWatcher.IsAvailable()
                    ? InstantSoftHireState.ActionType.Ads
                    : InstantSoftHireState.ActionType.Transition;
                return state;
            }

            if (!DataCenter.FreeRecruiting.CanFeatureBeUsed)
            {
                // Active but with no use left: an ad if one is ready, else None, which disables
                // the button.
                state.Action = _adWatcher.IsAvailable()
                    ? InstantSoftHireState.ActionType.Ads
                    : InstantSoftHireState.ActionType.None;
                return state;
            }

            state.Action = InstantSoftHireState.ActionType.Vip;
            return state;
        }

        public virtual void RegisterSubscriptionPromoClick()
        { }

        public void HireSoftAction(bool resourcesEnough)
        {
            // Transition and None have no hire action and throw here, so callers must check the
            // action first, as the view does for Transition.
            switch (SoftInstantHireState.Action)
            {
                case InstantSoftHireState.ActionType.Ads:
                    HireAd(resourcesEnough);
                    break;
                case InstantSoftHireState.ActionType.Vip:
                    HireVip(resourcesEnough);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private PlayerResources GetTotalPrice(bool isInstant = false)
        {
            // Sums the prices with PlayerResources addition: two grounds costing 100 and 150 bucks
            // give 250, and no eligible grounds give an empty total.
            var totalPrice = new PlayerResources();
            foreach (var price in GetPrices(isInstant))
            {
                totalPrice += price;
            }
            return totalPrice;
        }

        protected override void OnDispose()
        {
            // Mirrors OnContainerSet, so that the day-change handler does not outlive the view
            // model.
            _adWatcher.Dispose();

            Use<TickingService>().DayChanged -= UpdateSoftInstantHire;

            base.OnDispose();
        }

        public bool CreateTooltip(out IViewModel tooltip)
        {
            // Allows at most one tooltip per cooldown. With a last display at 1000 ms and a
            // cooldown of 5000, a tooltip is created only once the current time exceeds 6000. The
            // timestamp is stored as soon as the child view model is created.
            if (DataCenter.FreeRecruiting.FeatureAvailable &&
                CurrentMilliseconds > (LastDisplayTime + DataCenter.FreeRecruiting.PromoTooltipCooldown))
            {
                tooltip = CreateChildViewModel<SubscriptionHireTooltipViewModel>();
                LastDisplayTime = CurrentMilliseconds;
            }
            else
            {
                tooltip = null;
            }

            return tooltip != null;
        }

        private long LastDisplayTime
        {
            get
            {
                // A missing or unparsable stored value leaves 0, so the first check passes
                // whenever the cooldown is below the current time.
                var result = 0L;
                long.TryParse(PlayerPrefs.GetString(LastDisplayTimePrefsKey, string.Empty), out result);

                return result;
            }
            set
            {
                PlayerPrefsExtended.SetString(LastDisplayTimePrefsKey, value.ToString());
            }
        }

        private long CurrentMilliseconds
        {
            // Local wall-clock milliseconds from DateTime.Now, so changing the device clock shifts
            // the cooldown.
            get { return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond; }
        }
    }
}
