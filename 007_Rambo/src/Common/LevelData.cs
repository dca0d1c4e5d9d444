/*
 * Fog data that also publishes its ground texture, tiling and light compensation as global shader
 * values, in edit mode too. It registers itself with CameraManager only while playing, and at that
 * point the manager instance must already be set.
 */
using Assets.Scripts.Rambo.Common;
using UnityEngine;

namespace Rambo.Common
{
	[ExecuteInEditMode]
    public class LevelData : FogData
    {
		[SerializeField]
		private Texture _baseGroundTexture;
		[SerializeField]
		private float _baseGroundTextureTile = 0.1f;
		[SerializeField]
		private Color _baseGroundLightCompensation = Color.gray;

		public override void Initialize()
        {
			base.Initialize();
			Shader.SetGlobalTexture("_BaseGroundTexture", _baseGroundTexture);
			Shader.SetGlobalFloat("_baseGroundTextureTile", _baseGroundTextureTile);
			Shader.SetGlobalColor("_BaseGroundLightCompensation", _baseGroundLightCompensation);
			if (Application.isPlaying)
			{
				CameraManager.Instance.SetFogData(this);
			}
		}
    }
}
