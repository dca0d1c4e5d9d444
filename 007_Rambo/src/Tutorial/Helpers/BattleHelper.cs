using System.Collections.Generic;
using System.Globalization;
using Rambo.Battle;
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The tutorial's work around battles: attacking the npc of a global map cell, going home or
    /// to a mine, the game's time scale, and waiting for a switch of scene to end, for a battle
    /// to end or for the player to select all squads by group.
    /// </summary>
    public class BattleHelper : BaseHelper
    {
        private readonly IGuiManager _guiManager;
        private ScreenBattle _screenBattle;
        private bool _inBattle;

        public BattleHelper(IDataCenter dataCenter, ISharedLogic logic, IGuiManager guiManager) : base(dataCenter)
        {
            _guiManager = guiManager;
        }

        /// <summary>
        /// The value is the cell; the step's "mapId" is the map to fight on.
        /// </summary>
        [ActionHandler(TutorStartActionType.AttackNpc)]
        protected void AttackNpc(string value, Dictionary<string, string> additionalParams)
        {
            string mapId = null;
            if (additionalParams != null)
            {
                additionalParams.TryGetValue("mapId", out mapId);
            }

            GameStateManager.StartCellBattle(value, mapId);
        }

        [ActionHandler(TutorStartActionType.GoHome)]
        protected void GoHome(string value, Dictionary<string, string> additionalParams)
        {
            GameStateManager.ReturnHome();
        }

        /// <summary>
        /// The value is the mine's map; the step's "cellId" is its cell.
        /// </summary>
        [ActionHandler(TutorStartActionType.GotoMine)]
        protected void GotoMine(string value, Dictionary<string, string> additionalParams)
        {
            string cellId = null;
            if (additionalParams != null)
            {
                additionalParams.TryGetValue("cellId", out cellId);
            }

            GameStateManager.GoToMine(value, cellId);
        }

        [ActionHandler(TutorStartActionType.TimeScale)]
        protected void TimeScale(string value, Dictionary<string, string> additionalParams)
        {
            Time.timeScale = float.Parse(value, CultureInfo.InvariantCulture);
        }

        [SkipHandler(TutorSkipActionType.SwitchComplete)]
        protected void WaitSwitchComplete(string value, Dictionary<string, string> additionalParams)
        {
            ClearSkipEvents();
            GameStateManager.SwitchComplete += OnSwitchComplete;
        }

        /// <summary>
        /// The battle ends when the game leaves the fight (a battle not started yet is waited
        /// for first).
        /// </summary>
        [SkipHandler(TutorSkipActionType.BattleEnd)]
        protected void WaitBattleEnd(string value, Dictionary<string, string> additionalParams)
        {
            ClearSkipEvents();
            _inBattle = GameStateManager.GameState == GameState.Fight;
            GameStateManager.GameStateChanged += OnGameStateChanged;
        }

        [SkipHandler(TutorSkipActionType.AllSquadsSelectedByGroup)]
        protected void WaitAllSquadsSelectedByGroup(string value, Dictionary<string, string> additionalParams)
        {
            ClearSkipEvents();
            _screenBattle = _guiManager.TryGet<ScreenBattle>();
            if (_screenBattle != null)
            {
                _screenBattle.OnAllSquadsSelectedByGroup += OnAllSquadsSelected;
            }
        }

        public override void ClearSkipEvents()
        {
            GameStateManager.SwitchComplete -= OnSwitchComplete;
            GameStateManager.GameStateChanged -= OnGameStateChanged;
            if (_screenBattle != null)
            {
                _screenBattle.OnAllSquadsSelectedByGroup -= OnAllSquadsSelected;
                _screenBattle = null;
            }
        }

        private void OnSwitchComplete(BattleVisualizer visualizer)
        {
            ClearSkipEvents();
            FireSkipAction();
        }

        private void OnGameStateChanged(GameState state)
        {
            if (state == GameState.Fight)
            {
                _inBattle = true;
                return;
            }

            if (!_inBattle)
                return;

            ClearSkipEvents();
            FireSkipAction();
        }

        private void OnAllSquadsSelected()
        {
            ClearSkipEvents();
            FireSkipAction();
        }
    }
}
