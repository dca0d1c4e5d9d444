using UnityEngine;

namespace Assets.Scripts.Rambo.Fx
{
    /// <summary>
    /// Carries the glow of a selected building: the selection clip animates the factor, and each
    /// frame it is written into the selection material's property.
    /// </summary>
    public class BuildingGlowFactor : MonoBehaviour
    {
        [SerializeField]
        private float _factor;

        private Material _material;
        private string _property;

        public void Init(Material material, string property)
        {
            _material = material;
            _property = property;
            Apply();
        }

        private void LateUpdate()
        {
            Apply();
        }

        private void Apply()
        {
            if (_material != null)
            {
                _material.SetFloat(_property, _factor);
            }
        }
    }
}
