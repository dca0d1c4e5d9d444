using System.Collections.Generic;
using Rambo.Battle.Visualization;
using Rambo.Common;
using UnityEngine;

namespace Rambo.Views
{
    /// <summary>
    /// The troop figures standing on a training ground. The placement prefab holds a spot per
    /// figure shown for a full squad; a squad below capacity fills the first spots in proportion.
    /// Figures follow the island camera's detail level while they stand.
    /// </summary>
    public class UnitPlacement : MonoBehaviour
    {
        [SerializeField]
        private Transform[] _spots = new Transform[0];

        private readonly List<GameObject> _units = new List<GameObject>();
        private GameObject _unitPrefab;
        private GameCamera _camera;

        public void Init(GameObject unitPrefab, int unitCount, int capacity)
        {
            _unitPrefab = unitPrefab;
            _camera = CameraManager.Instance != null ? CameraManager.Instance.GetCamera(CameraType.LocalIsland) : null;
            SetUnitCount(unitCount, capacity);
        }

        /// <summary>
        /// Shows as many figures as the squad's share of its capacity fills of the spots (at least
        /// one for a squad that is not empty).
        /// </summary>
        public void SetUnitCount(int unitCount, int capacity)
        {
            var shown = 0;
            if (unitCount > 0 && capacity > 0)
            {
                shown = Mathf.CeilToInt(_spots.Length * Mathf.Min(unitCount, capacity) / (float)capacity);
            }

            while (_units.Count > shown)
            {
                var last = _units[_units.Count - 1];
                _units.RemoveAt(_units.Count - 1);
                RemoveUnit(last);
            }

            while (_units.Count < shown && _unitPrefab != null)
            {
                var unit = Instantiate(_unitPrefab);
                PrepareAndPlaceUnit(unit, _camera, _spots[_units.Count]);
                _units.Add(unit);
            }
        }

        /// <summary>
        /// Stands a unit's model on a spot: a child of it at its origin, and its animators switched
        /// to the camera's detail level now and on each change (whoever removes the unit
        /// unsubscribes them).
        /// </summary>
        public static void PrepareAndPlaceUnit(GameObject unit, GameCamera camera, Transform place)
        {
            unit.transform.SetParent(place, false);
            unit.transform.localPosition = Vector3.zero;
            unit.transform.localRotation = Quaternion.identity;

            if (camera == null)
                return;

            foreach (var animator in unit.GetComponentsInChildren<AnimatorBase>())
            {
                animator.SwitchToLow(!camera.IsHiLod);
                camera.SwithToLow += animator.SwitchToLow;
            }
        }

        private void RemoveUnit(GameObject unit)
        {
            if (unit == null)
                return;

            if (_camera != null)
            {
                foreach (var animator in unit.GetComponentsInChildren<AnimatorBase>())
                {
                    _camera.SwithToLow -= animator.SwitchToLow;
                }
            }

            Destroy(unit);
        }

        private void OnDestroy()
        {
            foreach (var unit in _units)
            {
                RemoveUnit(unit);
            }

            _units.Clear();
        }
    }
}
