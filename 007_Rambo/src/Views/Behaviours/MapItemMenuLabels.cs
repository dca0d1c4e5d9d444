using Elravan.Locale;
using UnityEngine;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// The labels under a map item's menu: its name and level, the battle stats and the effects
    /// laid on it.
    /// </summary>
    public class MapItemMenuLabels : MonoBehaviour
    {
        /// <summary>
        /// The battle stats shown for an item, each with the bonus on top of it.
        /// </summary>
        public enum StatKey
        {
            Health,
            HealthBonus,
            Damage,
            DamageBonus
        }

        /// <summary>
        /// An effect on the item: its icon and its text.
        /// </summary>
        public class EffectData
        {
            public string Icon { get; set; }
            public LocalizedString Text { get; set; }
        }
    }
}
