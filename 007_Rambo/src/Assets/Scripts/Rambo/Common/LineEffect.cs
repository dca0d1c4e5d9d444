using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Rambo.Common
{
    /// <summary>
    /// Draws a piece of a path on the map with its line renderer, in the color of a passed or of a
    /// still open piece.
    /// </summary>
    [RequireComponent(typeof(LineRenderer))]
    public class LineEffect : MonoBehaviour
    {
        [SerializeField] private Color _completedColor = Color.white;
        [SerializeField] private Color _uncompletedColor = Color.gray;

        public void Init(List<Vector3> points, bool completed)
        {
            var line = GetComponent<LineRenderer>();
            line.positionCount = points.Count;
            for (int i = 0; i < points.Count; i++)
                line.SetPosition(i, points[i]);
            line.startColor = completed ? _completedColor : _uncompletedColor;
        }
    }
}
