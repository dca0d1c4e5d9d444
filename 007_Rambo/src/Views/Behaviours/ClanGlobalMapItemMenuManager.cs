using Rambo.GlobalMap;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using CameraType = Rambo.Common.CameraType;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// Menu manager of a ship on the clan war map: the bubble of the global map, with the ship's
    /// health bar or its member's info bubble hung on it.
    /// </summary>
    public class ClanGlobalMapItemMenuManager : GlobalMapItemMenuManager
    {
        private const int HealthCapacity = 100;

        private ResourceProgresBar _progressBar;
        private ClanShipInfoBubble _infoBubble;

        protected override CameraType CameraType
        {
            get { return CameraType.ClanGlobalMap; }
        }

        private ClanGlobalMapItemSettings ClanSettings
        {
            get { return _settings as ClanGlobalMapItemSettings; }
        }

        public GlobalItemBubble CreateBubble()
        {
            return GetBubble();
        }

        /// <summary>
        /// The ship's health, from 0 to 1.
        /// </summary>
        public void AddProgressBar(float healthPercent)
        {
            if (_progressBar == null)
            {
                _progressBar = ClanSettings.ProgressBarPrefab.InstantiateInParent<ResourceProgresBar>(GetBubble().transform, false);
                _progressBar.SetCapacity(HealthCapacity);
            }

            _progressBar.SetValue(Mathf.RoundToInt(Mathf.Clamp01(healthPercent) * HealthCapacity), true);
        }

        public void CreateInfoBubble(string playerName, int order, int badge, bool isEnemy)
        {
            if (_infoBubble == null)
            {
                _infoBubble = ClanSettings.InfoBubblePrefab.InstantiateInParent<ClanShipInfoBubble>(GetBubble().transform, false);
            }

            _infoBubble.Init(playerName, order, badge, isEnemy);
        }

        public void UpdateInfoBubleOpacity(float opacity)
        {
            if (_infoBubble != null)
            {
                _infoBubble.SetOpacity(opacity);
            }
        }

        public override void Dispose()
        {
            // Both hang on the bubble, which the base destroys.
            _progressBar = null;
            _infoBubble = null;
            base.Dispose();
        }
    }
}
