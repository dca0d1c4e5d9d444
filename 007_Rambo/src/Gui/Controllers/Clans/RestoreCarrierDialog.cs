/*
 * Dialog where clan members pool bucks toward the clan carrier and create it once the pool covers
 * the price. Init reads the price from definitions, subscribes to clan resource, clan change and
 * clan map events, and previews the clan base prefab. Contributions are clamped to the remaining
 * amount and sent through the resource spend flow. Every clan resource change recomputes the
 * remainder, and at zero the contribute controls give way to the purchase controls. The appearance
 * of a clan map, or a change of clan, closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using Elravan.Common;
using Elravan.Log;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.clanData;
using lanvetor;
using Rambo.SharedLogic;
using Elravan.SharedLogic;

namespace Rambo.Gui.Controllers.Clans
{
    [Resource("Gui/Clans/RestoreCarrierDialog")]
    public class RestoreCarrierDialog : GuiController
    {
        [SerializeField]
        private PrefabPreview _prefabPreview;

        [SerializeField]
        private Button _contributeButton;

        [SerializeField]
        private Button _purchaseButton;

        [SerializeField]
        private Text _price;

        [SerializeField]
        private Image _priceIcon;

        [SerializeField]
        private Text _remain;

        [SerializeField]
        private Image _remainIcon;

        [SerializeField]
        private CustomInputField _inputField;

        [SerializeField]
        private Text _contributeHint;

        [SerializeField]
        private Text _purchaseHint;

        [SerializeField]
        private SpritesMap _spritesMap;

        /// <summary>
        /// Full carrier creation cost. Only its bucks entry is displayed and used for the
        /// remainder, but purchase checks the whole set.
        /// </summary>
        private PlayerResources _carrierPrice;

        public void Init()
        {
            _carrierPrice = PlayerResources.Create(_logic.Defs.clan.carrierCreationCost);

            _price.text = Formatter.SplitNumber(_carrierPrice["bucks"]);

            Sprite bucksSprite = _spritesMap.GetSprite("bucks");

            _priceIcon.sprite = _remainIcon.sprite = bucksSprite;

            // These subscriptions are removed in OnDispose. The resource one is also removed once
            // the remainder reaches zero.
            _logic.Clan.resources.ItemChanged += OnResourceChanged;
            _logic.ClanChanged += OnClanChanged;

            UpdateRemain();

            // The contribute button starts desaturated until a positive amount is entered.
            GuiEffect.Desaturate(_contributeButton.gameObject, this, false);

            // Takes the prefab id of the first clan base cell in the global map definitions. If
            // there is none, the result is null and an error is logged below.
            string prefabId = _logic.Defs.globalMap.cells.Values.Where(cell => cell.IsClanBase()).Select(cell => cell.prefabId).FirstOrDefault();

            _inputField.SetAllowedChars("[^0-9]");
            // Removing the handler before adding it keeps a repeated Init from subscribing twice.
            _inputField.Changed -= OnContributionChanged;
            _inputField.Changed += OnContributionChanged;

            // Listens for the carrier map only while the clan has none yet.
            if (_logic.Clan.map == null)
            {
                _logic.Clan.mapChanged += OnCarrierCreated;
            }

            if (!string.IsNullOrEmpty(prefabId))
            {
                _prefabPreview.SetPrefab(prefabId);
            }
            else
            {
                Tracer.LogError("Carrier preview prefab is not defined", TagType.GUI);
            }
        }

        public void OnContributeClicked()
        {
            int result = 0;

            // Empty or non-numeric text parses to 0 and, like any non-positive amount, only
            // refocuses the input.
            Int32.TryParse(_inputField.Text, out result);

            if (result <= 0)
            {
                _inputField.SetFocus();

                return;
            }

            int remain = GetRemainPrice();

            // Clamps the donation to what is still needed. For example, 500 typed with 300
            // remaining donates 300.
            if (result > remain)
            {
                result = remain;
            }

            _inputField.Text = "0";

            Dictionary<string, int> donate = new Dictionary<string, int> { { "bucks", result } };

            // The spend tool checks the donation against the player's own resources. Its first
            // callback donates, passing the negation of enough and UpdateRemain as the callback.
            // Its second callback closes any open instance of this dialog.
            ResourceSpendTool.Process(PlayerResources.Create(donate), _guiManager, _dataCenter.PlayerModel.GetResourcesCost,
                _dataCenter.PlayerModel.Resources, (enough, builders) =>
                {
                    _dataCenter.ClanManager.DonateResources(donate, !enough, UpdateRemain);
                },
                () =>
                {
                    _guiManager.TryGet<RestoreCarrierDialog>(d => d.Close());
                });
        }

        private void OnContributionChanged(string value)
        {
            int result = 0;

            Int32.TryParse(value, out result);

            // Non-positive or unparsable input is rewritten to 0, and the button is desaturated
            // again.
            if (result <= 0)
            {
                _inputField.Text = "0";

                GuiEffect.Desaturate(_contributeButton.gameObject, this, false);

                return;
            }

            int remain = GetRemainPrice();

            // Values above the remainder are replaced by it. For example, 900 typed with 250
            // remaining shows 250. The button's effect is then reset.
            _inputField.Text = result > remain ? remain.ToString() : result.ToString();

            GuiEffect.Reset(_contributeButton.gameObject, this);
        }

        public void OnBuyCarrierClicked()
        {
            PlayerResources owned = PlayerResources.Create(_logic.Clan.resources);

            if (!owned.IsEnough(_carrierPrice))
            {
                _guiManager.ShowAlert("create_carrier_not_enough_resources".Localize());

                return;
            }

            // Disabling the button blocks repeated creation requests. Only UpdateRemain re-enables
            // it.
            _purchaseButton.interactable = false;

            _dataCenter.ClanManager.CreateCarrier();
        }

        private int GetRemainPrice()
        {
            // Price minus clan resources in bucks, floored at zero. For example, a price of 10000
            // with 7500 held gives 2500, and holding 12000 gives 0.
            return Math.Max(0, (_carrierPrice - PlayerResources.Create(_logic.Clan != null ? _logic.Clan.resources : null))["bucks"]);
        }

        private void UpdateRemain()
        {
            // Skips the refresh when Unity reports the game object as destroyed.
            if (gameObject == null)
            {
                return;
            }

            int remain = GetRemainPrice();

            _remain.text = Formatter.SplitNumber(remain);

            // Once nothing remains, the input, button and hint switch to their purchase
            // counterparts, and resource changes are no longer watched.
            if (remain <= 0)
            {
                _inputField.gameObject.SetActive(false);
                _contributeButton.gameObject.SetActive(false);
                _purchaseButton.gameObject.SetActive(true);
                _purchaseButton.interactable = true;
                _contributeHint.gameObject.SetActive(false);
                _purchaseHint.gameObject.SetActive(true);

                _logic.Clan.resources.ItemChanged -= OnResourceChanged;
            }
        }

        private void OnResourceChanged(string res, int? value)
        {
            UpdateRemain();
        }

        private void OnCarrierCreated(MapData map)
        {
            // Unsubscribes first so this runs once, then closes and goes to the clan's carrier,
            // showing the built alert when that completes.
            _logic.Clan.mapChanged -= OnCarrierCreated;

            Close();

            GameStateManager.GoToOurCarrier(() => _guiManager.ShowAlert("clan_carrier_built".Localize()));
        }

        private void OnClanChanged(ClanData a)
        {
            // Any change of clan closes the dialog after removing this one-shot handler.
            _logic.ClanChanged -= OnClanChanged;

            Close();
        }

        protected override void OnDialogShowedStateChanged()
        {
            base.OnDialogShowedStateChanged();

            // The prefab preview is visible only while the dialog is shown.
            _prefabPreview.SetVisible(IsDialogShowed);
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            // Clan-scoped handlers are detached only while a clan exists, since they hang off its
            // objects.
            if (_logic.Clan != null)
            {
                _logic.Clan.mapChanged -= OnCarrierCreated;
                _logic.Clan.resources.ItemChanged -= OnResourceChanged;
            }

            _logic.ClanChanged -= OnClanChanged;
        }
    }
}
