/*
 * Tracks whether one hero, identified by a nullable id, passes every check in a list of
 * availability checkers that a subclass supplies, and reports changes through a single event.
 * Checkers are built in OnContainerSet, because CreateChecker shares the container with each new
 * checker. They receive the current hero id at that point and again on each later SetHero call.
 * Checker events are forwarded only while watching is on: it starts from OnObserversAppeared, or
 * from OnContainerSet when subscribers already exist, and stops from OnObserversDisappeared or
 * Dispose. The first failing checker also supplies the parameters for a disabled hero card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public abstract class HeroAvailabilityWatcher : ContainerDependent, IDisposable, IActionObserver
    {
        public event Action HeroAvailabilityChanged
        {
            add { _heroAvailabilityChanged.Subscribe(value); }
            remove { _heroAvailabilityChanged.Unsubscribe(value); }
        }

        private bool HasSubscribers => _heroAvailabilityChanged.HasSubscribers;
        
        protected int? HeroId
        {
            get;
            private set;
        }

        /// <summary>
        /// An empty checker list yields true, since All over no elements is true.
        /// </summary>
        public bool IsHeroAvailable => _checkers.All(checker => checker.IsAvailable);
        public DisabledHeroCardParams DisabledHeroCardParams => GetDisabledHeroCardParams();
        
        private IList<HeroAvailabilityChecker> _checkers;
        private ObservableAction _heroAvailabilityChanged;
        
        
        protected HeroAvailabilityWatcher()
        {
            // The watcher passes itself as the IActionObserver, so the ObservableAction can call
            // back OnObserversAppeared and OnObserversDisappeared.
            _heroAvailabilityChanged = new ObservableAction(this);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // SetHero may have stored a HeroId before the container arrived, and that id is pushed
            // into the fresh checkers here.
            _checkers = CreateCheckers();
            foreach (var checker in _checkers)
                checker.SetHeroId(HeroId);
            
            // Subscribers added before this point found no checkers to attach to, so watching
            // starts now.
            if (HasSubscribers)
                StartWatching();
        }

        public void OnObserversAppeared()
        {
            StartWatching();
        }

        public void OnObserversDisappeared()
        {
            StopWatching();
        }

        private void StartWatching()
        {
            if (_checkers == null)
                return;
            
            foreach (var checker in _checkers)
                checker.HeroAvailabilityChanged += OnHeroAvailabilityChanged;
        }

        private void StopWatching()
        {
            if (_checkers == null)
                return;
            
            foreach (var checker in _checkers)
                checker.HeroAvailabilityChanged -= OnHeroAvailabilityChanged;
        }
        
        private void OnHeroAvailabilityChanged()
        {
            _heroAvailabilityChanged.Invoke();
        }

        public void SetHero(int? heroId)
        {
            HeroId = heroId;
            if (_checkers == null)
                return;
            
            foreach (var checker in _checkers)
                checker.SetHeroId(heroId);
        }

        private DisabledHeroCardParams GetDisabledHeroCardParams()
        {
            if (!HeroId.HasValue)
                return DisabledHeroCardParams.CreateCommonParams(null);
            
            // Checkers are asked in list order, so the order from CreateCheckers decides which
            // reason the card shows when several checkers fail.
            var checker = _checkers.FirstOrDefault(_ => !_.IsAvailable);
            return checker != null ? checker.DisabledHeroCardParams : DisabledHeroCardParams.CreateCommonParams(null);
        }

        protected abstract IList<HeroAvailabilityChecker> CreateCheckers();


        protected T CreateChecker<T>() 
            where T : HeroAvailabilityChecker, new()
        {
            var result = new T();
            Container.ShareContainer(result);
            return result;
        }

        public void Dispose()
        {
            _heroAvailabilityChanged.Dispose();
            StopWatching();
            ClearCheckers();
            _heroAvailabilityChanged = null;
        }

        private void ClearCheckers()
        {
            foreach (var checker in _checkers)
            {
                checker.Dispose();
            }
            _checkers.Clear();
        }
    }
}
