using UnityEngine;

namespace Rambo.Battle.Visualization
{
    /// <summary>
    /// Turns a part of a model (a turret, a body) about the vertical axis toward what it should
    /// face.
    /// </summary>
    public abstract class LookAtControllerBase : MonoBehaviour
    {
        [SerializeField]
        private GameObject _rotationPoint;

        /// <summary>
        /// The object that is turned.
        /// </summary>
        public GameObject RotationPoint
        {
            get { return _rotationPoint; }
        }

        /// <summary>
        /// Turns toward the position; with immediately set it faces it at once instead of turning
        /// at its speed.
        /// </summary>
        public abstract void LookAt(Vector3 position, bool immediately = false);

        /// <summary>
        /// Turns by the given degrees from where it faces now.
        /// </summary>
        public abstract void Rotate(float deltaY);

        /// <summary>
        /// Stops any turn under way where it is.
        /// </summary>
        public abstract void StopRotation();
    }
}
