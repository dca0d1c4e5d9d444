/*
 * Shared view for the power attack panels. It shows the bound description text, a resource button
 * under _buttonParent, and previous and next arrows whose visibility follows the view model's
 * scroll flags. Arrow clicks call SetPrevEntry and SetNextEntry on the view model, which checks
 * the bounds. The bound properties are only binding targets and throw when read.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Buttons;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public abstract class PowerAttackViewBase<TViewModel> : GuiView<TViewModel>
        where TViewModel : PowerAttackViewModelBase
    {
        [SerializeField]
        private Transform _buttonParent;
        [SerializeField]
        private Text _descriptionText;
        [SerializeField]
        private Button _nextButton;
        [SerializeField]
        private Button _prevButton;

        /// <summary>
        /// Holds the button view currently shown; subclasses may read it, and ShowButton replaces
        /// it.
        /// </summary>
        protected ResourceButtonView Button { get; private set; }

        private ResourceButtonViewModel ButtonViewModel { get { throw new NotSupportedException(); } set { ShowButton(value); } }
        private LocalizedString DescriptionText { get { throw new NotSupportedException(); } set { _descriptionText.text = value; } }
        private bool CanScrollToPrev { get { throw new NotSupportedException(); } set { _prevButton.gameObject.SetActive(value); } }
        private bool CanScrollToNext { get { throw new NotSupportedException(); } set { _nextButton.gameObject.SetActive(value); } }

        public override void OnCreate()
        {
            base.OnCreate();
            _nextButton.onClick.AddListener(OnNextButtonClicked);
            _prevButton.onClick.AddListener(OnPrevButtonClicked);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => ButtonViewModel, vm => vm.ButtonViewModel);
            Bind(() => DescriptionText, vm => vm.DescriptionText);
            Bind(() => CanScrollToPrev, vm => vm.CanScrollToPrev);
            Bind(() => CanScrollToNext, vm => vm.CanScrollToNext);
        }

        /// <summary>
        /// Closes any previous button view before showing the new one, so rebinding never stacks
        /// two buttons; the button is created in its horizontal layout.
        /// </summary>
        private void ShowButton(ResourceButtonViewModel viewModel)
        {
            if (Button != null)
            {
                Button.Close();
            }
            Button = GuiManager.ShowComponent<ResourceButtonView>(_buttonParent, viewModel, ResourceButtonViewType.Horizontal);
        }

        private void OnNextButtonClicked()
        {
            ViewModel.SetNextEntry();
        }

        private void OnPrevButtonClicked()
        {
            ViewModel.SetPrevEntry();
        }
    }
}
