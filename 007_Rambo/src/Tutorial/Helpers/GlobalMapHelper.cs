using System;
using System.Collections.Generic;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The tutorial's work on the global maps: only one cell's bubble taking taps, the enemy
    /// ships of the clan global map highlighted, and waiting for the player to be at a place of
    /// the game (a GameState name).
    /// </summary>
    public class GlobalMapHelper : BaseHelper
    {
        private string _awaitedLocation;

        public GlobalMapHelper(IDataCenter dataCenter, ISharedLogic logic) : base(dataCenter)
        {
        }

        [ActionHandler(TutorStartActionType.UnlockGlobalMapCellTap)]
        protected void UnlockGlobalMapCellTap(string value, Dictionary<string, string> additionalParams)
        {
            _dataCenter.GlobalMapView.SetBubblesInteractable(false);
            _dataCenter.GlobalMapView.SetBubbleInteractable(value);
        }

        /// <summary>
        /// The step's "mainBase" (false by default) highlights the enemies' main ship only.
        /// </summary>
        [ActionHandler(TutorStartActionType.HighlightClanGlobalEnemiesOn)]
        protected void HighlightClanGlobalEnemiesOn(string value, Dictionary<string, string> additionalParams)
        {
            _dataCenter.ClanGlobalMapView.SetBuildingsHighlightState(true, false, IsMainBase(additionalParams));
        }

        [ActionHandler(TutorStartActionType.HighlightClanGlobalEnemiesOff)]
        protected void HighlightClanGlobalEnemiesOff(string value, Dictionary<string, string> additionalParams)
        {
            _dataCenter.ClanGlobalMapView.SetBuildingsHighlightState(false, false, IsMainBase(additionalParams));
        }

        [SkipHandler(TutorSkipActionType.CurrentLocation)]
        protected void WaitCurrentLocation(string value, Dictionary<string, string> additionalParams)
        {
            ClearSkipEvents();
            if (GameStateManager.GameState.ToString() == value)
            {
                FireSkipAction();
                return;
            }

            _awaitedLocation = value;
            GameStateManager.GameStateChanged += OnGameStateChanged;
        }

        public override void ClearSkipEvents()
        {
            GameStateManager.GameStateChanged -= OnGameStateChanged;
            _awaitedLocation = null;
        }

        private void OnGameStateChanged(GameState state)
        {
            if (state.ToString() != _awaitedLocation)
                return;

            ClearSkipEvents();
            FireSkipAction();
        }

        private static bool IsMainBase(Dictionary<string, string> additionalParams)
        {
            string mainBase;
            return additionalParams != null && additionalParams.TryGetValue("mainBase", out mainBase) && bool.Parse(mainBase);
        }
    }
}
