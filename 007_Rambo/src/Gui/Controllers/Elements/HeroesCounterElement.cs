/*
 * Extends RewardElement for hero counter badges: Init sets the background sprite, then passes the
 * icon, value, scale, formatter and tooltip to the base Init with false.
 */
using UnityEngine.UI;
using System;
using Rambo.Locales;

namespace Rambo.Gui.Controllers.Elements
{
    internal class HeroesCounterElement : Rambo.Gui.Controllers.Elements.RewardElement
    {
        [UnityEngine.SerializeField] private Image _background;

        public void Init(UnityEngine.Sprite background, UnityEngine.Sprite icon, int value, float scale, Func<long, string> formatter, LocaleString tooltip)
        {
            _background.sprite = background;
            Init(icon, value, scale, formatter, tooltip, false);
        }
    }
}
