/*
 * Shows one fuse material with its icon and available over required count, coloured and marked
 * when there is too little. Init copies the counts from the entry and subscribes to the help
 * tooltip's creation. When the tooltip opens with not-available content, the element hands itself
 * and that content to the owner's callback so the owner can fill it. OnDestroy removes the
 * subscription and the callback.
 */
using System;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A material the fuse of a hero asks for: its icon and "available/required", marked short
    /// when there is not enough. Its help tooltip says where to get more; the fuse tab fills it in
    /// when it opens.
    /// </summary>
    public class BoostHeroDialogFuseElement : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _count;
        [SerializeField] private Color _enoughColor = Color.white;
        [SerializeField] private Color _notEnoughColor = Color.red;
        [SerializeField] private GameObject _notEnoughMark;
        [SerializeField] private ButtonHelpTooltip _tooltip;

        private Action<BoostHeroDialogFuseElement, BoostHeroNotAvailableTooltip> _onSelect;

        public string DefId { get; private set; }

        public int AvailableCount { get; private set; }

        public int RequairedCount { get; private set; }

        public bool IsEnough
        {
            // Example: 3 available and 5 required is not enough, so the count is red and the mark
            // shows.
            get { return AvailableCount >= RequairedCount; }
        }

        public void Init(ConsumableEntry entry, Action<BoostHeroDialogFuseElement, BoostHeroNotAvailableTooltip> onSelect)
        {
            DefId = entry.DefId;
            AvailableCount = entry.AvailableCount;
            RequairedCount = entry.RequairedCount;
            _onSelect = onSelect;

            _icon.SetLoadableSprite(entry.IconId);
            _count.text = AvailableCount + "/" + RequairedCount;
            _count.color = IsEnough ? _enoughColor : _notEnoughColor;
            // The mark and the tooltip are optional in the prefab, hence the null checks.
            if (_notEnoughMark != null)
                _notEnoughMark.SetActive(!IsEnough);

            if (_tooltip != null)
            {
                // Removing before adding keeps a single subscription when Init runs again.
                _tooltip.OnTooltipCreated -= OnTooltipCreated;
                _tooltip.OnTooltipCreated += OnTooltipCreated;
            }
        }

        private void OnTooltipCreated(HelpTooltipContentBase content)
        {
            var tooltip = content as BoostHeroNotAvailableTooltip;
            // Other content types are ignored; only the not-available tooltip is passed to the
            // owner.
            if (tooltip != null && _onSelect != null)
                _onSelect(this, tooltip);
        }

        private void OnDestroy()
        {
            // Detaches so the tooltip no longer calls into a destroyed element.
            if (_tooltip != null)
                _tooltip.OnTooltipCreated -= OnTooltipCreated;
            _onSelect = null;
        }
    }
}
