using Elravan.Log;
using UnityEngine;

namespace Rambo.Common
{
    /// <summary>
    /// Chooses the shader variants for the device: one global keyword per quality, only the chosen
    /// one on.
    /// </summary>
    public static class ShaderQualitySwitcher
    {
        private static readonly string[] Keywords = { "QUALITY_LOW", "QUALITY_MEDIUM", "QUALITY_HIGH" };

        /// <summary>
        /// Follows the graphics quality level: the lowest level gets the low shaders, the next the
        /// medium ones, any higher the high ones.
        /// </summary>
        public static ShaderQuality GetQuality()
        {
            var level = QualitySettings.GetQualityLevel();
            if (level <= 0)
            {
                return ShaderQuality.Low;
            }

            return level == 1 ? ShaderQuality.Medium : ShaderQuality.High;
        }

        public static void SetupShaderQuality(ShaderQuality quality)
        {
            for (var i = 0; i < Keywords.Length; i++)
            {
                if (i == (int)quality)
                {
                    Shader.EnableKeyword(Keywords[i]);
                }
                else
                {
                    Shader.DisableKeyword(Keywords[i]);
                }
            }

            Tracer.Log("Shader quality: " + quality, TagType.App);
        }
    }
}
