/*
 * Fills the text fields under a map item's menu. Setup sets every field in one pass and ends in
 * SetStats, which builds the stats text and then rebuilds the effect list, so calling SetStats
 * alone also replaces the effects. A text is shown only when it is non-empty.
 */
using System.Collections.Generic;
using System.Text;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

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

        [SerializeField] private Text _name;
        [SerializeField] private Text _level;
        [SerializeField] private GameObject _fusion;
        [SerializeField] private Text _fusionCount;
        [SerializeField] private Text _bonuses;
        [SerializeField] private Text _caption;
        [SerializeField] private Text _stats;
        [SerializeField] private Transform _effectsContainer;
        [SerializeField] private GameObject _effectPrefab;

        /// <summary>
        /// A null or empty value hides its label.
        /// </summary>
        public void Setup(string itemName, string level, int? fusionCount, List<string> bonusTexts, string caption,
            Dictionary<StatKey, float> stats, List<EffectData> effects)
        {
            SetLabel(_name, itemName);
            SetLabel(_level, level);

            // The mark shows only for a positive count, while the number is written for any count,
            // zero included.
            _fusion.SetActive(fusionCount.HasValue && fusionCount.Value > 0);
            _fusionCount.text = fusionCount.HasValue ? fusionCount.Value.ToString() : null;

            // Bonuses go one per line; an empty list joins to an empty string and hides the label.
            SetLabel(_bonuses, bonusTexts != null ? string.Join("\n", bonusTexts.ToArray()) : null);
            SetLabel(_caption, caption);

            SetStats(stats, effects);
        }

        /// <summary>
        /// Each stat shows with its bonus: "Health 1200 +150".
        /// </summary>
        public void SetStats(Dictionary<StatKey, float> stats, List<EffectData> effects)
        {
            string text = null;
            // Null stats hide the label; stats without Health or Damage give an empty string and
            // hide it too.
            if (stats != null)
            {
                var builder = new StringBuilder();
                // Health always comes before damage, whatever order the map holds.
                AppendStat(builder, stats, "health", StatKey.Health, StatKey.HealthBonus);
                AppendStat(builder, stats, "damage", StatKey.Damage, StatKey.DamageBonus);
                text = builder.ToString();
            }

            SetLabel(_stats, text);
            SetEffects(effects);
        }

        public void SetEffects(List<EffectData> effects)
        {
            // The list is rebuilt on each call, so a null list leaves it empty.
            _effectsContainer.RemoveAllChildren();
            if (effects == null)
            {
                return;
            }

            foreach (var effect in effects)
            {
                var item = _effectPrefab.InstantiateInParent(_effectsContainer, false);
                // Each copy is switched on explicitly, so it shows even when the template object
                // is inactive.
                item.SetActive(true);
                item.GetComponentInChildren<Image>().SetLoadableSprite(effect.Icon);
                // The LocalizedString is converted to its string here.
                item.GetComponentInChildren<Text>().text = effect.Text;
            }
        }

        private static void AppendStat(StringBuilder builder, Dictionary<StatKey, float> stats, string captionKey,
            StatKey key, StatKey bonusKey)
        {
            float value;
            if (!stats.TryGetValue(key, out value))
            {
                // Without the base value, its bonus is skipped too.
                return;
            }

            if (builder.Length > 0)
            {
                builder.Append('\n');
            }

            // The caption key is localized; for example Health 1199.6 with HealthBonus 150.4 gives
            // the caption followed by 1200 +150.
            builder.Append((string)captionKey.Localize()).Append(' ').Append(Mathf.RoundToInt(value));

            float bonus;
            // A missing, zero or negative bonus adds nothing.
            if (stats.TryGetValue(bonusKey, out bonus) && bonus > 0)
            {
                builder.Append(" +").Append(Mathf.RoundToInt(bonus));
            }
        }

        private static void SetLabel(Text label, string text)
        {
            label.gameObject.SetActive(!string.IsNullOrEmpty(text));
            label.text = text;
        }
    }
}
