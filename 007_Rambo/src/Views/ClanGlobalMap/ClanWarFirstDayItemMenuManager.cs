/*
 * Places a single WarFirstDayBaseElement label over a district of the clan war map and keeps it in
 * step with the base menu manager. CreateView loads the label prefab on the first call and reuses
 * it after that, but runs Setup again each time with the district id it is given. The overridden
 * hooks pass the manager's menu-shown flag and visibility on to the label, and UpdateView moves
 * and scales it to follow the district on screen. No buttons are registered, so the label's own
 * preview button is the only menu. Dispose destroys the label before the base class cleans up.
 */
using System.Collections.Generic;
using Elravan.Resources;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using CameraType = Rambo.Common.CameraType;

namespace Rambo.Views.ClanGlobalMap
{
    /// <summary>
    /// Menu manager of a district on the first day of a clan war: its label over the district on
    /// the clan war map, which opens its menu while the district is selected.
    /// </summary>
    public class ClanWarFirstDayItemMenuManager : MapItemMenuManager
    {
        private const string ViewPrefab = "Gui/ClanWar/WarFirstDayBaseElement";

        private WarFirstDayBaseElement _view;
        private RectTransform _viewTransform;

        protected override CameraType CameraType
        {
            get { return CameraType.ClanGlobalMap; }
        }

        public WarFirstDayBaseElement CreateView(int districtId, IDataCenter dataCenter)
        {
            if (_view == null)
            {
                var prefab = ResourceStorage.Instance.Get<GameObject>(ViewPrefab);
                _view = prefab.Asset.InstantiateInParent<WarFirstDayBaseElement>(
                    _dynamicCanvas != null ? _dynamicCanvas.GlobalPersistentContainer : transform, false);
                // The cast needs the prefab root to carry a RectTransform, otherwise it throws
                // InvalidCastException; caching it spares a lookup in every UpdateView.
                _viewTransform = (RectTransform)_view.transform;
            }

            // This runs on every call, including when the label already existed, so a reused label
            // takes the new district id and starts with its menu and highlight off.
            _view.Setup(districtId);
            return _view;
        }

        /// <summary>
        /// The district's only action is on its label.
        /// </summary>
        public override void InitButtons(Dictionary<CanvasButtonType, UnityAction> entries)
        {
        }

        /// <summary>
        /// Zero matches InitButtons, which registers nothing.
        /// </summary>
        public override int ButtonsCount()
        {
            return 0;
        }

        protected override void UpdateShowMenu()
        {
            if (_view != null)
            {
                // The label shows its preview button only when this flag is set and the district
                // is pending, as ShowMenu decides.
                _view.ShowMenu(_menuShown);
            }
        }

        protected override void SetVisible(bool enable)
        {
            if (_view != null)
            {
                _view.gameObject.SetActive(enable);
            }
        }

        protected override void UpdateView()
        {
            if (_view == null)
            {
                return;
            }

            // Projects the follow point, raised by the top GUI anchor offset, through this
            // manager's camera into canvas coordinates, so the label sits above the district.
            _viewTransform.anchoredPosition = _cameraManager.GetCanvasPosition(_camera, FollowPoint + _topGuiAnchor);
            _viewTransform.localScale = Vector3.one * GetUIScaleRatio();
        }

        public override void Dispose()
        {
            if (_view != null)
            {
                Destroy(_view.gameObject);
                // Clearing both references turns the other hooks into no-ops and lets a later
                // CreateView build a new label.
                _view = null;
                _viewTransform = null;
            }

            base.Dispose();
        }
    }
}
