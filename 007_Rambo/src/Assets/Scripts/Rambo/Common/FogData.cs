using UnityEngine;

namespace Assets.Scripts.Rambo.Common
{
    /// <summary>
    /// The linear fog of a level: its color, and where it starts and ends at the nearest and at
    /// the farthest camera zoom. The level's shaders read the values as globals; the camera
    /// manager sets the fog for its zoom.
    /// </summary>
    [ExecuteInEditMode]
    public class FogData : MonoBehaviour
    {
        [SerializeField] private Color _fogColor = Color.gray;
        [SerializeField] private float _nearFogStart = 50f;
        [SerializeField] private float _nearFogEnd = 150f;
        [SerializeField] private float _farFogStart = 100f;
        [SerializeField] private float _farFogEnd = 300f;

        /// <summary>
        /// Makes this level's fog the current one, at the nearest zoom.
        /// </summary>
        public virtual void Initialize()
        {
            Shader.SetGlobalColor("_FogColor", _fogColor);
            SetFogLinearByZoom(0f);
        }

        /// <summary>
        /// zoom is 0 at the nearest camera distance and 1 at the farthest.
        /// </summary>
        public void SetFogLinearByZoom(float zoom)
        {
            Shader.SetGlobalFloat("_FogStart", Mathf.Lerp(_nearFogStart, _farFogStart, zoom));
            Shader.SetGlobalFloat("_FogEnd", Mathf.Lerp(_nearFogEnd, _farFogEnd, zoom));
        }
    }
}
