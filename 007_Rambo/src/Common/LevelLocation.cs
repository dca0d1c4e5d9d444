/*
 * Gives access to a location instance's Grid, LevelEventHandler and PrefabLightmapData, each
 * looked up once and then cached, and to named slot transforms set in the inspector. A loader
 * hands it its LevelData through SetLevelData. Initialize must run after that call for the level
 * data to be initialized, and it also hides the SportingBoat outside the player's own location.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
using Elravan.Resources;
using Rambo.Locations;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
 
namespace Rambo.Common
{
    public class LevelLocation : MonoBehaviour
    {
        private Grid _grid;
        private LevelData _levelData;
        private LevelEventHandler _levelEventHandler;
        private PrefabLightmapData _lightmapData;
        [SerializeField] private List<SlotData> _slots;
 
        public Grid Grid
        {
            // Searches inactive children too, unlike the LevelEventHandler lookup below.
            get { return _grid ?? (_grid = GetComponentInChildren<Grid>(true)); }
        }
        public LevelEventHandler LevelEventHandler
        {
            get { return _levelEventHandler ?? (_levelEventHandler = GetComponentInChildren<LevelEventHandler>()); }
        }
        public PrefabLightmapData LightmapData
        {
            get { return _lightmapData ?? (_lightmapData = GetComponent<PrefabLightmapData>()); }
        }
        [SerializeField] public SportingBoat SportingBoat;

        public void SetLevelData(LevelData levelData)
        {
            _levelData = levelData;
        }
 
        public void Initialize()
        {
            if (_levelData != null)
            {
                _levelData.Initialize();
            }
            // The boat stays active only when GameStateTools.IsOurLocation accepts the current
            // game state.
            if (SportingBoat != null && !GameStateTools.IsOurLocation(GameStateManager.GameState))
            {
                SportingBoat.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Linear search that returns the first slot whose Name equals slotId, or null when there
        /// is no slot list or no match.
        /// </summary>
        public Transform GetSlotPosition(string slotId)
        {
            if (_slots != null)
            {
                foreach (SlotData slot in _slots)
                {
                    if (slot.Name == slotId)
                    {
                        return slot.Container;
                    }
                }
            }
            return null;
        }
 
        [Serializable]
        public class SlotData
        {
            public string Name;
            public Transform Container;
        }
    }
}
