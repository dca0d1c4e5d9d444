/*
 * Shader quality levels, ordered Low, Medium and High with values 0 to 2.
 */
namespace Rambo.Common
{
    public enum ShaderQuality
    {
        Low,
        Medium,
        High
    }
}
