/*
 * Power attack panel without a preview entry. Its list holds power attacks only, it uses the
 * button_blue sprite, and it colours description values from the given hex value.
 */
using UnityEngine;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class PowerAttackViewModel : PowerAttackViewModelBase
    {
        public PowerAttackViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        protected override bool IsPreviewRequired
        {
            get { return false; }
        }

        protected override string ButtonSpriteName
        {
            get { return "button_blue"; }
        }

        protected override Color? DescriptionValueColor
        {
            get { return Converter.HexToColor(0xFFE400); }
        }
    }
}
