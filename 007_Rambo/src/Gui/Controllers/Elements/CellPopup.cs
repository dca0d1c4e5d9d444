/*
 * Popup for a locked cell. Init shows the bucks price from the given cost, makes the popup visible
 * and stores the callback that OnClicked runs; with a null callback, clicks do nothing.
 */
using Elravan.Locale;
using Rambo.Models;
using Rambo.Common;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ButtonEntry = Rambo.Gui.Controllers.Elements.GlobalItemPopupBase.ButtonEntry;
using System;

namespace Rambo.Gui.Controllers.Elements {
    public class CellPopup : GlobalItemPopupBase {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private Button _openButton;

        [SerializeField]
        private Text _openButtonLabel;

        [SerializeField]
        private Text _openPriceLabel;

        [SerializeField]
        private Text _description;

        private System.Action _clickCallback;

        public void Init(PlayerResources cost, System.Action clickCallback) {
            _clickCallback = clickCallback;
            // Only the "bucks" entry of the cost is shown, formatted by Formatter.SplitNumber;
            // other resources in the cost are not displayed.
            _openPriceLabel.text = Formatter.SplitNumber(cost["bucks"]);
            gameObject.SetActive(true);
        }

        public void OnClicked() {
            if (_clickCallback != null) {
                _clickCallback();
            }
        }
    }
}
