using System;
using UnityEngine;

namespace Assets.Scripts.Rambo.Common
{
    /// <summary>
    /// The baked lighting of a level prefab, kept on the prefab itself because levels are loaded
    /// into a scene that has no lightmaps of its own: each renderer's lightmap and the part of it
    /// the renderer uses. Initialize hands them to the renderers through property blocks, which
    /// the level's shaders read.
    /// </summary>
    public class SetLightmapPerPrefab : MonoBehaviour
    {
        [Serializable]
        public struct RendererInfo
        {
            public Renderer renderer;
            public int lightmapIndex;

            /// <summary>
            /// x and y scale the renderer's lightmap coordinates, z and w offset them.
            /// </summary>
            public Vector4 lightmapScaleOffset;
        }

        [SerializeField] private RendererInfo[] _rendererInfos = new RendererInfo[0];
        [SerializeField] private Texture2D[] _lightmaps = new Texture2D[0];

        /// <summary>
        /// Lights this level's renderers with its baked lightmaps. Renderers that are gone, or that
        /// name a lightmap the prefab does not hold, are left as they are.
        /// </summary>
        public void Initialize()
        {
            foreach (var info in _rendererInfos)
            {
                if (info.renderer == null || info.lightmapIndex < 0 || info.lightmapIndex >= _lightmaps.Length)
                {
                    continue;
                }

                var block = new MaterialPropertyBlock();
                block.SetTexture("_LightMap", _lightmaps[info.lightmapIndex]);
                block.SetFloat("_LightMapScaleX", info.lightmapScaleOffset.x);
                block.SetFloat("_LightMapScaleY", info.lightmapScaleOffset.y);
                block.SetFloat("_LightMapOffsetX", info.lightmapScaleOffset.z);
                block.SetFloat("_LightMapOffsetY", info.lightmapScaleOffset.w);
                info.renderer.SetPropertyBlock(block);
            }
        }
    }
}
