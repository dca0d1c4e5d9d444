using UnityEngine;

namespace Rambo.Views.Common
{
    /// <summary>
    /// A marker placed in a level prefab (a transport path's waypoint): it holds only its
    /// transform, and in the editor draws itself as a small cube so the path can be seen and moved.
    /// </summary>
    public class GizmoCube : MonoBehaviour
    {
        [SerializeField] private Color _color = Color.yellow;
        [SerializeField] private float _size = 0.5f;

#if UNITY_EDITOR
        private void OnDrawGizmos()
        {
            Gizmos.color = _color;
            Gizmos.DrawCube(transform.position, Vector3.one * _size);
        }
#endif
    }
}
