/*
 * Show step for an NPC chain that, when enumerated, opens the units dialog for the chain event
 * only if the chain model allows changing squads for it, and yields no steps. SetContainer must be
 * called before enumeration, since both the check and the dialog are resolved from the container.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Gui;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;

namespace Rambo.Scenarios.ScenarioSteps {

    public class ShowNpcChainHeroScenarioStep : ShowHeroScenarioStep, IContainerDependent {

        private IServiceContainer _container;
        private string _npcChainEventId;

        public ShowNpcChainHeroScenarioStep(string npcChainEventId) {
            _npcChainEventId = npcChainEventId;
        }

        private bool CanShowSquadsDialog {
            get { return _container.Use<IDataCenter>().NpcChainsModel.CanChangeSquads(_npcChainEventId); }
        }

        protected override IEnumerator<IScenarioStep> ShowHero() {
            if (CanShowSquadsDialog) {
                ShowSquadDialog();
            }

            yield break;
        }

        /// <summary>
        /// TryGetOrCreate opens the dialog in DialogAddFront mode, and Init then binds its view
        /// model to this chain event.
        /// </summary>
        private void ShowSquadDialog() {
            _container.Use<IGuiManager>().TryGetOrCreate<NpcChainUnitsDialog>(DisplayMode.DialogAddFront).ViewModel
                .Init(_npcChainEventId);
        }

        #region IContainerDependent implementation

        public void SetContainer(IServiceContainer container) {
            _container = container;
            OnContainerSet();
        }

        public void OnContainerSet() {
        }

        public void ShareContainer(IContainerDependent to) {
            to.SetContainer(_container);
        }

        #endregion
    }
}
