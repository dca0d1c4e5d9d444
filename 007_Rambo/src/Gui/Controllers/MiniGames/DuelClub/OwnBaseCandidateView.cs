/*
 * Displays one own-base candidate: a nested BaseView built from the bound BaseViewModel, plus
 * scout and select buttons. Their clicks forward to the view model's ScoutBase and SelectBase, and
 * the button listeners are attached once in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/OwnBaseCandidateView")]
    public class OwnBaseCandidateView : GuiView<OwnBaseCandidateViewModel>
    {
        [SerializeField] private Transform _baseViewParent = null;
        [SerializeField] private Button _scoutButton = null;
        [SerializeField] private Button _selectButton = null;

        private BaseView _baseView;

        /// <summary>
        /// This property is only a binding target, and reading it throws. Each assignment closes
        /// the current nested view first, so only one BaseView lives under _baseViewParent, and
        /// then shows a new one for the value.
        /// </summary>
        private BaseViewModel BaseViewModel
        {
            get { throw new NotSupportedException(); }
            set
            {
                if (_baseView != null) _baseView.Close();
                _baseView = GuiManager.ShowComponent<BaseView>(_baseViewParent, value);
            }
        }

        private void Awake()
        {
            _scoutButton.onClick.AddListener(OnScoutButtonClick);
            _selectButton.onClick.AddListener(OnSelectButtonClick);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => BaseViewModel, vm => vm.BaseViewModel);
        }

        private void OnScoutButtonClick()
        {
            ViewModel.ScoutBase();
        }

        private void OnSelectButtonClick()
        {
            ViewModel.SelectBase();
        }
    }
}
