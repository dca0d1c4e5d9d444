/*
 * Main piggy bank window. It binds emptiness, lock state, a state text, a reset countdown and a
 * locks view model to its widgets, and starts the open scenario from either button. The locks view
 * is created when LocksViewModel is bound and is passed to each scenario so the scenario can
 * animate those locks. _openScenario blocks a second start while one runs and is cleared by the
 * completion callback.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.PiggyBank;
using Rambo.Scenarios;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.PiggyBank
{
    [Resource("Gui/PiggyBank/PiggyBankView")]
    public class PiggyBankView : GuiView<PiggyBankViewModel>
    {
        [SerializeField] private Text _stateText;
        [SerializeField] private CountdownLabel _resetTimer;
        [SerializeField] private Tutorial.SpecialButton _openButton;
        [SerializeField] private Tutorial.SpecialButton _vipOpenButton;
        [SerializeField] private Transform _locksContainer;

        private PiggyBankLocksView _locksView;
        private IScenario _openScenario;

        private bool IsEmpty
        {
            get => default(bool);
            // An empty bank desaturates the regular open button rather than hiding it.
            set => _openButton.Desaturate(value, this);
        }

        private bool IsLocked
        {
            get => default(bool);
            set
            {
                // Locked swaps the regular button for the VIP one; both start the same scenario.
                _openButton.gameObject.SetActive(!value);
                _vipOpenButton.gameObject.SetActive(value);
            }
        }

        private LocalizedString StateText
        {
            get => default(LocalizedString);
            set
            {
                // A null or empty text hides the label.
                _stateText.gameObject.SetActive(!string.IsNullOrEmpty(value));
                _stateText.text = value;
            }
        }

        private double? ResetRemainingTime
        {
            get => default(double?);
            set
            {
                // No value hides the countdown; otherwise the value is truncated to a long for the
                // label.
                if (!value.HasValue)
                {
                    _resetTimer.gameObject.SetActive(false);
                    return;
                }

                _resetTimer.gameObject.SetActive(true);
                _resetTimer.SetCountdownTime((long) value.Value);
            }
        }

        private PiggyBankLocksViewModel LocksViewModel
        {
            get => default(PiggyBankLocksViewModel);
            // The created view is kept so that CreateOpenScenario can hand it to the scenario.
            set => _locksView = GuiManager.ShowComponent<PiggyBankLocksView>(_locksContainer, value);
        }

        private IScenario CreateOpenScenario()
        {
            var scenario = Use<IScenarioService>().CreateScenario<PiggyBankOpenScenario>();
            scenario.SetLocksView(_locksView);
            return scenario;
        }

        private void OnOpenClick()
        {
            // Clicks while a scenario is running are ignored.
            if (_openScenario != null) return;

            _openScenario = CreateOpenScenario();
            // The completion callback clears the field, so the next click can start a new
            // scenario.
            Use<IScenarioService>().StartScenario(_openScenario, scenario => _openScenario = null);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => IsEmpty, vm => vm.IsEmpty);
            Bind(() => IsLocked, vm => vm.IsLocked);
            Bind(() => StateText, vm => vm.StateText);
            Bind(() => ResetRemainingTime, vm => vm.ResetRemainingTime);
            Bind(() => LocksViewModel, vm => vm.LocksViewModel);
        }

        protected override void Start()
        {
            base.Start();

            _openButton.onClick.AddListener(OnOpenClick);
            _vipOpenButton.onClick.AddListener(OnOpenClick);
        }
    }
}
