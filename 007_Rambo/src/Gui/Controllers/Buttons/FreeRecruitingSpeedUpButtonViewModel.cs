/*
 * Button model for the free recruiting speed-up that a subscription provides. Its text,
 * availability, active state and subscription id are read live from the data centre and the game
 * logic.
 */
using JetBrains.Annotations;
using Rambo.SharedLogic;
using Elravan.Locale;
using evtedor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Buttons {
  public class FreeRecruitingSpeedUpButtonViewModel : SubscriptionFeatureButtonViewModel {
    const string vipButtonSpeedupTextKey = "free_recruitment_vip_button";
    public FreeRecruitingSpeedUpButtonViewModel(IViewModelFactory factory) : base(factory) { }

    /// <summary>
    /// The text is localized on each read, with no caching.
    /// </summary>
    public override LocalizedString ButtonText => vipButtonSpeedupTextKey.Localize();
    public override bool CanFeatureBeUsed => DataCenter.FreeRecruiting.CanFeatureBeUsed;

    /// <summary>
    /// CanFeatureBeUsed is computed and not stored, so callers must raise its change by hand when
    /// availability may have changed.
    /// </summary>
    public void UpdateFeatureAvailability() {
      PropertyChanged(() => CanFeatureBeUsed);
    }

    /// <summary>
    /// Checked against the current time on each read.
    /// </summary>
    public override bool IsFeatureActive => Logic.Queries.CheckFreeRecruitmentSpeedupActive(Logic.TimeProvider.GetTime());

    public override string SubscriptionId => Logic.Queries.GetSubscriptionWithFeature(ReservedDefId.FreeRecruiting);
    public override void UseFeature() {
      Logic.Commands.SpeedUpTrainingForFree();
    }
  }
}
