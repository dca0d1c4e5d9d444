/*
 * Shows a timed event dialog in which view properties are bound to view-model properties that read
 * informer counts, the event's end time and unit definitions from shared game logic and data. The
 * view's properties are write-only (their getters throw), so values only flow from the view model
 * into text, icons and colors. When its container is set, the view model starts a one-second
 * periodic tick that re-announces TimeLeft. Once time runs out, the tick also announces
 * EventActive, whose view setter closes the dialog. Disposing the view releases the three icons,
 * and disposing the view model releases the ticker.
 */
using System;
using System.Linq.Expressions;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [Resource("Gui/InformersDialog")]
    public class InformersView : GuiView<InformersViewModel>
    {
        [SerializeField]
        private Text _timeLeftText;
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        private Color _baseOpenedColor;
        [SerializeField]
        private Color _baseLockedColor;
        
        [Header("Informers")]
        [SerializeField]
        private Icon _informersIcon;
        [SerializeField]
        private Text _informersCount;
        [SerializeField]
        private Text _informersDescription;
        
        [Header("Lucky units")]
        [SerializeField]
        private Icon _luckyUnitsIcon;
        [SerializeField]
        private Text _luckyUnitsDescription;

        [Header("Rules")]
        [SerializeField]
        private Icon _rulesIcon;
        [SerializeField]
        private Text _rulesDescription;

        /// <summary>
        /// Only a false value acts: it closes the dialog. True leaves it open.
        /// </summary>
        private bool EventActive
        {
            get => throw new NotSupportedException();
            set
            {
                if (!value)
                {
                    Close();
                }
            }
        }
        
        private string InformersIcon
        {
            get => throw new NotSupportedException();
            set => _informersIcon.Load(value);
        }
        
        private string InformersCount
        {
            get => throw new NotSupportedException();
            set => _informersCount.text = value;
        }
        
        private string InformersDescription
        {
            get => throw new NotSupportedException();
            set => _informersDescription.text = value;
        }
        
        private string LuckyUnitsIcon
        {
            get => throw new NotSupportedException();
            set => _luckyUnitsIcon.Load(value);
        }
        
        private string LuckyUnitsDescription
        {
            get => throw new NotSupportedException();
            set => _luckyUnitsDescription.text = value;
        }
        
        private string RulesIcon
        {
            get => throw new NotSupportedException();
            set => _rulesIcon.Load(value);
        }
        
        private string RulesDescription
        {
            get => throw new NotSupportedException();
            set => _rulesDescription.text = value;
        }

        /// <summary>
        /// The value is treated as milliseconds and cast to long before formatting, so fractions
        /// are dropped; for example, 65500.7 is formatted as 65500.
        /// </summary>
        private double TimeLeft
        {
            get => throw new NotSupportedException();
            set => _timeLeftText.text = Converter.MsToFormatedString((long)value, false, false, false);
        }

        /// <summary>
        /// Only the informer count text changes color: the opened color when true, the locked color
        /// when false.
        /// </summary>
        private bool IsBaseOpened
        {
            get => throw new NotSupportedException();
            set => _informersCount.color = value ? _baseOpenedColor : _baseLockedColor;
        }

        public override void OnCreate()
        {
            // Close is attached once, when the view is created.
            _closeButton.onClick.AddListener(Close);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            
            _informersIcon.Dispose();
            _luckyUnitsIcon.Dispose();
            _rulesIcon.Dispose();
        }

        /// <summary>
        /// Each Bind pairs a view setter with a view-model property. The names can differ: the
        /// InformersCount setter is fed from InformersCountText.
        /// </summary>
        protected override void PrepareBindings()
        {
            Bind(() => TimeLeft, vm => vm.TimeLeft);
            
            Bind(() => IsBaseOpened, vm => vm.IsBaseOpened);
            Bind(() => EventActive, vm => vm.EventActive);
            
            Bind(() => InformersIcon, vm => vm.InformersIcon);
            Bind(() => InformersCount, vm => vm.InformersCountText);
            Bind(() => InformersDescription, vm => vm.InformersDescription);
            
            Bind(() => LuckyUnitsIcon, vm => vm.LuckyUnitsIcon);
            Bind(() => LuckyUnitsDescription, vm => vm.LuckyUnitsDescription);
            
            Bind(() => RulesIcon, vm => vm.RulesIcon);
            Bind(() => RulesDescription, vm => vm.RulesDescription);
        }
    }
    
    /// <summary>
    /// No property here caches anything. Each read recomputes its value from the informers model,
    /// the player's informers data or the definitions.
    /// </summary>
    public class InformersViewModel : ViewModelBase
    {
        private const string _informersIcon = "icon_informan_card";
        private const string _rulesIcon = "military_base";
        
        private const string _informersDescriptionKey = "informers_descr";
        private const string _luckyUnitsDescriptionKey = "informers_lucky_units_descr";
        private const string _rulesDescriptionKey = "informers_rules_descr";
        
        private Elravan.Common.ITickEvent _timeoutTicker;
        
        public InformersViewModel(IViewModelFactory factory) : base(factory)
        {
            
        }
        
        /// <summary>
        /// The event counts as active only while time is strictly left; at exactly zero or below it
        /// is inactive.
        /// </summary>
        public bool EventActive => TimeLeft > 0;
        
        public string InformersIcon => _informersIcon;
        
        /// <summary>
        /// With 3 collected and 10 needed, this reads "3/10".
        /// </summary>
        public string InformersCountText => $"{Model.InformersCount}/{Model.InformersNeeded}";

        public string InformersDescription => _informersDescriptionKey.Localize(Model.InformersNeeded);

        /// <summary>
        /// The icon comes from the unit definition keyed by the event's lucky unit id, the same
        /// entry LuckyUnitsName localizes.
        /// </summary>
        public string LuckyUnitsIcon => Logic.Defs.units[InformersData.luckyUnit].icon;
        
        public string LuckyUnitsDescription => _luckyUnitsDescriptionKey.Localize(LuckySquadsCount, LuckyUnitsName);

        public string RulesIcon => _rulesIcon;
        
        public string RulesDescription => _rulesDescriptionKey.Localize();

        /// <summary>
        /// End time minus the current time, so it turns negative after expiry; the view formats it
        /// as milliseconds.
        /// </summary>
        public double TimeLeft => InformersData.endTime - Logic.TimeProvider.GetTime();

        public bool IsBaseOpened => Model.IsBaseOpened;

        private string LuckyUnitsName => Logic.Defs.units[InformersData.luckyUnit].name.Localize();

        private int LuckySquadsCount => Logic.Defs.informersEvent.minSquadsCountForLuck;

        private int LuckyInformersCount => Logic.Defs.informersEvent.luckyInformersCount;

        private InformersModel Model => Use<IDataCenter>().InformersModel;

        private lanvetor.rambo.gameData.InformersData InformersData => Logic.Data.self.informers;
        
        public override void OnContainerSet()
        {
            // Runs every 1000 units of the ticking service. The handle is kept so OnDispose can
            // stop the ticks.
            _timeoutTicker = Use<ITickingService>().Local.AddPeriodical(1000, true, OnSecondPassed);
        }

        /// <summary>
        /// After expiry, EventActive is announced again on every tick until the ticker is disposed.
        /// </summary>
        private void OnSecondPassed()
        {
            PropertyChanged(() => TimeLeft);

            if (!EventActive)
            {
                PropertyChanged(() => EventActive);
            }
        }

        protected override void OnDispose()
        {
            // The null check covers disposal before OnContainerSet has created the ticker.
            _timeoutTicker?.Dispose();
        }
    }
}
