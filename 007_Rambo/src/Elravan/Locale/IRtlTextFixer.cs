namespace Elravan.Locale
{
    /// <summary>
    /// Turns right-to-left text into the form the text renderer shows correctly.
    /// </summary>
    public interface IRtlTextFixer
    {
        string Fix(string text);
    }
}
