/*
 * Pretty-prints a compact JSON string by walking it one character at a time and adding line breaks
 * and four-space indents around brackets and commas. It tracks whether the current character is
 * inside a string literal, so brackets, commas and colons inside strings are copied unchanged.
 * Indentation depth is a running counter raised by each opening bracket and lowered by each
 * closing one. The Extensions class supplies the ForEach used to repeat the indent string, and a
 * lazy variant that runs an action only as a sequence is read.
 */
using System;
using System.Text;
using System.Linq;

internal class JsonHelper
{
    const string INDENT_STRING = "    ";

    public static String FormatJson(string str)
    {
        var indent = 0;
        var quoted = false;
        var sb = new StringBuilder();
        for (var i = 0; i < str.Length; i++)
        {
            var ch = str[i];
            switch (ch)
            {
                case '{':
                case '[':
                    sb.Append(ch);
                    if (!quoted)
                    {
                        sb.AppendLine();
                        Enumerable.Range(0, ++indent).ForEach(item => sb.Append(INDENT_STRING));
                    }
                    break;
                case '}':
                case ']':
                    // A closing bracket goes on its own line one level shallower; at depth 2 the
                    // break is followed by one indent and then the bracket.
                    if (!quoted)
                    {
                        sb.AppendLine();
                        Enumerable.Range(0, --indent).ForEach(item => sb.Append(INDENT_STRING));
                    }
                    sb.Append(ch);
                    break;
                case '"':
                    sb.Append(ch);
                    // Counts the backslashes right before the quote: one backslash leaves escaped
                    // true, so the quote stays inside the string, while two flip it back to false
                    // and the quote opens or closes a string.
                    bool escaped = false;
                    var index = i;
                    while (index > 0 && str[--index] == '\\')
                        escaped = !escaped;
                    if (!escaped)
                        quoted = !quoted;
                    break;
                case ',':
                    sb.Append(ch);
                    if (!quoted)
                    {
                        sb.AppendLine();
                        Enumerable.Range(0, indent).ForEach(item => sb.Append(INDENT_STRING));
                    }
                    break;
                // Outside strings a colon gets one trailing space, so "a":1 is written as "a": 1.
                case ':':
                    sb.Append(ch);
                    if (!quoted)
                        sb.Append(" ");
                    break;
                // Every other character, including any whitespace already in the input, is copied
                // unchanged.
                default:
                    sb.Append(ch);
                    break;
            }
        }
        return sb.ToString();
    }
}

static class Extensions
{
    /// <summary>
    /// Runs the action on every item immediately, reading the whole sequence; FormatJson uses it
    /// with Enumerable.Range to append the indent string n times.
    /// </summary>
    public static void ForEach<T>(this System.Collections.Generic.IEnumerable<T> ie, Action<T> action)
    {
        foreach (var i in ie)
        {
            action(i);
        }
    }

    /// <summary>
    /// Runs the action on each item as the sequence is read, and passes the item on; nothing runs
    /// until then.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<T> LazyEach<T>(this System.Collections.Generic.IEnumerable<T> ie, Action<T> action)
    {
        foreach (var i in ie)
        {
            action(i);
            yield return i;
        }
    }
}
