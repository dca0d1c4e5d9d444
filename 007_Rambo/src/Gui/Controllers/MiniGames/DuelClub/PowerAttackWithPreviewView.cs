/*
 * Power attack panel view bound to PowerAttackWithPreviewViewModel, reusing PowerAttackViewBase.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/PowerAttackWithPreviewView")]
    public class PowerAttackWithPreviewView : PowerAttackViewBase<PowerAttackWithPreviewViewModel>
    {
    }
}
