/*
 * Previews a clan war target. The units container also serves as the place to pick troops, with
 * add-squad placeholder buttons filling the empty slots. Bound view model values show or hide the
 * units and the attack button, grey out the attack button, and show labels for no attacks left or
 * attack unavailable. Pressing attack either attacks or, when attacking is unavailable, opens the
 * clan war troop dialog. The same dialog also opens from every drawn squad and from every
 * empty-slot button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ViewServices;
using System.Linq.Expressions;
using Rambo.GlobalMap;
using Rambo.Models;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    [Resource("Gui/Preview/ScreenPreview")]
    public class ScreenClanPreview : ScreenPreview<ScreenClanPreviewViewModel>
    {
        [SerializeField] private Button _addSquadButton;

        [SerializeField] private GameObject _attackPriceObject;

        [SerializeField] private GameObject _attackUnavailableText;
        [SerializeField] private Text _noAttacksLeftLabel;


        /// <summary>
        /// Placeholder buttons made for empty slots, kept so that the next EmptySquadSlots value
        /// can destroy them first.
        /// </summary>
        private List<GameObject> _emptyButtons = new List<GameObject>();

        protected override void Start()
        {
            base.Start();
            _unitsHeader.gameObject.SetActive(false);
            _attackPriceObject.SetActive(false);
        }

        #region Callbacks
        protected override void StartAttack()
        {
            // When attacking is unavailable, the player is sent to pick troops instead.
            if (ViewModel.AttackAvailable)
                ViewModel.TryAttack();
            else
                ShowClanWarUnitsDialog();
        }

        #endregion ~Callbacks

        #region Properties

        private BackButtonType BackType { get { throw new NotSupportedException(); } set { _homeButton.Init(value); } }

        private bool UnitsAndAttackVisible
        {
            get { throw new NotSupportedException(); }
            set
            {
                _unitsContainer.gameObject.SetActive(value);
                _attackButton.gameObject.SetActive(value);
            }
        }

        private bool AttackAvailable
        {
            get { throw new NotSupportedException(); }
            set
            {
                // Availability only changes how the button looks: it stays shown, and either Reset
                // or GrayEffect is applied to it.
                if (value)
                    GuiEffect.Reset(_attackButton.gameObject, this);
                else
                    GuiEffect.GrayEffect(_attackButton.gameObject, this);
            }
        }

        private bool NoAttacksLeft
        {
            get { throw new NotSupportedException(); }
            set
            {
                _noAttacksLeftLabel.gameObject.SetActive(value);
            }
        }

        private bool AttackUnavailableWarning { get { throw new NotSupportedException(); } set { _attackUnavailableText.SetActive(value); } }
        #endregion Properties

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => BackType, vm => vm.BackType);
            Bind(() => EmptySquadSlots, vm => vm.EmptySquadSlots);
            Bind(() => UnitsAndAttackVisible, vm => vm.UnitsAndAttackVisible);
            Bind(() => AttackAvailable, vm => vm.AttackAvailable);
            Bind(() => NoAttacksLeft, vm => vm.NoAttacksLeft);
            Bind(() => AttackUnavailableWarning, vm => vm.AttackUnavailableWarning);
        }

        private int EmptySquadSlots
        {
            get { throw new NotSupportedException(); }
            set
            {
                // Earlier placeholders are destroyed before new ones are made, so their number
                // matches the last value; zero or a negative value leaves none.
                _emptyButtons.ForEach(Destroy);
                _emptyButtons.Clear();

                for (int i = 0; i < value; i++)
                {
                    // Each placeholder is a copy of the add-squad button placed in the units
                    // container.
                    var button = _addSquadButton.gameObject.InstantiateInParent<SpecialButton>(_unitsContainer, false);
                    button.onClick.AddListener(ShowClanWarUnitsDialog);
                    _emptyButtons.Add(button.gameObject);
                }
            }
        }

        protected override void DrawUnits(List<SquadElementParams> parameters)
        {
            base.DrawUnits(parameters);

            // After the base drawing, every squad element in the container is made clickable and
            // opens the troop dialog.
            var squads = _unitsContainer.GetComponentsInChildren<PreviewSquadElement>();
            foreach (var squad in squads)
            {
                var buton = squad.GetComponent<Button>();
                // Elements without a Button component still get the click handler below.
                if (buton != null)
                    buton.interactable = true;

                squad.Clicked += ShowClanWarUnitsDialog;
            }
        }

        private void ShowClanWarUnitsDialog()
        {
            var dialog = GuiManager.ShowDialog<ClanWarTroopDialog>();
            // The dialog's view model is initialised right after the dialog is shown.
            dialog.ViewModel.Initialize();
        }
    }
}
