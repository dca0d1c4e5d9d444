/*
 * Shows a resource's name, rate, capacity and safe amount. Callers pass -1 as rateBase or saved to
 * hide that row; the breakdown row appears only when rateOther is above 0. For right-to-left
 * locales, Awake swaps label and value order once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class ResourceTooltip : Tooltip
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _rateLabel;
        [SerializeField] private Text _rateField;
        [SerializeField] private Text _rateBaseSublabel;
        [SerializeField] private Text _rateBaseSubfield;
        [SerializeField] private Text _rateOtherSublabel;
        [SerializeField] private Text _rateOtherSubfield;
        [SerializeField] private Text _capacityLabel;
        [SerializeField] private Text _capacityField;
        [SerializeField] private Text _safeLabel;
        [SerializeField] private Text _safeField;
        [SerializeField] private GameObject _subrateObject;


        public void Init(string resource, int rateBase, int rateOther, long current, long capacity, int saved)
        {
            _title.text = resource.Localize();
            
            // The whole row is hidden through the label's parent when rateBase is -1, as the clan
            // initializer passes.
            var hasRate = rateBase != -1;
            _rateLabel.transform.parent.gameObject.SetActive(hasRate);
            if (hasRate)
            {
                _rateLabel.text = "resource_tooltip_rate".Localize();
                // Example: base 100 and other 25 show 125 here, with 100 and 25 in the breakdown.
                _rateField.text = Formatter.ClipThousands(rateBase + rateOther);
            }

            var hasSubrate = (rateOther > 0);
            _subrateObject.SetActive(hasSubrate);
            if (hasSubrate)
            {
                _rateBaseSublabel.text = "resource_tooltip_rate_base".Localize();
                _rateBaseSubfield.text = Formatter.ClipThousands(rateBase);
                // "bucks" gets the villages label; every other resource gets the generic one.
                _rateOtherSublabel.text = (resource == "bucks" ? "resource_tooltip_rate_villages" : "resource_tooltip_rate_other").Localize();
                _rateOtherSubfield.text = Formatter.ClipThousands(rateOther);
            }

            _capacityLabel.text = "resource_tooltip_capacity".Localize();
            _capacityField.text = Formatter.ClipThousands(capacity);

            var hasSaved = (saved != -1);
            _safeLabel.transform.parent.gameObject.SetActive(hasSaved);
            if (hasSaved)
            {
                _safeLabel.text = "resource_tooltip_safe".Localize();
                // The safe value never exceeds the current amount. Example: current 300 and saved
                // 500 show 300.
                _safeField.text = Formatter.ClipThousands(Math.Min(current, saved));
            }

            Show();
        }


        /// <summary>
        /// Runs once, so row order is fixed for right-to-left locales before any Init.
        /// </summary>
        private void Awake()
        {
            if (!Locale.Current.RTL)
            {
                return;
            }

            RtlRevert(_rateLabel, _rateField);
            RtlRevert(_capacityLabel, _capacityField);
            RtlRevert(_rateBaseSublabel, _rateBaseSubfield);
            RtlRevert(_rateOtherSublabel, _rateOtherSubfield);
            RtlRevert(_safeLabel, _safeField);
        }

        private void RtlRevert(Text label, Text value)
        {
            // Making the value the first sibling puts it on the left in a horizontal layout, with
            // labels right-aligned.
            value.transform.SetAsFirstSibling();
            value.alignment = TextAnchor.MiddleLeft;
            label.alignment = TextAnchor.MiddleRight;
        }
    }
}
