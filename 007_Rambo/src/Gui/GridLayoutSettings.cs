/*
 * Serializable grid values applied to a GridLayoutGroup in one call. Apply overwrites cell size,
 * spacing, constraint count and padding, and leaves the constraint mode unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [Serializable]
    public class GridLayoutSettings
    {
        [SerializeField]
        private Vector2 _cellSize;
        [SerializeField]
        private Vector2 _spacing;
        [SerializeField]
        private RectOffset _padding;
        /// <summary>
        /// A setting left unedited in the inspector has a constraint count of 1.
        /// </summary>
        [SerializeField]
        private int _constraintCount = 1;

        public void Apply(GridLayoutGroup layout)
        {
            layout.cellSize = _cellSize;
            layout.spacing = _spacing;
            layout.constraintCount = _constraintCount;
            layout.padding = _padding;
        }
    }
}
