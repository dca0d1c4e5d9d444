/*
 * Lays out a given number of generated elements as a centred grid under a RectTransform, taking
 * the column count and scale from a serialized table keyed by maximum capacity. Subclasses supply
 * the element size and create each element by index. Init first removes existing children, then
 * creates elements row by row, left to right, so index order matches reading order from the top
 * row down.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public abstract class SmartLayout : MonoBehaviour
    {
        [SerializeField] private Vector2  _maxMargin;

        [SerializeField] protected RectTransform _rectTransform;
        /// <summary>
        /// The lookup in GetSpaceSpriteEntry assumes ascending MaxCapacity and at least one entry.
        /// </summary>
        [SerializeField] SmartLayoutElementEntry[] _columns;

        [Serializable]
        public class SmartLayoutElementEntry
        {
            public int MaxCapacity;
            public int Columns;
            public float Scale;
        }

        protected abstract Vector2 GetSize();
        protected abstract GameObject CreateElement(int index);

        protected void Init(int capacity)
        {
            Clear();

            SmartLayoutElementEntry columns = GetSpaceSpriteEntry(capacity);

            float scale = columns.Scale;
            int numOfCol = columns.Columns;
            // For example, capacity 7 with 3 columns gives 3 rows.
            int numOfRow = Mathf.CeilToInt((float)capacity / numOfCol);
            Vector2 spriteSize = GetSize();
            // Spacing fills the available width but is capped at element size plus margin. With
            // one column or one row the divisor would be zero, so the cap is used directly.
            float horizontalSpacing = numOfCol > 1 ? Mathf.Min((_rectTransform.sizeDelta.x - spriteSize.x * scale) / (numOfCol - 1), spriteSize.x * scale + _maxMargin.x) : spriteSize.x * scale + _maxMargin.x;
            float verticalSpacing = numOfRow > 1 ? Mathf.Min((_rectTransform.sizeDelta.y - spriteSize.y * scale) / (numOfRow- 1), spriteSize.y * scale + _maxMargin.y) : spriteSize.y * scale + _maxMargin.y;
            // The first row starts above the parent's origin so that the rows sit evenly around
            // it: 3 rows at spacing 100 land at y 100, 0 and -100.
            float verticalBegin = verticalSpacing * (numOfRow - 1) / 2;

            int index = 0;

            for (int row = 0; row < numOfRow; row++)
            {
                // The last row may be shorter: capacity 7 in 3 columns gives rows of 3, 3 and 1,
                // and each row is centred on its own count through horBegin.
                int rowCount = Mathf.Min(capacity - row * numOfCol, numOfCol);
                float horBegin = -horizontalSpacing * (rowCount - 1) / 2;
                for (int col = 0; col < rowCount; col++)
                {
                    var prefab = CreateElement(index++);
                    prefab.transform.localPosition = new Vector3(horBegin + horizontalSpacing * col, verticalBegin - verticalSpacing * row);
                    // The scale is applied to each element, matching the scaled size that was used
                    // for spacing.
                    prefab.transform.localScale = Vector3.one * scale;
                }
            }
        }

        /// <summary>
        /// Scans from the last entry backwards and stops at the first entry too small for the
        /// capacity. With MaxCapacity 4, 9 and 16, capacity 6 picks 9, and capacity 20 fits none,
        /// so it falls back to the last entry.
        /// </summary>
        private SmartLayoutElementEntry GetSpaceSpriteEntry(int capacity)
        {
            SmartLayoutElementEntry entry = _columns[_columns.Length - 1];
            for (int i = _columns.Length - 1; i >= 0; i--)
            {
                if (capacity <= _columns[i].MaxCapacity)
                {
                    entry = _columns[i];
                }
                else
                {
                    break;
                }
            }
            return entry;
        }

        private void Clear()
        {
            // Every child of the rect is removed, not only the ones made by CreateElement.
            _rectTransform.RemoveAllChildren(p => true);
        }
    }
}
