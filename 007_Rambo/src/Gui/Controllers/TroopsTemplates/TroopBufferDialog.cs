/*
 * Shows a dialog with one child view per squad buffer view model, copies view-model properties
 * onto UI widgets and sends button clicks back to the view model. PrepareBindings links
 * everything: list changes add, remove or reorder child views in _squadBufferViews, and each
 * property setter writes its value to a widget. To pick a hero or units, the dialog saves its
 * view-model State and then closes itself. When the other screen finishes, a new dialog is opened
 * through the subclass's ReopenDialog and its State is restored. The choice is then applied to the
 * squad at the same index. Subclasses provide reopening, the unit picker and the hire scenario.
 */
using System;
using System.Linq.Expressions;
using Elravan.Locale;
using System.Collections.Generic;
using Rambo.Gui.Controllers.Buttons;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Services.ViewServices;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public abstract class TroopBufferDialog<T> : GuiView<T> where T : TroopBufferDialogViewModel
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private ButtonHelpTooltip _helpButton;

        [SerializeField]
        private Text _titleText;

        [SerializeField]
        private Text _bodyText;

        [SerializeField]
        private Transform _squadBufferViewsParent;

        [SerializeField]
        private Tooltips.TooltipButton _loadTemplateTooltipButton;

        [SerializeField]
        private Button _loadTemplateButton;

        [SerializeField]
        private Text _loadTemplateButtonText;

        [SerializeField]
        protected ResourceButtonView _hireButton;

        /// <summary>
        /// Runs parallel to vm.SquadBufferViewModels, so the indexes passed to the list callbacks
        /// address this list directly.
        /// </summary>
        private List<SquadBufferView> _squadBufferViews = new List<SquadBufferView>();

        /// <summary>
        /// Like the properties below it, this is only a binding target: the getter returns default,
        /// and the setter pushes each new value onto a widget, so reading it never gives the
        /// current state.
        /// </summary>
        private LocalizedString HelpText
        {
            get => default(LocalizedString);
            set => _helpButton.SetText(value);
        }

        private LocalizedString TitleText
        {
            get => default(LocalizedString);
            set => _titleText.text = value;
        }

        private LocalizedString BodyText
        {
            get => default(LocalizedString);
            set => _bodyText.text = value;
        }

        /// <summary>
        /// True hides the load-template button; false shows it.
        /// </summary>
        private bool IsReadOnly
        {
            get => default(bool);
            set => _loadTemplateButton.gameObject.SetActive(!value);
        }

        private bool CanLoadTemplate
        {
            get => default(bool);
            set => OnCanLoadTemplateChanged(value);
        }

        private LocalizedString LoadTemplateButtonText
        {
            get => default(LocalizedString);
            set => _loadTemplateButtonText.text = value;
        }

        private LocalizedString HireButtonText
        {
            get => default(LocalizedString);
            set => _hireButton.ViewModel.SetText(value);
        }

        private Models.PlayerResources HireCost
        {
            get => default(Models.PlayerResources);
            set => _hireButton.ViewModel.SetResources(value);
        }

        private bool CanHire
        {
            get => default(bool);
            set => OnCanHireChanged(value);
        }

        /// <summary>
        /// Setting a value shows an alert, except when the value is null.
        /// </summary>
        private LocalizedString AlertText
        {
            get => default(LocalizedString);
            set => ShowAlert(value);
        }

        /// <summary>
        /// Each new value is passed to the subclass's StartHireScenario.
        /// </summary>
        private HireScenarios.HireScenarioViewModel HireScenarioViewModel
        {
            get => default(HireScenarios.HireScenarioViewModel);
            set => StartHireScenario(value);
        }

        /// <summary>
        /// The delegates for the load button and the tooltip are bound to the ViewModel instance
        /// present at this moment, so ViewModel must already be assigned here.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            _closeButton.onClick.AddListener(Close);
            _loadTemplateButton.onClick.AddListener(ViewModel.OnLoadTemplateClicked);
            _loadTemplateTooltipButton.Setup<Tooltips.TroopSlotSelector>(ViewModel.GetSelectorLoadViewModel);
            _hireButton.ViewModel.ButtonClicked += OnHireButtonClicked;
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            // Add, remove and sort notifications on the list keep the child views in step with the
            // view models.
            BindList(vm => vm.SquadBufferViewModels, OnSquadBufferViewModelAdded, OnSquadBufferViewModelRemoved, OnSquadBufferViewModelsSorted);

            Bind(() => HelpText, vm => vm.HelpText);
            Bind(() => TitleText, vm => vm.TitleText);
            Bind(() => IsReadOnly, vm => vm.IsReadOnly);
            Bind(() => CanLoadTemplate, vm => vm.CanLoadTemplate);

            Bind(() => BodyText, vm => vm.BodyText);
            Bind(() => LoadTemplateButtonText, vm => vm.LoadTemplateButtonText);

            Bind(() => HireButtonText, vm => vm.HireButtonText);
            Bind(() => HireCost, vm => vm.HireCost);
            Bind(() => CanHire, vm => vm.CanHire);

            Bind(() => AlertText, vm => vm.AlertText);
            Bind(() => HireScenarioViewModel, vm => vm.HireScenarioViewModel);
        }

        /// <summary>
        /// Inserts the new child view at the same index as its view model, then reapplies sibling
        /// indexes so the on-screen order follows the list.
        /// </summary>
        private void OnSquadBufferViewModelAdded(int index, SquadBufferViewModel viewModel)
        {
            var squadBufferView = GuiManager.ShowComponent<SquadBufferView>(_squadBufferViewsParent, viewModel);
            squadBufferView.SelectHeroClicked += OnSelectHeroClicked;
            squadBufferView.SelectUnitsClicked += OnSelectUnitsClicked;

            _squadBufferViews.Insert(index, squadBufferView);
            SetSiblingIndexes(_squadBufferViews);
        }

        /// <summary>
        /// State, the GUI manager and the index are captured before Close, because the callbacks
        /// run later against a new dialog. For example, a click on the view at index 2 means the
        /// reopened dialog's view at index 2 receives SetHero. This relies on the restored state
        /// rebuilding the list in the same order.
        /// </summary>
        private void OnSelectHeroClicked(SquadBufferView bufferView)
        {
            var state = ViewModel.State;
            var guiManager = GuiManager;
            var index = _squadBufferViews.IndexOf(bufferView);

            var wasHeroSelected = false;
            int? selectedHero = null;
            
            var screen = GuiManager.ShowScreen<ScreenHeroSelect>();
            screen.Init(ViewModel.CreateSelectHeroActionData(bufferView.ViewModel.HeroId), true, null, true,
                ViewModel.CreateHeroSelectDisabler(bufferView.ViewModel.HeroId), null);
            // The HeroPart and Consumable tabs are locked while this screen is open.
            screen.LockTabs(new List<HeroSelectType> { HeroSelectType.HeroPart, HeroSelectType.Consumable });
            // A pick records the hero and closes the screen, which fires CloseHandler. If the
            // screen is closed without a pick, wasHeroSelected stays false and the reopened dialog
            // keeps its restored hero.
            screen.HeroSelect += heroId =>
            {
                wasHeroSelected = true;
                selectedHero = heroId;
                screen.Close();
            };
            screen.CloseHandler += view =>
            {
                var dialog = ReopenDialog(guiManager, state);

                if (wasHeroSelected)
                {
                    dialog._squadBufferViews[index].ViewModel.SetHero(selectedHero);
                }

                // Runs after every close of the hero screen, whether or not a hero was picked.
                OnSelectionHeroScreenClosed();
            };
            Close();
        }

        /// <summary>
        /// Empty by default; subclasses can override it to react once the dialog has been reopened.
        /// </summary>
        protected virtual void OnSelectionHeroScreenClosed()
        { }

        /// <summary>
        /// Opens the subclass's dialog and restores the saved state into it before any selection is
        /// applied.
        /// </summary>
        private TroopBufferDialog<T> ReopenDialog(IGuiManager guiManager, object state)
        {
            var dialog = ReopenDialog(guiManager);
            dialog.ViewModel.Restore(state);
            return dialog;
        }

        private void OnSelectUnitsClicked(SquadBufferView bufferView)
        {
            var state = ViewModel.State;
            var guiManager = GuiManager;
            var index = _squadBufferViews.IndexOf(bufferView);

            var squadId = bufferView.ViewModel.SquadId;
            // Passes null as the current unit when the squad has no units.
            var currentUnitDefId = bufferView.ViewModel.HasUnits ? bufferView.ViewModel.UnitDefId : null;

            ShowUnitSelectDialog(squadId, currentUnitDefId, selectedUnitDefId =>
            {
                var dialog = ReopenDialog(guiManager, state);
                // A null result means nothing was chosen; the dialog is still reopened with its
                // restored state.
                if (selectedUnitDefId != null)
                {
                    dialog._squadBufferViews[index].ViewModel.SetUnits(selectedUnitDefId);
                }
            });
            Close();
        }

        /// <summary>
        /// Closes the child view and removes it at the same index as the removed view model, then
        /// renumbers the siblings.
        /// </summary>
        private void OnSquadBufferViewModelRemoved(int index, SquadBufferViewModel viewModel)
        {
            _squadBufferViews[index].Close();
            _squadBufferViews.RemoveAt(index);
            SetSiblingIndexes(_squadBufferViews);
        }
        private void OnSquadBufferViewModelsSorted(Func<SquadBufferViewModel, int> indexFunc)
        {
            // Orders views by the difference of their indexes. For example, indexes 3 and 1 give
            // 2, which is positive, so x moves after y.
            _squadBufferViews.Sort((x, y) => indexFunc(x.ViewModel) - indexFunc(y.ViewModel));
            SetSiblingIndexes(_squadBufferViews);
        }

        private void OnCanLoadTemplateChanged(bool canLoad)
        {
            // When loading is not allowed, the tooltip button component is turned off and the load
            // button is desaturated.
            _loadTemplateTooltipButton.enabled = canLoad;
            GuiEffect.DesaturateEnable(!canLoad, _loadTemplateButton.gameObject, this, true);
        }

        private void OnCanHireChanged(bool canHire)
        {
            // The hire button is desaturated when hiring is not allowed.
            _hireButton.ViewModel.Desaturate(!canHire);
        }

        protected abstract TroopBufferDialog<T> ReopenDialog(IGuiManager guiManager);

        protected abstract void ShowUnitSelectDialog(int squadId, string currentUnitDefId, Action<string> backAction);

        protected abstract void StartHireScenario(HireScenarios.HireScenarioViewModel scenarioViewModel);

        private void ShowAlert(LocalizedString alertText)
        {
            // Casting to object makes this a plain reference check for null, so any equality
            // operator defined on LocalizedString is not used.
            if ((object)alertText == null) return;
            GuiManager.ShowAlert(alertText);
        }

        private void OnHireButtonClicked(IButtonViewModel button)
        {
            // A hire click is passed straight to the view model.
            ViewModel.Hire();
        }
    }
}
