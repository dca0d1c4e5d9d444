using System;
using Rambo.Gui.Controllers.Elements;
using Rambo.Scenarios;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Network.Commands
{
    /// <summary>
    /// The free chest part of the task list: shown while the list is open and a free chest is
    /// there to take; taking it runs the daily gifts scenario. It counts one on the list's badge
    /// while the chest waits.
    /// </summary>
    public class FreeChestMediator : MonoBehaviour, IDisposable
    {
        [SerializeField] private GameObject _content;
        [SerializeField] private Button _button;

        private ISharedLogic _logic;
        private IScenarioService _scenarios;
        private TaskListMediator _taskList;
        private bool _opened;

        public void Init(ISharedLogic logic, IScenarioService scenarioService, TaskListMediator taskList)
        {
            _logic = logic;
            _scenarios = scenarioService;
            _taskList = taskList;

            // Unsubscribe first so calling Init again never adds a second handler.
            _logic.Data.self.freeChest.regularChanged -= OnFreeChestChanged;
            _logic.Data.self.freeChest.regularChanged += OnFreeChestChanged;
            // The player's data comes anew (self) with each switch back to his own map.
            _logic.Data.selfChanged -= OnSelfChanged;
            _logic.Data.selfChanged += OnSelfChanged;
            _button.onClick.RemoveListener(OnClicked);
            _button.onClick.AddListener(OnClicked);
        }

        private void OnSelfChanged(PlayerData self)
        {
            self.freeChest.regularChanged -= OnFreeChestChanged;
            self.freeChest.regularChanged += OnFreeChestChanged;
            OnFreeChestChanged(self.freeChest.regular);
        }

        public int GetCount()
        {
            return _logic != null && _logic.Queries.IsFreeChestAvailable(_logic.TimeProvider.GetTime()) ? 1 : 0;
        }

        public void OnOpen()
        {
            _opened = true;
            UpdateContent();
        }

        /// <summary>
        /// Runs before Init too, when the list starts closed.
        /// </summary>
        public void OnClose()
        {
            _opened = false;
            UpdateContent();
        }

        private void UpdateContent()
        {
            _content.SetActive(_opened && GetCount() > 0);
        }

        private void OnFreeChestChanged(FreeChestData_regular regular)
        {
            UpdateContent();
            _taskList.UpdateCount();
        }

        private void OnClicked()
        {
            _scenarios.StartScenario<ShowDailyGiftsScenario>();
        }

        public void Dispose()
        {
            if (_logic != null)
            {
                _logic.Data.selfChanged -= OnSelfChanged;
                _logic.Data.self.freeChest.regularChanged -= OnFreeChestChanged;
            }
            _button.onClick.RemoveListener(OnClicked);
        }
    }
}
