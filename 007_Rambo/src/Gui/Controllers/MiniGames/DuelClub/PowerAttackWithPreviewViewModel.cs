/*
 * Power attack panel whose entry list starts with a preview entry ahead of the power attacks,
 * though the default selection still lands on the first power attack. It uses the button_green
 * sprite.
 */
using UnityEngine;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class PowerAttackWithPreviewViewModel : PowerAttackViewModelBase
    {
        public PowerAttackWithPreviewViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        protected override bool IsPreviewRequired
        {
            get { return true; }
        }

        protected override string ButtonSpriteName
        {
            get { return "button_green"; }
        }

        protected override Color? DescriptionValueColor
        {
            get { return Converter.HexToColor(0xFFE382); }
        }
    }
}
