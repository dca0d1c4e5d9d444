using System;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// One entry of a sprites map: a sprite under its key.
    /// </summary>
    [Serializable]
    public class SpriteData
    {
        [SerializeField]
        private string _id;

        [SerializeField]
        private Sprite _sprite;

        public string Id
        {
            get { return _id; }
        }

        public Sprite Sprite
        {
            get { return _sprite; }
        }
    }
}
