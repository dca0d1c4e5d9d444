namespace Elravan.Log
{
    /// <summary>
    /// The log file writer.
    /// </summary>
    public interface ILogger
    {
        void Log(string message);

        void LogError(string message);

        /// <summary>
        /// Writes the message marked out, so it is easy to find in the file.
        /// </summary>
        void Highlight(string message);
    }
}
