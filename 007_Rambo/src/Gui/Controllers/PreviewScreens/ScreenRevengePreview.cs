
/*
 * Revenge preview screen. It sets its back button to go home and hands the attack button press to
 * its view model's TryAttack.
 */
namespace Rambo.Gui.Controllers.PreviewScreens
{
    [Resource("Gui/Preview/ScreenPreview")]
    public class ScreenRevengePreview : ScreenPreview<ScreenRevengePreviewViewModel>
    {
        #region Methods

        protected override void Start()
        {
	        base.Start();

            _homeButton.Init(BackButtonType.Home);
        }

        protected override void StartAttack()
        {
            ViewModel.TryAttack();
        }

        #endregion
    }
}
