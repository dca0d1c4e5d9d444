using UnityEngine;

namespace Rambo.Battle.Visualization
{
    /// <summary>
    /// Turns the rotation point toward its target at a set speed, about the vertical axis only.
    /// </summary>
    public class LookAtController : LookAtControllerBase
    {
        [SerializeField]
        private float _rotationSpeed = 360f; // degrees per second

        private Quaternion? _targetRotation;

        /// <summary>
        /// Faces the given angle from +Z at once.
        /// </summary>
        public void SetInitialAngle(float angle)
        {
            _targetRotation = null;
            RotationPoint.transform.rotation = Quaternion.Euler(0f, angle, 0f);
        }

        public override void LookAt(Vector3 position, bool immediately = false)
        {
            var direction = position - RotationPoint.transform.position;
            direction.y = 0f;
            // A point right above or below gives no direction to turn to.
            if (direction.sqrMagnitude < 0.0001f)
                return;

            _targetRotation = Quaternion.LookRotation(direction);
            if (immediately)
            {
                RotationPoint.transform.rotation = _targetRotation.Value;
                _targetRotation = null;
            }
        }

        public override void Rotate(float deltaY)
        {
            _targetRotation = RotationPoint.transform.rotation * Quaternion.Euler(0f, deltaY, 0f);
        }

        public override void StopRotation()
        {
            _targetRotation = null;
        }

        /// <summary>
        /// Follows a target each frame. While the carrier moves, the part faces the target at once,
        /// so the carrier's own turning does not swing it away; standing, it turns at its speed.
        /// </summary>
        public void LookUpdate(bool isMoving, Vector3 target)
        {
            LookAt(target, isMoving);
        }

        private void Update()
        {
            if (!_targetRotation.HasValue)
                return;

            var rotationPoint = RotationPoint.transform;
            rotationPoint.rotation = Quaternion.RotateTowards(rotationPoint.rotation, _targetRotation.Value, _rotationSpeed * Time.deltaTime);
            if (rotationPoint.rotation == _targetRotation.Value)
                _targetRotation = null;
        }
    }
}
