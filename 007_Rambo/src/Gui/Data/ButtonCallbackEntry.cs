/*
 * Holds what a callback button needs: caption, background color, optional background image name, a
 * desaturate flag and the action to run. Only the background color can be changed after
 * construction.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.Gui.Data
{
    public class ButtonCallbackEntry
    {
        public ButtonCallbackEntry(string text, UnityAction action, Color? color = null, string backImage = null, bool desaturate = false)
        {
            Text = text;
            // When no color is given, the background falls back to white.
            BackColor = color != null ? color.Value : Color.white;
            BackImage = backImage;
            Desaturate = desaturate;
            Action = action;
        }

        public string Text { get; private set; }
        public Color BackColor { get; set; }
        public string BackImage { get; private set; }
        public bool Desaturate { get; private set; }
        public UnityAction Action { get; private set; }
    }
}
