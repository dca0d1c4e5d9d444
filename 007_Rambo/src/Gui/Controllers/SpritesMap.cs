/*
 * Serializable list of id and sprite pairs filled in the Unity inspector. Lookups, through
 * GetSprite or the indexer, scan the list in order and return the first match; for an unknown id
 * they log a warning and return null.
 */
using System;
using Elravan.Log;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    [Serializable]
    public class SpritesMap
    {
        [SerializeField]
        private SpriteData[] _spritesMap;

        [SerializeField, HideInInspector]
        private bool _foldout;

        public Sprite GetSprite(string id)
        {
            foreach (var pair in _spritesMap)
            {
                if (pair.Id == id)
                    return pair.Sprite;
            }

            Tracer.LogWarning("No sprite with key: " + id, TagType.Gui);
            return null;
        }

        public Sprite this[string key]
        {
            get { return GetSprite(key); }
        }
    }
}
