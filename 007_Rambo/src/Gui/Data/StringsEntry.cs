/*
 * Immutable holder pairing a title and a text with an object name; the constructor sets all three
 * once.
 */
namespace Rambo.Gui.Data
{
    public class StringsEntry
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public string ObjectName { get; private set; }

        public StringsEntry(string title, string text, string name)
        {
            Title = title;
            Text = text;
            ObjectName = name;
        }
    }
}
