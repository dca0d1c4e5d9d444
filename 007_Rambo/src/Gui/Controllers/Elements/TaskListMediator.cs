/*
 * Drives the collapsible task panel on the main screen. Init hands the shared services to the
 * missions, advice, free chest and daily rewards children and subscribes to inbox changes. OnOpen
 * and OnClose switch scrolling, the outside-touch handler and the children's open state, and a
 * click outside the panel asks ScreenMain to close it. UpdateCount adds the mission, free chest
 * and new inbox counts into one badge. Init must run before OnOpen, UpdateCount or UpdateInbox,
 * because they read the data center set there, and Dispose (also run from OnDestroy) removes the
 * event subscriptions.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Gui.Controllers.Inbox;
using Rambo.Network.Commands;
using Rambo.Scenarios;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements {
    public class TaskListMediator : MonoBehaviour, IDisposable {
        [SerializeField] private ScrollRect _scroll;
        [SerializeField] private MissionsMediator _missions;
        [SerializeField] private AdviceMediator _advice;
        [SerializeField] private FreeChestMediator _freeChest;
        [SerializeField] private DailyRewardsMediator _dailyRewards;
        [SerializeField] private Counter _counter;
        [SerializeField] private Image _openButton;
        [SerializeField] private ToggleGroup _toggles;
        [SerializeField] private Button _inboxButton;
        [SerializeField] private StretchCounter _inboxCounter;

        /// <summary>
        /// Created by Start or by OnOpen, whichever runs first, and kept disabled while the panel
        /// is closed so outside taps are ignored.
        /// </summary>
        private TouchOutsideHandler _touchOutsideHandler = null;
        private ScreenMain _screenMain;
        private IGuiManager _guiManager;
        private IDataCenter _dataCenter;
        private ISharedLogic _logic;

    	public TaskListMediator()
    	{
    	}

        public void Init(IDataCenter dataCenter,
                         ISharedLogic logic,
                         IGuiManager guiManager,
                         ITransitionService transitionService,
                         IScenarioService scenarioService,
                         ScreenMain screenMain)
        {
            // Puts the panel in its closed state, with scrolling off and the free chest closed,
            // before the children are wired.
            _scroll.enabled = false;
            _freeChest.OnClose();

            _screenMain = screenMain;
            _guiManager = guiManager;
            _logic = logic;
            _dataCenter = dataCenter;
            _missions.Init(_dataCenter, _logic, _guiManager, transitionService, this);
            _advice.Init(_dataCenter, _logic, _guiManager);
            _freeChest.Init(_logic, scenarioService, this);
            _dailyRewards.Init(_logic, _guiManager);

            UpdateInbox();
            // Removing the handler before adding it keeps a repeated Init from subscribing twice,
            // which would run UpdateInbox twice per change.
            _dataCenter.InboxModel.OnMessagesChanged -= OnInboxMessagesChanged;
            _dataCenter.InboxModel.OnMessagesChanged += OnInboxMessagesChanged;
        }

        public void OnClose()
        {
            // Missions are marked seen in the data model on every close, before the view state is
            // reset.
            _dataCenter.Missions.TryMarkMissionsAsSeen();
            HiglightAdvice(false);
            if(_touchOutsideHandler != null)
            {
                _touchOutsideHandler.enabled = false;
            }

            _scroll.enabled = false;
            _freeChest.OnClose();
            _missions.OnClose();
            // Switching off every active toggle means the panel reopens with no entry selected.
            foreach (var toggle in _toggles.ActiveToggles())
            {
                toggle.isOn = false;
            }
        }

        public void OnOpen()
        {
            // OnOpen can run before Start, so the handler is created here if needed.
            if (_touchOutsideHandler == null)
            {
                AddTouchOutsideHandler();
            }

            if (_touchOutsideHandler != null)
            {
                _touchOutsideHandler.enabled = true;
            }

            // Stopping inertia before setting normalized position (1,1) keeps leftover velocity
            // from carrying the view away from its reset position.
            _scroll.StopMovement();
            _scroll.normalizedPosition = Vector2.one;
            _scroll.enabled = true;
            _freeChest.OnOpen();
            // Missions are marked seen and opened before UpdateCount, so the badge is computed
            // after those calls.
            MarkSeen();
            _missions.OnOpen();
            UpdateCount();
        }

        public void TryShowMissionByQuestId(string questId)
        {
            _missions.TryShowMissionTooltipByQuestId(questId);
        }

        public void HighlightEventMission()
        {
            _missions.HighlightEventMission();
            // Sets the content's vertical offset to 0 and keeps the horizontal offset unchanged.
            _scroll.content.anchoredPosition = new Vector2(_scroll.content.anchoredPosition.x, 0);
        }

        public void HiglightAdvice(bool on)
        {
            _advice.Higlight(on);
        }

        public void MarkSeen()
        {
            _missions.MarkSeen();
        }

        private void Start()
        {
            AddTouchOutsideHandler();
        }

        private void AddTouchOutsideHandler()
        {
            // An existing component is reused as is. Only a component created here is subscribed,
            // registered with this object as host and started disabled.
            _touchOutsideHandler = gameObject.GetComponent<TouchOutsideHandler>();
            if (_touchOutsideHandler == null)
            {
                _touchOutsideHandler = gameObject.AddComponent<TouchOutsideHandler>();
                _touchOutsideHandler.OnPointerOutsideClick += OnPointerOutside;
                _touchOutsideHandler.AddHost(gameObject);
                _touchOutsideHandler.enabled = false;
            }
        }

        /// <summary>
        /// The clicked object is ignored, so any outside click closes the panel. Nothing happens
        /// before Init sets _screenMain or after Dispose clears it.
        /// </summary>
        private void OnPointerOutside(GameObject p)
        {
            if (_screenMain != null)
            {
                _screenMain.CloseTasks();
            }
        }

        public void UpdateCount()
        {
            // Example: 2 missions + 1 chest + 3 new messages gives 6. The glow material is used
            // only when the total is above 0 and counters are not hidden globally; a null material
            // restores the default look.
            var total = _missions.GetCount() + _freeChest.GetCount() + _dataCenter.InboxModel.GetNewCount();
            _counter.SetValue(total);
            Material material = null;
            if (total > 0 && !Counter.HideAllCounters)
            {
                material = Resources.Load<Material>("Materials/TutorialButtonGlow");
            }
            _openButton.material = material;
        }

        /// <summary>
        /// Clearing _screenMain means a late outside click does nothing. The inbox unsubscribe is
        /// guarded because OnDestroy can call this when Init never ran.
        /// </summary>
        public void Dispose()
        {
            if (_touchOutsideHandler != null)
            {
                _touchOutsideHandler.OnPointerOutsideClick -= OnPointerOutside;
            }
            _touchOutsideHandler = null;
            _screenMain = null;
            _freeChest.Dispose();
            if (_dataCenter != null && _dataCenter.InboxModel != null)
            {
                _dataCenter.InboxModel.OnMessagesChanged -= OnInboxMessagesChanged;
            }
        }

        public void OnInbox()
        {
            var window = _guiManager.ShowDialog<InboxWindow>();
            window.Init(null);
        }

        public void OnSettings()
        {
            var window = _guiManager.ShowDialog<OptionsDialog>();
            window.Init();
        }

        public void UpdateInbox()
        {
            // The button is disabled and desaturated when there are no messages, and its counter
            // shows only new ones. UpdateCount then refreshes the total so the panel badge
            // includes the inbox change.
            _inboxButton.interactable = _dataCenter.InboxModel.HasMessages();
            GuiEffect.DesaturateEnable(!_inboxButton.interactable, _inboxButton.gameObject, this);
            _inboxCounter.SetValue(_dataCenter.InboxModel.GetNewCount());
            UpdateCount();
        }

        protected void OnInboxMessagesChanged()
        {
            UpdateInbox();
        }

        private void OnDestroy()
        {
            Dispose();
        }
    }
}
