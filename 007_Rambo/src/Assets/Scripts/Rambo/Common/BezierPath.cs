using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Rambo.Common
{
    /// <summary>
    /// A smooth path through a list of points, made of one cubic Bezier curve between each two
    /// neighbours. The curve leaves a point along the line from its previous neighbour to its next
    /// one, so the path has no corners.
    /// </summary>
    public class BezierPath
    {
        private const int SegmentsPerCurve = 10;

        private readonly List<Vector3> _controlPoints = new List<Vector3>();

        /// <summary>
        /// Builds the curves through the points; scale is how far the control points lie from a
        /// point, as a part of the distance between its neighbours.
        /// </summary>
        public void Interpolate(List<Vector3> points, float scale)
        {
            _controlPoints.Clear();
            if (points.Count < 2)
            {
                _controlPoints.AddRange(points);
                return;
            }

            for (int i = 0; i < points.Count - 1; i++)
            {
                var tangentStart = points[i + 1] - points[Mathf.Max(i - 1, 0)];
                var tangentEnd = points[Mathf.Min(i + 2, points.Count - 1)] - points[i];

                _controlPoints.Add(points[i]);
                _controlPoints.Add(points[i] + tangentStart * scale);
                _controlPoints.Add(points[i + 1] - tangentEnd * scale);
            }

            _controlPoints.Add(points[points.Count - 1]);
        }

        /// <summary>
        /// Points along the whole path, the same number on each curve; the points it was built
        /// through are among them, unchanged.
        /// </summary>
        public List<Vector3> GetDrawingPoints2()
        {
            var drawingPoints = new List<Vector3>();
            int curveCount = (_controlPoints.Count - 1) / 3;
            for (int curve = 0; curve < curveCount; curve++)
            {
                int first = curve * 3;
                drawingPoints.Add(_controlPoints[first]);
                for (int segment = 1; segment < SegmentsPerCurve; segment++)
                {
                    float t = segment / (float)SegmentsPerCurve;
                    drawingPoints.Add(CalculateBezierPoint(t, _controlPoints[first], _controlPoints[first + 1],
                        _controlPoints[first + 2], _controlPoints[first + 3]));
                }
            }

            if (_controlPoints.Count > 0)
                drawingPoints.Add(_controlPoints[_controlPoints.Count - 1]);

            return drawingPoints;
        }

        private static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
        {
            float u = 1f - t;
            return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
        }
    }
}
