/*
 * Scene component for the clan war battle map. It holds the own-clan, enemy-clan and first-day
 * placements, the prefabs placed on them, and the optional fog and lightmap settings. Awake caches
 * the ground material's "_Lines1" texture so that district borders can later be hidden and shown
 * again by swapping that texture out and back. SetEnabled starts the optional fog and lightmap
 * setup, and click events are routed through the level event handler.
 */
using UnityEngine;

using Rambo.Battle;
using Rambo.Common;
using Rambo.Views.Behaviours;
using Assets.Scripts.Rambo.Common;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanBattleLevel : MonoBehaviour
    {
        [SerializeField]
        private ClanGlobalMapPlacement _ownClanPlacement;

        [SerializeField]
        private ClanGlobalMapPlacement _enemyClanPlacement;

        [SerializeField]
        private ClanGlobalMapFirstDayPlacement _firstDayPlacement;

        [SerializeField]
        private PrefabName _mainBattleItemPrefab;

        [SerializeField]
        private PrefabName _battleItemPrefab;

        [SerializeField]
        private GameObject _firstDayItemPrefab;

        [SerializeField]
        private SetLightmapPerPrefab _lightMapSettings;

        [SerializeField]
        private LevelEventHandler _levelEventHandler;

        [SerializeField]
        private MeshRenderer _groundRenderer;
        
        /// <summary>
        /// Filled in Awake; stays null if Awake has not run yet.
        /// </summary>
        private Texture _districtBordersTexture;

        [SerializeField]
        private FogData _fog;

        public ClanGlobalMapPlacement OwnClanPlacement
        {
            get { return _ownClanPlacement; }
        }

        public ClanGlobalMapPlacement EnemyClanPlacement
        {
            get { return _enemyClanPlacement; }
        }

        public ClanGlobalMapFirstDayPlacement FirstDayPlacement
        {
            get { return _firstDayPlacement; }
        }

        public PrefabName MainBattleItemPrefab
        {
            get { return _mainBattleItemPrefab; }
        }

        public PrefabName BattleItemPrefab
        {
            get { return _battleItemPrefab; }
        }

        public GameObject FirstDayItemPrefab
        {
            get { return _firstDayItemPrefab; }
        }

        public FogData Fog
        {
            get { return _fog; }
        }

        #region MonoBehaviour

        void Awake()
        {
            // Renderer.material gives this renderer its own material instance, so the border
            // toggle below affects only this ground.
            _districtBordersTexture = _groundRenderer.material.GetTexture("_Lines1");
        }
        #endregion

        public void SetDistrictBordersEnabled(bool enabled)
        {
            // Clearing the texture to null hides the borders. Enabling puts the cached texture
            // back, which only works once Awake has cached it.
            _groundRenderer.material.SetTexture("_Lines1", enabled ? _districtBordersTexture : null);
        }

        public void SetListener(IClickEventListener listener)
        {
            // Clicks on the level reach the listener through the level event handler.
            _levelEventHandler.SetListener(listener);
        }

        public void SetEnabled(bool enabled)
        {
            // Only enabling does work, and fog and lightmap are each optional; disabling leaves
            // both as they are.
            if (enabled) {
                if (_fog != null) {
                    _fog.Initialize();
                }

                if (_lightMapSettings != null) {
                    _lightMapSettings.Initialize();
                }
            }
        }
    }
}
