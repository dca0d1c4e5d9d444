/*
 * Previews a clan headhunting target and closes itself when the clan or the event period changes.
 * The view model's Init fills the base preview with the target's player name and map level and no
 * prize, then subscribes to the clan-changed and event-period-changed events; OnDispose removes
 * both. Those events set a flag and raise ClanExit or ClosePreview. The view setters for these
 * either return home directly or show an error dialog that returns home once it is closed. Before
 * an attack, the headhunting model checks the map, and a failed check raises AllertMessage, which
 * the view shows as an alert.
 */
using System;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Tutorial;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Services.ViewServices;


namespace Rambo.Gui.Controllers.PreviewScreens
{
    [Resource("Gui/Preview/ScreenPreview")]
    public class ScreenClanHeadhantingPreview : ScreenPreview<ScreenClanHeadhantingViewModel>
    {
        [SerializeField] GameObject _prizeField;
   

        public override void OnCreate()
        {
            base.OnCreate();
            // The shared layout's prize field is hidden because Init passes no prize to the base
            // initialiser.
            _prizeField.SetActive(false);
        }



        private BackButtonType BackType { get { throw new NotSupportedException(); } set { _homeButton.Init(value); } }

        private LocalizedString AlertMessage
        {
            get { throw new NotSupportedException(); }
            set
            {
                // A null value is ignored, so an unset message shows no alert.
                if (value != null)
                    this.Use<IGuiManager>().ShowAlert(value);
            }
        }

        private bool ClosePreview
        {
            get { throw new NotSupportedException(); }
            set
            {
                if (value == true)
                {
                    var dialog = this.Use<IGuiManager>().ShowDialog<SimpleDialog>(false, true);
                    dialog.InitOkDialog("error_title".Localize(), "clan_hh_base_state_not_valid".Localize(),
                                    "ok_button".Localize(), false);
                    // The return home happens when the dialog closes, not when it opens.
                    dialog.OnCloseCallback += () => GameStateManager.ReturnHome();
                }
            }
        }

        private bool ClanExit
        {
            get { throw new NotSupportedException(); }
            // Unlike ClosePreview, this returns home at once, without a dialog.
            set { if (value == true) { GameStateManager.ReturnHome(); } }
        }

        protected override void StartAttack()
        {
            ViewModel.TryAttack();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => BackType, vm => vm.BackType);
            Bind(() => AlertMessage, vm => vm.AllertMessage);
            Bind(() => ClosePreview, vm => vm.ClosePreview);
            Bind(() => ClanExit, vm => vm.ClanExit);
        }
    }

    public class ScreenClanHeadhantingViewModel : ScreenPreviewViewModel
    {
        public ScreenClanHeadhantingViewModel(IViewModelFactory factory) : base(factory) { }

        private HeadhuntingModel Model { get { return DataCenter.HeadhuntingModel; } }

        private LocalizedString _alertMessage;
        public LocalizedString AllertMessage
        {
            get { return _alertMessage; }
        }

        private bool _closePreview;
        public bool ClosePreview
        {
            get { return _closePreview; }
        }

        /// <summary>
        /// Reads the same flag as ClosePreview; which view reaction runs depends on which property
        /// name is raised.
        /// </summary>
        public bool ClanExit
        {
            get { return _closePreview; }
            
        }

        string _hhId;
        public void Init(string mapId, string hhId)
        {
            CanRefreshBindings = true;
            _mapId = mapId;
            _hhId = hhId;
            BackType = BackButtonType.Home;
            lanvetor.rambo.gameData.BattleRewardAtStake prize = null;
            // The headhunting id, not the map id, selects the player name and level, and the null
            // rating and prize leave those parts of the base preview unset.
            Init(Model.GetPlayerNameByMapId(hhId), Model.GetMapLevelByIndex(hhId), null, prize);

            // Each handler is removed before it is added, so Reinit, which calls Init again, does
            // not subscribe it twice.
            Logic.ClanChanged -= OnClanChanged;
            Logic.ClanChanged += OnClanChanged;
            Model.EventPeriodChanged -= OnDayEnd;
            Model.EventPeriodChanged += OnDayEnd;
            PropertyChanged(() => BackType);
        }

        private void OnClanChanged(lanvetor.rambo.clanData.ClanData clanData)
        {
            // Only null clan data closes the preview; any other clan change is ignored.
            if (clanData == null)
            {
                _closePreview = true;
                PropertyChanged(() => ClanExit);
            }
        }

        private void OnClosePreview()
        {
            _closePreview = true;
            PropertyChanged(() => ClosePreview);
        }

        private void OnDayEnd()
        {
            OnClosePreview();
        }

        private void ShowAllert(LocalizedString message)
        {
            _alertMessage = message;
            PropertyChanged(() => AllertMessage);
        }

        private void ShowNotValidActionAllert()
        {
           ShowAllert(Elravan.Locale.LocalizedStringExtensions.Localize("clan_hh_base_state_not_valid"));       
        }

        protected override PlayerResources GetTotalResources()
        {
            // The reward is looked up by the headhunting id, as the level and name are.
            return PlayerResources.Create(Model.GetMapRewardByIndex(_hhId));
        }

        protected override int GetWinRating()
        {
            // Headhunting battles show a win rating of zero in the preview.
            return 0;
        }

        public override void Reinit()
        {
            Init(_mapId, _hhId);
        }

        public override void TryAttack()
        {
            // The battle starts only if the map is both available and available for actions;
            // otherwise an alert is shown and nothing starts.
            if (!Model.IsMapAvailable(_hhId) || !Model.IsMapAvailableForActions(_hhId))
            {
                ShowNotValidActionAllert();
                return;
            }
            Model.StartBattle(_hhId);
        }

        protected override void OnDispose()
        {
            // Unsubscribing here stops the model and logic events from calling into this view
            // model once it is disposed.
            Model.EventPeriodChanged -= OnDayEnd;
            Logic.ClanChanged -= OnClanChanged;
            base.OnDispose();
        }
    }
}
