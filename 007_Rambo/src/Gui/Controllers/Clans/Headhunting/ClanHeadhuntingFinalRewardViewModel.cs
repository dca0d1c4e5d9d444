/*
 * Drives the final headhunting reward dialog: it picks a localized status message and spinner flag
 * from the headhunting model and supplies child view models for the reward options. UpdateState
 * runs when the container is set and again on event period or result changes, pushing both values
 * through ChangeProperty. RewardViewModels is lazy, creating and initializing a fresh child per
 * reward id each time it is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    public class ClanHeadhuntingFinalRewardViewModel : ViewModelBase
    {
        /// <summary>
        /// Number of reward options the dialog expects; a different count in the definitions is
        /// logged, and at most this many are shown.
        /// </summary>
        private const int RewardExpectedCount = 3;

        #region Init

        public ClanHeadhuntingFinalRewardViewModel(IViewModelFactory factory)
            : base(factory)
        {            
        }
#endregion

        #region Inner definition

        private static class LocaleKey
        {
            public const string DefaultState = "clan_headhunting_final_reward_default_state";
            public const string CalculatingState = "clan_headhunting_final_reward_calculating_state";
            public const string RewardAvailableState = "clan_headhunting_final_reward_available_state";
            public const string RewardNotAvailableState = "clan_headhunting_final_reward_not_available_state";
        }

#endregion

#region Properties

        private HeadhuntingModel Model => Use<IDataCenter>().HeadhuntingModel;
        /// <summary>
        /// Calculating means the event is no longer active for the current clan while the model can
        /// already compute a result.
        /// </summary>
        private bool IsCalculating => !Model.IsActive(Use<ISharedLogic>().Clan) && Model.CanCalculateResult();
        private bool IsFinalResultAvailable => Model.IsFinalResultAvailable();
        private bool IsFinalRewardAvailable => Model.IsFinalRewardAvailable();

        /// <summary>
        /// The result place is zero-based; adding 1 gives the displayed place, so place 0 shows as
        /// 1.
        /// </summary>
        private int Place => Model.FinalResult.place + 1;

        public IEnumerable<ClanHeadhuntingFinalRewardItemViewModel> RewardViewModels
        {
            get
            {
                var rewardsDef = Use<ISharedLogic>().Defs.headhunting.rewards;
                // A mismatch is only logged; with fewer rewards all are shown, with more only the
                // first three in the dictionary's enumeration order.
                if (rewardsDef.Count != RewardExpectedCount)
                {
                    Tracer.LogError("Headhunting rewards count is not correct.");
                }
                
                var rewardIds = rewardsDef.Keys.Take(RewardExpectedCount);

                // Deferred: the lambda runs on every enumeration, so each pass creates and
                // initializes new child view models.
                return rewardIds.Select(rewardId =>
                {
                    var model = CreateChildViewModel<ClanHeadhuntingFinalRewardItemViewModel>();
                    model.Initialize(rewardId);
                    return model;
                });
            }
        }

        public string StateMessage { get; private set; }
        public bool ShowStateSpinner { get; private set; }

#endregion

#region Util
        
        private void UpdateState(string stateText, bool showSpinner)
        {
            ChangeProperty(() => StateMessage, stateText);
            ChangeProperty(() => ShowStateSpinner, showSpinner);
        }
        
        /// <summary>
        /// An available final result wins and shows the place with the available or not-available
        /// text; otherwise a calculable, inactive event shows the calculating text with the
        /// spinner; otherwise the default text with no spinner.
        /// </summary>
        private void UpdateState()
        {
            var message = LocaleKey.DefaultState.Localize();
            var showSpinner = false;
            if (IsFinalResultAvailable)
            {
                var key = IsFinalRewardAvailable ? LocaleKey.RewardAvailableState : LocaleKey.RewardNotAvailableState;
                message = key.Localize(Place);
            }
            else if (IsCalculating)
            {
                message = LocaleKey.CalculatingState.Localize();
                showSpinner = true;
            }
            
            UpdateState(message, showSpinner);
        }
#endregion

#region Model Callbacks

        private void OnEventPeriodChanged()
        {
            UpdateState();
        }

        private void OnResultChanged(ClanHeadhuntingResult result)
        {
            UpdateState();
        }

#endregion

#region Override

        protected override void OnDispose()
        {
            base.OnDispose();
            
            Model.EventPeriodChanged -= OnEventPeriodChanged;
            Model.ResultChanged -= OnResultChanged;
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            
            Model.EventPeriodChanged += OnEventPeriodChanged;
            Model.ResultChanged += OnResultChanged;

            // Sets the initial state at once, because the subscribed events only report later
            // changes.
            UpdateState();
        }
#endregion
    }
}
