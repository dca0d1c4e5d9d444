using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rambo.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// Moves, locks and zooms the camera for the tutorial: onto a map item (by its def id or its
    /// id), a slot, a point of the map, or a cell of the global map. A move takes the step's
    /// "time" (seconds, half a second by default).
    /// </summary>
    public class CameraHelper : BaseHelper
    {
        private const float DefaultMoveTime = 0.5f;

        public CameraHelper(IDataCenter dataCenter, ISharedLogic logic) : base(dataCenter)
        {
        }

        public void MoveTo(Vector3 point, Dictionary<string, string> additionalParams = null)
        {
            if (CameraManager.Instance == null)
                return;

            CameraManager.Instance.MoveCameraAnimated(point, GetMoveTime(additionalParams));
        }

        [ActionHandler(TutorStartActionType.MoveCameraToObject)]
        protected void MoveCameraToObject(string value, Dictionary<string, string> additionalParams)
        {
            var view = MapHelper.FindItemView(_dataCenter, value);
            if (view != null)
            {
                MoveTo(_dataCenter.MapView.GetMapItemPosition(view.ItemId), additionalParams);
            }
        }

        [ActionHandler(TutorStartActionType.MoveCameraToSlot)]
        protected void MoveCameraToSlot(string value, Dictionary<string, string> additionalParams)
        {
            var slot = _dataCenter.LocationView.LevelLocation.GetSlotPosition(value);
            if (slot != null)
            {
                MoveTo(slot.position, additionalParams);
            }
        }

        /// <summary>
        /// The value is the map point "x,y" in map coordinates.
        /// </summary>
        [ActionHandler(TutorStartActionType.MoveCameraToCoords)]
        protected void MoveCameraToCoords(string value, Dictionary<string, string> additionalParams)
        {
            var parts = value.Split(',').Select(p => float.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToArray();
            MoveTo(Converter.Vector2ToVector3(new Vector2(parts[0], parts[1])), additionalParams);
        }

        [ActionHandler(TutorStartActionType.MoveCameraToGlobalCell)]
        protected void MoveCameraToGlobalCell(string value, Dictionary<string, string> additionalParams)
        {
            MoveTo(_dataCenter.GlobalMapView.GetCellPosition(value), additionalParams);
        }

        /// <summary>
        /// Objects of the global map stand on its cells, so the value is the object's cell.
        /// </summary>
        [ActionHandler(TutorStartActionType.MoveCameraToGlobalObject)]
        protected void MoveCameraToGlobalObject(string value, Dictionary<string, string> additionalParams)
        {
            MoveCameraToGlobalCell(value, additionalParams);
        }

        [ActionHandler(TutorStartActionType.LockCamera)]
        protected void LockCamera(string value, Dictionary<string, string> additionalParams)
        {
            if (CameraManager.Instance != null)
            {
                CameraManager.Instance.LockCameraMovement = bool.Parse(value);
            }
        }

        [ActionHandler(TutorStartActionType.ZoomCamera)]
        protected void ZoomCamera(string value, Dictionary<string, string> additionalParams)
        {
            if (CameraManager.Instance != null)
            {
                CameraManager.Instance.SetZoom(float.Parse(value, CultureInfo.InvariantCulture));
            }
        }

        private static float GetMoveTime(Dictionary<string, string> additionalParams)
        {
            string time;
            if (additionalParams != null && additionalParams.TryGetValue("time", out time))
            {
                return float.Parse(time, CultureInfo.InvariantCulture);
            }

            return DefaultMoveTime;
        }
    }
}
