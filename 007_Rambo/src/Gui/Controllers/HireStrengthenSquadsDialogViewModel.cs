/*
 * View model for a dialog that hires troops to strengthen the player's squads, working from the
 * player squads troop buffer. OnContainerSet fetches that buffer. CreateRecruitGroups then walks
 * it, skips squads whose training ground cannot strengthen the unit, and sums recruit counts per
 * unit icon. GetPrices asks the data center for one combined cost of the whole buffer. Each hire
 * variant wraps the choice in a command, shares the container with it and raises
 * HireCommandSelected for a listener to act on.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Rambo.Models;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers
{
    public class HireStrengthenSquadsDialogViewModel : StrengthenSquadsDialogViewModelBase
    {
        [NotNull] private TroopBuffer _troopBuffer;

        public HireStrengthenSquadsDialogViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public event System.Action<HireStrengthenSquadsDialogViewModel, PlayerSquadsHireCommand> HireCommandSelected;
        public event System.Action SubscriptionWindowOpened;

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // _troopBuffer is only filled here, so CreateRecruitGroups and GetPrices must not run
            // before OnContainerSet.
            _troopBuffer = Use<ITroopBufferProvider>().PlayerSquadsBuffer;
        }

        protected override Dictionary<string, int> CreateRecruitGroups()
        {
            var recruitGroups = new Dictionary<string, int>();

            foreach (var squadBuffer in _troopBuffer)
            {
                var trainingGround = GetTrainingGround(squadBuffer.SquadId);
                var unitDefId = squadBuffer.UnitDefId;

                if (!trainingGround.CanStrengthenSquad(unitDefId))
                    continue;

                var unitIconName = GetUnitIconName(unitDefId);
                var amount = GetHireAmount(trainingGround, unitDefId);

                // Grouping is by icon name, not unit id: two squads whose units share an icon and
                // need 3 and 5 recruits appear as one entry of 8.
                if (!recruitGroups.ContainsKey(unitIconName))
                {
                    recruitGroups.Add(unitIconName, amount);
                }
                else
                {
                    recruitGroups[unitIconName] += amount;
                }
            }

            return recruitGroups;
        }

        private string GetUnitIconName(string unitDefId)
        {
            var data = DataCenter.ResearchModel.GetUnitLevel(unitDefId);
            var provider = new UnitDefInfoProvider(unitDefId, data, Logic);

            return provider.Icon;
        }

        private int GetHireAmount(TrainingGroundModel trainingGround, string unitDefId)
        {
            return trainingGround.CalculateUnitRecruitCount(unitDefId);
        }

        private TrainingGroundModel GetTrainingGround(int id)
        {
            return DataCenter.MapModel.GetMapItem<TrainingGroundModel>(id);
        }

        protected override IEnumerable<PlayerResources> GetPrices(bool isInstant)
        {
            // Yields a single price computed over the whole buffer's dictionary, not one price per
            // recruit group.
            yield return PlayerResources.Create(DataCenter.Queries.CalculateSquadsTroopRecruitCost(
                _troopBuffer.ToDictionary(null), isInstant));
        }

        public override void Hire(bool resourcesEnough)
        {
            // The command receives the negation of resourcesEnough, so passing true here hands
            // false to the command.
            OnHireCommandSelected(new DefaultPlayerSquadsHireCommand(!resourcesEnough));
        }
		
        protected override void HireAd(bool resourcesEnough)
        {
            OnHireCommandSelected(new AdPlayerSquadsHireCommand(!resourcesEnough));
        }

        protected override void HireVip(bool resourcesEnough)
        {
            OnHireCommandSelected(new VipPlayerSquadsHireCommand(!resourcesEnough));
        }

        public override void HireInstant()
        {
            OnHireCommandSelected(new InstantPlayerSquadsHireCommand());
        }

        private void OnHireCommandSelected(PlayerSquadsHireCommand hireCommand)
        {
            // The command gets the container before listeners are notified, so a handler can use
            // it straight away.
            ShareContainer(hireCommand);
            HireCommandSelected?.Invoke(this, hireCommand);
        }

        public override void RegisterSubscriptionPromoClick()
        {
            SubscriptionWindowOpened?.Invoke();
        }
    }
}
