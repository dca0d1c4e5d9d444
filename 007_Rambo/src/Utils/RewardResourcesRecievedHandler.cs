/*
 * Splits a granted reward into three parts: resources taken into normal storage, overflow kept in
 * the dock, and overflow lost for lack of dock space. It then shows matching warnings. Create
 * builds the handler and hands it to the caller's ShareContainer. When SetContainer arrives,
 * OnContainerSet looks up the overhead if none was passed and runs CalculateResources. Handle
 * should run after that. It warns about added resources, moves to the dock screen when anything
 * was stored or lost, shows those warnings there, and highlights added resources on the main
 * screen.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;

namespace Rambo.Utils
{
    public class RewardResourcesRecievedHandler : IContainerDependent
    {
        private const float _firstWarningDelay = 0.1f;
        private const float _secondWarningDelay = 1f;
        
        private readonly Dictionary<string, int> _resources;
        private readonly Dictionary<string, int> _addedResources = new Dictionary<string, int>();
        private readonly Dictionary<string, int> _storedResources = new Dictionary<string, int>();
        private readonly Dictionary<string, int> _lostResources = new Dictionary<string, int>();

        /// <summary>
        /// Per-resource amount that did not fit normal storage. It is filled from the player model
        /// when the creator passes null.
        /// </summary>
        private Dictionary<string, int> _overheadResources;

        private IServiceContainer _container;
        private int _messageCounter;

        private RewardResourcesRecievedHandler(Dictionary<string, int> resources,
            Dictionary<string, int> overheadResources)
        {
            _resources = resources;
            _overheadResources = overheadResources;
        }

        void IContainerDependent.SetContainer(IServiceContainer container)
        {
            _container = container;
            OnContainerSet();
        }

        void IContainerDependent.ShareContainer(IContainerDependent to)
        {
            to.SetContainer(_container);
        }

        public void OnContainerSet()
        {
            // Overhead is looked up only when Create did not supply it, and it is derived from the
            // reward amounts.
            if (_overheadResources == null)
                _overheadResources = DataCenter.PlayerModel.GetResourcesOverhead(_resources);

            CalculateResources();
        }

        private IDataCenter DataCenter
        {
            get { return _container.Use<IDataCenter>(); }
        }

        private ITransitionService Transition
        {
            get { return _container.Use<ITransitionService>(); }
        }

        private IGuiManager GuiManager
        {
            get { return _container.Use<IGuiManager>(); }
        }

        private bool HasAddedResources
        {
            get { return _addedResources.Count > 0; }
        }

        private bool HasStoredResources
        {
            get { return _storedResources.Count > 0; }
        }

        private bool HasLostResources
        {
            get { return _lostResources.Count > 0; }
        }

        private IDictionary<string, int> GetDockSpace()
        {
            return DataCenter.PlayerModel.GetDockSpace();
        }

        /// <summary>
        /// Example: amount 100, overhead 30, dock space 20. That gives added 70, then lost 10 and
        /// stored 20, because the overhead exceeds the dock space. Each resource is classified
        /// once, since the reward dictionary has unique keys.
        /// </summary>
        private void CalculateResources()
        {
            var dockSpace = GetDockSpace();
            foreach (var pair in _resources)
            {
                var resource = pair.Key;               
                var amount = pair.Value;

                // Если ресурса нет в списке переполнения ресурсов при сборе - считать что он весь добавлен
                if (!_overheadResources.ContainsKey(resource)
                    || _overheadResources[resource] <= 0)
                {
                    _addedResources.Add(resource, amount);
                    continue;
                }

                // When amount is not above overhead, nothing of this resource counts as added.
                var overhead = _overheadResources[resource];

                // Если есть ресурсы, которые пошли в обычное сохранение - учесть их
                if (amount > overhead)
                    _addedResources.Add(resource, amount - overhead);

                // Если в доке нет такого ресурса или место для него заканчвается - считать что ресурсы пропали
                if (!dockSpace.ContainsKey(resource) || dockSpace[resource] <= 0)
                {
                    _lostResources.Add(resource, overhead);
                    continue;
                }

                var available = dockSpace[resource];

                // Если все ресурсы не поместяться в док - утеря будет частичной
                if (overhead > available)
                {
                    _lostResources.Add(resource, overhead - available);
                    _storedResources.Add(resource, available);
                    continue;
                }

                _storedResources.Add(resource, overhead);
            }
        }

        private void ShowWarning(string message)
        {
            // The first warning waits 0.1 s. Warning n (from 0) after that waits n seconds, so the
            // third warning waits 2 s and warnings appear one after another.
            float delay = _messageCounter == 0 ? _firstWarningDelay : _secondWarningDelay * _messageCounter;

            GuiManager.ShowWarning(message.Localize(), delay);

            _messageCounter += 1;
        }

        private void ShowResourcesStorageMessage()
        {
            if (!HasStoredResources)
                return;

            // Chooses the "partly" text when any part of the reward went to normal storage, not
            // necessarily the same resource.
            var message = HasAddedResources
                ? "reward_partly_stored_dock_warning"
                : "reward_stored_dock_warning";

            ShowWarning(message);
        }

        private void ShowLostResourcesMessage()
        {
            if (!HasLostResources)
                return;

            // Chooses the "partly" text when anything was stored in the dock alongside the loss.
            var message = HasStoredResources
                ? "reward_partly_lost_dock_warning"
                : "reward_lost_dock_warning";

            ShowWarning(message);
        }

        public void Handle()
        {
            // Reset so that each Handle call starts with the short delay.
            _messageCounter = 0;

            if (HasAddedResources)
            {
                ShowWarning("reward_recieved_warning");
            }

            if (HasStoredResources || HasLostResources)
            {
                // Dock warnings are shown in the transition callback, once the dock is reached.
                // They keep counting after the received warning, so their delays follow it.
                Transition.GoToDock(() =>
                {
                    ShowResourcesStorageMessage();
                    ShowLostResourcesMessage();
                });
            }

            // Only resources taken into normal storage are highlighted; dock and lost amounts are
            // left out.
            GuiManager.TryGet<ScreenMain>(z => z.HiglightResources(_addedResources));
        }

        public static RewardResourcesRecievedHandler Create(
            IContainerDependent containerDependet
            , Dictionary<string, int> resources
            , Dictionary<string, int> overheadResources = null)
        {
            var handler = new RewardResourcesRecievedHandler(resources, overheadResources);

            // The handler gets its container only through this call. CalculateResources runs when
            // the container arrives in SetContainer.
            containerDependet.ShareContainer(handler);

            return handler;
        }
    }
}
