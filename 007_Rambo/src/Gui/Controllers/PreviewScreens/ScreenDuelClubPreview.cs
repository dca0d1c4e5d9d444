/*
 * Shows a duel club preview screen on top of the shared preview screen by turning view model
 * values into child views and visibility changes. PrepareBindings links each view model property
 * to a private property here, and that property's setter does the work, so data flows from the
 * view model into the GUI. Modifier views are kept in a list so that each update can close them
 * all before building new ones. When the state changes, a dialog opens, and closing that dialog
 * triggers the home button.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using UnityEngine;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using Rambo.Services.ModelServices.Events;
using Localization = Elravan.Locale.LocalizedStringExtensions;
using Elravan.Locale;
using Random = UnityEngine.Random;

namespace Rambo.Gui.Controllers.PreviewScreens
{
  
  
    public abstract class ScreenDuelClubPreview<TViewModel> : ScreenPreview<TViewModel>
        where TViewModel : class, IScreenDuelClubPreviewViewModel
    {
        [SerializeField]
        private LayoutGroupsGrid _modifiersContainer;
        [SerializeField]
        private Transform _powerAttackParent;
        [SerializeField]
        private Transform _duelEnergyParent;
        [SerializeField]
        private GameObject _prohibitedUnitsLabel;


        private PowerAttackView _powerAttackView;
        private EnergyView _energyView;

        /// <summary>
        /// Modifier views on screen now; DisposeModifierViews closes and clears them before each
        /// rebuild.
        /// </summary>
        private List<PreviewModifierView> _views = new List<PreviewModifierView>();

        protected ScreenDuelClubPreview()
        {
        }

        /// <summary>
        /// The getters of these bound properties return fixed defaults; the screen acts only in the
        /// setters, which the bindings call with view model values.
        /// </summary>
        private BackButtonType BackType
        {
            get => default(BackButtonType);
            set => _homeButton.Init(value);
        }

        private PowerAttackViewModel PowerAttackViewModel
        {
            get => null;
            set
            {
                // Any earlier power attack view is closed first, so a new value replaces it
                // instead of adding a second; a null value only closes it.
                if (_powerAttackView != null)
                {
                    _powerAttackView.Close();
                }

                if (value != null)
                {
                    _powerAttackView = GuiManager.ShowComponent<PowerAttackView>(_powerAttackParent, value);
                }
            }
        }

        private List<DecoratedModifierViewModel> ModifierModels
        {
            get => null;
            set
            {
                DisposeModifierViews();
                CreateModifierViews(value);
            }
        }

        private void CreateModifierViews(List<DecoratedModifierViewModel> models)
        {
            // A null list and an empty list both hide the whole modifier grid instead of showing
            // an empty one.
            if (models != null && models.Count > 0)
            {
                _modifiersContainer.gameObject.SetActive(true);
                for (int i = 0; i < models.Count; i++)
                {
                    DecoratedModifierViewModel model = models[i];
                    // Each view is created under this screen's transform, then passed to the grid
                    // through AddElement, then given its model.
                    PreviewModifierView view = GuiManager.ShowComponent<PreviewModifierView>(transform, model);
                    _modifiersContainer.AddElement(view.gameObject);
                    view.SetModifierViewModel(model);

                    _views.Add(view);
                }
            }
            else
            {
                _modifiersContainer.gameObject.SetActive(false);
            }
        }


        private void DisposeModifierViews()
        {
            foreach (PreviewModifierView view in _views) view.Close();
            _views.Clear();
        }

        private EnergyViewModel EnergyViewModel
        {
            get => null;
            set
            {
                // Same replace-then-show order as the power attack view, with the energy view
                // shown in its Preview variant.
                if (_energyView != null)
                {
                    _energyView.Close();
                }

                if (value != null)
                {
                    _energyView = GuiManager.ShowComponent<EnergyView>(_duelEnergyParent, value, EnergyViewType.Preview);
                }
            }
        }

        private bool HasProhibitedUnits
        {
            get => false;
            // Combines the new flag with the view model's current UnitsVisible; SetUnitsVisibility
            // combines the other way round, so whichever binding fires last, both header objects
            // reflect both values.
            set => SetUnitsHeaderVisibility(ViewModel.UnitsVisible, value);
        }

        private bool UnitsVisible
        {
            get => false;
            set => SetUnitsVisibility(value);
        }

        private bool StateChanged
        {
            get => false;
            set
            {
                // Only true opens the dialog; false does nothing.
                if (value)
                {
                    ShowStateChangedWindow();
                }
            }
        }

        protected override void Start()
        {
            base.Start();
            
            // Every duel club preview hides the base preview's rewards block and attack button.
            _rewardsContainer.SetActive(false);
            _attackButton.gameObject.SetActive(false);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(
                () => BackType,
                vm => vm.BackType);
            this.Bind(
                () => ModifierModels,
                vm => vm.ModifierModels);
            this.Bind(
                () => PowerAttackViewModel,
                vm => vm.PowerAttackViewModel);
            this.Bind(
                () => EnergyViewModel,
                vm => vm.EnergyViewModel);
            this.Bind(
                () => HasProhibitedUnits,
                vm => vm.HasProhibitedUnits);
            this.Bind(
                () => UnitsVisible,
                vm => vm.UnitsVisible);
            this.Bind(
                () => StateChanged,
                vm => vm.StateChanged);
        }

        protected override void DrawUnits(List<SquadElementParams> parameters)
        {
            base.DrawUnits(parameters);
            // After the base draws the units, this reapplies the view model's units visibility,
            // which also refreshes the header and the prohibited label.
            UnitsVisible = ViewModel.UnitsVisible;
        }

        private void SetUnitsVisibility(bool isVisible)
        {
            _unitsContainer.gameObject.SetActive(isVisible);
            SetUnitsHeaderVisibility(isVisible, ViewModel.HasProhibitedUnits);
        }

        private void SetUnitsHeaderVisibility(bool unitsVisible, bool hasProhibitedUnits)
        {
            // The header and the prohibited label are never shown together. With units visible, no
            // prohibited units shows the header and prohibited units show the label. With units
            // hidden, both stay hidden.
            _unitsHeader.gameObject.SetActive(unitsVisible && !hasProhibitedUnits);
            _prohibitedUnitsLabel.gameObject.SetActive(unitsVisible && hasProhibitedUnits);
        }

        private void ShowStateChangedWindow()
        {
            SimpleDialog dialog = GuiManager.ShowDialog<SimpleDialog>(true, false);
            dialog.InitOkDialog(ViewModel.StateChangedWindowTitle, ViewModel.StateChangedWindowText, ViewModel.StateChangedWindowOkText, false);
            // Closing the dialog calls OnStateChangedWindowClosed, which runs the home button's
            // click handler.
            dialog.OnCloseCallback += OnStateChangedWindowClosed;
        }

        private void OnStateChangedWindowClosed()
        {
            _homeButton.OnClick();
        }
    }
}
