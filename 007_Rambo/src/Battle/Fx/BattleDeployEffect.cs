/*
 * Shows a transport arriving with a squad and later departing. Init reads the unit id, position,
 * direction and squad id from args, picks the transport from the location's map definition and
 * loads its prefab asynchronously. Arrival plays once StartEffect has run and the animator exists,
 * in either order, since both paths call TryStartEffect. Departure needs two flags: the Start
 * animation has finished and Retreat has been called.
 */
using Elravan.Common.Resources;
using Elravan.Rambo.Resources;
using Elravan.Resources;
using evtedor.battle;
using Rambo.Battle.Visualization;
using System;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    public class BattleDeployEffect : LocationEffect
    {
        private Vector3 _deployDirection;
        private Vector3 _deployLinePosition;
        private GameObject _transportContainer;
        private AnimatorBase _animator;
        private bool _isStarted;
        private bool _isRetreating;
        private bool _isDeployed;
        private bool _isRetreated;
        private bool _timeToGo;
        private bool _isReadyToGo;
        private string _locationId;

        public int SquadId { get; private set; }

        /// <summary>
        /// Init reads this id to find the map definition, so it has to be set before Init.
        /// </summary>
        public override void SetLocation(string locationId) {
            _locationId = locationId;
        }

        public override void Init(State state, haxe.root.Array args, IFxDataProvider fxDataProvider) {
            base.Init(state, args, fxDataProvider);

            var unitId = args[0] as string;
            // Units in this map's selfdeployed list get transport id "None"; all other units use
            // the map's deployTransport.
            var mapdef = state.defs.maps.get(_locationId) as MapDef;

            //указываем на определенный тип транспорта для этого юнита
            string transportId = mapdef.selfdeployed.indexOf(unitId, 0) == -1 ? mapdef.deployTransport : "None";
            var pos            = args[1] as Vec2f;
            // Without a position argument the effect's own position is used; the Vec2f y becomes
            // world z on the ground plane.
            _deployLinePosition = pos == null ? transform.position : new Vector3((float) pos.x, 0, (float) pos.y);

            var dir           = args[2] as Vec2;
            _deployDirection  = dir == null ? Vector3.left : new Vector3((float) dir.x, 0, (float) dir.y);
            // BattleRetreatEffect later finds this effect by SquadId.
            SquadId           = (int) args[3];
            _transportContainer = new GameObject("Transport");
            _transportContainer.transform.parent = transform;

            IResource<GameObject> transportPrefab = ResourceStorage.Instance.Get<GameObject>(transportId);
            // With no resource for the id, OnTransportLoaded is never called, so _animator stays
            // null and none of the animation steps run.
            if(transportPrefab != null)
                transportPrefab.GetAsset(OnTransportLoaded);
        }

        public override void StartEffect() {
            base.StartEffect();

            _transportContainer.transform.position = _deployLinePosition;
            _transportContainer.transform.rotation = Quaternion.LookRotation(_deployDirection);

            _isStarted = true;

            TryStartEffect();
        }

        private void TryStartEffect() {
            if(_isStarted && _animator != null) {
                _animator.PlayAnimation(AnimationType.Arrival,              OnArrived);
            }
        }

        private void OnArrived(AnimationType type) {
            _isDeployed = true;
            // If a retreat began during arrival, ArrivalIdle plays instead of Idle.
            _animator.PlayAnimation(_isRetreating ? AnimationType.ArrivalIdle : AnimationType.Idle, null);
        }

        public void Retreat() {
            _timeToGo = true;
            if(_animator != null) {
                if(!TryDepart()) {
                    StartRetreat();
                }
            }           
        }

        public void StartRetreat() {
            if(_isRetreating || _isRetreated) {
                return;
            }

            _isRetreating = true;

            if(_animator != null) {
                if(!_animator.IsPlaying) {
                    // When Start finishes the transport is ready; it departs only if Retreat
                    // already set _timeToGo, otherwise it idles until Retreat calls TryDepart.
                    _animator.PlayAnimation(AnimationType.Start, t => {
                        _isReadyToGo = true;
                        if(!TryDepart()) {
                            _animator.PlayAnimation(AnimationType.Idle, null);
                        }
                    });
                } else if(_isDeployed) {
                    _animator.PlayAnimation(AnimationType.Idle, null);
                }
            }
         }

        private bool TryDepart() {
            if(_isReadyToGo && _timeToGo) {
                _animator.PlayAnimation(AnimationType.Departure, t => _isRetreated = true);
                return true;
            }

            return false;
        }

        public override bool IsComplete {
            // Example: deployed and never retreating gives true; deployed and retreating but not
            // yet departed gives false.
            get { return _isDeployed && (_isRetreated || !_isRetreating); }
        }

        private void OnTransportLoaded(GameObject prefab) {
            if(prefab != null) {
                GameObject transport = prefab.InstantiateInParent(_transportContainer.transform);
                _animator = transport.GetComponent<SkinMeshAnimator>();
            } else {
                // With no transport there is nothing to animate, so it counts as deployed at once.
                _isDeployed = true;
            }

            TryStartEffect();
        }
    }
}
