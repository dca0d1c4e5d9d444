/*
 * Exposes piggy bank state from DataCenter.PiggyBankModel: visibility, a fullness fraction, a
 * filled flag that picks the icon, and a highlight flag. OnContainerSet hooks Refresh to player
 * level changes and to piggy bank resource and activated-features events. Refresh copies
 * Model.Fullness and raises each property derived from it.
 */
using System.Linq.Expressions;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.Indicators
{
    public class PiggyBankIndicatorViewModel : PrimaryLocationOnlyIconViewModel
    {
        public PiggyBankIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Read through DataCenter on each access rather than cached.
        /// </summary>
        private PiggyBankModel Model { get { return DataCenter.PiggyBankModel; } }

        public override bool CanRefreshBindings { get { return false; } }
        public override int Weight { get { return WeightConstants.PIGGY_BANK; } }
        public override string IconName { get { return IsFilled ? Icons.FilledSafe : Icons.DefaultSafe; } }
        /// <summary>
        /// Hidden when the bank is unavailable or empty, in addition to the base location check.
        /// </summary>
        public override bool Visible { get { return base.Visible && Model.IsAvailable && !Model.IsEmpty; } }
        public float Fullness { get; private set; }
        /// <summary>
        /// E.g. 0.99 is not filled, while 1.0 or more is filled.
        /// </summary>
        public bool IsFilled { get { return Fullness >= 1f; } }
        /// <summary>
        /// Highlighted only when the bank can be opened and is not locked.
        /// </summary>
        public bool IsHighlighted { get { return Model.CanOpenPiggyBank && !Model.IsLocked; } }
        
        /// <summary>
        /// Adapts handlers that pass an argument to the parameterless Refresh and ignores the
        /// argument.
        /// </summary>
        private void Refresh<T>(T parameters)
        {
            Refresh();
        }
        
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            DataCenter.PlayerModel.LevelChanged += Refresh;
            Use<IEventDispatcher>().Subscribe<PiggyBankResourceChanged>(this, Refresh);
            Use<IEventDispatcher>().Subscribe<ActivatedFeaturesChanged>(this, Refresh);
        }

        protected override void OnDispose()
        {
            DataCenter.PlayerModel.LevelChanged -= Refresh;
            base.OnDispose();
        }

        public void Refresh()
        {
            PropertyChanged(() => Visible);
            // Fullness is stored before IsFilled and IconName are raised, because both are
            // computed from it.
            ChangeProperty(() => Fullness, Model.Fullness);
            PropertyChanged(() => IsFilled);
            PropertyChanged(() => IconName);
            PropertyChanged(() => IsHighlighted);
        }

        private static class Icons
        {
            public const string DefaultSafe = "defaultSafe";
            public const string FilledSafe = "filledSafe";
        }
    }
}
