/*
 * Unit view for a vehicle with a tower that turns on its own. Update moves the vehicle, turns the
 * body toward its move point and scrolls the tread material while moving. LateUpdate aims the
 * tower at the target and measures the tower's angle and side relative to the body.
 * SwitchAnimation uses that angle and side to turn a Fire request into a front, back, left or
 * right fire animation. Start points the tower toward the world origin, and Dead plays a destroyed
 * effect unless retreat is true.
 */
using System;
using System.Collections.Generic;
using Elravan.Configuration;
using Elravan.Log;
using Rambo.Battle.Fx;
using Rambo.Battle.Visualization;
using Rambo.Common;
using Rambo.Common.Tasks;
using UnityEngine;

namespace Rambo.Battle.View
{
    public class TankView : UnitView
    {
        [SerializeField]
        private float _treadRotationSpeed = 0.3f;

        [SerializeField]
        private LookAtController _towerController;

        [SerializeField]
        private Renderer _treadRenderer;

        private float _treadRotation;
        private float _towerAngle;
        private float _towerSign;

        private void Start()
        {
            // Signed angle from world forward to the direction of the origin; for example, a tower
            // at (-10, 0, 0) gives a direction of (1, 0, 0), an angle of 90 and a positive sign,
            // so +90.
            var lookAt =  (Vector3.zero - _towerController.RotationPoint.transform.position).normalized;
            var sign = Mathf.Sign(Vector3.Dot(Vector3.up, Vector3.Cross(Vector3.forward, lookAt)));
            var angle = Vector3.Angle(Vector3.forward, lookAt) * sign;
            _towerController.SetInitialAngle(angle);
        }

        public override void Update()
        {
            Move(Time.deltaTime);

            if (_isMoving && _lookAtController != null)
            {
                _lookAtController.LookAt(_moveTo);

                if (_treadRenderer != null)
                {
                    _treadRenderer.material.SetFloat("_Scroll1", _treadRotation);
                    _treadRenderer.material.SetFloat("_Scroll2", _treadRotation);
                    _treadRotation += _treadRotationSpeed * Time.deltaTime;
                    // The scroll offset grows by speed times frame time and wraps to 0 above 100;
                    // at speed 0.3 that is after about 333 seconds of moving.
                    if (_treadRotation > 100f) 
                    {
                        _treadRotation = 0f;
                    }
                }
            }
        }

        public void LateUpdate()
        {
            if (_towerController != null && _target != null)
            {
                var newTargetPos = _target.position;
                if (_targetCollider != null && _target != null)
                {
                    // With a collider, the tower aims at the collider's center offset by the
                    // target's position rather than at the pivot.
                    newTargetPos = _targetCollider.center + _target.position;
                }
                _towerController.LookUpdate(_isMoving, newTargetPos);
            }

            if (_towerController != null && _lookAtController != null)
            {
                // Unsigned angle from 0 to 180 between tower and body forward, plus the side,
                // taken from the same cross-product sign as in Start.
                _towerAngle =
                    Vector3.Angle(_towerController.RotationPoint.transform.forward, _lookAtController.RotationPoint.transform.forward);
                _towerSign =
                    Mathf.Sign(
                        Vector3.Dot(Vector3.up,
                            Vector3.Cross(_towerController.RotationPoint.transform.forward,
                                _lookAtController.RotationPoint.transform.forward)));
            }
        }

        public override void Dead(bool retreat)
        {
            if (!retreat)
            {
                // The destroyed effect receives this unit keyed by UnitId and starts once it has
                // been created.
                _effectManager.CreateEffect(LocationEffectType.TankDestroyed, gameObject.transform.position, evtedor.battle.State.instance, null, new Dictionary<int, UnitView> {{UnitId, this}}, new haxe.root.Array(new object[] {UnitId, true})).Then(effect => effect.StartEffect());
            }
            base.Dead(retreat);
        }

        public override void SwitchAnimation(AnimationType animationType, Action<AnimationType> onPlayed = null)
        {
            if (animationType == AnimationType.Fire)
            {
                // Within 45° of the body's forward plays Fire and 135° or more plays FireBack; in
                // between, a negative side sign picks FireRight and any other picks FireLeft. For
                // example, 90° with sign -1 gives FireRight.
                if (_towerAngle <= 45)
                {
                    _animator.PlayAnimation(AnimationType.Fire);
                }
                else if (_towerAngle >= 135)
                {
                    _animator.PlayAnimation(AnimationType.FireBack);
                }
                else if (_towerSign < 0)
                {
                    _animator.PlayAnimation(AnimationType.FireRight);
                }
                else
                {
                    _animator.PlayAnimation(AnimationType.FireLeft);
                }
            }
            else if (animationType == AnimationType.FireRight)
            {
                // A direct FireRight request stops the animator rather than playing anything.
                _animator.StopAnimation();
            }
            else
            {
                base.SwitchAnimation(animationType, onPlayed);
            }
        }
    }
}
