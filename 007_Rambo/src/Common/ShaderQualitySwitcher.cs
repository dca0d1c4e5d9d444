using UnityEngine;

namespace Rambo.Common
{
    /// <summary>
    /// Picks the shader quality for the device's quality level and switches the shaders to it
    /// through a global keyword per quality.
    /// </summary>
    public static class ShaderQualitySwitcher
    {
        private static readonly string[] Keywords = { "SHADER_QUALITY_LOW", "SHADER_QUALITY_MEDIUM", "SHADER_QUALITY_HIGH" };

        /// <summary>
        /// The lowest quality level gives low shaders, the next medium, any higher one high.
        /// </summary>
        public static ShaderQuality GetQuality()
        {
            int level = QualitySettings.GetQualityLevel();
            if (level <= 0)
                return ShaderQuality.Low;
            return level == 1 ? ShaderQuality.Medium : ShaderQuality.High;
        }

        public static void SetupShaderQuality(ShaderQuality quality)
        {
            for (int i = 0; i < Keywords.Length; i++)
            {
                if (i == (int)quality)
                    Shader.EnableKeyword(Keywords[i]);
                else
                    Shader.DisableKeyword(Keywords[i]);
            }
        }
    }
}
