using Elravan.Log;

namespace Rambo
{
    /// <summary>
    /// The client's names for the log tags its developer tools write under: the cheat and test
    /// helpers, and the server errors they meet.
    /// </summary>
    public static class LoggerTags
    {
        public const TagType Cheats = TagType.QA;

        public const TagType ServerErrors = TagType.SERVER;
    }
}
