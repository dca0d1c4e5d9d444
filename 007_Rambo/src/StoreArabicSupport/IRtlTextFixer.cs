namespace StoreArabicSupport
{
    /// <summary>
    /// Turns a right-to-left text into the order and letter forms a left-to-right text renderer
    /// shows correctly.
    /// </summary>
    public interface IRtlTextFixer
    {
        string Fix(string text);
    }
}
