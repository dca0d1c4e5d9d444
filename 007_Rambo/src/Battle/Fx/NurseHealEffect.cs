/*
 * Sizes a heal beam to a given length and scales its range marker inversely.
 */
using Elravan.Log;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    public class NurseHealEffect : MonoBehaviour
    {
        [SerializeField]
        private Transform _healRay = null!;

        [SerializeField]
        private Transform _healRange = null!;

        /// <summary>
        /// Length 4 stretches the ray to 4 along x and shrinks the range to 0.25 on every axis; a
        /// zero or negative length only logs a warning.
        /// </summary>
        public void SetLength(float length)
        {
            if (length > 0)
            {
                if (_healRay != null)
                {
                    _healRay.localScale = new Vector3(length, 1, 1);
                }

                if (_healRange != null)
                {
                    _healRange.localScale = Vector3.one / length;
                }
            }
            else
            {
                Tracer.LogWarning("Отрицательная длина healRay, length = " + length);
            }
        }
    }
}
