/*
 * View model for hiring troops for one clan war attack slot. Initialize must run first, because it
 * stores the attack index and loads that slot's troop buffer. The cost query and Hire both
 * serialize that buffer with the simplified converter. Hire sends the clan war troop command and
 * sets IsHireFinished in its completion callback, so a caller can poll that flag, and
 * OnContainerSet clears it again.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Controllers.PlacingHeroScenarios;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.HireScenarios
{
    public class ClanWarTroopHireScenarioViewModel : HireScenarioViewModel
    {
        public ClanWarTroopHireScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }
        private int UsedAttacksCount
        {
            get { return DataCenter.ClanManager.GetUsedAttacks(Logic.Data.self.userId); }
        }
        public int AttackIndex { get; private set; }
        public bool IsAttackUsed
        {
            get
            {
                // Attacks are used in index order, so any index below the used count is already
                // spent: with 2 attacks used, indices 0 and 1 report true and index 2 reports
                // false.
                return AttackIndex < UsedAttacksCount;
            }
        }
        public PlayerResources HireCost
        {
            get 
            { 
                // Recomputed on every read from the current buffer, so the cost follows any edit
                // to the troop selection.
                var serialized = Logic.Queries.CalculateClanWarTroopRecruit(AttackIndex, SerializeTroopBuffer());
                return PlayerResources.Create(serialized);
            }
        }
        public PlayerResources PlayerResources
        {
            get { return DataCenter.PlayerModel.Resources; }
        }
        public bool IsHireFinished { get; private set; }
        private Dictionary<string, Dictionary<string, string>> SerializeTroopBuffer()
        {
            return TroopBuffer.ToDictionary(new SimplifiedTroopBufferConverter());
        }
        protected override PlacingHeroScenarioViewModelBase CreatePlacingHeroScenarioViewModel(int heroId)
        {
            var viewModel = CreateChildViewModel<ClanWarTroopPlacingHeroScenarioViewModel>();
            viewModel.Init(AttackIndex, heroId, DataCenter.HeroesModel.GetHeroAction(heroId));
            return viewModel;
        }
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            IsHireFinished = false;
        }
        public void Initialize(int attackIndex)
        {
            AttackIndex = attackIndex;
            SetTroopBuffer(Use<ITroopBufferProvider>().GetClanWarBuffer(attackIndex));
        }
        public PlayerResources GetResourcesCostFunc(PlayerResources res)
        {
            return DataCenter.PlayerModel.GetResourcesCost(res);
        }
        public void Hire(bool spendReal)
        {
            var buffer = SerializeTroopBuffer();
            Logic.Commands.SetClanWarTroop(AttackIndex, spendReal, buffer, () => { IsHireFinished = true; });
        }
    }
}
