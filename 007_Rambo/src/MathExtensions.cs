/// <summary>
/// Integer helpers: an inclusive range test, and the byte at a bit offset, e.g. offset 8 gives bits
/// 8–15.
/// </summary>
public static class MathExtensions
{
    public static bool InRange(this int value, int min, int max)
    {
        return value >= min && value <= max;
    }

    public static byte ToByte(this int value, int offset = 0)
    {
        return (byte)((value >> offset) & 0xff);
    }
}
