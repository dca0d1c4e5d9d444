/*
 * Displays one NPC enemy base row in the clan headhunting list, loaded from the named prefab
 * resource. Every displayed value is a write-only property bound in PrepareBindings to a
 * view-model property of the same name. The setters only push values into Unity UI elements, so
 * the getters throw. OnCreate wires the button clicks: attack delegates to the view model, reset
 * asks the view model to validate before starting the reset scenario, and speedup starts the
 * speedup scenario directly. A null BaseId closes the row.
 */
using System;
using Rambo.Models.Headhunting;
using Rambo.Scenarios;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    [Resource("Gui/ClanHeadhunting/ClanHhNpcItem")]
    public class ClanHhNpcItemView : GuiView<ClanHhNpcItemViewModel>
    {
        [SerializeField]
        private Text _name;
        [SerializeField]
        private Text _level;
        [SerializeField]
        private Text _points;
        [SerializeField]
        private Image _league;
        [SerializeField]
        private Image _division;
        [SerializeField]
        private Text _resetBtnValue;
        [SerializeField]
        private Text _speedupBtnValue;
        [SerializeField]
        private Tutorial.SpecialButton _resetBtn;
        [SerializeField]
        private Tutorial.SpecialButton _attackBtn;
        [SerializeField]
        private Tutorial.SpecialButton _speedupBtn;
        [SerializeField]
        private GameObject _attackStateBlock;
        [SerializeField]
        private GameObject _resetStateBlock;
        [SerializeField]
        private Elements.PriceElement _timer;
        [SerializeField]
        private Sprite[] _leagueIcons;
        [SerializeField]
        private Sprite[] _divisionIcons;

        public RectTransform Rect
        {
            get { return transform as RectTransform; }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _resetBtn.onClick.AddListener(OnResetBtnClick);
            _attackBtn.onClick.AddListener(OnAttackBtnClick);
            _speedupBtn.onClick.AddListener(OnSpeedupBtnClick);
        }

        private bool AttackState
        {
            get => throw new NotSupportedException();
            set { _attackStateBlock.SetActive(value); }
        }

        private bool ResetState
        {
            get => throw new NotSupportedException();
            set { _resetStateBlock.SetActive(value); }
        }

        /// <summary>
        /// An unavailable attack button is greyed out, locked and has its button component
        /// disabled.
        /// </summary>
        private bool AttackAvailable
        {
            get => throw new NotSupportedException();
            set
            {
                GuiEffect.DesaturateEnable(!value, _attackBtn.gameObject, this);
                _attackBtn.Lock(!value, this);
                _attackBtn.enabled = value;
            }
        }

        private bool SpeedupAvailable
        {
            get => throw new NotSupportedException();
            set
            {
                GuiEffect.DesaturateEnable(!value, _speedupBtn.gameObject, this);
                _speedupBtn.Lock(!value, this);
                _speedupBtn.enabled = value;
            }
        }

        /// <summary>
        /// Unlike attack and speedup, reset is only desaturated, not locked or disabled, so clicks
        /// still reach OnResetBtnClick, where the view model reports the reason as an alert.
        /// </summary>
        private bool ResetAvailable
        {
            get => throw new NotSupportedException();
            set { GuiEffect.DesaturateEnable(!value, _resetBtn.gameObject, this); }
        }

        private string PlayerName
        {
            get => throw new NotSupportedException();
            set { _name.text = value; }
        }

        private int League
        {
            get => throw new NotSupportedException();
            set
            {
                // Icons are grouped as three divisions per league. For example, a value of 7 picks
                // league icon 2 here and division icon 1 below (7 % 3). An index past the array
                // logs an error and keeps the previous sprite, and SetNativeSize runs either way.
                int index = value / 3;
                if (index < _leagueIcons.Length)
                    _league.sprite = _leagueIcons[index];
                else
                    Elravan.Log.Tracer.LogError("image not found for league: " + value, Elravan.Log.TagType.Game);

                _league.SetNativeSize();
            }
        }

        private int Division
        {
            get => throw new NotSupportedException();
            set
            {
                int index = value % 3;
                if (index < _divisionIcons.Length)
                    _division.sprite = _divisionIcons[index];
                else
                    Elravan.Log.Tracer.LogError("image not found for division: " + value, Elravan.Log.TagType.Game);

                _division.SetNativeSize();
            }
        }

        private int Level
        {
            get => throw new NotSupportedException();
            // Model levels are zero-based, so 0 displays as 1.
            set { _level.text = (value + 1).ToString(); }
        }

        private int Points
        {
            get => throw new NotSupportedException();
            set { _points.text = Formatter.SplitNumber(value); }
        }

        private int ResetValue
        {
            get => throw new NotSupportedException();
            set { _resetBtnValue.text = Formatter.SplitNumber(value); }
        }

        private int SpeedupValue
        {
            get => throw new NotSupportedException();
            set { _speedupBtnValue.text = Formatter.SplitNumber(value); }
        }

        private long ResetTimer
        {
            get => throw new NotSupportedException();
            set
            {
                // A zero or negative time leaves the timer showing its previous text.
                if (value > 0)
                    _timer.Init(null, value.MsToFormatedString());
            }
        }

        private void OnResetBtnClick()
        {
            // The scenario starts only when the view model's checks pass. On failure the view
            // model has already raised an alert through ShowShowAlert.
            if (ViewModel.OnResetBtnClick())
            {
                // The view model's getter creates a fresh child scenario view model carrying this
                // row's base id on each read.
                Use<IScenarioService>().StartScenario<ClanHHResetEnemyScenario>(ViewModel.CreateResetScearioVM);
            }
        }

        private void OnAttackBtnClick()
        {
            ViewModel.OnAttackBtnClick();
        }

        private void OnSpeedupBtnClick()
        {
            // Speedup starts its scenario without a validation call to the view model.
            Use<IScenarioService>().StartScenario<ClanHHResetEnemySpeedUpScenario>(ViewModel.CreateSpeedUpScearioVM);
        }

        private bool ShowResetButton
        {
            get => throw new NotSupportedException();
            set { _resetBtn.gameObject.SetActive(value); }
        }

        /// <summary>
        /// Raised by the view model after each failed click check. Null is skipped, so the initial
        /// binding shows no alert.
        /// </summary>
        private Elravan.Locale.LocalizedString ShowShowAlert
        {
            get => throw new NotSupportedException();
            set { if(value != null) Use<IGuiManager>().ShowAlert(value); }
        }

        /// <summary>
        /// Only null has an effect: the row closes when its base id is cleared.
        /// </summary>
        private string BaseId
        {
            get => throw new NotSupportedException();
            set { if (value == null) Close(); }
        }

        protected override void PrepareBindings()
        {
            Bind(() => BaseId, vm => vm.BaseId);
            Bind(() => AttackState, vm => vm.AttackState);
            Bind(() => ResetState, vm => vm.ResetState);
            Bind(() => PlayerName, vm => vm.PlayerName);
            Bind(() => League, vm => vm.League);
            Bind(() => Division, vm => vm.Division);
            Bind(() => Level, vm => vm.Level);
            Bind(() => Points, vm => vm.Points);
            Bind(() => ResetValue, vm => vm.ResetValue);
            Bind(() => SpeedupValue, vm => vm.SpeedupValue);
            Bind(() => ResetTimer, vm => vm.ResetTimer);
            Bind(() => ShowResetButton, vm => vm.ShowResetButton);
            Bind(() => ShowShowAlert, vm => vm.ShowShowAlert);
            Bind(() => AttackAvailable, vm => vm.AttackAvailable);
            Bind(() => SpeedupAvailable, vm => vm.SpeedupAvailable);
            Bind(() => ResetAvailable, vm => vm.ResetAvailable);
        }
    }
}
