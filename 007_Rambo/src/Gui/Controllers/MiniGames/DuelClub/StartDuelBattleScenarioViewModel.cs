/*
 * Gated action for starting a duel battle, costing the model's total attack cost for the chosen
 * power attack. Once energy suffices, it invokes the callback supplied by its creator.
 */
using System;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class StartDuelBattleScenarioViewModel : EnergyScenarioViewModel
    {
        /// <summary>
        /// Defaults to 0 until SetPowerAttackId changes it.
        /// </summary>
        private int _attackPowerId;

        private Action _callback;

        public StartDuelBattleScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public override int RequiredAmount
        {
            get
            {
                return Model.GetTotalAttackCost(_attackPowerId);
            }
        }

        public void SetPowerAttackId(int attackPowerId)
        {
            // Same id means no notification, so setting 0 before any other id raises nothing.
            if (_attackPowerId == attackPowerId)
            {
                return;
            }

            _attackPowerId = attackPowerId;
            PropertyChanged(() => RequiredAmount);
        }

        public void SetCallback(Action callback)
        {
            if (callback == null)
            {
                // Rejecting null here keeps OnEnergyIsEnough from invoking a null delegate.
                throw new ArgumentNullException("callback");
            }

            _callback = callback;
        }

        public override void OnEnergyIsEnough()
        {
            _callback();
        }

        protected override void OnDispose()
        {
            // Dropping the callback releases whatever it captured once the view model is disposed.
            _callback = null;
            base.OnDispose();
        }
    }
}
