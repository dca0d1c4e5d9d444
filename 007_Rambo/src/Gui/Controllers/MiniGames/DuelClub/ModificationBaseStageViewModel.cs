/*
 * Holds the base-modification stage title and the four child view models the stage view binds to.
 * All four are created once in OnInitialized through CreateMiniGameViewModel, so they are null
 * before initialization and keep the same instances afterwards. They are assigned through private
 * setters, and no property change is raised for them here.
 */
using Elravan.Locale;
using evtedor.modules.duelClub;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class ModificationBaseStageViewModel : DuelClubViewModel, IMiniGameContentViewModel
    {
        public ModificationBaseStageViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public LocalizedString Title
        {
            get
            {
                return "duel_club_base_modification_title".Localize();
            }
        }

        public EnergyViewModel EnergyViewModel { get; private set; }
        public ActivatedModifiersViewModel ActivatedModifiersViewModel { get; private set; }
        public CurrentModifiersViewModel CurrentModifiersViewModel { get; private set; }
        public PowerAttackWithPreviewViewModel PowerAttackViewModel { get; private set; }

        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Children are created only after base initialization, so the creation helper runs on
            // a fully set-up parent.
            EnergyViewModel = CreateEnergyViewModel();
            ActivatedModifiersViewModel = CreateActivatedModifiersViewModel();
            CurrentModifiersViewModel = CreateCurrentModifiersViewModel();
            PowerAttackViewModel = CreatePowerAttackViewModel();
        }

        private EnergyViewModel CreateEnergyViewModel()
        {
            return CreateMiniGameViewModel<EnergyViewModel>();
        }

        private ActivatedModifiersViewModel CreateActivatedModifiersViewModel()
        {
            return CreateMiniGameViewModel<ActivatedModifiersViewModel>();
        }

        private CurrentModifiersViewModel CreateCurrentModifiersViewModel()
        {
            return CreateMiniGameViewModel<CurrentModifiersViewModel>();
        }

        private PowerAttackWithPreviewViewModel CreatePowerAttackViewModel()
        {
            return CreateMiniGameViewModel<PowerAttackWithPreviewViewModel>();
        }
    }
}
