using UnityEngine;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// Shared selection visuals for map items, assigned in the inspector and read-only from code.
    /// </summary>
    public class CommonMapItemSettings : MonoBehaviour
    {
        [SerializeField] private AnimationClip _selectAnimation;
        [SerializeField]
        private Material _selectMaterial;

        public AnimationClip SelectAnimation {
            get { return _selectAnimation; }
        }

        public Material SelectMaterial {
            get { return _selectMaterial; }
        }
    }
}
