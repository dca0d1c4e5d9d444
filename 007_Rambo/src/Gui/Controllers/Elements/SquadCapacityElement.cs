/*
 * Shows squad slots as a SmartLayout grid of images, where the first value slots are filled and
 * the rest are empty. When value exceeds capacity, Init grows the slot count to value so that
 * every occupied slot still gets a cell: capacity 4 with value 6 gives six filled images.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class SquadCapacityElement : SmartLayout
    {
        [SerializeField] private Sprite _emptySprite;
        [SerializeField] private Sprite _filledSprite;

        private int _value;

        public void Init(int capacity, int value)
        {
            var maxValue = capacity;
            if (value > maxValue)
            {
                maxValue = value;
            }
            _value = value;
            Init(maxValue);
        }

        protected override Vector2 GetSize()
        {
            // Layout spacing uses the empty sprite's size for both kinds of cell.
            return _emptySprite.rect.size;
        }

        protected override GameObject CreateElement(int index)
        {
            GameObject spaceObject = new GameObject("Space");
            spaceObject.transform.SetParent(_rectTransform);
            spaceObject.transform.localRotation = Quaternion.identity;
            Image image = spaceObject.AddComponent<Image>();
            // Indices below _value get the filled sprite; capacity 5 with value 2 gives two filled
            // cells and three empty ones.
            image.sprite = index < _value ? _filledSprite : _emptySprite;
            image.SetNativeSize();

            return spaceObject;
        }
    }
}
