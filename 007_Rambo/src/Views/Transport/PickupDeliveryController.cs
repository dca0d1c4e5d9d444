/*
 * Decides which pickup vehicles appear on the player's own location and when. Each tributed
 * resource that has reached the minimum tribute amount gets one vehicle, and a single daily-bonus
 * vehicle is added while a free chest or a daily gift is available. TryRunTransport and free-chest
 * change events both go through TryRunTransportInternal. It either spawns vehicles at once or,
 * while the map reports a tribute delay, schedules one map tick that spawns them later without the
 * instant flag. The pending tick is kept in _tickEvent and is disposed on reschedule, on
 * completion and in CleanUp.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Services.ModelServices.Events;
using Rambo.Views;
using Elravan.Common;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;

namespace Rambo.Views.Transport
{
    internal class PickupDeliveryController : TransportDeliveyController,
        IEventSubscriber
    {
        public const string REGULAR_PICKUP_PATH = "RegularPickup";
        private const string DAILY_PICKUP_PATH = "GiftMachinе";
        private ITickEvent _tickEvent;

        public PickupDeliveryController(EffectsController effectsController) : base(effectsController)
        {
        }

        public override void TryRunTransport()
        {
            TryRunTransportInternal(instant: true);
        }

        private void TryRunTransportInternal(bool instant)
        {
            // Resources with a positive sale-pickup amount get a vehicle before the delay check,
            // so they appear even while regular tribute is still delayed.
            if (Logic.Data.self.resourceSalePickupRes != null)
            {
                foreach (var resourceType in Logic.Data.self.resourceSalePickupRes.Keys.Where(resourceType => Logic.Data.self.resourceSalePickupRes[resourceType] > 0))
                {
                    AddResourcePickup(resourceType, false, PickupDeliveryController.REGULAR_PICKUP_PATH);  
                }
            }

            long delay = DataCenter.GlobalMapModel.GetTributeDelay();
            if (delay > 0)
            {
                // Disposing the earlier tick before scheduling a new one keeps at most one pending
                // callback, so repeated free-chest events do not stack spawns.
                _tickEvent?.Dispose();
                _tickEvent = Logic.MapTicks.AddIn(delay, OnTickComplete);
                // The daily bonus vehicle is offered right away, even though tribute vehicles wait
                // for the tick.
                TryAddDailyBonusPickup(false);
            }
            else
            {
                RunTransport(instant);
            }
        }

        void OnTickComplete()
        {
            // The tick is released and the field cleared before spawning, so CleanUp will not
            // dispose it a second time.
            _tickEvent.Dispose();
            _tickEvent = null;
            RunTransport(instantly: false);
        }

        public void RunTransport(bool instantly)
        {
            // Outside the player's own location the method returns early, and nothing is added,
            // not even the daily bonus.
            if (!GameStateTools.IsOurLocation(GameStateManager.GameState))
            {
                return;
            }

            // Flattening keeps the sorted order, and Distinct drops a resource listed in more than
            // one group.
            var sortedTribute = GetSortedTribute().SelectMany(l => l)
                .Distinct();

            List<string> collect = new List<string>();
            foreach (string res in sortedTribute)
            {
                var tribute = GetTributeData(res);
                // Overflow counts toward the threshold. For example, tribute 5 plus overfill 3
                // gives 8, which is skipped when minTributeAmount is 10.
                if (tribute.overfill + tribute.tribute >= Logic.Defs.commonVariables.minTributeAmount)
                {
                    collect.Add(res);
                }
            }

            if (collect.Any())
            {
                // When every registered vehicle is already collected, or there are none, the old
                // ones are cleared so the new set starts from slot zero. Otherwise new vehicles
                // line up behind uncollected ones.
                if (IsAllTransportCollected)
                {
                    ClearAllTransport();
                }

                foreach (string res in collect)
                {
                    AddResourcePickup(res, instantly, REGULAR_PICKUP_PATH);
                }
            }
            TryAddDailyBonusPickup(instantly);
        }

        private bool IsFreeChestAvailable()
        {
            return DataCenter.FreeChestModel.IsChestAvailable;
        }
        
        private bool IsDailyGiftCollectAvailable()
        {
            return Logic.Queries.IsDailyGiftCollectAvailable();
        }

        private void TryAddDailyBonusPickup(bool instantly)
        {
            if(IsFreeChestAvailable() || IsDailyGiftCollectAvailable())
            {
                AddDailyBonusPickup(instantly);   
            }
        }
        

        protected virtual lanvetor.rambo.gameData.TributeData GetTributeData(string resourceType)
        {
            var time = Logic.TimeProvider.GetTime();
            // "bucks" reads zone tribute and any other type reads mine tribute.
            // PickupViewModel.CanCollect uses the same split, so both must stay in step.
            return resourceType == "bucks"
                ? Logic.Queries.GetZoneTribute(time)
                : Logic.Queries.GetMinesTribute(resourceType, time);
        }

        protected virtual void AddResourcePickup(string resType, bool instantly, string prefabName)
        {
            // Skips a resource that already has a live view model, including one whose view is
            // still loading, because view models are registered before their view exists.
            if (IsTransportViewModelExists(m => !m.IsDisposed
                                                && m.ContainsResource(resType)))
            {
                return;
            }

            var viewModel = CreateViewModel<PickupViewModel>();
            viewModel.Init(resType);

            AddTransport<PickupView>(instantly, prefabName, viewModel);
        }

        private void AddDailyBonusPickup(bool instantly)
        {
            // At most one daily-bonus vehicle is kept. A disposed one still blocks a new one until
            // its view closes and removes it from the list.
            if (IsTransportViewModelExists(m => m is DailyPickupViewModel))
            {
                return;
            }

            var viewModel = CreateViewModel<DailyPickupViewModel>();

            AddTransport<DailyPickupView>(instantly, DAILY_PICKUP_PATH, viewModel);
        }

        protected override TransportPath GetPath()
        {
            return DataCenter.LocationView.GetTransportPath<PickupsPath>();
        }

        protected virtual IEnumerable<IEnumerable<string>> GetSortedTribute()
        {
            // Each resource is wrapped in a one-element group, and groups are ordered by their
            // first element using the PlayerResources comparer. Overrides can return
            // multi-resource groups that RunTransport flattens.
            var tribute = DataCenter.GlobalMapModel.GetTributeResources().Select(res => new[] { res });
            return tribute.OrderBy(Enumerable.First, Comparers.PlayerResources);
        }

        public override void CleanUp()
        {
            // The base call clears all views and view models before the pending tick is dropped.
            base.CleanUp();
            if (_tickEvent != null)
            {
                _tickEvent.Dispose();
                _tickEvent = null;
            }
        }

        private void OnFreeChestChanged(FreeChestChanged parameters)
        {
            TryRunTransportInternal(instant: false);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // The subscription waits for the container because Use resolves the event dispatcher
            // through it.
            Use<IEventDispatcher>().Subscribe<FreeChestChanged>(this, OnFreeChestChanged);
        }
    }
}
