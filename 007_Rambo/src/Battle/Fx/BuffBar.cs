using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Battle.Fx
{
    /// <summary>
    /// The row of buff icons over a health bar, one icon per buff in force.
    /// </summary>
    public class BuffBar : MonoBehaviour
    {
        [SerializeField]
        private RawImage _iconPrefab;

        private readonly Dictionary<string, RawImage> _icons = new Dictionary<string, RawImage>();

        /// <summary>
        /// A buff already shown keeps its icon.
        /// </summary>
        public void AddBuff(string buffId, Texture icon)
        {
            if (_icons.ContainsKey(buffId))
                return;

            var image = Instantiate(_iconPrefab, transform, false);
            image.texture = icon;
            image.gameObject.SetActive(true);
            _icons.Add(buffId, image);
        }

        public void RemoveBuff(string buffId)
        {
            RawImage image;
            if (!_icons.TryGetValue(buffId, out image))
                return;

            _icons.Remove(buffId);
            Destroy(image.gameObject);
        }
    }
}
