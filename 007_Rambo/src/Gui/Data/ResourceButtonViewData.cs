/*
 * Resource id, sprite and color for a resource button, set in the Unity inspector and exposed
 * read-only.
 */
using System;
using UnityEngine;

namespace Rambo.Gui.Data
{
    [Serializable]
    public class ResourceButtonViewData
    {
        [SerializeField]
        private string _resource;
        [SerializeField]
        private Sprite _sprite;
        [SerializeField]
        private Color _color;

        public string Resource
        {
            get { return _resource; }
        }

        public Sprite Sprite
        {
            get { return _sprite; }
        }

        public Color Color
        {
            get { return _color; }
        }
    }
}
