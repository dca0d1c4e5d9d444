/*
 * Power attack panel view bound to PowerAttackViewModel; all its behaviour comes from
 * PowerAttackViewBase.
 */
using Rambo.Gui.Controllers.Buttons;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/PowerAttackView")]
    public class PowerAttackView : PowerAttackViewBase<PowerAttackViewModel>
    {
    }
}
