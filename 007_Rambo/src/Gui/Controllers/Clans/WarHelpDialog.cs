/*
 * Builds a help page from entries by copying a subtitle prefab and a hint prefab into a container
 * under a title. For each entry it interleaves subtitles and hints by index, subtitles stripped of
 * their outer tag. A second Init first removes earlier rows, keeping both prefabs.
 */
using Elravan.Locale;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// The help of a war (or an NPC chain event): a title, then each entry's sections, a subtitle
    /// followed by its hint.
    /// </summary>
    [Resource("Gui/ClanWar/WarHelpDialog")]
    internal class WarHelpDialog : GuiController
    {
        [SerializeField] private Text _title;
        [SerializeField] private Transform _container;
        [SerializeField] private Text _subtitlePrefab;
        [SerializeField] private Text _hintPrefab;

        public void Init(WarHelpEntry[] entries, LocalizedString title)
        {
            _title.text = title;
            _container.RemoveAllChildren(go => go != _subtitlePrefab.gameObject && go != _hintPrefab.gameObject);

            foreach (var entry in entries)
            {
                // Runs to the longer of the two lists, so spare items of either still appear.
                // Example: two subtitles and three hints give subtitle, hint, subtitle, hint,
                // hint.
                for (var i = 0; i < entry.Subtitles.Count || i < entry.Hints.Length; i++)
                {
                    if (i < entry.Subtitles.Count)
                        AddText(_subtitlePrefab, StripTags(entry.Subtitles[i].Value));
                    if (i < entry.Hints.Length)
                        AddText(_hintPrefab, entry.Hints[i]);
                }
            }
        }

        private void AddText(Text prefab, string text)
        {
            var item = prefab.gameObject.InstantiateInParent<Text>(_container, false);
            item.text = text;
            // The prefabs are expected to be inactive templates, so each copy is switched on.
            item.gameObject.SetActive(true);
        }

        /// <summary>
        /// "&lt;h1&gt;Title&lt;/h1&gt;" gives "Title".
        /// </summary>
        private static string StripTags(string subtitle)
        {
            // With no '>' the start is 0, and with no '<' the end is -1, so plain text like
            // "Plain" comes back unchanged.
            var start = subtitle.IndexOf('>') + 1;
            var end = subtitle.LastIndexOf('<');
            return end > start ? subtitle.Substring(start, end - start) : subtitle;
        }
    }
}
