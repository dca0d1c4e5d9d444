/*
 * Fills a floating GUI label for a grabbed resource. Init sets the icon from the sprite map and
 * the value text, and colours the text and outline from the colour entry whose resource type
 * matches.
 */
using Rambo.Gui.Controllers;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Fx
{
    public class GrabResourceGuiEffect : MonoBehaviour
    {
        [SerializeField] Image _resourceIcon;
        [SerializeField] Text _text;
        [SerializeField] Outline _outline;
        [SerializeField] ResourceColorEntry[] _colorEntries;
        [SerializeField] SpritesMap _spritesData;

        public void Init(string resourceType, string value)
        {
            // A null or empty value returns before anything is changed, so the icon, text and
            // colours keep their previous state.
            if (String.IsNullOrEmpty(value))
            {
                return;
            }


            // The entry is read without a null check, so resourceType must have a matching entry
            // in _colorEntries.
            var colorEntry = GetResourceColor(resourceType);

            _resourceIcon.sprite = _spritesData.GetSprite(resourceType);
            _resourceIcon.preserveAspect = true;

            _text.text = value;
            _text.color = colorEntry.TextColor;

            _outline.effectColor = colorEntry.OutlineColor;
        }

        /// <summary>
        /// Linear scan with ordinal string equality. The first matching entry wins, and null is
        /// returned when nothing matches.
        /// </summary>
        private ResourceColorEntry GetResourceColor(string resourceType)
        {
            foreach (var resourceColorEntry in _colorEntries)
            {
                if (resourceColorEntry.ResourceType == resourceType)
                    return resourceColorEntry;
            }
            return null;
        }

        /// <summary>
        /// Inspector row that gives one resource type its text colour and outline colour.
        /// </summary>
        [Serializable]
        internal class ResourceColorEntry
        {
            [SerializeField] private string _resourceType;
            [SerializeField] private Color _textColor;
            [SerializeField] private Color _outlineColor;

            public string ResourceType { get { return _resourceType; } }
            public Color TextColor { get { return _textColor; } }
            public Color OutlineColor { get { return _outlineColor; } }
        }
    }
}
