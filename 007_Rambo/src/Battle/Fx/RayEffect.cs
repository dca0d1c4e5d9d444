/*
 * Stretches a ray transform along its z axis to a given length and keeps its x and y scale; a
 * length of zero or less only logs a warning.
 */
using Elravan.Log;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    public class RayEffect : MonoBehaviour
    {
        [SerializeField]
        private Transform _ray = null!;

        public void SetLength(float length)
        {
            if (length > 0)
            {
                if (_ray != null)
                {
                    _ray.localScale = new Vector3(_ray.localScale.x, _ray.localScale.y, length);
                }
            }
            else
            {
                Tracer.LogWarning("Отрицательная длина ray, length = " + length);
            }
        }
    }
}
