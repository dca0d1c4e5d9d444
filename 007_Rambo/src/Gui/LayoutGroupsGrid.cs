/*
 * Arranges added objects into rows instantiated from a horizontal layout prefab under the row
 * parent. Each row fills up to a maximum child count before a new one starts, and the layout is
 * rebuilt immediately after each add.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    public class LayoutGroupsGrid : MonoBehaviour
    {
        [SerializeField]
        private HorizontalLayoutGroup _rowPrefab;
        [SerializeField]
        private int _maxElementsInRow;
        [SerializeField]
        private RectTransform _rowParent;

        private List<HorizontalLayoutGroup> _rows = new List<HorizontalLayoutGroup>();

        public void AddElement(GameObject go)
        {
            var row = GetRow();
            go.transform.SetParent(row.transform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(_rowParent);
        }

        private HorizontalLayoutGroup GetRow()
        {
            // Takes the first row with space, so gaps in earlier rows fill first. With a maximum
            // of 3, the fourth element starts a second row.
            var freeGroup = _rows.Find(group => group.transform.childCount < _maxElementsInRow);
            if (freeGroup == null)
            {
                freeGroup = Instantiate(_rowPrefab, _rowParent);
                freeGroup.gameObject.SetActive(true);
                _rows.Add(freeGroup);
            }
            return freeGroup;
        }
    }
}
