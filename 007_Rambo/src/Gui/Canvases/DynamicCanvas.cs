using Rambo.Services.ModelServices;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Gui.Canvases
{
    /// <summary>
    /// The canvas over the map that carries the menus, bubbles and popups of map items: a
    /// persistent layer for what stays on screen and a temporary one for popups, for the location,
    /// the global map and the npc chain map.
    /// </summary>
    public class DynamicCanvas : CanvasBase
    {
        public static DynamicCanvas Instance;

        [SerializeField] private RectTransform _persistentContainer;
        [SerializeField] private RectTransform _temporaryContainer;
        [SerializeField] private RectTransform _globalPersistentContainer;
        [SerializeField] private RectTransform _globalTemporaryContainer;
        [SerializeField] private RectTransform _npcChainGlobalPersistentContainer;

        private IDataCenter _dataCenter;

        public RectTransform PersistentContainer
        {
            get { return _persistentContainer; }
        }

        public RectTransform TemporaryContainer
        {
            get { return _temporaryContainer; }
        }

        public RectTransform GlobalPersistentContainer
        {
            get { return _globalPersistentContainer; }
        }

        public RectTransform GlobalTemporaryContainer
        {
            get { return _globalTemporaryContainer; }
        }

        public RectTransform NpcChainGlobalPersistentContainer
        {
            get { return _npcChainGlobalPersistentContainer; }
        }

        protected override void Awake()
        {
            base.Awake();
            Instance = this;
        }

        public void Init(IDataCenter dataCenter)
        {
            _dataCenter = dataCenter;
            UpdatePersistent(LocationMode.Normal);
        }

        /// <summary>
        /// The persistent menus show only while the player is not buying or moving an item.
        /// </summary>
        public void UpdatePersistent(LocationMode mode)
        {
            var visible = mode == LocationMode.Normal;
            SetActive(_persistentContainer, visible);
            SetActive(_globalPersistentContainer, visible);
            SetActive(_npcChainGlobalPersistentContainer, visible);
        }

        /// <summary>
        /// Turns the canvases of this object and below it on or off, as in the hero presentation.
        /// </summary>
        public void SetCanvasesEnabled(bool enabled)
        {
            foreach (var canvas in GetComponentsInChildren<Canvas>(true))
                canvas.enabled = enabled;
        }

        private static void SetActive(Component container, bool active)
        {
            if (container != null)
                container.gameObject.SetActive(active);
        }
    }
}
