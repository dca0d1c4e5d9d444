/*
 * Renders a shadow camera into a render texture and publishes the texture, a shadow colour and the
 * camera's projection data as global shader values. Start picks the texture size, the depth and
 * the culled layers from the quality level. LateUpdate pushes the matrix and size every frame, and
 * OnDestroy frees the texture. At the lowest quality level the object is switched off before any
 * texture is created.
 */
using UnityEngine;

namespace Rambo.Fx
{
    [ExecuteInEditMode]
    public class CustomShadowProjector : MonoBehaviour
    {
        #region Serialized
        [SerializeField]
        private Camera _camera;
        [SerializeField]
        private Color _ShadowColor = Color.black;
        #endregion

        #region Private
        private float _size;
        private Matrix4x4 _mtx;
        #endregion

        private void Start()
        {
            var qualityLevel = QualitySettings.GetQualityLevel();
            // Level 0 or below deactivates the object and skips all setup.
            if(qualityLevel <= 0)
            {
                gameObject.SetActive(false);
                return;
            }
            
            CameraSettings cameraSettings = CreateCameraSettings(qualityLevel);
            // The camera holds this texture until OnDestroy releases and destroys it.
            _camera.targetTexture = cameraSettings.CreateRenderTexture();
            _camera.cullingMask = cameraSettings.GetCullingMask();

            // _ShadowColor is read only here, so later changes to it are not picked up.
            SetShadowColors();
        }

        private void OnDestroy()
        {
            // There is nothing to free when Start returned early or no texture was assigned.
            if(_camera.targetTexture == null)
            {
                return;
            }

            _camera.targetTexture.Release();
            Destroy(_camera.targetTexture);
            _camera.targetTexture = null;
        }

        private void LateUpdate()
        {
            SetShadowVectors();
        }

        private void SetShadowColors()
        {
            Shader.SetGlobalTexture("_ProjectorShadow", _camera.targetTexture);
            Shader.SetGlobalColor("_ProjectorShadowColor", _ShadowColor);
        }

        private void SetShadowVectors()
        {
            // Inverse of cameraToWorld times projection, recomputed every frame so the shader
            // values track the camera as it moves.
            _mtx = (_camera.cameraToWorldMatrix * _camera.projectionMatrix).inverse;
            _size = _camera.orthographicSize;
		
            Shader.SetGlobalMatrix("_ProjectorMtx", _mtx);
            Shader.SetGlobalFloat("_ShadowProjSize", _size);
        }

        private CameraSettings CreateCameraSettings(int qualityLevel)
        {
            // Level 1 gets the medium settings; level 2 and above get the high ones.
            if(qualityLevel > 1)
            {
                return new HighQualityCameraSettings();
            }
            return new MediumQualityCameraSettings();
        }

        private abstract class CameraSettings
        {
            public abstract int TextureDepth { get; }
            public abstract int TextureSize { get; }
            public abstract string[] CullingMasks { get; }

            public RenderTexture CreateRenderTexture()
            {
                // Square texture, e.g. 512x512 with no depth buffer for medium, or 1024x1024 with
                // a 16-bit depth buffer for high.
                var renderTexture = new RenderTexture(TextureSize, TextureSize, TextureDepth);
                renderTexture.Create();
                return renderTexture;
            }

            public int GetCullingMask()
            {
                // Combines the named layers into one bit mask; high quality adds TransparentFx to
                // the medium layers.
                return LayerMask.GetMask(CullingMasks);
            }
        }

        private class MediumQualityCameraSettings : CameraSettings
        {
            public override int TextureDepth
            {
                get { return 0; }
            }

            public override int TextureSize
            {
                get { return 512; }
            }

            public override string[] CullingMasks
            {
                get { return new [] { "Active", "Interactive" }; }
            }
        }

        private class HighQualityCameraSettings : CameraSettings
        {
            public override int TextureDepth
            {
                get { return 16; }
            }

            public override int TextureSize
            {
                get { return 1024; }
            }

            public override string[] CullingMasks
            {
                get { return new [] { "Active", "Interactive", "TransparentFx"}; }
            }
        }
    }
}
