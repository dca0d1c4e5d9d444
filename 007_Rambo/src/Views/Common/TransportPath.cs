/*
 * Holds a transport route as serialized GizmoCube waypoints plus a departure direction;
 * PickupsPath adds nothing.
 */
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Views.Common
{
    public abstract class TransportPath : MonoBehaviour
    {
        [SerializeField] private GizmoCube[] _path;
        [SerializeField] private Vector3 _departureDirection;

        /// <summary>
        /// Returns each cube's localPosition, not its world position, in serialized order, as a new
        /// array on every call.
        /// </summary>
        public virtual Vector3[] GetPath()
        {
            var path = new Vector3[_path.Length];
            for (int i = 0; i < _path.Length; i++)
            {
                path[i] = _path[i].transform.localPosition;
            }

            return path;
        }

        public virtual Vector3 DepartureDirection { get { return _departureDirection; } }
    }

    public class PickupsPath : TransportPath
    {
    }
}
