using UnityEngine;

namespace Assets.Rambo.Utils
{
    /// <summary>
    /// Arcs over a straight line (a shell's flight, a lightning bolt): the height is a parabola over
    /// the line's main horizontal axis, fitted through the start, the top and the end. The Vector4
    /// holds the parabola's a, b and c, and which axis it runs over (0 for x, 1 for z).
    /// </summary>
    public static class ParabolicUtils
    {
        public static Vector4 GetParabolicAbc(Vector3 start, Vector3 top, Vector3 end)
        {
            var delta = end - start;
            var axis = Mathf.Abs(delta.x) >= Mathf.Abs(delta.z) ? 0f : 1f;
            float u0 = Along(start, axis), u1 = Along(top, axis), u2 = Along(end, axis);

            var denominator = (u0 - u1) * (u0 - u2) * (u1 - u2);
            // A line straight up or down has no horizontal run to bend over; it keeps the start's
            // height.
            if (Mathf.Abs(denominator) < 0.000001f)
                return new Vector4(0f, 0f, start.y, axis);

            var a = (u2 * (top.y - start.y) + u1 * (start.y - end.y) + u0 * (end.y - top.y)) / denominator;
            var b = (u2 * u2 * (start.y - top.y) + u1 * u1 * (end.y - start.y) + u0 * u0 * (top.y - end.y)) / denominator;
            var c = (u1 * u2 * (u1 - u2) * start.y + u2 * u0 * (u2 - u0) * top.y + u0 * u1 * (u0 - u1) * end.y) / denominator;
            return new Vector4(a, b, c, axis);
        }

        /// <summary>
        /// The point of the line from start to end at the given distance from start, raised onto
        /// the arc.
        /// </summary>
        public static Vector3 GetParabolicPosByLength(Vector3 start, Vector3 end, Vector4 abc, float length)
        {
            return GetParabolicPosByLength(start + (end - start).normalized * length, abc);
        }

        /// <summary>
        /// A point of the straight line raised onto the arc.
        /// </summary>
        public static Vector3 GetParabolicPosByLength(Vector3 pointOnLine, Vector4 abc)
        {
            var u = Along(pointOnLine, abc.w);
            return new Vector3(pointOnLine.x, abc.x * u * u + abc.y * u + abc.z, pointOnLine.z);
        }

        private static float Along(Vector3 point, float axis)
        {
            return axis == 0f ? point.x : point.z;
        }
    }
}
